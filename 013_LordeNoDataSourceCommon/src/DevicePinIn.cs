/*
 * Presents a device process input as a pin with a name, a value range, a unit and terminals. The
 * three range values can be written; the base SetValue receives refs to the generated input's own
 * fields. The other members are read-only views of that same object.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    internal class DevicePinIn : ModelBase,IDevicePin
    {
        private readonly Generated.DeviceProcessInput m_DeviceInput;

        public DevicePinIn(Generated.DeviceProcessInput deviceInput, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            this.m_DeviceInput = deviceInput;
        }

        public string Name { get { return this.m_DeviceInput.Name; } }
        
        /// <summary>
        /// Reads and writes both go straight to the wrapped object's fields, so the range is never
        /// cached here.
        /// </summary>
        public double MinValue { get { return this.m_DeviceInput.MinVal; }
            set { this.SetValue(ref this.m_DeviceInput.MinVal, value); }
        }
        
        public double NominalEnd { get { return this.m_DeviceInput.NomEnd; }
            set { this.SetValue(ref this.m_DeviceInput.NomEnd, value); }
        }
        
        public double MaxValue { get { return this.m_DeviceInput.MaxVal; }
            set { this.SetValue(ref this.m_DeviceInput.MaxVal, value); }
        }
        
        public string GenericUnit { get { return this.m_DeviceInput.GenericUnit; } }
        
        public uint GenericNk { get { return this.m_DeviceInput.GenericNK; } }
        
        /// <summary>
        /// ToList builds a new list on each call, so editing the returned list does not change the
        /// wrapped terminals.
        /// </summary>
        public IList<string> Terminals { get { return this.m_DeviceInput.Terminals.ToList();}}
    }
}
