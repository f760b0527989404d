/*
 * Base for one recent-device entry shown in the picker, holding the entry's stored list index as
 * Id and its serial number, both copied once at construction. GetModbusColumnSummary turns a
 * Modbus column layout into text that the list view model compares to match Modbus entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LordeNo.Configuration.Contracts;
using static LordeNo.Definitions.Channels;

namespace LordeNo.UI.Common
{
    public abstract class LeastRecentUsedDeviceViewModel : ViewModelBase
    {
        protected LeastRecentUsedDeviceViewModel(int id, ILRUDeviceInfo deviceInfoConfig)
            : base(String.Empty)
        {
            Id = id;
            SerialNumber = deviceInfoConfig.SerialNumber;
        }

        public int Id { get; private set; }
        public string SerialNumber { get; private set; }

        public static String GetModbusColumnSummary(IModbusColumnsConfig columnConfig)
        {
            var stringBuilder = new StringBuilder();

            using (IEnumerator<string> channels = DeviceChannels.GetEnumerator())
            {
                while (channels.MoveNext())
                {
                    string channel = channels.Current;
                    int count = columnConfig.ModbusColumns.Count(oneElem => oneElem.Channel == channel);

                    if (count == 0)
                    {
                        continue;
                    }

                    // Channels appear in DeviceChannels order, each followed by a space, and
                    // unused channels are skipped. One channel used twice and another used once
                    // gives "first: 2 second: 1 ".
                    stringBuilder.AppendFormat("{0}: {1} ", channel, count);
                }
            }

            return stringBuilder.ToString();
        }
    }
}
