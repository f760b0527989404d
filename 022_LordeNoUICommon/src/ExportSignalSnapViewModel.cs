/*
 * Carries a single signal snap, the visible x range and display flags to ExportSignalControl,
 * which renders them to the clipboard or to bitmap bytes at a requested size. The full constructor
 * takes every value from the caller. The short one turns on transit time and markers and uses a
 * ChartExportSizesViewModel built with true. It sets no image context and widens the given range
 * by one percent on each side. ImageContext pairs a property name with a value.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using SciChart.Data.Model;

namespace LordeNo.UI.Common
{
    public class ExportSignalSnapViewModel : ViewModelBase
    {
        public ChartExportSizesViewModel ExportSettings { get; set; }
        public SignalSnapViewModel SelectedSnap { get; private set; }
        public DoubleRange VisibleXRange { get; set; }
        public bool ShowMeasuredTransitTime { get; private set; }
        public bool ChartMarkersEnabled { get; private set; }
        public List<ImageContext> ImageContext { get; private set; }
        /// <summary>
        /// These are fixed values: inspection is off and the time delta measurement is hidden. The
        /// delta position is 0, and its setter discards any input.
        /// </summary>
        public bool ChartInspectionEnabled { get { return false; } }
        public bool IsTimeDeltaMeasurementHidden { get { return true; } }
        public double DeltaPosition { get { return 0; } set { } }

        /// <summary>
        /// Hidden unless the flag is on, a snap is set and that snap's caller is TransitTime.
        /// </summary>
        public bool IsMeasuredTransitTimeHidden
        {
            get
            {
                if (!ShowMeasuredTransitTime)
                    return true;
                if (SelectedSnap == null)
                    return true;
                if (SelectedSnap.SignalSnapModel.Caller != ESignalSnapCaller.TransitTime)
                    return true;

                return false;
            }
        }

        public ExportSignalSnapViewModel(SignalSnapViewModel signalSnap, DoubleRange range, bool showMeasuredTransitTime, bool showMarker, int width, int height, IEnumerable<ImageContext> imageContext)
        : base(string.Empty)
        {
            SelectedSnap = signalSnap;
            VisibleXRange = range;
            ShowMeasuredTransitTime = showMeasuredTransitTime;
            ChartMarkersEnabled = showMarker;
            ExportSettings = new ChartExportSizesViewModel();
            ExportSettings.Calculate(width, height);
            ImageContext = new List<ImageContext>(imageContext);
        }

        public ExportSignalSnapViewModel(SignalSnapViewModel signalSnap, DoubleRange range)
        : base(string.Empty)
        {
            SelectedSnap = signalSnap;
            SetRangeWithMargin(range);
            ShowMeasuredTransitTime = true;
            ChartMarkersEnabled = true;
            ExportSettings = new ChartExportSizesViewModel(true);

            ImageContext = new List<ImageContext>();
        }

        /// <summary>
        /// Each call builds a new control from this view model, using the size passed here.
        /// </summary>
        public void CopyToClipboard(int width, int height)
        {
            var c = new ExportSignalControl(this);
            c.CopyToClipboard(width, height);
        }

        public byte[] GetBitmapBytes(int width, int height)
        {
            var c = new ExportSignalControl(this);
            return c.GetBitmap(width, height);
        }

        private void SetRangeWithMargin(DoubleRange range)
        {
            // The margin is one percent of the range width. For example, a range of 10 to 20 has a
            // Diff of 10, so the margin is 0.1 and the visible range becomes 9.9 to 20.1.
            double diff = range.Diff * 0.01;
            DoubleRange extendedRange = new DoubleRange(range.Min - diff, range.Max + diff);
            VisibleXRange = extendedRange;
        }
    }

    public class ImageContext
    {
        public ImageContext(string property, string value)
        {
            Property = property;
            Value = value;
        }

        public string Property { get; private set; }
        public string Value { get; private set; }
    }
}
