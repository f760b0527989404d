/*
 * Exposes the window-correction section of a physical channel as a usage selector and a correction
 * factor. Both are backed by lambdas that read and write the wrapped generated object. Usage is
 * stored as a uint in the field named Usage and read back through EUsg.From. Factor is a bounded
 * double limited by the CalDSPWindowCorr MinMax entry; it carries no unit and defaults to zero.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;

namespace LordeNo.DataSource.Common
{
    internal class WindowCorrection : ModelBase, IWindowCorrection
    {
        private readonly PhysicalChannelSignalWindowCorr m_WindowCorrection;
        public WindowCorrection(PhysicalChannelSignalWindowCorr physicalChannelSignalWindowCorr, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            // Signal creates this section when it is missing, so it is non-null when built from
            // there.
            m_WindowCorrection = physicalChannelSignalWindowCorr;

            Usage   = 
            new FluxusProperty<EUsage>(
            nameof (Usage),
            value => SetValue (ref m_WindowCorrection.Usage, (uint)value),
            () => EUsg.From(m_WindowCorrection.Usage),
            ArmFluxusDefaults.Usages.DSPWindowCorr.AsEUsage);
            
            Factor   = 
            new BoundedFluxusProperty<double>(
            nameof (Factor),
            value => SetValue (ref m_WindowCorrection.Factor, value),
            () => m_WindowCorrection.Factor,
            ArmFluxusDefaults.MinMax.CalDSPWindowCorr.AsDouble,
            ArmFluxusDefaults.Values.User.DoubleZero);
        }
        
        public IFluxusProperty<EUsage> Usage
        {
            private set;
            get;
        }
        
        public IBoundedFluxusProperty<double> Factor
        {
            private set;
            get;
        }
    }
}
