/*
 * Wraps a real data set so it can appear inside the merged virtual device data. Queries, units,
 * statistics, export and event subscriptions are passed straight through to the real set. The
 * wrapper keeps only its own enabled flag and its own selection, which is built from both itself
 * and the real set. Activating that selection switches the wrapper back to enabled.
 */
using System;
using System.Collections.Generic;
using System.IO;

using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;


namespace LordeNo.Logic {
   public class VirtualDataSet : IVirtualDataSet {

      #region private fields

      /// <summary>
      /// Starts true in the constructor; changed only through IsEnabled so that changes raise
      /// IsEnabledChanged.
      /// </summary>
      private bool m_IsEnabled;

      private readonly DataSetSelection m_Selection;

      #endregion



      /// <summary>
      /// The connection is stored as given, and RealDeviceData reads from it. The selection is
      /// wired to Selection_AboutToBeActivated here, so that hook is in place for the wrapper's
      /// whole life.
      /// </summary>
      public VirtualDataSet( ILogicConnection connection, DataSet realDataSet, bool isSetup = false ) {
         Connection = connection;
         RealDataSet = realDataSet;
         IsSetup = isSetup;

         m_IsEnabled = true;
         m_Selection = new DataSetSelection( this, realDataSet );
         m_Selection.AboutToBeActivated += Selection_AboutToBeActivated;
      }


      /// <summary>
      /// Read from the stored connection on every call, so it follows whatever device data that
      /// connection currently reports.
      /// </summary>
      public ILogicDeviceData RealDeviceData {
         get { return Connection.DeviceData; }
      }

      public ILogicDataSet RealDataSet {
         get;
         private set;
      }

      public bool IsSetup {
         get; private set;
      }

      public ILogicConnection Connection {
         get; private set;
      }

      #region IVirtualDataSet members

      public event EventHandler<LogicDataSetEnabledEventArgs> IsEnabledChanged;


      /// <summary>
      /// Setting the current value again is ignored and raises no event; a real change raises
      /// IsEnabledChanged with this wrapper and the new value.
      /// </summary>
      public bool IsEnabled {
         get { return m_IsEnabled; }
         set {
            if(value == m_IsEnabled) {
               return;
            }
            m_IsEnabled = value;
            if(IsEnabledChanged == null) {
               return;
            }
            IsEnabledChanged( this, new LogicDataSetEnabledEventArgs( this, m_IsEnabled ) );
         }
      }

      #endregion




      #region ILogicDataSet members

      public IUnit GetLordeNoUnit( IUnit unit ) {
         return RealDataSet.GetLordeNoUnit( unit );
      }

      public IUnit GetLordeNoUnit( GPP gpp ) {
         return RealDataSet.GetLordeNoUnit( gpp );
      }

      public IUnit GetLordeNoUnit( EUnitSelectionMode mode ) {
         return RealDataSet.GetLordeNoUnit( mode );
      }

      public IUnit GetLordeNoUnit( IUnit unit, string channel ) {
         return RealDataSet.GetLordeNoUnit( unit, channel );
      }

      public IUnit GetLordeNoUnit( GPP gpp, string channel ) {
         return RealDataSet.GetLordeNoUnit( gpp, channel );
      }


      public LordeNo.Configuration.Contracts.IQuality GetQuality( ILogicDataSeries series ) {
         return RealDataSet.GetQuality( series );
      }


      public ELoggerCol PrimaryMeasure {
         get { return RealDataSet.PrimaryMeasure; }
      }

      public void RemoveUnselectedPoints() {
         RealDataSet.RemoveUnselectedPoints();
      }

      public ILogicSetup LogicSetup {
         get { return RealDataSet.LogicSetup; }
      }

      public IDataSetInfos Infos {
         get { return RealDataSet.Infos; }
      }

      public ILogicDataSetSelection Selection {
         get { return m_Selection; }
      }

      public ILogicDataSetStatistics Statistics {
         get { return RealDataSet.Statistics; }
      }

      public DateTime SelectedRangeStartTime {
         get { return RealDataSet.SelectedRangeStartTime; }
      }

      public DateTime SelectedRangeEndTime {
         get { return RealDataSet.SelectedRangeEndTime; }
      }

      public IEnumerable<ILogicDataSeries> Series {
         get { return RealDataSet.Series; }
      }

      public IEnumerable<ILogicDataSeries> SeriesToShow {
         get { return RealDataSet.SeriesToShow; }
      }

      public IEnumerable<IDataPoint> Points {
         get { return RealDataSet.Points; }
      }

      public IEnumerable<IChannel> PathDifferenceChannels {
         get { return RealDataSet.PathDifferenceChannels; }
      }

      public IEnumerable<ILogicSignalSnap> SignalSnaps {
         get { return RealDataSet.SignalSnaps; }
      }

      /// <summary>
      /// Handlers are attached to the real data set itself, so whether and how they fire is decided
      /// by the real set.
      /// </summary>
      public event EventHandler<DataPointsEventArgs> PointsAdded {
         add { RealDataSet.PointsAdded += value; }
         remove { RealDataSet.PointsAdded -= value; }
      }

      public event EventHandler AllDataInvalid {
         add { RealDataSet.AllDataInvalid += value; }
         remove { RealDataSet.AllDataInvalid -= value; }
      }

      public event EventHandler ChannelsOrSeriesChanged {
         add { RealDataSet.ChannelsOrSeriesChanged += value; }
         remove { RealDataSet.ChannelsOrSeriesChanged -= value; }
      }

      public event EventHandler SignalSnapsChanged {
         add { RealDataSet.SignalSnapsChanged += value; }
         remove { RealDataSet.SignalSnapsChanged -= value; }
      }

      public IEnumerable<FluxusDataFormat> AvailableDataFormats {
         get { return RealDataSet.AvailableDataFormats; }
      }

      public void ToStream( FluxusDataFormat dataFormat, Stream stream ) {
         RealDataSet.ToStream( dataFormat, stream );
      }


      #endregion



      /// <summary>
      /// Enables the set whenever its selection is about to be activated; if it was disabled, this
      /// raises IsEnabledChanged.
      /// </summary>
      private void Selection_AboutToBeActivated( object sender, EventArgs args ) {
         IsEnabled = true;
      }

   }
}
