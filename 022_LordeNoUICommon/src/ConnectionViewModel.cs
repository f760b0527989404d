/*
 * Presents one ILogicConnection to the UI. It listens to the connection's state and device-data
 * events and mirrors them into change-notifying properties. It builds a new DeviceDataViewModel
 * whenever the device data changes and re-raises both kinds of change as its own events. A
 * DeviceControlViewModel created in the constructor receives each change before the titles are
 * refreshed, and its connection-kind event picks the selected tab. Tab titles, the window title
 * and ConnectionType are recomputed from the model on demand, and only the active connection
 * writes the window title.
 */
namespace LordeNo.UI.Common
{
	using System;
	using System.Linq.Expressions;
	using System.Windows.Threading;
	using LordeNo.Configuration.Contracts;
	using LordeNo.Contracts.DataProvider;
	using LordeNo.Contracts.Logic;
	using LordeNo.Localization;
	using LordeNo.Localization.Setup;
	using LordeNo.Localization.UI;
	using GardeVik.Tools.TraceLog;

	public class ConnectionViewModel : ViewModelBase
	{
		protected static readonly Source s_Log = new Source("UI.Common.ConnectionViewModel");

		private int m_SelectedTabIndex;

		private ELogicConnectionState m_ConnectionState;

		private DeviceDataViewModel m_DeviceData;

		private EConnectionType m_ConnectionType;

		/// <summary>
		/// SelectedTabIndex holds these members cast to int, so Device is 0, Setup 1, Logger 2 and
		/// Monitoring 5; reordering them changes which index each selection writes.
		/// </summary>
		private enum ETabs
		{
			Device,
			Setup,
			Logger,
			Snaps,
			Measure,
			Monitoring,
			Totalizer
		}

		public ConnectionViewModel(ILogicConnection connection)
			: base(string.Empty)
		{
			this.m_SelectedTabIndex = 0;
			this.Model = connection;
			// Both model events go to handlers that rebuild this object's state before raising its
			// own matching events.
			this.Model.ConnectionStateChanged += this.StateChanged;
			this.Model.DeviceDataChanged += this.DeviceDataChanged;
			this.DeviceControl = new DeviceControlViewModel(this);
			this.DeviceControl.DeviceControlStatusInfosChanged += this.DeviceControlStatusInfosChanged;
			this.DeviceControl.ConnectionKindViewModel.ConnectionKindChanged += this.ConnectionKindChanged;
			// No device data exists yet, so GetConnectionType returns None here; later changes go
			// through the ConnectionType setter and notify bindings.
			this.m_ConnectionType = this.GetConnectionType();
			// Does nothing unless this instance is already the active connection.
			this.UpdateWindowTitle();
		}

		public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

		public event EventHandler<ActiveDeviceDataChangedEventArgs> ActiveDeviceDataChanged;

		public event EventHandler<EventArgs> CloseConnectionRequested;

		public ILogicConnection Model { get; private set; }

		public DeviceControlViewModel DeviceControl { get; set; }

		public bool IsVirtualConnection
		{
			get
			{
				return this.Model.IsVirtualConnection;
			}
		}

		public int SelectedTabIndex
		{
			get
			{
				return this.m_SelectedTabIndex;
			}

			set
			{
				// An equal value returns early so bindings get no redundant change notification;
				// the other setters here follow the same rule.
				if (value == this.m_SelectedTabIndex)
				{
					return;
				}

				this.m_SelectedTabIndex = value;
				this.OnPropertyChanged(() => this.SelectedTabIndex);
			}
		}

		public ELogicConnectionState ConnectionState
		{
			get
			{
				return this.m_ConnectionState;
			}

			private set
			{
				if (value == this.m_ConnectionState)
				{
					return;
				}

				this.m_ConnectionState = value;
				this.OnPropertyChanged(() => this.ConnectionState);
			}
		}

		public EConnectionType ConnectionType
		{
			get
			{
				return this.m_ConnectionType;
			}

			private set
			{
				if (value == this.m_ConnectionType)
				{
					return;
				}

				this.m_ConnectionType = value;
				this.OnPropertyChanged(() => this.ConnectionType);
			}
		}

