/*
 * Presents a device process output as a pin with a name, a value range, a unit and terminals.
 * Writes to the minimum, nominal end or maximum pass refs to the generated output's own fields
 * into the base SetValue. The other members only read that object.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    internal class DevicePinOut : ModelBase,IDevicePin
    {
        private readonly Generated.DeviceProcessOutput m_DeviceOutput;

        public DevicePinOut(Generated.DeviceProcessOutput deviceOutput, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            this.m_DeviceOutput = deviceOutput;
        }

        public string Name { get { return this.m_DeviceOutput.Name; } }
        
        /// <summary>
        /// Nothing is cached here; each get and set touches the wrapped object directly.
        /// </summary>
        public double MinValue { get { return this.m_DeviceOutput.MinVal; }
            set { this.SetValue(ref this.m_DeviceOutput.MinVal, value); }
        }
        
        public double NominalEnd { get { return this.m_DeviceOutput.NomEnd; }
            set { this.SetValue(ref this.m_DeviceOutput.NomEnd, value); }
        }
        
        public double MaxValue { get { return this.m_DeviceOutput.MaxVal; }
            set { this.SetValue(ref this.m_DeviceOutput.MaxVal, value); }
        }
        
        public string GenericUnit { get { return this.m_DeviceOutput.GenericUnit; } }
        
        public uint GenericNk { get { return this.m_DeviceOutput.GenericNK; } }
        
        /// <summary>
        /// ToList copies the terminals on each call, so changes to the result are not written back.
        /// </summary>
        public IList<string> Terminals { get { return this.m_DeviceOutput.Terminals.ToList();}}
    }
}
