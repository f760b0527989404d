/*
 * Presents one data set of a connection as a selectable item whose active and marked state follow
 * a logic selection model. Changes raised by the logic are run through Invoke and turned into
 * property notifications; an activation also refreshes the owning device data's enabled state and
 * the overview. IsMarked has three states: true when this set is marked, null when this set is
 * active and some set of the active connection is marked, otherwise false.
 */
using System;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    public class SelectableDataSetViewModel : ViewModelBase
    {
        private bool m_IsActive;
        private VirtualDeviceDataViewModel m_DeviceDataViewModel;

        public SelectableDataSetViewModel(VirtualDeviceDataViewModel deviceDataViewModel, ConnectionViewModel connection, DataSetViewModel dataSet, ILogicDataSetSelection selectionModel)
            : base("")
        {
            Connection = connection;
            DataSet = dataSet;
            SelectionModel = selectionModel;

            this.m_DeviceDataViewModel = deviceDataViewModel;

            this.SelectionModel.IsActiveChanged += new EventHandler<LogicDataSetActiveChangedEventArgs>(this.Selection_IsActiveChanged);
            this.SelectionModel.IsMarkedChanged += new EventHandler<LogicDataSetMarkedChangedEventArgs>(this.Selection_IsMarkedChanged);
        }

        public ConnectionViewModel Connection { get; private set; }
        public DataSetViewModel DataSet { get; private set; }
        public ILogicDataSetSelection SelectionModel { get; private set; }

        public bool IsActive
        {
            get
            {
                return this.m_IsActive;
            }
            set
            {
                // This setter changes only the local flag; the selection model is told through
                // Activate.
                if (value == this.m_IsActive)
                    return;

                this.m_IsActive = value;
                this.OnPropertyChanged<bool>(() => this.IsActive);
            }
        }

        public bool? IsMarked
        {
            get
            {
                if (this.SelectionModel.IsMarked)
                    return true;

                if (SelectionModel.IsActive)
                {
                    if (ActiveConnection.Model.DeviceData.Selection.AllSets.Any((ILogicDataSet s) => s.Selection.IsMarked))
                        return null;
                }

                return false;
            }
            set
            {
                // Setting true marks. Setting false or null marks only if the current value is
                // null: when IsMarked reads null, assigning false makes it true; when it reads
                // false, assigning null keeps it false; when it reads true, assigning false
                // unmarks.
                this.SelectionModel.IsMarked = value.HasValue && value.Value || !this.IsMarked.HasValue;
                // Every set of the active connection re-reads IsMarked, since marking one set can
                // change the null state of the active set.
                foreach (SelectableDataSetViewModel allSet in ActiveConnection.DeviceData.SelectableAllSets)
                    allSet.MarkedChanged();
                this.OnPropertyChanged(() => this.IsMarked);
            }
        }

        public virtual bool IsEnabled
        {
            get { return true; }
            set { }
        }

        public string GetName(SelectionNameLength length, bool insertNewLine)
        {
            return this.SelectionModel.GetName(length, insertNewLine);
        }

        public virtual void Activate()
        {
            this.SelectionModel.IsActive = true;
        }

        private void Selection_IsActiveChanged(object sender, LogicDataSetActiveChangedEventArgs args)
        {
            Invoke(new System.Action(() => ActiveChanged(args.IsActive)), System.Windows.Threading.DispatcherPriority.Normal);
        }

        private void Selection_IsMarkedChanged(object sender, LogicDataSetMarkedChangedEventArgs args)
        {
            Invoke(new System.Action(MarkedChanged), System.Windows.Threading.DispatcherPriority.Normal);
        }

        private void ActiveChanged(bool isActive)
        {
            // The field is written and notified even when unchanged; IsMarked is notified last
            // because its null case depends on the active state.
            this.m_IsActive = isActive;
            this.OnPropertyChanged<bool>(() => this.IsActive);
            if (m_DeviceDataViewModel != null)
                this.m_DeviceDataViewModel.UpdateAreAllEnabled();
            UpdateOverview();
            this.OnPropertyChanged<bool?>(() => this.IsMarked);
        }

        private void MarkedChanged()
        {
            this.OnPropertyChanged<bool?>(() => this.IsMarked);
        }
    }
}
