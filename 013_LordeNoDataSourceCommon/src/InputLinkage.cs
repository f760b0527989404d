/*
 * Wraps an InputLink record and exposes its enabled flag and MeasuredBy text as property objects
 * whose getter and setter lambdas read and write the record's fields, with writes going through
 * SetValue.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using JetBrains.Annotations;
using LordeNo.DataSource.Common.Annotations;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using LordeNo.DataSource.Common.Models.Setup.Channels;

namespace LordeNo.DataSource.Common
{
    internal class InputLinkage : ModelBase, IInputLinkage
    {
        private readonly InputLink m_InputLink;

        public InputLinkage([CanBeNull] InputLink inputLink, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            // With no record supplied, a new one is created with MeasuredBy set to an empty
            // string, so both properties below always have a record to read and write.
            m_InputLink = inputLink ?? new InputLink
            {
                MeasuredBy = string.Empty
            };
            IsEnabled = new FluxusProperty<bool>("IsEnabled", v => SetValue(ref m_InputLink.isEnabled, v), () => m_InputLink.isEnabled, null);
            MeasuredBy = new FluxusPropertyWithString("MeasuredBy", v => SetValue(ref m_InputLink.MeasuredBy, v), () => m_InputLink.MeasuredBy, 2u, null);
        }

        public IFluxusProperty<bool> IsEnabled { get; private set; }
        public IFluxusPropertyWithString MeasuredBy { get; private set; }
    }
}
