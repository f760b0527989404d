/*
 * Groups the four signal sections of a physical channel. Unlike the other wrappers, it does not
 * derive from ModelBase and only passes the handler on. For each section it first creates a
 * missing one and stores it back into physicalChannelSignal, then wraps it. Each wrapper therefore
 * shares its section object with the channel, so edits reach the configuration.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;

namespace LordeNo.DataSource.Common
{
    internal class Signal : ISignal
    {
        public Signal(PhysicalChannelSignal physicalChannelSignal, DataChangedHandler dataChangedHandler)
        {
            // A null physicalChannelSignal fails here with NullReferenceException before any
            // wrapper is made.
            if(physicalChannelSignal.PipeSignalDetection == null)
                physicalChannelSignal.PipeSignalDetection = new PhysicalChannelSignalPipeSignalDetection();
            PipeSignalDetection = new PipeSignalDetection(physicalChannelSignal.PipeSignalDetection, dataChangedHandler);

            if(physicalChannelSignal.Gain == null)
                physicalChannelSignal.Gain = new PhysicalChannelSignalGain();
            Gain = new Gain(physicalChannelSignal.Gain, dataChangedHandler);

            if(physicalChannelSignal.WindowCorr == null)
                physicalChannelSignal.WindowCorr = new PhysicalChannelSignalWindowCorr();
            WindowCorrection = new WindowCorrection(physicalChannelSignal.WindowCorr, dataChangedHandler);

            if(physicalChannelSignal.Thresholds == null)
                physicalChannelSignal.Thresholds = new PhysicalChannelSignalThresholds();
            Thresholds = new Thresholds(physicalChannelSignal.Thresholds, dataChangedHandler);
        }

        public IPipeSignalDetection PipeSignalDetection
        {
            get;
            private set;
        }

        public IGain Gain
        {
            get;
            private set;
        }

        public IWindowCorrection WindowCorrection
        {
            get;
            private set;
        }
        
        public IThresholds Thresholds
        {
            get;
            private set;
        }
    }
}
