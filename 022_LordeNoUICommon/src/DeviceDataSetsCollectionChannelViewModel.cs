/*
 * Tells the UI whether any of a given group of selectable data sets has channels at all, or has a
 * channel with one of six fixed identifiers. Every property is evaluated on each read against the
 * enumerable passed to the constructor. Bindings see changes only when Synchronize raises
 * notifications for all seven after the data sets' channels change.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace LordeNo.UI.Common
{
  public class DeviceDataSetsCollectionChannelViewModel : ViewModelBase
  {
    private IEnumerable<SelectableDataSetViewModel> m_DataSets; 

    public DeviceDataSetsCollectionChannelViewModel(IEnumerable<SelectableDataSetViewModel> dataSets)
      : base("")
    {
      // Stored as given and enumerated again on every property read, so its contents at read time
      // decide each result.
      m_DataSets = dataSets;
    }

    public bool HasDataSetWithAnyChannel => m_DataSets.Any(d => d.DataSet.Channels.Any());
    /// <summary>
    /// The id is upper-cased before comparing, so "a" and "A" both count as channel A; the same
    /// holds for the other letters.
    /// </summary>
    public bool HasDataSetWithChannelA => m_DataSets.Any(d => d.DataSet.Channels.Any(c => c.ChannelId.ToUpper() == "A"));
    public bool HasDataSetWithChannelB => m_DataSets.Any(d => d.DataSet.Channels.Any(c => c.ChannelId.ToUpper() == "B"));
    public bool HasDataSetWithChannelC => m_DataSets.Any(d => d.DataSet.Channels.Any(c => c.ChannelId.ToUpper() == "C"));
    public bool HasDataSetWithChannelD => m_DataSets.Any(d => d.DataSet.Channels.Any(c => c.ChannelId.ToUpper() == "D"));
    public bool HasDataSetWithChannelY => m_DataSets.Any(d => d.DataSet.Channels.Any(c => c.ChannelId.ToUpper() == "Y"));
    public bool HasDataSetWithChannelZ => m_DataSets.Any(d => d.DataSet.Channels.Any(c => c.ChannelId.ToUpper() == "Z"));

    public void Synchronize()
    {
      OnPropertyChanged(() => HasDataSetWithAnyChannel);
      OnPropertyChanged(() => HasDataSetWithChannelA);
      OnPropertyChanged(() => HasDataSetWithChannelB);
      OnPropertyChanged(() => HasDataSetWithChannelC);
      OnPropertyChanged(() => HasDataSetWithChannelD);
      OnPropertyChanged(() => HasDataSetWithChannelY);
      OnPropertyChanged(() => HasDataSetWithChannelZ);
    }
  }
}