		public virtual DeviceDataViewModel DeviceData
		{
			get
			{
				return this.m_DeviceData;
			}

			private set
			{
				if (value == this.m_DeviceData)
				{
					return;
				}

				this.m_DeviceData = value;
				this.OnPropertyChanged(() => this.DeviceData);
			}
		}

		public virtual bool HasDeviceData
		{
			get
			{
				// Reads the field rather than the virtual DeviceData property, so an override of
				// DeviceData does not change this result.
				return this.m_DeviceData != null;
			}
		}

		public string ActiveDeviceDataName
		{
			get
			{
				// Computed on every read, which is why UpdateConnectionTabTitle raises its change
				// notification by hand; without device data it shows the new-source text.
				return this.HasDeviceData ? this.DeviceData.DeviceData.LongName : UI.DataSourceViewNewSource;
			}
		}

		public void OpenFile(string file)
		{
			this.DeviceControl.OpenFile(file);
		}

		public void Activate(bool updateOverview)
		{
			// Titles are refreshed even when there is no device data to activate.
			this.UpdateTitles();

			if (this.DeviceData == null)
			{
				return;
			}

			this.DeviceData.Activate(updateOverview);
		}

		public void TryClose()
		{
			// The close request is raised only if DeviceControl agrees to close; otherwise the
			// call ends with no event.
			bool canClose = this.DeviceControl.TryClose();
			if (!canClose)
			{
				return;
			}

			if (this.CloseConnectionRequested != null)
			{
				this.CloseConnectionRequested(this, EventArgs.Empty);
			}
		}

		public void ReadFromConfiguration()
		{
			// DeviceControl always reads first and the device data reads only when present, while
			// WriteToConfiguration writes DeviceControl alone.
			this.DeviceControl.ReadFromConfiguration();
			if (this.DeviceData == null)
			{
				return;
			}

			this.DeviceData.ReadFromConfiguration();
		}

		public void WriteToConfiguration()
		{
			this.DeviceControl.WriteToConfiguration();
		}

		public void UndoCompareUnitChanges()
		{
			if (this.DeviceData == null)
			{
				return;
			}

			this.DeviceData.UndoCompareUnitChanges();
		}

		public void ActivateSetupTab()
		{
			this.SelectedTabIndex = (int)ETabs.Setup;
		}

		private void StateChanged(object sender, LogicConnectionStateEventArgs args)
		{
			// The body is passed as a lambda to the base class's Invoke with
			// DispatcherPriority.Normal, and every property change and event in this handler
			// happens inside it.
			this.Invoke(
					() =>
					{
						// Captured before the setter overwrites it, so DeviceControl and listeners
						// receive both the old and the new state.
						ELogicConnectionState oldValue = this.ConnectionState;
						this.ConnectionState = args.ConnectionState;

						this.DeviceControl.ConnectionStateChanged(oldValue, args.ConnectionState);
						this.UpdateTitles();

						if (this.ConnectionStateChanged != null)
						{
							this.ConnectionStateChanged(this, new ConnectionStateChangedEventArgs(oldValue, args.ConnectionState));
						}
					},
					DispatcherPriority.Normal,
					null);
		}

		private void DeviceDataChanged(object sender, LogicDeviceDataEventArgs args)
		{
			this.Invoke(
					() =>
					{
						// A null payload clears DeviceData; any other payload gets a new view
						// model that replaces the previous one rather than updating it.
						this.DeviceData = args.DeviceData == null ? null : new DeviceDataViewModel(this, args.DeviceData, this.DeviceControl);

						// DeviceData is assigned first because DeviceControl, the titles and
						// GetConnectionType all read it; UpdateConnectionType runs again after
						// UpdateTitles has already run it, which the setter's equality check makes
						// harmless.
						this.DeviceControl.ActiveDeviceDataChanged(this.DeviceData);

						UpdateOverview();
						this.UpdateTitles();
						this.UpdateConnectionType();

						if (this.ActiveDeviceDataChanged != null)
						{
							this.ActiveDeviceDataChanged(this, new ActiveDeviceDataChangedEventArgs(this.DeviceData));
						}
					},
					DispatcherPriority.Normal,
					null);
		}

		private void DeviceControlStatusInfosChanged(object sender, EventArgs e)
		{
			this.UpdateTitles();
		}

