/*
 * Keeps a list of recently used data-set files in step with the file LRU entries of the current
 * configuration, and raises an event when the user picks an entry whose file still exists.
 * AddRecentUsedSeries writes an entry into the configuration, and UpdateLRUList rebuilds LRUFiles
 * from it, so the configuration holds the entries and the collection is only a copy for display.
 * Picking an entry whose file is gone asks whether to keep or drop it. Either way, ResetList then
 * clears the selection, rebuilds the list and raises LRUChanged. The clear command empties the
 * configuration list and resets the view the same way.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Xceed.Wpf.Toolkit;

using GardeVik.Tools.TraceLog;

using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Event arguments raised when the user clicks on one LRU.
    /// The event LeastRecentlyUsedFileSelected provides the Logic with args.
    /// </summary>
    public class LeastRecentlyUsedFileSelectedEventArgs : EventArgs
    {
        public string File { get; private set; }
        /// <summary>
        /// Carries the entry's configuration Index, passed in from the picked item's SetId.
        /// </summary>
        public int Set { get; private set; }

        public LeastRecentlyUsedFileSelectedEventArgs(string file, int set)
        {
            this.File = file;
            this.Set = set;
        }
    }

    public class LeastRecentUsedFileListViewModel : ViewModelBase
    {
        #region Fields
        private static readonly Source s_Log = new Source("UI.DataSource.LeastRecentUsedFileListViewModel");

        /// <summary>
        /// Upper bound on configuration entries; AddRecentUsedSeries removes one entry when the
        /// count goes above it.
        /// </summary>
        private const int MaxLRUs = 20;
        private bool m_IsLRUOpen;
        private LeastRecentUsedFileViewModel m_SelectedLRU;

        #endregion Fields

        #region Constructors

        public LeastRecentUsedFileListViewModel()
            : base("")
        {
            this.LRUFiles = new ObservableCollection<LeastRecentUsedFileViewModel>();
            m_IsLRUOpen = false;

            this.ClearLRUCommand = new RelayCommandWithParameter(this.OnClearLRU, Logic.ApplicationReportManager);
            // Builds the first list without raising the IsLRUFilled notification.
            this.UpdateLRUList(false);
        }

        #endregion Constructors

        #region Properties
        public ObservableCollection<LeastRecentUsedFileViewModel> LRUFiles { get; private set; }

        public bool IsLRUOpen
        {
            get { return m_IsLRUOpen; }
            set
            {
                // Skips the notification when the value is unchanged.
                if (m_IsLRUOpen == value)
                {
                    return;
                }
                m_IsLRUOpen = value;
                this.OnPropertyChanged(() => this.IsLRUOpen);
            }
        }

        public bool IsLRUFilled
        {
            // Computed from the collection; its change notification is raised only by
            // UpdateLRUList when triggerChange is true.
            get { return this.LRUFiles.Count != 0; }
        }

        public LeastRecentUsedFileViewModel SelectedLRU
        {
            get { return m_SelectedLRU; }
            // The setter acts like a command: it never stores value, and the backing field is only
            // ever set to null by ResetList, so the getter returns null after every pick.
            set
            {
                // Null is ignored outright, so it neither raises the event nor resets the list.
                if (value == null)
                {
                    return;
                }

                // Only an existing file is passed on through LeastRecentlyUsedFileSelected; a
                // missing one goes to the keep-or-delete prompt.
                if (File.Exists(value.FileName))
                {
                    if (this.LeastRecentlyUsedFileSelected != null)
                    {
                        this.LeastRecentlyUsedFileSelected(this, new LeastRecentlyUsedFileSelectedEventArgs(value.FileName, value.SetId));
                    }
                }
                else
                {
                    string strtext = Localizator.GetText(ECategory.Resource, "DataSourceViewFileLastRecentUsedMissing");
                    // The file name is inserted only when the localized text has a {0}
                    // placeholder; otherwise the text is shown as it is.
                    string text = strtext.Contains("{0}") ? string.Format(strtext, value.FileName) : strtext;
                    string okText = Localizator.GetText(ECategory.Resource, "DataSourceViewFileLastRecentUsedMissingKeep");
                    string cancelText = Localizator.GetText(ECategory.Resource, "DataSourceViewFileLastRecentUsedMissingDelete");

                    // Adds Yes and No button labels to this box's own style; each read of
                    // CommonMessageBoxStyle gives a new, unsealed style, so no other box gets them.
                    Style msgBoxStyle = MessageBoxStyle.CommonMessageBoxStyle;
                    msgBoxStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.YesButtonContentProperty, okText));
                    msgBoxStyle.Setters.Add(new Setter(Xceed.Wpf.Toolkit.MessageBox.NoButtonContentProperty, cancelText));

                    MessageBoxResult decision = MessageBoxHelper.ShowMessageBox(
                        text,
                        "LordeNo",
                        MessageBoxButton.YesNoCancel,
                        MessageBoxImage.Question,
                        msgBoxStyle);

                    // Yes keeps the entry and Cancel does nothing; only No, labelled with the
                    // delete text, removes entries.
                    if (MessageBoxResult.No == decision)
                    {
                        IFileConfig fileConfig = CurrentConfig.DataSourceConfig.FileConfig;
                        // Matches on file name only, so every set saved from the missing file is
                        // removed, not just the one that was picked.
                        var seriesConfigs =
                            from e in fileConfig.LRUs
                            where e.File == value.FileName
                            select e;
                        // ToArray runs the deferred query before any deletion, so the
                        // configuration list is not changed while it is being enumerated.
                        foreach (var elem in seriesConfigs.ToArray())
                        {
                            fileConfig.DeleteLRU(elem);
                        }
                        s_Log.LogWarning("SelectedLRU - LRU file " + value.FileName + " set " + value.SetId + " not found. Remove from configuration.");
                    }
                }

                // Reached on every non-null path, including after the event has been raised, so
                // the list is always rebuilt from configuration and the popup closed.
                ResetList();
                this.IsLRUOpen = false;
            }
        }

        #endregion Properties

        #region Events
        public event EventHandler<LeastRecentlyUsedFileSelectedEventArgs> LeastRecentlyUsedFileSelected;

        public event EventHandler<EventArgs> LRUChanged;
        #endregion Events

        #region Commands
        public ICommand ClearLRUCommand { get; private set; }
        #endregion Commands

        #region Public Methods
        public void AddRecentUsedSeries(string fileName, DataSetViewModel datset)
        {
            IFileConfig fileConfig = CurrentConfig.DataSourceConfig.FileConfig;
            // An entry counts as the same series when both file name and set index match; such an
            // entry is deleted and then added again as a new entry.
            var lru =
                (from oneElem in fileConfig.LRUs
                 where oneElem.File == fileName && oneElem.Index == datset.Infos.Index
                 select oneElem).FirstOrDefault();

            // Change notifications are suspended for the delete, add and trim, and the suspension
            // ends when the using block disposes it; the view list is rebuilt only after that.
            using (IChangeNotificationSuspender suspender = ConfigManager.SuspendChangeNotifications(false))
            {
                if (lru != null)
                {
                    fileConfig.DeleteLRU(lru);
                }
                var newLRU = fileConfig.AddNewLRU();
                newLRU.File = fileName;
                newLRU.Index = datset.Infos.Index;
                newLRU.Points = datset.Infos.PointCount;
                newLRU.Comment = datset.Infos.Comment;
                // Channel ids are appended one after another to the entry's Channels text;
                // channels whose ChannelType is not a defined EChannelType value are left out.
                foreach (var channel in datset.Channels)
                {
                    if (Enum.IsDefined(typeof(EChannelType), channel.ChannelType))
                    {
                        newLRU.Channels += channel.ChannelId;
                    }
                }

                // Only one entry is removed per call: with 21 entries, the one at index 0 goes,
                // leaving 20.
                if (fileConfig.LRUs.Count > MaxLRUs)
                {
                    fileConfig.DeleteLRU(fileConfig.LRUs[0]);
                }
            }

            this.UpdateLRUList();
            this.SignalLRUChanged();
        }

        public void UpdateLRUList(bool triggerChange = true)
        {
            IFileConfig fileConfig = CurrentConfig.DataSourceConfig.FileConfig;
            this.LRUFiles.Clear();
            // Walks the configuration list from the last index down to 0, so with entries A, B, C
            // the view shows C, B, A.
            for (int i = fileConfig.LRUs.Count - 1; i >= 0; i--)
            {
                LeastRecentUsedFileViewModel lru = new LeastRecentUsedFileViewModel(fileConfig.LRUs[i]);
                this.LRUFiles.Add(lru);
            }
            if (triggerChange)
            {
                this.OnPropertyChanged(() => this.IsLRUFilled);
            }
        }
        #endregion Public Methods

        #region Private Methods

        private void OnClearLRU(object paramter)
        {
            // Empties the configuration list itself; ResetList then rebuilds the now empty view
            // and notifies listeners.
            CurrentConfig.DataSourceConfig.FileConfig.ClearLRUs();
            this.ResetList();
            this.IsLRUOpen = false;
        }

        private void ResetList()
        {
            // Clears the field directly, bypassing the setter so its prompt and event logic do not
            // run, then tells bindings the selection is gone.
            m_SelectedLRU = null;
            this.UpdateLRUList();
            this.OnPropertyChanged(() => this.SelectedLRU);
            this.SignalLRUChanged();
        }

        private void SignalLRUChanged()
        {
            if (this.LRUChanged == null)
            {
                return;
            }
            this.LRUChanged(this, EventArgs.Empty);
        }

        #endregion Private Methods
    }

    /// <summary>
    /// Snapshot of one configuration entry, with its values copied in the constructor; later
    /// changes to that entry do not show here.
    /// </summary>
    public class LeastRecentUsedFileViewModel : ViewModelBase
    {
        public LeastRecentUsedFileViewModel(IFileSeriesLRUEntryConfig seriesConfig)
            : base("")
        {
            this.FileName = seriesConfig.File;
            this.SetId = seriesConfig.Index;
            this.Points = seriesConfig.Points;
            this.Channels = seriesConfig.Channels;
            this.Comment = seriesConfig.Comment;
            // Index 1 and above is shown as its number, for example 3 as "3"; 0 or a negative
            // index shows the localized DataSourceViewSetup text instead.
            if (seriesConfig.Index >= 1)
            {
                this.SetIdQualified = this.SetId.ToString();
            }
            else
            {
                this.SetIdQualified = Localizator.GetText(ECategory.Resource, "DataSourceViewSetup");
            }
        }

        public string FileName { get; private set; }
        public int SetId { get; private set; }
        public string SetIdQualified { get; private set; }
        public int Points { get; private set; }
        public string Channels { get; private set; }
        public string Comment { get; private set; }
    }
}
