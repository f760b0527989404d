namespace LordeNo.UI.Common
{
    using LordeNo.Contracts.Logic;
    using LordeNo.Localization;
    using LordeNo.Localization.Setup;
    using LordeNo.Localization.UI;
    using LordeNo.UI.Common.Converters;
    using SciChart.Charting.Model.DataSeries;
    using SciChart.Data.Model;
    using System.CodeDom.Compiler;
    using System.Collections.ObjectModel;
    using System.Linq;

    [GeneratedCode("LordeNo.AutoGeneratorLibrary.Contracts.ViewModel", null)]
    public class SignalSnapViewModel : ViewModelBase
    {
        public ILogicSignalSnap SignalSnapModel { get; private set; }

        private ObservableCollection<TreeViewElementViewModel> m_TreeViewRootElements;
        public ObservableCollection<TreeViewElementViewModel> TreeViewRootElements
        {
            get
            {
                return m_TreeViewRootElements;
            }
            set
            {
                if (value == m_TreeViewRootElements) return;
                m_TreeViewRootElements = value;
                OnPropertyChanged(() => TreeViewRootElements);
            }
        }


        private IXyDataSeries<double, double> m_UpSeries;
        public IXyDataSeries<double, double> UpSeries
        {
            get
            {
                return m_UpSeries;
            }
            set
            {
                if (value == m_UpSeries) return;
                m_UpSeries = value;
                OnPropertyChanged(() => UpSeries);
            }
        }

        private IXyDataSeries<double, double> m_DownSeries;
        public IXyDataSeries<double, double> DownSeries
        {
            get
            {
                return m_DownSeries;
            }
            set
            {
                if (value == m_DownSeries) return;
                m_DownSeries = value;
                OnPropertyChanged(() => DownSeries);
            }
        }

        private IXyDataSeries<double, double> m_NoiseTrek1Series;
        public IXyDataSeries<double, double> NoiseTrek1Series
        {
            get
            {
                return m_NoiseTrek1Series;
            }
            set
            {
                if (value == m_NoiseTrek1Series) return;
                m_NoiseTrek1Series = value;
                OnPropertyChanged(() => NoiseTrek1Series);
            }
        }

        private IXyDataSeries<double, double> m_NoiseTrek2Series;
        public IXyDataSeries<double, double> NoiseTrek2Series
        {
            get
            {
                return m_NoiseTrek2Series;
            }
            set
            {
                if (value == m_NoiseTrek2Series) return;
                m_NoiseTrek2Series = value;
                OnPropertyChanged(() => NoiseTrek2Series);
            }
        }

        public string DeviceDataName { get; private set; }

        private bool m_BelongsToActiveDataSet;
        public bool BelongsToActiveDataSet
        {
            get
            {
                return m_BelongsToActiveDataSet;
            }
            set
            {
                if (value == m_BelongsToActiveDataSet) return;
                m_BelongsToActiveDataSet = value;
                OnPropertyChanged(() => BelongsToActiveDataSet);
            }
        }
        public string Id
        {
            get
            {
                return string.Format("{0}", SignalSnapModel.Id);
            }
        }

        public string SnapshotInfos
        {
            get
            {
                return string.Format("{0}  {1}  {2} {3}", State, Time, UI.CommonChannelShort, Channel);
            }
        }

        public string SnapshotWithId
        {
            get
            {
                if (HasActiveConnection && ActiveConnection.IsVirtualConnection)
                {
                    return string.Format("{0} {1}", DeviceDataNameToShortNameConverter.DeviceDataNameToShortName(DeviceDataName), SignalSnapModel.Id);
                }
                else
                {
                    return string.Format("{0} {1}", UI.ReportViewSettingsSnapshotsSingleSnap, SignalSnapModel.Id);
                }
            }
        }
        public string State
        {
            get
            {
                switch (SignalSnapModel.Status)
                {
                    case LordeNo.Contracts.DataSource.ESignalSnapStatus.Valid:
                        return UI.SignalViewSnapStateValid;
                    case LordeNo.Contracts.DataSource.ESignalSnapStatus.User:
                        return UI.SignalViewSnapStateUser;
                    case LordeNo.Contracts.DataSource.ESignalSnapStatus.Invalid:
                        return UI.SignalViewSnapStateInvalid;
                }
                return "?";
            }
        }
        public string Time
        {
            get
            {
                return Localizator.GetLocalizedDateTime(EDateTimeFormat.Computer, SignalSnapModel.Time, false);
            }
        }
        public string Channel
        {
            get
            {
                return string.Format("{0}", SignalSnapModel.Channel);
            }
        }
        public string MeasuringPointName
        {
            get
            {
                return SignalSnapModel.MeasuringPointName.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
            }
        }
        public double MeasuredTransitTime_us
        {
            get
            {
                return SignalSnapModel.Properties.Measure.TransitTimeMeasured.Value;
            }
        }
        public double PipeFrom_us
        {
            get
            {
                return SignalSnapModel.Properties.FluidDetection.PipeFrom.Value;
            }
        }
        public double PipeTo_us
        {
            get
            {
                return SignalSnapModel.Properties.FluidDetection.PipeTo.Value;
            }
        }
        public bool IsFluidDetection
        {
            get
            {
                return SignalSnapModel.Properties.FluidDetection.IsFluidDetectionMode;
            }
        }

        public SignalSnapViewModel(ILogicSignalSnap signalSnapModel, string deviceDataName)
            : base("")
        {
            SignalSnapModel = signalSnapModel;
            DeviceDataName = deviceDataName;

            for (int i = 0; i < signalSnapModel.Signals.Count(); i++)
            {
                var series = new XyDataSeries<double, double>() { SeriesName = UI.SignalViewSeriesName };
                var values = signalSnapModel.Signals.ElementAt(i);

                foreach (var value in values)
                {
                    series.Append(value.Time, value.Signal);
                }
                switch (i)
                {
                    case 0:
                        UpSeries = series;
                        break;
                    case 1:
                        DownSeries = series;
                        break;
                    case 2:
                        NoiseTrek1Series = series;
                        break;
                    case 3:
                        NoiseTrek2Series = series;
                        break;
                }
            }
        }

        public override string ToString()
        {
            return string.Format("{0}:  {1}", SnapshotWithId, SnapshotInfos);
        }

        public void BuildParameterTree()
        {
            if (TreeViewRootElements != null) // already calculated
                return;

            TreeViewRootElements = new ObservableCollection<TreeViewElementViewModel>();

            var channelName = string.Format("{0}: ({1})", SignalSnapModel.Channel, GetSnapCaller(SignalSnapModel.Caller));

            AddTreeViewElement(null, channelName, string.Empty);

            var snapProperties = SignalSnapModel.Properties;

            var snapPipeProperties = snapProperties.Pipe;
            var pipeNode = AddTreeViewElement(null, Setup.ChannelPipe, string.Empty);
            AddTreeViewElement(pipeNode, snapPipeProperties.WallMaterial);
            AddTreeViewElement(pipeNode, snapPipeProperties.OuterDiameter);
            AddTreeViewElement(pipeNode, snapPipeProperties.WallThickness);

            var fluidNode = AddTreeViewElement(null, Setup.ChannelFluid, string.Empty);
            var snapFluidProperties = snapProperties.Fluid;
            AddTreeViewElement(fluidNode, snapFluidProperties.FluidName);
            AddTreeViewElement(fluidNode, snapFluidProperties.FluidTemperature);
            AddTreeViewElement(fluidNode, snapFluidProperties.Soundspeed);

            var transducerNode = AddTreeViewElement(null, Setup.ChannelTransducer, string.Empty);

            var snapTransducerProperties = snapProperties.Transducer;
            AddTreeViewElement(transducerNode, snapTransducerProperties.SerialNumber);
            AddTreeViewElement(transducerNode, snapTransducerProperties.Distance);
            AddTreeViewElement(transducerNode, snapTransducerProperties.MisPositioning);
            AddTreeViewElement(transducerNode, snapTransducerProperties.GeomMisPositioning);
            AddTreeViewElement(transducerNode, snapTransducerProperties.SoundPaths);
            AddTreeViewElement(transducerNode, snapTransducerProperties.KeilTemperature, "n/a");
            AddTreeViewElement(transducerNode, snapTransducerProperties.KoppelTemperature);

            var measureNode = AddTreeViewElement(null, Setup.CommonMeasurement, string.Empty);

            var snapMeasureProperties = snapProperties.Measure;
            var snapFluidDetectionProperties = snapProperties.FluidDetection;

            var transitTimeNode = AddTreeViewElement(measureNode, snapMeasureProperties.TransitTime);
            if (transitTimeNode != null)
            {
                AddTreeViewElement(transitTimeNode, snapMeasureProperties.TransitTimeExpected);
                AddTreeViewElement(transitTimeNode, snapMeasureProperties.TransitTimeMeasured);
            }
            AddTreeViewElement(measureNode, snapFluidDetectionProperties.PipeFrom);
            AddTreeViewElement(measureNode, snapFluidDetectionProperties.PipeTo);
            AddTreeViewElement(measureNode, snapFluidDetectionProperties.FluidFrom);
            AddTreeViewElement(measureNode, snapFluidDetectionProperties.FluidTo);
            AddTreeViewElement(measureNode, snapMeasureProperties.Gain);
            AddTreeViewElement(measureNode, snapMeasureProperties.SNR);
            AddTreeViewElement(measureNode, snapMeasureProperties.SCNR);
            AddTreeViewElement(measureNode, snapMeasureProperties.SCNRUp);
            AddTreeViewElement(measureNode, snapMeasureProperties.SCNRDown);
        }

        private static string GetSnapCaller(LordeNo.Contracts.Common.ESignalSnapCaller caller)
        {
            switch (caller)
            {
                case LordeNo.Contracts.Common.ESignalSnapCaller.GenericMeasure:
                    return LordeNo.Localization.Setup.Setup.SnapCallerGenericMeasure;
                case LordeNo.Contracts.Common.ESignalSnapCaller.UserPosition:
                    return LordeNo.Localization.Setup.Setup.SnapCallerUserPosition;
                case LordeNo.Contracts.Common.ESignalSnapCaller.TransitTime:
                    return LordeNo.Localization.Setup.Setup.SnapCallerTransitTime;
                case LordeNo.Contracts.Common.ESignalSnapCaller.WallThickness:
                    return LordeNo.Localization.Setup.Setup.SnapCallerWallThickness;
                case LordeNo.Contracts.Common.ESignalSnapCaller.NoiseTrek:
                    return LordeNo.Localization.Setup.Setup.SnapCallerNoiseTrek;
                case LordeNo.Contracts.Common.ESignalSnapCaller.SoundSpeed:
                    return LordeNo.Localization.Setup.Setup.SnapCallerSoundSpeed;
                default:
                    return "Unknown";
            }
        }

        private TreeViewElementViewModel AddTreeViewElement<T>(TreeViewElementViewModel parent, ISnapProperty<T> property)
        {
            if (!property.IsAvailable) return null;

            var valueToString = property.Value.ToString();

            return AddTreeViewElement(parent, property.LocalizedName, valueToString);
        }
        private TreeViewElementViewModel AddTreeViewElement(TreeViewElementViewModel parent, ISnapProperty property)
        {
            if (!property.IsAvailable) return null;

            var valueToString = NumericFormattingHelper.GetFormattedValue(property.Value, property.Unit, false);

            return AddTreeViewElement(parent, property.LocalizedName, valueToString);
        }

        private TreeViewElementViewModel AddTreeViewElement(TreeViewElementViewModel parent, ISnapProperty property, string naText)
        {
            if (!property.IsAvailable)
            {
                return AddTreeViewElement(parent, property.LocalizedName, naText);
            }
            return AddTreeViewElement(parent, property);
        }
        private TreeViewElementViewModel AddTreeViewElement(TreeViewElementViewModel parent, string name, string value)
        {
            // add new TreeViewItem to parent item
            if (parent != null)
            {
                var newTreeViewElement = new TreeViewElementViewModel(name, value, parent.TreeLevel + 1);
                parent.Children.Add(newTreeViewElement);
                return newTreeViewElement;
            }

            // add new TreeViewItem to root collection
            var newRootTreeViewElement = new TreeViewElementViewModel(name, value, 0);
            TreeViewRootElements.Add(newRootTreeViewElement);
            return newRootTreeViewElement;
        }
    }
}
