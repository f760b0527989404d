/*
 * Collects trace events and shows them in tabs, either as a listener that hands finished events to
 * AddTraceEvent or, when this assembly is the entry assembly, by receiving debug strings from
 * DebugMonitor. Those strings go through a locked queue that a thread-pool timer drains every 50
 * ms; AddDebugString joins fragments per process id into whole events. One Settings object is
 * shared by the live list, every loaded file list and all filter controls. Controls write into it,
 * its AfterModified event refills the lists, and a 500 ms UI timer saves it when its Version
 * changes. Tab 0 holds settings, tab 1 the live events, and the last tab is the "Load..." tab;
 * loading a file turns that tab into the file tab and appends a new "Load..." tab.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GardeVik.Tools.TraceLog.TraceLogSettings;

namespace GardeVik.Tools.TraceLog {
    public partial class TraceLogViewerForm : Form {
        /// <summary>
        /// Both the first due time and the repeat interval of the queue-draining timer.
        /// EmptyEventQueue sets them again after each drain.
        /// </summary>
        private const int EmptyQueuePeriodMS = 50;

        /// <summary>
        /// The shared filter, position and storage model. The live list and each file list are
        /// built on it, and its Version drives the periodic save.
        /// </summary>
        private readonly Settings m_settings;
        /// <summary>
        /// Debug strings still being joined, keyed by process id, with at most one pending entry
        /// per pid. Access is locked because AddDebugString runs on the timer thread.
        /// </summary>
        private readonly Dictionary<int, DebugStringInfo> m_UncompletedDebugStringInfos;
        /// <summary>
        /// Set by DetermineStartMode. FormClosed uses it so that DebugMonitor is stopped only when
        /// this form started it.
        /// </summary>
        private bool m_standaloneMode;
        /// <summary>
        /// Created in the Load handler rather than here. It ticks on the UI thread, so saving and
        /// any error box stay on that thread.
        /// </summary>
        private System.Windows.Forms.Timer m_SaveSettingsTimer;
        /// <summary>
        /// The settings Version that was last written to disk. It starts at 0, so the first tick
        /// saves whenever Version is not 0.
        /// </summary>
        private int m_SavedSettingsGeneration;
        /// <summary>
        /// A System.Threading timer, so EmptyEventQueue and everything it calls run on pool
        /// threads, not on the UI thread.
        /// </summary>
        private readonly System.Threading.Timer m_EmptyQueueTimer;
        /// <summary>
        /// Hands debug strings from the DebugMonitor callback to the timer. Every access locks on
        /// the queue itself. The 1000 passed to the constructor is only an initial capacity, not a
        /// limit.
        /// </summary>
        private readonly Queue<DebugStringInfo> m_EventQueue;

        public TraceLogViewerForm()
        {
            // Must come first: the panels, check boxes and button used below are created there.
            this.InitializeComponent();

            // The colour swatches next to the type check boxes take their colours from
            // TraceEventListGui, so the legend matches how the event list colours rows.
            this.panelUnknown.BackColor = TraceEventListGui.UnknownColor;
            this.panelVerbose.BackColor = TraceEventListGui.VerboseColor;
            this.panelInfo.BackColor = TraceEventListGui.InfoColor;
            this.panelWarning.BackColor = TraceEventListGui.WarningColor;
            this.panelError.BackColor = TraceEventListGui.ErrorColor;
            this.panelCritical.BackColor = TraceEventListGui.CriticalColor;

            this.m_settings = new Settings();
            this.m_UncompletedDebugStringInfos = new Dictionary<int, DebugStringInfo>();
            this.m_SavedSettingsGeneration = 0;
            // Ready before the timer starts, because the first callback can run within 50 ms.
            this.m_EventQueue = new Queue<DebugStringInfo>(1000);
            this.m_EmptyQueueTimer = new System.Threading.Timer(EmptyEventQueue);
            // The timer starts here, before Load. Nothing is queued until DebugMonitor starts in
            // DetermineStartMode, which runs after the live list's Content is set.
            this.m_EmptyQueueTimer.Change(EmptyQueuePeriodMS, EmptyQueuePeriodMS);

            // "Reset Filters" is enabled only while "Pause Live Events" is checked.
            // btnClearSources_Click throws if it is somehow invoked while live events are not
            // paused.
            this.btnClearSources.DataBindings.Add("Enabled", this.cbEventAcquisitionPauseLiveEvents, "Checked");
        }

        /// <summary>
        /// Entry point for every finished event, whether it comes from the listener side or from
        /// joined debug strings. It registers the process and source in the settings before adding
        /// the event, so new ones reach the filter lists through AfterModified. It can run on the
        /// timer thread.
        /// </summary>
        internal void AddTraceEvent(TraceEvent traceEvent)
        {
            // Events that arrive after the form has been disposed are dropped instead of reaching
            // disposed controls.
            if (this.IsDisposed) return;
            this.m_settings.Processes.Register(traceEvent.Process);
            this.m_settings.Sources.Register(traceEvent.Source);
            // Content is null until TraceLogViewerForm_Load assigns it, so this must not run
            // before Load.
            this.telvLiveEvents.Content.Add(traceEvent);
        }



        // *** STARTUP METHODS ***

        private void DetermineStartMode()
        {
            // Comparing these two assemblies decides the mode: standalone if the viewer is itself
            // the executable, listener otherwise.
            Assembly theAssembly = Assembly.GetAssembly(typeof(TraceLogViewerForm));
            Assembly entryAssembly = Assembly.GetEntryAssembly();

            Version version = theAssembly.GetName().Version;
            string majorString, minorString, buildString, versionString;
            majorString = version.Major.ToString("#0");
            minorString = version.Minor.ToString("#00");
            buildString = version.Build.ToString("#00");
            versionString = majorString + '.' + minorString + '.' + buildString;
            if (0 < version.Revision) {
                versionString += '.' + version.Revision.ToString();
            }
            this.Text = "TraceLogViewer " + versionString;

            if (entryAssembly == theAssembly) {
                // started in a stand alone mode
                this.m_standaloneMode = true;
                try {
                    // In standalone mode the only source of events is DebugMonitor calling
                    // DebugMonitor_OnOutputDebugString. If starting it fails, the user sees the
                    // error and the application is asked to exit.
                    DebugMonitor.Start(DebugMonitor_OnOutputDebugString);
                    this.Text += " - Not connected to a process; listening for debug strings";
                }
                catch (Exception exc) {
                    MessageBox.Show(exc.Message, "TraceLogViewer - Standalone", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                }
            } else {
                this.m_standaloneMode = false;
                // GetEntryAssembly can return null when no managed entry point exists, so the
                // title then names no application.
                if (null != entryAssembly) {
                    this.Text += " - Connected to '" + Path.GetFileNameWithoutExtension(entryAssembly.Location) + "' as a TraceListener";
                } else {
                    this.Text += " - Connected to unknown application as a TraceListener";
                }
            }
        }


        // *** EVENT QUEUE METHODS ***

        private void DebugMonitor_OnOutputDebugString(int pid, string text)
        {
            // While paused, incoming strings are discarded, not buffered, so nothing sent during
            // the pause appears later.
            if (this.cbEventAcquisitionPauseLiveEvents.Checked) {
                // Dismiss the message. For ex.: because of a huge log folder loaded in "Stand Alone" mode and a lot of events are coming in...
                return;
            }

            // The timestamp is the moment the string was received here, not when the other process
            // produced it.
            var dsi = new DebugStringInfo(DateTime.Now, pid, text);
            this.EnqueueDebugString(dsi);
        }

        /// <summary>
        /// Stops the timer first so that another tick cannot start a second drain on another pool
        /// thread while this one is still running. Each item is dequeued under the lock but
        /// processed outside it, so the producer is blocked only for single enqueues. The loop ends
        /// on an empty queue, and then the 50 ms period is set again.
        /// </summary>
        private void EmptyEventQueue(object state)
        {
            this.m_EmptyQueueTimer.Change(Timeout.Infinite, Timeout.Infinite);
            for (; ; ) {
                DebugStringInfo newDebugStringInfo;
                lock (this.m_EventQueue) {
                    if (0 == this.m_EventQueue.Count) {
                        break;
                    }
                    newDebugStringInfo = this.m_EventQueue.Dequeue();
                }
                this.AddDebugString(newDebugStringInfo);
            }
            this.m_EmptyQueueTimer.Change(EmptyQueuePeriodMS, EmptyQueuePeriodMS);
        }

        /// <summary>
        /// Producer side of the queue; the lock is held only for the enqueue.
        /// </summary>
        private void EnqueueDebugString(DebugStringInfo newDebugStringInfo)
        {
            lock (this.m_EventQueue) {
                this.m_EventQueue.Enqueue(newDebugStringInfo);
            }
        }

        /// <summary>
        /// Joins debug-string fragments per pid. For example, pid 42 sends "abc", which is not
        /// finished and is stored. Then "def" arrives; if CanBeCompletedBy accepts it, the text
        /// becomes "abcdef", and if that IsFinished it is emitted and removed. If "def" cannot
        /// complete "abc", "abc" is emitted as it is, and "def" becomes the pending entry and is
        /// checked for completion itself.
        /// </summary>
        private void AddDebugString(DebugStringInfo newDebugStringInfo)
        {
            lock (this.m_UncompletedDebugStringInfos) {
                int pid = newDebugStringInfo.Pid;
                DebugStringInfo currentDebugStringInfo;
                if (this.m_UncompletedDebugStringInfos.TryGetValue(pid, out currentDebugStringInfo)) {
                    if (currentDebugStringInfo.CanBeCompletedBy(newDebugStringInfo)) {
                        currentDebugStringInfo.Text += newDebugStringInfo.Text;
                    } else {
                        this.AddTraceEvent(TraceEvent.FromDebugString(currentDebugStringInfo));
                        this.m_UncompletedDebugStringInfos[pid] = newDebugStringInfo;
                    }
                } else {
                    this.m_UncompletedDebugStringInfos[pid] = newDebugStringInfo;
                }
                // Checks whichever entry is now pending, whether merged, replaced or new, so a
                // string that is complete on arrival is emitted at once and never kept.
                if (this.m_UncompletedDebugStringInfos[pid].IsFinished()) {
                    this.AddTraceEvent(TraceEvent.FromDebugString(this.m_UncompletedDebugStringInfos[pid]));
                    this.m_UncompletedDebugStringInfos.Remove(pid);
                }
            }
        }

        // *** SETTINGS METHODS ***

        private void LoadSettings()
        {
            // LoadFromXml returns "" on success. Any other text counts as a failure; the message
            // is shown and the current settings are written back to disk.
            string errorMessage = this.m_settings.LoadFromXml();
            if ("" != errorMessage) {
                MessageBox.Show(string.Concat(new object[] { "Failed to load TraceLogViewer Settings. Creating default settings.\n\n", errorMessage }));
                this.m_settings.StoreToXml();
            }
            // The lists are filled before the window position is applied. The position and size
            // handlers are attached only later in Load, so restoring bounds here does not write
            // them back.
            this.UpdateSettingsUI();
            this.UpdatePositionSettings();
        }

        private void SaveSettings()
        {
            // StoreToXml follows the same convention as LoadFromXml: "" means success, and
            // anything else is shown to the user.
            string errorMessage = this.m_settings.StoreToXml();
            if ("" != errorMessage) {
                MessageBox.Show("Failed to save TraceLogViewer Settings.\n" + errorMessage);
            }
        }

        /// <summary>
        /// Stopping the timer keeps it from ticking again while an error MessageBox runs its own
        /// message loop. Saving happens only when Version has moved since the last save. The
        /// generation is recorded before saving, so a failed save is not retried until the settings
        /// change again.
        /// </summary>
        private void SaveSettingsTimerTick(object sender, EventArgs e)
        {
            this.m_SaveSettingsTimer.Stop();
            if (this.m_SavedSettingsGeneration != this.m_settings.Version) {
                this.m_SavedSettingsGeneration = this.m_settings.Version;
                this.SaveSettings();
            }
            this.m_SaveSettingsTimer.Start();
        }

        /// <summary>
        /// Contains uses the item's equality, so a process that is already listed is not added
        /// twice. Setting the check raises ItemCheck, which writes the same Enabled value back. The
        /// new item becomes the selection.
        /// </summary>
        private void AddProcessToCheckedListBoxIfNew(TraceEventProcess traceEventProcess)
        {
            if (!this.clbProcesses.Items.Contains(traceEventProcess)) {
                int index = this.clbProcesses.Items.Add(traceEventProcess);
                this.clbProcesses.SetItemChecked(index, traceEventProcess.Enabled);
                this.clbProcesses.SelectedItem = this.clbProcesses.Items[index];
            }
        }

        /// <summary>
        /// Same pattern as for processes. Selecting the new source raises
        /// clbSources_SelectedIndexChanged, which loads that source into the type boxes and text
        /// filter lists, so the last source added ends up shown.
        /// </summary>
        private void AddSourceToCheckedListBoxIfNew(TraceEventSource traceEventSource)
        {
            if (!this.clbSources.Items.Contains(traceEventSource)) {
                int index = this.clbSources.Items.Add(traceEventSource);
                this.clbSources.SetItemChecked(index, traceEventSource.Enabled);
                this.clbSources.SelectedItem = this.clbSources.Items[index];
            }
        }

        /// <summary>
        /// AfterModified can fire on the timer thread through Register in AddTraceEvent, so the
        /// call is re-run on the UI thread with Invoke, which blocks until the UI has finished.
        /// </summary>
        private void UpdateSettingsUI()
        {
            if (this.InvokeRequired) {
                this.Invoke(new MethodInvoker(this.UpdateSettingsUI));
                return;
            }

            // The two AnySource entries are added first so that they stay at the top of the list.
            this.AddSourceToCheckedListBoxIfNew(this.m_settings.Sources.AnySourceAllowOnly);
            this.AddSourceToCheckedListBoxIfNew(this.m_settings.Sources.AnySourceAllowAlso);

            // Sorted by name, but only entries that are new to the list get added. A source first
            // seen after the initial fill is appended at the end rather than placed in order.
            // Nothing is ever removed here.
            var sources = new List<TraceEventSource>(this.m_settings.Sources);
            sources.Sort((x, y) => string.Compare(x.Name, y.Name));
            foreach (TraceEventSource source in sources) {
                this.AddSourceToCheckedListBoxIfNew(source);
            }
            var processes = new List<TraceEventProcess>(this.m_settings.Processes);
            processes.Sort((x, y) => string.Compare(x.Name, y.Name));
            foreach (TraceEventProcess process in processes) {
                this.AddProcessToCheckedListBoxIfNew(process);
            }

            // Overwrites the storage text boxes with the stored values, discarding any edits not
            // yet applied. Setting Checked raises the handlers, which write the same values back.
            this.tbEventStorageFolder.Text = this.m_settings.Storage.Folder;
            this.tbEventStorageFile.Text = this.m_settings.Storage.File;
            this.cbEventStorageAutoSave.Checked = this.m_settings.Storage.AutoSave;
            this.rbEventStorageRelative.Checked = this.m_settings.Storage.IsRelativePath;
            this.rbEventStorageAbsolute.Checked = !this.m_settings.Storage.IsRelativePath;

            // "Load..." opens its dialog in the storage folder as it is stored, which may be
            // relative.
            this.openFileDialog.InitialDirectory = this.m_settings.Storage.Folder;
        }

        /// <summary>
        /// Restores the saved window bounds and state, moving the window back on screen if too
        /// little of it would be visible. Called from LoadSettings once the settings are loaded.
        /// </summary>
        private void UpdatePositionSettings()
        {
            try {
                if (0 == this.m_settings.General.Size.Height) {
                    // Invalid settings file or none at all...
                    this.RememberPositionSettings();
                }

                this.SuspendLayout();
                // The saved bounds. When they already equal the current DesktopBounds, the
                // on-screen check below is skipped.
                Rectangle bounds = new Rectangle(this.m_settings.General.Location, this.m_settings.General.Size);

                // Prevent the window being placed off-scrren.
                if (this.DesktopBounds != bounds) {
                    Screen[] screens = Screen.AllScreens;
                    bool foundScreen = false;
                    foreach (Screen screen in screens) {
                        Rectangle screenArea = screen.Bounds;
                        int screenSize = screenArea.Height * screenArea.Width;
                        Rectangle overlapping = screenArea;
                        overlapping.Intersect(bounds);
                        int overlappingSize = overlapping.Height * overlapping.Width;
                        double overlappingSizePercentage = (double)overlappingSize / (double)screenSize;
                        // A screen counts if the window covers at least 4% of that screen's area.
                        // On a 1920x1080 screen (2,073,600 px), an overlap of 300x300 = 90,000 px
                        // is 4.3% and passes, while 200x300 = 60,000 px is 2.9% and does not.
                        if (0.04 <= overlappingSizePercentage) {
                            foundScreen = true;
                            break;
                        }
                    }
                    if (!foundScreen) {
                        // Fallback: the first screen shrunk by 50 px on each side; 1920x1080 at
                        // (0,0) becomes 1820x980 at (50,50).
                        bounds = screens[0].Bounds;
                        bounds.Inflate(-50, -50);
                    }
                    this.DesktopBounds = bounds;
                }
                if (this.WindowState != this.m_settings.General.WindowState) {
                    // A saved minimized state is restored as normal, so the window never opens
                    // minimized.
                    if (this.m_settings.General.WindowState == FormWindowState.Minimized) {
                        this.WindowState = FormWindowState.Normal;
                    } else {
                        this.WindowState = this.m_settings.General.WindowState;
                    }
                }

            } finally {
                // In finally so that layout resumes even if reading screens or setting bounds
                // throws.
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Writes one type flag into the selected source; with no selection it does nothing. It
        /// also runs when clbSources_SelectedIndexChanged loads the boxes, writing back the values
        /// it just read.
        /// </summary>
        private void UpdateSelectedSourceSettings(bool eventTypeShouldTrace, TraceEventType eventType)
        {
            TraceEventSource selectedSource = (TraceEventSource)this.clbSources.SelectedItem;
            if (selectedSource == null)
                return;
            selectedSource.EventTypes[eventType] = eventTypeShouldTrace;
        }

        /// <summary>
        /// Any change to the settings model refreshes the lists and storage fields.
        /// UpdateSettingsUI handles the thread switch.
        /// </summary>
        private void Settings_AfterModified(ModificationManager sender)
        {
            this.UpdateSettingsUI();
        }

        /// <summary>
        /// Returns "" when the folder and file can form a path, otherwise a message for the user.
        /// It does not check whether anything exists on disk. The file must be a bare name:
        /// "logs\a.log" gives "a.log" from GetFileName, which differs from the input, so it is
        /// rejected.
        /// </summary>
        private static string ValidateLogFilePath(string folder, string file)
        {
            string folderPath = folder;
            try {
                // The result is unused; only an ArgumentException for an invalid path matters
                // here.
                Path.IsPathRooted(folderPath);
            } catch (ArgumentException ex) {
                return "The folder path '" + folderPath + "' is not valid.\nAdditional info: '" + ex.Message + "'";
            }

            string simpleFileName = file;
            try {
                if (Path.GetFileName(simpleFileName) != simpleFileName) {
                    return "The file name '" + simpleFileName + "' is not valid.\nAdditional info: 'Just the file name should be entered.'";
                }
            } catch (ArgumentException ex) {
                return "The file name '" + simpleFileName + "' is not valid.\nAdditional info: '" + ex.Message + "'";
            }

            string fullFilePath;
            try {
                fullFilePath = Path.Combine(folderPath, simpleFileName);
                // As above, called only to get an ArgumentException for the combined path.
                Path.IsPathRooted(fullFilePath);
            } catch (ArgumentException ex) {
                return "The folder '" + folderPath + "'and the file '" + simpleFileName + "' do not combine to a valid path.\nAdditional info: '" + ex.Message + "'";
            }

            return "";
        }

        // *** EVENT HANDLERS FOR CONTROLS ***

        private void TraceLogViewerForm_Load(object sender, EventArgs e)
        {
            // Order matters: the settings are loaded before the live list is built on them, and
            // DetermineStartMode, which starts DebugMonitor, runs only after Content is set.
            this.LoadSettings();

            this.telvLiveEvents.Content = new TraceEventList(this.m_settings);

            this.DetermineStartMode();

            // The save timer and the change, move and resize handlers are attached only after
            // loading, so loading the settings does not itself trigger a refresh or a position
            // write.
            this.m_SaveSettingsTimer = new System.Windows.Forms.Timer();
            this.m_SaveSettingsTimer.Interval = 500;
            this.m_SaveSettingsTimer.Tick += new EventHandler(this.SaveSettingsTimerTick);
            this.m_SaveSettingsTimer.Start();
            this.m_settings.AfterModified += new ModifiedEventHandler(this.Settings_AfterModified);
            this.LocationChanged += new EventHandler(this.TraceLogViewerForm_LocationChanged);
            this.SizeChanged += new EventHandler(this.TraceLogViewerForm_SizeChanged);
        }


        private void TraceLogViewerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // DebugMonitor is started only in standalone mode, so only then is it stopped.
            if (this.m_standaloneMode) {
                DebugMonitor.Stop();
            }
        }

        private void TraceLogViewerForm_LocationChanged(object sender, EventArgs e)
        {
            this.RememberPositionSettings();
        }

        private void TraceLogViewerForm_SizeChanged(object sender, EventArgs e)
        {
            this.RememberPositionSettings();
        }

        /// <summary>
        /// In Normal state, both the bounds and the state are stored. In maximized or minimized
        /// state, only the state is stored, so the last normal bounds survive for the next restore.
        /// </summary>
        private void RememberPositionSettings()
        {
            if (FormWindowState.Normal == this.WindowState) {
                this.m_settings.General.SetPosition(this.WindowState, this.DesktopBounds);
            } else {
                this.m_settings.General.SetWindowState(this.WindowState);
            }
        }

        /// <summary>
        /// The close button is enabled only when the target tab is the live tab or a file tab. The
        /// "Load..." tab is recognised by its caption. Choosing it opens the file dialog, and if
        /// the dialog is cancelled or loading fails, the tab change is cancelled. On success, that
        /// tab has become the file tab and the selection proceeds to it.
        /// </summary>
        private void tabs_Selecting(object sender, TabControlCancelEventArgs e)
        {
            this.btnCloseActiveFileTab.Enabled = this.IsFileOrMessagesTabIndex(e.TabPageIndex);

            if ("Load..." != e.TabPage.Text) return;
            DialogResult dlgResult = this.openFileDialog.ShowDialog();
            if (DialogResult.OK != dlgResult) {
                e.Cancel = true;
                this.btnCloseActiveFileTab.Enabled = true;
                return;
            }
            string filePath = this.openFileDialog.FileName;
            if (!this.LoadFile(filePath)) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Always uses the last tab, which is the "Load..." tab. On success that tab now shows the
        /// file, and a new "Load..." tab is appended. Returns false if the file could not be
        /// loaded, leaving the tabs unchanged.
        /// </summary>
        private bool LoadFile(string filePath)
        {
            TabPage newTab = this.AddToTabFromFile(tabs.TabPages[tabs.TabPages.Count - 1], filePath, this.m_settings);
            if (null == newTab) {
                this.btnCloseActiveFileTab.Enabled = true;
                return false;
            }
            tabs.TabPages.Add(newTab);
            this.btnCloseActiveFileTab.Enabled = true;
            return true;
        }

        /// <summary>
        /// Loads the file first; on an error it shows a message and returns null without touching
        /// fileMessageTab. Otherwise fileMessageTab is turned into the file view, and a fresh
        /// "Load..." tab is returned for the caller to append. The file list uses the shared
        /// settings, so the same filters apply to files and live events.
        /// </summary>
        private TabPage AddToTabFromFile(TabPage fileMessageTab, string filePath, Settings settings)
        {
            TraceEventList eventList = new TraceEventList(settings);
            string errorMessage = eventList.LoadMessagesFromFile(filePath);
            if (!string.IsNullOrEmpty(errorMessage)) {
                MessageBox.Show("Could not load trace events from file '" + filePath + "'.\nAdditional info: " + errorMessage + ".");
                return null;
            }

            TraceEventListGui eventListControl = new TraceEventListGui();
            TabPage newTab = new TabPage("Load...");
            newTab.SuspendLayout();
            newTab.Name = "tab";
            // The new "Load..." tab sits after the tab it replaces, so its TabIndex is one higher.
            newTab.TabIndex = fileMessageTab.TabIndex + 1;
            newTab.UseVisualStyleBackColor = fileMessageTab.UseVisualStyleBackColor;
            newTab.ToolTipText = "Click here to load a log file!";
            newTab.ResumeLayout(false);

            string fileName = Path.GetFileName(filePath);
            fileMessageTab.SuspendLayout();
            fileMessageTab.Controls.Add(eventListControl);
            fileMessageTab.Name = fileName;
            fileMessageTab.Text = fileName;
            // Tag keeps the event list control for this tab.
            fileMessageTab.Tag = eventListControl;
            fileMessageTab.ToolTipText = filePath;
            // Copies the live tab's padding and margin so that file tabs look like it.
            fileMessageTab.Padding = this.tabMessages.Padding;
            fileMessageTab.Margin = this.tabMessages.Margin;
            fileMessageTab.UseVisualStyleBackColor = fileMessageTab.UseVisualStyleBackColor;
            eventListControl.SuspendLayout();
            eventListControl.Name = "eventListControl";
            eventListControl.Dock = DockStyle.Fill;
            eventListControl.TabIndex = 0;
            eventListControl.Content = eventList;
            eventListControl.ResumeLayout(false);
            fileMessageTab.ResumeLayout(true);
            return newTab;
        }

        /// <summary>
        /// ItemCheck is raised before the check state changes, so e.NewValue, not the list's state,
        /// holds the value being set.
        /// </summary>
        private void clbProcesses_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            TraceEventProcess traceEventProcess = (TraceEventProcess)this.clbProcesses.Items[e.Index];
            if (traceEventProcess == null)
                return;
            traceEventProcess.Enabled = e.NewValue == CheckState.Checked;
        }

        /// <summary>
        /// Uses the new check value as well and updates the greyed look of the filter panels to
        /// match this source.
        /// </summary>
        private void clbSources_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            TraceEventSource traceEventSource = (TraceEventSource)this.clbSources.Items[e.Index];
            if (traceEventSource == null)
                return;
            traceEventSource.Enabled = e.NewValue == CheckState.Checked;
            this.SetVisualFeedbackForSourceEnabled(traceEventSource);
        }

        /// <summary>
        /// Loads every filter control from the selected source. Each Checked assignment raises its
        /// handler, which writes the same value back to this source. The text filter lists are
        /// cleared and refilled, so they never keep filters from the previously selected source.
        /// </summary>
        private void clbSources_SelectedIndexChanged(object sender, EventArgs e)
        {
            TraceEventSource selectedTraceEventSource = (TraceEventSource)this.clbSources.SelectedItem;
            if (selectedTraceEventSource == null)
                return;
            this.cbCritical.Checked = selectedTraceEventSource.EventTypes[TraceEventType.Critical];
            this.cbError.Checked = selectedTraceEventSource.EventTypes[TraceEventType.Error];
            this.cbWarning.Checked = selectedTraceEventSource.EventTypes[TraceEventType.Warning];
            this.cbInfo.Checked = selectedTraceEventSource.EventTypes[TraceEventType.Information];
            this.cbVerbose.Checked = selectedTraceEventSource.EventTypes[TraceEventType.Verbose];
            this.cbStart.Checked = selectedTraceEventSource.EventTypes[TraceEventType.Start];
            this.cbStop.Checked = selectedTraceEventSource.EventTypes[TraceEventType.Stop];
            this.cbSuspend.Checked = selectedTraceEventSource.EventTypes[TraceEventType.Suspend];
            this.cbResume.Checked = selectedTraceEventSource.EventTypes[TraceEventType.Resume];
            this.cbTransfer.Checked = selectedTraceEventSource.EventTypes[TraceEventType.Transfer];
            this.cbFilterSourceWhitelist.Checked = selectedTraceEventSource.Whitelist.Enabled;
            this.clbWhitelist.Items.Clear();
            foreach (TraceLogSettings.TextFilter textFilter in selectedTraceEventSource.Whitelist) {
                AddTextFilterToCheckedListBoxIfNew(textFilter, this.clbWhitelist);
            }
            this.cbFilterSourceBlacklist.Checked = selectedTraceEventSource.Blacklist.Enabled;
            this.clbBlacklist.Items.Clear();
            foreach (TraceLogSettings.TextFilter textFilter in selectedTraceEventSource.Blacklist) {
                AddTextFilterToCheckedListBoxIfNew(textFilter, this.clbBlacklist);
            }
            this.SetVisualFeedbackForSourceEnabled(selectedTraceEventSource);
        }

        /// <summary>
        /// Greys the type and message-match areas while the source is disabled; its settings are
        /// kept, only greyed.
        /// </summary>
        private void SetVisualFeedbackForSourceEnabled(TraceEventSource source)
        {
            Color textColor = source.Enabled ? SystemColors.WindowText : SystemColors.GrayText;
            this.gbFilterSourceEventType.ForeColor = textColor;
            this.gbFilterSourceMessageMatch.ForeColor = textColor;
            this.cbFilterSourceWhitelist.ForeColor = textColor;
            this.cbFilterSourceBlacklist.ForeColor = textColor;
            this.SetVisualFeedbackForBlackWhiteListsEnabled(source);
        }

        /// <summary>
        /// A list's text is dark only when both the source and that list are enabled; otherwise it
        /// is grey.
        /// </summary>
        private void SetVisualFeedbackForBlackWhiteListsEnabled(TraceEventSource traceEventSource)
        {
            this.clbWhitelist.ForeColor = (traceEventSource.Enabled && traceEventSource.Whitelist.Enabled)
                ? SystemColors.WindowText
                : SystemColors.GrayText;
            this.clbBlacklist.ForeColor = (traceEventSource.Enabled && traceEventSource.Blacklist.Enabled)
                ? SystemColors.WindowText
                : SystemColors.GrayText;
        }

        /// <summary>
        /// Contains prevents duplicates. SetItemChecked raises ItemCheck, which writes the filter's
        /// own Enabled value back. The added filter becomes the selection.
        /// </summary>
        private static void AddTextFilterToCheckedListBoxIfNew(TraceLogSettings.TextFilter textFilter, CheckedListBox clb)
        {
            if (!clb.Items.Contains(textFilter)) {
                var index = clb.Items.Add(textFilter);
                clb.SetItemChecked(index, textFilter.Enabled);
                clb.SelectedItem = clb.Items[index];
            }
        }

        /// <summary>
        /// Each of the ten type handlers forwards its box and the matching TraceEventType to the
        /// selected source.
        /// </summary>
        private void cbCritical_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateSelectedSourceSettings(this.cbCritical.Checked, TraceEventType.Critical);
        }

        private void cbError_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateSelectedSourceSettings(this.cbError.Checked, TraceEventType.Error);
        }

        private void cbWarning_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateSelectedSourceSettings(this.cbWarning.Checked, TraceEventType.Warning);
        }

        private void cbInfo_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateSelectedSourceSettings(this.cbInfo.Checked, TraceEventType.Information);
        }

        private void cbVerbose_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateSelectedSourceSettings(this.cbVerbose.Checked, TraceEventType.Verbose);
        }

        private void cbStart_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateSelectedSourceSettings(this.cbStart.Checked, TraceEventType.Start);
        }

        private void cbStop_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateSelectedSourceSettings(this.cbStop.Checked, TraceEventType.Stop);
        }

        private void cbSuspend_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateSelectedSourceSettings(this.cbSuspend.Checked, TraceEventType.Suspend);
        }

        private void cbResume_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateSelectedSourceSettings(this.cbResume.Checked, TraceEventType.Resume);
        }

        private void cbTransfer_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateSelectedSourceSettings(this.cbTransfer.Checked, TraceEventType.Transfer);
        }

        /// <summary>
        /// Resolves the folder text, relative to the application home directory if needed,
        /// normalises it, and opens the folder browser there. After OK, the folder is stored as an
        /// absolute or relative path according to the radio buttons, and it goes into the settings
        /// at once, without Apply.
        /// </summary>
        private void btnEventStorageSelectFolder_Click(object sender, EventArgs e)
        {
            string folder = this.tbEventStorageFolder.Text;
            string homeDirectory = TraceLogViewerHelpers.GetApplicationHomeDirectory();

            string fullFolder;
            try {
                // The folder is allowed to be just a relative or partially invalid path
                // Thats the ui's job to feed in valid absolute paths
                if (Path.IsPathRooted(folder)) {
                    fullFolder = folder;
                } else {
                    fullFolder = Path.Combine(homeDirectory, folder);
                }
            } catch (ArgumentException ex) {
                MessageBox.Show("The folder path '" + folder + "' is not valid.\nAdditional info: '" + ex.Message + "'");
                return;
            }

            string validatedFolder;
            try {
                // GetFullPath throws for paths it cannot handle; the permission case gets its own
                // message.
                validatedFolder = Path.GetFullPath(fullFolder);
            } catch (System.Security.SecurityException ex) {
                MessageBox.Show("You do not have the required permissions to access '" + fullFolder + "'.\nAdditional info '" + ex.Message + "'");
                return;
            } catch (Exception ex) {
                MessageBox.Show("The folder path '" + folder + "' is not valid.\nAdditional info: '" + ex.Message + "'");
                return;
            }

            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = validatedFolder;
            DialogResult dlgResult = folderBrowserDialog.ShowDialog();
            if (DialogResult.OK != dlgResult)
                return;

            string newFolder = folderBrowserDialog.SelectedPath;
            if (this.rbEventStorageAbsolute.Checked) {
                this.tbEventStorageFolder.Text = newFolder;
            } else {
                string relPath = TraceLogViewerHelpers.GetRelativePath(homeDirectory, newFolder);
                // "" from GetRelativePath means no relative form was produced, so the absolute
                // path is kept.
                if ("" == relPath) {
                    this.tbEventStorageFolder.Text = newFolder;
                } else {
                    this.tbEventStorageFolder.Text = relPath;
                }
            }
            this.m_settings.Storage.Folder = this.tbEventStorageFolder.Text;
        }

        private void btnEventStorageSelectFile_Click(object sender, EventArgs e)
        {
            string folder = this.tbEventStorageFolder.Text;
            string fullFolder;
            try {
                // GetFullPath resolves a relative folder against the process's current directory
                // here.
                fullFolder = Path.GetFullPath(folder);
            } catch (System.Security.SecurityException ex) {
                MessageBox.Show("You do not have the required permissions to access '" + folder + "'.\nAdditional info '" + ex.Message + "'");
                return;
            } catch (Exception ex) {
                MessageBox.Show("The folder path '" + folder + "' is not valid.\nAdditional info: '" + ex.Message + "'");
                return;
            }

            this.saveFileDialog.InitialDirectory = fullFolder;
            this.saveFileDialog.FileName = this.tbEventStorageFile.Text;
            DialogResult dlgResult = this.saveFileDialog.ShowDialog();
            if (DialogResult.OK != dlgResult)
                return;
            // Only the file name is kept; the folder is set separately.
            this.tbEventStorageFile.Text = Path.GetFileName(this.saveFileDialog.FileName);
            this.m_settings.Storage.File = this.tbEventStorageFile.Text;
        }

        private void cbEventStorageAutoSave_CheckedChanged(object sender, EventArgs e)
        {
            // Stored immediately; Apply and Undo cover only the folder and file texts.
            this.m_settings.Storage.AutoSave = this.cbEventStorageAutoSave.Checked;
        }

        private void rbEventStorageRelative_CheckedChanged(object sender, EventArgs e)
        {
            // Only the Relative button has a handler; in a group the two buttons change together,
            // so this one event covers both.
            this.m_settings.Storage.IsRelativePath = this.rbEventStorageRelative.Checked;
        }

        /// <summary>
        /// Validates the typed folder and file, then rewrites the folder in the chosen form.
        /// Absolute means combined with the home directory and normalised. Relative falls back to
        /// the text as typed when GetRelativePath returns "". Both values are then written to the
        /// settings.
        /// </summary>
        private void btnSettingsEventStorageApply_Click(object sender, EventArgs e)
        {
            string folder = this.tbEventStorageFolder.Text;
            string file = this.tbEventStorageFile.Text;

            string errorMessage = ValidateLogFilePath(folder, file);
            if (!string.IsNullOrEmpty(errorMessage)) {
                MessageBox.Show(errorMessage);
                return;
            }
            string homeDirectory = TraceLogViewerHelpers.GetApplicationHomeDirectory();
            if (this.rbEventStorageAbsolute.Checked) {
                string fullFolderPath;
                try {
                    if (Path.IsPathRooted(folder)) {
                        fullFolderPath = folder;
                    } else {
                        fullFolderPath = Path.Combine(homeDirectory, folder);
                    }
                    fullFolderPath = TraceLogViewerHelpers.GetNormalizedPath(fullFolderPath);
                } catch (ArgumentException ex) {
                    MessageBox.Show("Could not make an absolute folder path from home dirctory '" + homeDirectory + "' and path '" + folder + "'.\nAdditional info: '" + ex.Message + "'");
                    return;
                }
                this.tbEventStorageFolder.Text = fullFolderPath;
            } else {
                string relPath = TraceLogViewerHelpers.GetRelativePath(homeDirectory, folder);
                if ("" == relPath) {
                    this.tbEventStorageFolder.Text = folder;
                } else {
                    this.tbEventStorageFolder.Text = relPath;
                }
            }
            this.m_settings.Storage.Folder = this.tbEventStorageFolder.Text;
            this.m_settings.Storage.File = this.tbEventStorageFile.Text;
        }

        private void btnSettingsEventStorageUndo_Click(object sender, EventArgs e)
        {
            // Restores only the folder and file texts from the settings; the auto-save box and the
            // path form were already stored when changed.
            this.tbEventStorageFolder.Text = this.m_settings.Storage.Folder;
            this.tbEventStorageFile.Text = this.m_settings.Storage.File;
        }

        /// <summary>
        /// On the live tab at index 1, the events are cleared but the tab stays. A file tab is
        /// cleared and removed. For example, with tabs [Settings, Live, a.log, Load...] and a.log
        /// selected, tab 1 is selected, the a.log list is cleared and tab 2 is removed.
        /// </summary>
        private void btnClearActiveTab_Click(object sender, EventArgs e)
        {
            int selectedTabIndex = this.tabs.SelectedIndex;
            if (!this.IsFileOrMessagesTabIndex(selectedTabIndex)) return;
            if (1 == selectedTabIndex) {
                this.telvLiveEvents.Content.Clear();
                return;
            }

            // The previous tab is selected before removal so that the selection does not fall onto
            // another tab after RemoveAt.
            this.tabs.SelectTab(selectedTabIndex - 1);
            TabPage selectedTabPage = this.tabs.TabPages[selectedTabIndex];
            foreach (Control searchControl in selectedTabPage.Controls) {
                if (searchControl is TraceEventListGui) {
                    ((TraceEventListGui)searchControl).Content.Clear();
                }
            }
            this.tabs.TabPages.RemoveAt(selectedTabIndex);
        }

        /// <summary>
        /// The valid range is 1 to Count-2, which excludes the settings tab and the final "Load..."
        /// tab. With 4 tabs, only indexes 1 and 2 pass.
        /// </summary>
        private bool IsFileOrMessagesTabIndex(int selectedTabIndex)
        {
            int maxTabIndex = this.tabs.TabPages.Count - 1;
            if (selectedTabIndex < 1 || maxTabIndex <= selectedTabIndex)
                return false;
            return true;
        }



        /// <summary>
        /// Each assignment raises that box's handler, so the selected source is updated for every
        /// type.
        /// </summary>
        private void SetAllFilterCheckBoxes(bool value)
        {
            this.cbCritical.Checked = value;
            this.cbError.Checked = value;
            this.cbWarning.Checked = value;
            this.cbInfo.Checked = value;
            this.cbVerbose.Checked = value;
            this.cbStart.Checked = value;
            this.cbStop.Checked = value;
            this.cbSuspend.Checked = value;
            this.cbResume.Checked = value;
            this.cbTransfer.Checked = value;
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            this.SetAllFilterCheckBoxes(true);
        }

        private void btnSelectNone_Click(object sender, EventArgs e)
        {
            this.SetAllFilterCheckBoxes(false);
        }

        /// <summary>
        /// "Problems" means Critical, Error and Warning only; every other type is turned off for
        /// the selected source.
        /// </summary>
        private void btnSelectProblems_Click(object sender, EventArgs e)
        {
            this.cbCritical.Checked = true;
            this.cbError.Checked = true;
            this.cbWarning.Checked = true;
            this.cbInfo.Checked = false;
            this.cbVerbose.Checked = false;
            this.cbStart.Checked = false;
            this.cbStop.Checked = false;
            this.cbSuspend.Checked = false;
            this.cbResume.Checked = false;
            this.cbTransfer.Checked = false;
        }

        private void btnCloseActiveFileTab_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            // The button has no text, so its "x" is drawn here in black at a small offset.
            graphics.DrawString("x", this.btnCloseActiveFileTab.Font, Brushes.Black, 2F, 0F);
        }

        private void btnClearSources_Click(object sender, EventArgs e)
        {
            // The data binding normally keeps this button disabled unless paused; this is the
            // check for the case where it is clicked anyway.
            if (!this.cbEventAcquisitionPauseLiveEvents.Checked) {
                throw new ApplicationException("Live Acquisition must be disabled!");
            }
            
            // Clear filter text boxes
            this.tbNewWhitelistText.Clear();
            this.tbNewBlacklistText.Clear();

            // Reinit settings
            this.m_settings.Sources.Clear();
            this.m_settings.Processes.Clear();

            // The two AnySource entries remain as objects and are reset without notification, so
            // no refresh happens half-way through the reset.
            this.m_settings.Sources.AnySourceAllowAlso.DisableWithoutNotification();
            this.m_settings.Sources.AnySourceAllowAlso.Whitelist.Clear();
            this.m_settings.Sources.AnySourceAllowAlso.Whitelist.DisableWithoutNotification();
            this.m_settings.Sources.AnySourceAllowAlso.Blacklist.Clear();
            this.m_settings.Sources.AnySourceAllowAlso.Blacklist.DisableWithoutNotification();
            this.m_settings.Sources.AnySourceAllowAlso.EventTypes.ResetWithoutNotification();

            this.m_settings.Sources.AnySourceAllowOnly.DisableWithoutNotification();
            this.m_settings.Sources.AnySourceAllowOnly.Whitelist.Clear();
            this.m_settings.Sources.AnySourceAllowOnly.Whitelist.DisableWithoutNotification();
            this.m_settings.Sources.AnySourceAllowOnly.Blacklist.Clear();
            this.m_settings.Sources.AnySourceAllowOnly.Blacklist.DisableWithoutNotification();
            this.m_settings.Sources.AnySourceAllowOnly.EventTypes.ResetWithoutNotification();

            // Clear the visible filter settings.
            this.clbSources.Items.Clear();
            this.clbProcesses.Items.Clear();

            // always add to list on init, even if not actually tracing at all
            this.m_settings.Sources.AddOnTheFly = true;
            this.m_settings.Processes.AddOnTheFly = true;
            this.m_settings.Sources.TriggerNotifaction();
            this.m_settings.Processes.TriggerNotifaction();
            // AddOnTheFly is on only during the triggered notification, and off again afterwards.
            this.m_settings.Sources.AddOnTheFly = false;
            this.m_settings.Processes.AddOnTheFly = false;

            // Refills the lists; at this point they hold the two AnySource entries.
            this.UpdateSettingsUI();
        }

        private void TraceLogViewerForm_DragDrop(object sender, DragEventArgs e)
        {
            // Only file drops get here, because DragEnter rejects other data.
            string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (1 != fileNames.Length) {
                MessageBox.Show("Can only open one file at a time. You dropped " + fileNames.Length + " files.");
                return;
            }
            if (this.LoadFile(fileNames[0])) {
                // After a successful load, the file tab is second from last, because the new
                // "Load..." tab has been appended after it.
                this.tabs.SelectedTab = this.tabs.TabPages[this.tabs.TabCount - 2];
            }
        }

        private void TraceLogViewerForm_DragEnter(object sender, DragEventArgs e)
        {
            // Copy is offered only for file lists; anything else shows the no-drop cursor.
            if (null != e.Data && e.Data.GetDataPresent(DataFormats.FileDrop)) {
                e.Effect = DragDropEffects.Copy;
            } else {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Needs both text and a selected source. A null result from Register adds nothing to the
        /// list. The text box keeps its text after the add.
        /// </summary>
        private void btnAddWhitelistText_Click(object sender, EventArgs e)
        {
            string whitelistText = this.tbNewWhitelistText.Text;
            if (string.IsNullOrEmpty(whitelistText))
                return;
            TraceEventSource source = (TraceEventSource)clbSources.SelectedItem;
            if (null == source)
                return;

            TraceLogSettings.TextFilter whitelistTextFilter = source.Whitelist.Register(whitelistText);
            if (null == whitelistTextFilter)
                return;
            AddTextFilterToCheckedListBoxIfNew(whitelistTextFilter, this.clbWhitelist);
        }

        /// <summary>
        /// Same flow as the whitelist add, but for the blacklist of the selected source.
        /// </summary>
        private void btnAddBlacklistText_Click(object sender, EventArgs e)
        {
            string blacklistText = this.tbNewBlacklistText.Text;
            if (string.IsNullOrEmpty(blacklistText))
                return;
            TraceEventSource source = (TraceEventSource)clbSources.SelectedItem;
            if (null == source)
                return;

            TraceLogSettings.TextFilter blacklistTextFilter = source.Blacklist.Register(blacklistText);
            if (null == blacklistTextFilter)
                return;
            AddTextFilterToCheckedListBoxIfNew(blacklistTextFilter, this.clbBlacklist);
        }

        /// <summary>
        /// Also raised when clbSources_SelectedIndexChanged loads a source, which writes back the
        /// same value.
        /// </summary>
        private void cbFilterSourceWhitelist_CheckedChanged(object sender, EventArgs e)
        {
            TraceEventSource source = (TraceEventSource)clbSources.SelectedItem;
            if (null == source)
                return;
            source.Whitelist.Enabled = this.cbFilterSourceWhitelist.Checked;
            this.SetVisualFeedbackForBlackWhiteListsEnabled(source);
        }

        private void cbFilterSourceBlacklist_CheckedChanged(object sender, EventArgs e)
        {
            TraceEventSource source = (TraceEventSource)clbSources.SelectedItem;
            if (null == source)
                return;
            source.Blacklist.Enabled = this.cbFilterSourceBlacklist.Checked;
            this.SetVisualFeedbackForBlackWhiteListsEnabled(source);
        }

        private void clbWhitelist_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            TraceLogSettings.TextFilter textFilter = (TraceLogSettings.TextFilter)clbWhitelist.Items[e.Index];
            if (null == textFilter)
                return;

            // NewValue is used because ItemCheck is raised before the change takes effect.
            textFilter.Enabled = (e.NewValue == CheckState.Checked);
        }

        private void clbBlacklist_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            TraceLogSettings.TextFilter textFilter = (TraceLogSettings.TextFilter)clbBlacklist.Items[e.Index];
            if (null == textFilter)
                return;
            textFilter.Enabled = (e.NewValue == CheckState.Checked);
        }

        /// <summary>
        /// Delete removes the selected filter from the source's whitelist by its Text and then from
        /// the list.
        /// </summary>
        private void clbWhitelist_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Delete != e.KeyCode) {
                return;
            }

            TraceEventSource source = (TraceEventSource)clbSources.SelectedItem;
            if (null == source) {
                return;
            }

            TraceLogSettings.TextFilter selectedWhitelistFilter = (TraceLogSettings.TextFilter)clbWhitelist.SelectedItem;
            if (null == selectedWhitelistFilter) {
                return;
            }

            source.Whitelist.Unregister(selectedWhitelistFilter.Text);
            RemoveFromCheckedListBox(this.clbWhitelist, selectedWhitelistFilter);
        }

        /// <summary>
        /// Same as the whitelist Delete handling, for the blacklist.
        /// </summary>
        private void clbBlacklist_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Delete != e.KeyCode) {
                return;
            }

            TraceEventSource source = (TraceEventSource)clbSources.SelectedItem;
            if (null == source) {
                return;
            }

            TraceLogSettings.TextFilter selectedBlacklistFilter = (TraceLogSettings.TextFilter)clbBlacklist.SelectedItem;
            if (null == selectedBlacklistFilter) {
                return;
            }

            source.Blacklist.Unregister(selectedBlacklistFilter.Text);
            RemoveFromCheckedListBox(this.clbBlacklist, selectedBlacklistFilter);
        }

        /// <summary>
        /// Keeps a nearby item selected after removal. With 3 items and index 2 removed, Min(1, 2)
        /// = 1 selects the new last item. Removing the only item gives Min(-1, 0) = -1, so nothing
        /// is selected.
        /// </summary>
        private static void RemoveFromCheckedListBox(CheckedListBox checkedListBox, TraceLogSettings.TextFilter textFilter)
        {
            int selectedIndex = checkedListBox.SelectedIndex;
            checkedListBox.Items.Remove(textFilter);
            selectedIndex = Math.Min(checkedListBox.Items.Count - 1, selectedIndex);
            if (-1 != selectedIndex) {
                checkedListBox.SelectedIndex = selectedIndex;
            }
        }

        /// <summary>
        /// The live tab's caption shows whether incoming strings are being dropped.
        /// </summary>
        private void cbEventAcquisitionPauseLiveEvents_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbEventAcquisitionPauseLiveEvents.Checked) {
                this.tabMessages.Text = "Events (Paused)";
            } else {
                this.tabMessages.Text = "Events (Live)";
            }
        }

        private void tbNewWhitelistText_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the text box does the same as clicking Add.
            if (Keys.Return == e.KeyCode) {
                this.btnAddWhitelistText_Click(sender, EventArgs.Empty);
            }
        }

        private void tbNewBlacklistText_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Return == e.KeyCode) {
                this.btnAddBlacklistText_Click(sender, EventArgs.Empty);
            }
        }
    }
}
