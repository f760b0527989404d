/*
 * Wraps a generated process input as a typed input kind plus a pin view. Both objects refer to the
 * same generated object, so range edits made through the pin are stored in that object.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    internal class DeviceProcessInput : ModelBase,IDeviceProcessInput
    {
        private readonly Generated.DeviceProcessInput m_DeviceProcessInput;
        private readonly IDevicePin m_DevicePin;

        public DeviceProcessInput(Generated.DeviceProcessInput deviceProcessInput, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            this.m_DeviceProcessInput = deviceProcessInput;
            this.m_DevicePin = new DevicePinIn(deviceProcessInput, dataChangedHandler);
        }

        public IDevicePin DevicePin{ get { return this.m_DevicePin; }}

        /// <summary>
        /// A raw cast of the kind field with no range check, so unknown kinds pass through as their
        /// numbers.
        /// </summary>
        public EProcessInputType InputType { get { return (EProcessInputType)this.m_DeviceProcessInput.ProcInpKind_ENUM; } }
    }
}
