/*
 * Merges the data sets of several connections into one virtual device data, and poses as a
 * connection itself so it can be used where a connection is expected. AddConnection and
 * RemoveConnection keep the merged data and the invalidation subscriptions in step with the list
 * of connections. Rebuild swaps in a new set of connections while carrying over which data sets
 * were disabled, active or marked for comparison. Most connection members return constants or do
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic {
   public class VirtualConnection : IVirtualConnection {

      #region private fields


      /// <summary>
      /// Connections that currently feed the merged data; each one listed here is subscribed to
      /// DeviceDataInvalidated.
      /// </summary>
      private readonly List<Connection> m_Connections;

      /// <summary>
      /// Created with this connection as owner and kept for the object's lifetime; the same
      /// instance is exposed through VirtualDeviceData, TheVirtualDeviceData and DeviceData.
      /// </summary>
      private readonly VirtualDeviceData m_VirtualDeviceData;

      #endregion


      #region constructor
      public VirtualConnection( ILordeNoFactory factory, IConfigurationManager configManager ) {
         
         m_Connections = new List<Connection>();
         m_VirtualDeviceData  = new VirtualDeviceData( this, factory, configManager );
      }

      #endregion


      /// <summary>
      /// The connection is listed and subscribed even when it has no device data yet, so a later
      /// invalidation still reaches this object; its data sets are merged only if data is present
      /// now.
      /// </summary>
      public void AddConnection( Connection connection ) {
         m_Connections.Add( connection );
         connection.DeviceDataInvalidated += Connection_DeviceDataInvalidated;

         ILogicDeviceData deviceData = connection.DeviceData;
         if(deviceData == null) {
            return;
         }

         m_VirtualDeviceData.AddDataSets( deviceData );
      }


      /// <summary>
      /// Mirrors AddConnection: the connection is unlisted and unsubscribed first, and its data
      /// sets are removed only if it currently has device data.
      /// </summary>
      public void RemoveConnection( Connection connection ) {
         m_Connections.Remove( connection );
         connection.DeviceDataInvalidated -= Connection_DeviceDataInvalidated;

         ILogicDeviceData deviceData = connection.DeviceData;
         if(deviceData == null) {
            return;
         }

         m_VirtualDeviceData.RemoveDataSets( deviceData );
      }


      /// <summary>
      /// Only removes the invalidated data's sets from the merge; nothing is added back here.
      /// </summary>
      private void Connection_DeviceDataInvalidated( object sender, LogicDeviceDataEventArgs args ) {
         if(args.DeviceData == null) {
            return;
         }
         m_VirtualDeviceData.RemoveDataSets( args.DeviceData );
      }


      /// <summary>
      /// Selections are remembered by their real data sets, because rebuilding creates new virtual
      /// wrappers and old wrapper references would no longer match. Every virtual data set and
      /// selected set must be a VirtualDataSet, or the casts throw. Example: if real set A was
      /// disabled, B active and C marked, and the new connections still supply A and B but not C,
      /// then A's new wrapper is disabled, B's is activated and C's mark is dropped.
      /// </summary>
      public void Rebuild( IEnumerable<Connection> connections ) {
         ILogicDeviceDataSelection selection = m_VirtualDeviceData.Selection;

         // get old selections
         List<ILogicDataSet> oldDisabledSets = ( from d in m_VirtualDeviceData.VirtualDataSets.Where( v => v.IsEnabled == false ).Cast<VirtualDataSet>()
                                                 select d.RealDataSet ).ToList();
         ILogicDataSet oldRealActiveDataSet = selection.DataSet == null ? null : ( (VirtualDataSet)selection.DataSet ).RealDataSet;
         List<ILogicDataSet> oldRealCompareSets = ( from d in selection.CompareSets.Cast<VirtualDataSet>()
                                                    select d.RealDataSet ).ToList();

         // remove all connections
         while(m_Connections.Any()) {
            // Removes one at a time from the front, because RemoveConnection edits m_Connections
            // and enumerating the list while removing would throw.
            RemoveConnection( m_Connections.First() );
         }

         // add all connections
         foreach(Connection connection in connections) {
            AddConnection( connection );
         }
          
         // restore selections

         // disabled sets
         foreach(ILogicDataSet oldDisabledSet in oldDisabledSets) {
            // Matching uses reference equality on the real data set, so only the very same real
            // object found again counts as a match.
            IVirtualDataSet newDisabledSet = m_VirtualDeviceData.VirtualDataSets.FirstOrDefault( d => ( (VirtualDataSet)d ).RealDataSet == oldDisabledSet );
            if(newDisabledSet != null) {
               newDisabledSet.IsEnabled = false;
            }
         }

         // new active set
         if(oldRealActiveDataSet != null) {
            IVirtualDataSet newActiveDataSet = m_VirtualDeviceData.VirtualDataSets.FirstOrDefault( d => ( (VirtualDataSet)d ).RealDataSet == oldRealActiveDataSet );
            if(newActiveDataSet != null) {
               newActiveDataSet.Selection.IsActive = true;
            }
         }

         // compare sets
         foreach(ILogicDataSet oldRealCompareSet in oldRealCompareSets) {
            IVirtualDataSet newCompareSet = m_VirtualDeviceData.VirtualDataSets.FirstOrDefault( d => ( (VirtualDataSet)d ).RealDataSet == oldRealCompareSet );
            if(newCompareSet != null) {
               newCompareSet.Selection.IsMarked = true;
            }
         }
      }


      /// <summary>
      /// Prefers the first set whose IsSetup is false and falls back to the first set of any kind;
      /// with no sets at all nothing is activated.
      /// </summary>
      public void ActivateAnyDataSetIfNoneIsActive() {
         if(VirtualDeviceData.Selection.DataSet != null) {
            return;
         }
         IVirtualDataSet dataSetToActivate = VirtualDeviceData.VirtualDataSets.FirstOrDefault( v => ( (VirtualDataSet)v ).IsSetup == false );
         if(dataSetToActivate == null) {
            dataSetToActivate = VirtualDeviceData.VirtualDataSets.FirstOrDefault();
         }
         if(dataSetToActivate == null) {
            return;
         }
         dataSetToActivate.Selection.IsActive = true;
      }


      /// <summary>
      /// Returns the internal list itself, so it reflects later adds and removes.
      /// </summary>
      public IEnumerable<Connection> Connections {
         get { return m_Connections; }
      }

      public VirtualDeviceData TheVirtualDeviceData {
         get { return m_VirtualDeviceData; }
      }


      #region IVirtualConnection members

      public IVirtualDeviceData VirtualDeviceData {
         get { return m_VirtualDeviceData; }
      }

      #endregion



      #region ILogicConnection members

      /// <summary>
      /// The remaining connection members report fixed values: idle state, no active device, no
      /// simulation, and being virtual.
      /// </summary>
      public ELogicConnectionState ConnectionState {
         get { return ELogicConnectionState.TransmitterIdle; }
      }


      public EConnectionKind ConnectionKind {
         get { return EConnectionKind.V25_COM; }
      }


      public bool HasActiveDevice {
         get { return false; }
      }

      public ILogicDeviceControl ActiveDevice {
         get { return null; }
      }

      public bool IsSimulationSupported {
         get { return false; }
      }

      public ILogicSimulationControl Simulation {
         get { return null; }
      }

      public ILogicDeviceData DeviceData {
         get { return m_VirtualDeviceData; }
      }


      public bool IsVirtualConnection {
         get { return true; }
      }


      /// <summary>
      /// Subscriptions are discarded, so handlers added to these events are never called.
      /// </summary>
      public event EventHandler<LogicConnectionStateEventArgs> ConnectionStateChanged {
         add {}
         remove {}
      }

      public event EventHandler<LogicDeviceControlEventArgs> ActiveDeviceControlChanged {
         add {}
         remove {}
      }

      public event EventHandler<LogicDeviceDataEventArgs> DeviceDataChanged {
         add {}
         remove {}
      }

      public event EventHandler ConnectedUSBFluxusDevicesChanged {
         add {}
         remove {}
      }


      public bool Connect( EConnectionKind kind, bool isFluxusX2, Action<DeviceResult, EConnectionState> completedCallback ) {
         // dummy
         return false;
      }


      public int LoadFile( string fileName, Action<ELoadDeviceDataResult> finishedCallback ) {
         // dummy
         return -1;
      }


      public void LoadStandardExampleSetup( ISetupInformation exampleSetup ) {
         // dummy
      }

      
      public void PrepareRestore( string fileName, Action<bool> setupReadCallback, Action<string, ELoadDeviceDataResult, ILogicDeviceData> loadFinishedCallback ) {
         // dummy
      }


      public bool RestoreSetup( ILogicDataSet dataSet, Func<RestoreConflicts, ERestoreConflictResolution> conflictCallback ) {
         // dummy
         return false;
      }


      public void Close() {
         // dummy
      }


      #endregion



      #region IConnection members

      public IEnumerable<IUSBDevice> UsbDevices {
         get { return new List<IUSBDevice>(); }
      }
      #endregion
   }
}
