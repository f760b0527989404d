/*
 * Tests ChannelUnitViewModel for one quantity and a set of channel unit entries. Each channel
 * shows its stored unit, or the default entry when its entry defers to the transmitter, and null
 * when it has no entry. The "All" selection carries a unit only when every channel agrees, and an
 * empty name otherwise.
 */
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Definitions;
using LordeNo.UI.Configuration;
using Xunit;

namespace LordeNo.Tests.UICommon
{
    /// <summary>
    /// The units page of the configuration: the unit shown per channel for one physical property.
    /// </summary>
    public class ChannelUnitTests
    {
        private class ChannelUnit : IChannelUnitConfig
        {
            public uint GlobalPhysicalProperty { get; set; }
            public string Channel { get; set; }
            public bool UseUnitAsSelectedInXML { get; set; }
            public int SelectedUnitId { get; set; }
            public void Initialize(IChannelUnitConfig master) { }
        }

        /// <summary>
        /// A null unitId makes the entry defer to the transmitter, with id -1; any other value is
        /// stored as the selected unit.
        /// </summary>
        private static ChannelUnit Unit(string channel, int? unitId)
        {
            return new ChannelUnit
            {
                GlobalPhysicalProperty = (uint)GPP.VolumeFlow,
                Channel = channel,
                UseUnitAsSelectedInXML = !unitId.HasValue,
                SelectedUnitId = unitId ?? -1
            };
        }

        [Fact]
        public void EachChannel_ShowsItsStoredUnit_OrTheTransmitterEntry()
        {
            var unit = Units.GetGPPUnits(GPP.VolumeFlow).Last();
            var vm = new ChannelUnitViewModel(GPP.VolumeFlow, new[] { Unit("A", null), Unit("B", unit.Id) });

            // A defers and shows the default entry, B shows its stored unit, C has no entry, and
            // because A and B differ, All has an empty name.
            Assert.True(vm.SelectedUnitA.IsDefaultUnit);
            Assert.Equal(unit.Id, vm.SelectedUnitB.Id);
            Assert.Null(vm.SelectedUnitC);
            Assert.Equal(string.Empty, vm.SelectedUnitAll.Name);
        }

        [Fact]
        public void AllChannelsAgreeing_ShowTheirUnitForAll()
        {
            var unit = Units.GetGPPUnits(GPP.VolumeFlow).First();
            var vm = new ChannelUnitViewModel(GPP.VolumeFlow, new[] { Unit("A", unit.Id), Unit("B", unit.Id) });

            Assert.Equal(unit.Id, vm.SelectedUnitAll.Id);
            // The default entry is the first item in the list of units to choose from.
            Assert.True(vm.UnitsList.First().IsDefaultUnit);
        }
    }
}
