namespace LordeNo.UI.Common
{
    using LordeNo.Contracts.Logic;
    using System.CodeDom.Compiler;

    [GeneratedCode("LordeNo.AutoGeneratorLibrary.Contracts.ViewModel", null)]
    public class VirtualDataSetViewModel : SelectableDataSetViewModel
    {
        private readonly VirtualDeviceDataViewModel m_DeviceDataViewModel;

        public VirtualDataSetViewModel(VirtualDeviceDataViewModel deviceDataViewModel,
                                   IVirtualDataSet virtualDataSet,
                                   ConnectionViewModel connection,
                                   DataSetViewModel dataSet)
            : base(deviceDataViewModel, connection, dataSet, virtualDataSet.Selection)
        {
            m_DeviceDataViewModel = deviceDataViewModel;
            VirtualDataSet = virtualDataSet;
            VirtualDataSet.IsEnabledChanged += VirtualDataSet_IsEnabledChanged;
        }

        public IVirtualDataSet VirtualDataSet { get; private set; }

        public override bool IsEnabled
        {
            get
            {
                return VirtualDataSet.IsEnabled;
            }
            set
            {
                VirtualDataSet.IsEnabled = value;
                m_DeviceDataViewModel.UpdateAreAllEnabled();
            }
        }

        public override void Activate()
        {
            VirtualDataSet.Selection.IsActive = true;
        }

        private void VirtualDataSet_IsEnabledChanged(object sender, LogicDataSetEnabledEventArgs args)
        {
            OnPropertyChanged(() => IsEnabled);
        }
    }
}
