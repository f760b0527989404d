using System;
using System.Collections.Generic;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// Carries the connection an event refers to. Like all arguments in this file, its values are
    /// set once in the constructor and only read afterwards.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(ConnectionViewModel connection)
        {
            Connection = connection;
        }

        public ConnectionViewModel Connection { get; private set; }
    }

    public class ConnectionKindChangedEventArgs : EventArgs
    {
        public ConnectionKindChangedEventArgs(EConnectionKind connectionKind)
        {
            ConnectionKind = connectionKind;
        }

        public EConnectionKind ConnectionKind { get; private set; }
    }

    public class ConnectionStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both states are kept so a handler can react to a particular transition, not only to the
        /// state reached.
        /// </summary>
        public ConnectionStateChangedEventArgs(ELogicConnectionState oldState, ELogicConnectionState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public ELogicConnectionState OldState { get; private set; }

        public ELogicConnectionState NewState { get; private set; }
    }

    public class ActiveDeviceDataChangedEventArgs : EventArgs
    {
        public ActiveDeviceDataChangedEventArgs(DeviceDataViewModel activeDeviceData)
        {
            ActiveDeviceData = activeDeviceData;
        }

        public DeviceDataViewModel ActiveDeviceData { get; private set; }
    }

    public class RequestOpenDialogEventArgs : EventArgs
    {
        public RequestOpenDialogEventArgs(DialogViewModelBase dialogModel)
        {
            DialogModel = dialogModel;
        }

        public DialogViewModelBase DialogModel { get; private set; }
    }

    public class RequestUpdateWindowTitleArgs : EventArgs
    {
        public RequestUpdateWindowTitleArgs(string newWindowTitle)
        {
            NewWindowTitle = newWindowTitle;
        }

        public string NewWindowTitle { get; private set; }
    }

    public class RequestSnapVisibilityEventArgs : EventArgs
    {
        public RequestSnapVisibilityEventArgs(SignalSnapLinkViewModel singalSnapLinkVM)
        {
            SingalSnapLinkVM = singalSnapLinkVM;
        }

        public SignalSnapLinkViewModel SingalSnapLinkVM { get; private set; }
    }

    public class SeriesOfMeasurementChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gives the series before and after the change, so a handler sees both ends of it.
        /// </summary>
        public SeriesOfMeasurementChangedEventArgs(SeriesOfMeasurementViewModel oldSeries, SeriesOfMeasurementViewModel newSeries)
        {
            OldSeries = oldSeries;
            NewSeries = newSeries;
        }

        public SeriesOfMeasurementViewModel OldSeries { get; private set; }

        public SeriesOfMeasurementViewModel NewSeries { get; private set; }
    }

    public class NewDataArrivedEventArgs : EventArgs
    {
        /// <summary>
        /// The arrays are kept as passed, not copied, so later writes by the sender show through to
        /// handlers.
        /// </summary>
        public NewDataArrivedEventArgs(DateTime[] times, float[] values)
        {
            Times = times;
            Values = values;
        }

        public DateTime[] Times { get; private set; }

        public float[] Values { get; private set; }
    }

    public class DataSetChangedEventArgs : EventArgs
    {
        public DataSetChangedEventArgs(DataSetViewModel dataSet)
        {
            DataSet = dataSet;
        }

        public DataSetViewModel DataSet { get; private set; }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// CompareSets is stored as given. If it is a deferred query, each enumeration runs it
        /// again and may see different sets.
        /// </summary>
        public SelectionChangedEventArgs(DataSetViewModel dataSet, IEnumerable<DataSetViewModel> compareSets, ELogicConnectionCompareMode compareMode)
        {
            DataSet = dataSet;
            CompareSets = compareSets;
            CompareMode = compareMode;
        }

        public DataSetViewModel DataSet { get; private set; }

        public IEnumerable<DataSetViewModel> CompareSets { get; private set; }

        public ELogicConnectionCompareMode CompareMode { get; private set; }
    }

    public class ExportDataEventArgs : EventArgs
    {
        public ExportDataEventArgs(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }

    public class USBConnectSelectedEventArgs : EventArgs
    {
        public USBConnectSelectedEventArgs(string serialNumber)
        {
            SerialNumber = serialNumber;
        }

        public string SerialNumber { get; private set; }
    }

    public class MoveEventArgs : EventArgs
    {
        /// <summary>
        /// The one flag gives the direction: true moves down, false the other way.
        /// </summary>
        public MoveEventArgs(bool moveDown)
        {
            MoveDown = moveDown;
        }

        public bool MoveDown { get; private set; }
    }

    public class AxisChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the old and new axis configuration, like the other change arguments here.
        /// </summary>
        public AxisChangedEventArgs(AxisConfigurationViewModel oldAxis, AxisConfigurationViewModel newAxis)
        {
            OldAxis = oldAxis;
            NewAxis = newAxis;
        }

        public AxisConfigurationViewModel OldAxis { get; private set; }

        public AxisConfigurationViewModel NewAxis { get; private set; }
    }
}
