/*
 * Keeps an observable list of calibration points in step with the point array of a
 * PhysicalChannelCorrectionsMultiPointCalibration record. Each array entry is wrapped in a
 * MultiPointCalibrationPoint whose Duty and Reference properties edit that entry directly. Adding,
 * removing or replacing list items instead rebuilds the whole array and raises a
 * ChangedCurrentSetup notification. CreateNewPoint only builds a detached point, which reaches the
 * record once the caller adds it to Points. Enabling the calibration also switches the global
 * measuring setting on.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using static LordeNo.Definitions.Units;

namespace LordeNo.DataSource.Common
{
    internal class MultiPointCalibration : ModelBase, IMultiPointCalibration
    {
        private readonly IMeasuring m_GlobalMeasuring;
        private readonly PhysicalChannelCorrectionsMultiPointCalibration m_MultiPointCalibration;
        private readonly ObservableCollection<IMultiPointCalibrationPoint> m_Points;

        public MultiPointCalibration(PhysicalChannelCorrectionsMultiPointCalibration multiPointCalibration,
            IMeasuring globalMeasuring, DataChangedHandler dataChangedHandler) : base(dataChangedHandler)
        {
            m_GlobalMeasuring = globalMeasuring;
            // A missing record is replaced with an empty one, so the rest of the constructor and
            // all property lambdas can dereference it.
            m_MultiPointCalibration = multiPointCalibration ?? new PhysicalChannelCorrectionsMultiPointCalibration();
            m_Points = new ObservableCollection<IMultiPointCalibrationPoint>();

            if (m_MultiPointCalibration.Point == null)
            {
                // When there is no array, one is sized from ItemCount, so the loop below makes one
                // wrapper per stored count.
                m_MultiPointCalibration.Point = new PhysicalChannelCorrectionsMultiPointCalibrationPoint[m_MultiPointCalibration.ItemCount];
            }
            foreach (var point in m_MultiPointCalibration.Point)
            {
                var p = new MultiPointCalibrationPoint(point, dataChangedHandler);
                m_Points.Add(p);
            }
            // Subscribing only after the initial fill keeps the constructor's own Add calls from
            // rebuilding the array and firing change notifications.
            m_Points.CollectionChanged += PointsOnCollectionChanged;

            IsEnabled = new FluxusProperty<bool>(
                unlocalizedName: "IsEnabled",
                setterAction: SetIsEnabled,
                getterFunction: () => m_MultiPointCalibration.isEnabled,
                defaultContainer: ArmFluxusDefaults.Usages.MultiPointCalibration.AsBool
            );

            IsMirrorMode = new FluxusProperty<bool>(
                unlocalizedName: "IsMirrorMode",
                setterAction: v => SetValue(ref m_MultiPointCalibration.isMirrorMode, v),
                getterFunction: () => m_MultiPointCalibration.isMirrorMode,
                defaultContainer: ArmFluxusDefaults.Values.User.BoolFalse
            );
        }

        private void SetIsEnabled(bool value)
        {
            SetValue(ref m_MultiPointCalibration.isEnabled, value);
            if (value)
            {
                // Enabling also sets the global measuring usage to On; disabling leaves it
                // unchanged.
                m_GlobalMeasuring.MultiPointCalibration.Value = EUsage.On;
            }
        }

        private void PointsOnCollectionChanged(
            object sender,
            NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // The count is stored as a byte, so more than 255 points wraps it; for example, 256
            // points stores 0.
            m_MultiPointCalibration.ItemCount = (byte) m_Points.Count;
            // On every change the whole array is rebuilt from the list; each point's own record is
            // reused, and for other points only DUT and Reference are copied.
            m_MultiPointCalibration.Point = new PhysicalChannelCorrectionsMultiPointCalibrationPoint[m_Points.Count];
            for (int i = 0; i < m_Points.Count; i++)
            {
                var ownPoint = m_Points[i] as MultiPointCalibrationPoint;
                // A point not created by this class gets a new record holding only DUT and
                // Reference; its Idx is not set here.
                m_MultiPointCalibration.Point[i] = ownPoint != null
                    ? ownPoint.Record
                    : new PhysicalChannelCorrectionsMultiPointCalibrationPoint
                    {
                        DUT = m_Points[i].Duty.Value,
                        Reference = m_Points[i].Reference.Value
                    };
            }
            FireChanged(EDeviceDataChangeAction.ChangedCurrentSetup);
        }

        public IFluxusProperty<bool> IsEnabled { get; private set; }
        public IFluxusProperty<bool> IsMirrorMode { get; private set; }

        public IList<IMultiPointCalibrationPoint> Points { get { return m_Points; } }


        /// <summary>
        /// The point is not added to Points. DUT, Idx and Reference start at 0, and it shares this
        /// object's change handler.
        /// </summary>
        public IMultiPointCalibrationPoint CreateNewPoint()
        {
            var data = new PhysicalChannelCorrectionsMultiPointCalibrationPoint
            {
                DUT = 0,
                Idx = 0,
                Reference = 0,
            };
            return new MultiPointCalibrationPoint(data, m_DataChangedHandler);
        }
    }

    internal class MultiPointCalibrationPoint : ModelBase, IMultiPointCalibrationPoint
    {
        private readonly PhysicalChannelCorrectionsMultiPointCalibrationPoint m_Point;

        public MultiPointCalibrationPoint(PhysicalChannelCorrectionsMultiPointCalibrationPoint point, DataChangedHandler dataChangedHandler) : base(dataChangedHandler) {
            m_Point = point;
            // Duty and Reference edit the record's DUT and Reference fields in place, so editing
            // an existing point needs no rebuild of the parent's array.
            Duty = new QualifiedFluxusProperty<double>(
                unlocalizedName: "Duty",
                setterAction: v => SetValue(ref m_Point.DUT, v),
                getterFunction: () => m_Point.DUT,
                minMaxBox: ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
                unit: FlowVelocity.MetersPerSecond2Prec,
                defaultContainer: ArmFluxusDefaults.Values.User.DoubleZero
            );
            Reference = new QualifiedFluxusProperty<double>(
                unlocalizedName: "Reference",
                setterAction: v => SetValue(ref m_Point.Reference, v),
                getterFunction: () => m_Point.Reference,
                minMaxBox: ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
                unit: FlowVelocity.MetersPerSecond2Prec,
                defaultContainer: ArmFluxusDefaults.Values.User.DoubleZero
            );
        }

        public IQualifiedFluxusProperty<double> Duty { get; private set; }
        public IQualifiedFluxusProperty<double> Reference { get; private set; }

        /// <summary>
        /// Exposes the wrapped record so the parent's rebuild reuses the same object, which keeps
        /// later Duty and Reference edits visible in the record's array.
        /// </summary>
        internal PhysicalChannelCorrectionsMultiPointCalibrationPoint Record { get { return m_Point; } }
    }
}