		/// <summary>
		/// The older devices read by COM, TCP or Bluetooth open the Logger tab; every other kind,
		/// including the file source, opens Monitoring.
		/// </summary>
		private void ConnectionKindChanged(object sender, ConnectionKindChangedEventArgs e)
		{
			switch (e.ConnectionKind)
			{
				case EConnectionKind.V25_COM:
				case EConnectionKind.V25_TCP:
				case EConnectionKind.V25_Bluetooth:
					SelectedTabIndex = (int)ETabs.Logger;
					break;
				default:
					SelectedTabIndex = (int)ETabs.Monitoring;
					break;
			}
		}

		private void UpdateTitles()
		{
			this.UpdateConnectionTabTitle();
			this.UpdateWindowTitle();
		}

		private void UpdateConnectionTabTitle()
		{
			this.OnPropertyChanged(() => this.ActiveDeviceDataName);

			this.UpdateConnectionType();
		}

		private void UpdateWindowTitle()
		{
			// Example suffixes: a virtual connection gives " - " and the virtual-source text, and
			// a file source named A gives " - ", the active-file text, then A; with neither, the
			// empty suffix is still passed to SetWindowTitle.
			if (ViewModelBase.ActiveConnection != this)
			{
				return;
			}

			string windowTitleExtension = string.Empty;

			if (this.IsVirtualConnection)
			{
				windowTitleExtension += string.Format(" - {0}", UI.DataSourceViewVirtualSource);
			}
			else if (this.HasDeviceData)
			{
				// ConnectionKind None means the device data came from a file rather than a device.
				string deviceDataKindText = this.Model.ConnectionKind == EConnectionKind.None ? UI.DataSourceViewActiveFile : UI.DataSourceViewActiveDevice;
				windowTitleExtension += string.Format(" - {0} {1}", deviceDataKindText, this.ActiveDeviceDataName);

				if (this.Model.HasActiveDevice)
				{
					// A running measurement on an online device replaces the connection-state text
					// with the running measurement channels in brackets.
					if (this.Model.ActiveDevice.ConnectionState == EConnectionState.Online
						&& this.DeviceControl.Measuring.IsMeasureRunning)
					{
						string measure = Setup.CommonMeasurement;
						string runningState = UI.DataSourceViewDeviceMeasureStateRunning;
						windowTitleExtension += string.Format(" - {0} {1} ({2})", measure, runningState, this.DeviceControl.Measuring.RunningMeasureChannelsShort);
					}
					else
					{
						string stateText = string.Empty;

						switch (this.Model.ActiveDevice.ConnectionState)
						{
							case EConnectionState.Connecting:
								stateText = Localizator.GetText(ECategory.UI, "DataSourceViewDeviceConnecting");
								break;
							case EConnectionState.Disconnecting:
								stateText = Localizator.GetText(ECategory.UI, "DataSourceViewDeviceDisconnecting");
								break;
							case EConnectionState.Offline:
								stateText = Localizator.GetText(ECategory.UI, "DataSourceViewDeviceDisconnected");
								break;
							case EConnectionState.Online:
								stateText = Localizator.GetText(ECategory.UI, "DataSourceViewDeviceConnected");
								break;
							default:
								break;
						}

						windowTitleExtension += string.Format(" - {0}", stateText);
					}
				}
			}

			ViewModelBase.SetWindowTitle(windowTitleExtension);
		}

		private EConnectionType GetConnectionType()
		{
			// Example: device data with ConnectionKind None gives File; a device kind without an
			// active device gives None; Connecting or Disconnecting gives DeviceConnecting,
			// Offline gives DeviceDisconnected, and Online or any other state gives
			// DeviceConnected.
			if (this.m_DeviceData == null)
			{
				return EConnectionType.None;
			}

			// File Connection
			if (this.Model.ConnectionKind == EConnectionKind.None)
			{
				return EConnectionType.File;
			}

			// Device Connection
			if (!this.Model.HasActiveDevice)
			{
				return EConnectionType.None;
			}

			switch (this.Model.ActiveDevice.ConnectionState)
			{
				case EConnectionState.Connecting:
				case EConnectionState.Disconnecting:
					return EConnectionType.DeviceConnecting;
				case EConnectionState.Offline:
					return EConnectionType.DeviceDisconnected;
				default:
					return EConnectionType.DeviceConnected;
			}
		}

		private void UpdateConnectionType()
		{
			this.ConnectionType = this.GetConnectionType();
		}
	}
}
