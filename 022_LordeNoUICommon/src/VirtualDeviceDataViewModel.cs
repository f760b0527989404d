using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// The device data of the virtual (compare) connection: its data sets stand for data sets of the
    /// real connections and can each be enabled for the comparison.
    /// </summary>
    public class VirtualDeviceDataViewModel : DeviceDataViewModel
    {
        public VirtualDeviceDataViewModel(ConnectionViewModel connection, IVirtualDeviceData deviceData, DeviceControlViewModel connectionDeviceControl)
            : base(connection, deviceData, connectionDeviceControl)
        {
        }

        public IEnumerable<VirtualDataSetViewModel> VirtualDataSets
        {
            get { return SelectableAllSets.OfType<VirtualDataSetViewModel>(); }
        }

        /// <summary>
        /// True when every virtual data set is enabled; setting it enables or disables all.
        /// </summary>
        public bool AreAllEnabled
        {
            get { return VirtualDataSets.All(s => s.IsEnabled); }
            set
            {
                foreach (var virtualDataSet in VirtualDataSets.ToArray())
                {
                    virtualDataSet.IsEnabled = value;
                }
                UpdateAreAllEnabled();
            }
        }

        public void UpdateAreAllEnabled()
        {
            OnPropertyChanged(() => AreAllEnabled);
        }

        /// <summary>
        /// A virtual data set is shown with the connection it comes from.
        /// </summary>
        protected override SelectableDataSetViewModel CreateSelectableDataSetViewModel(DataSetViewModel dataSetVM)
        {
            var virtualDataSet = dataSetVM.DataSet as IVirtualDataSet;
            if (virtualDataSet == null)
                return base.CreateSelectableDataSetViewModel(dataSetVM);

            var connection = CommonData.Connections.FirstOrDefault(c => c.Model == virtualDataSet.Connection);
            return new VirtualDataSetViewModel(this, virtualDataSet, connection, dataSetVM);
        }
    }
}
