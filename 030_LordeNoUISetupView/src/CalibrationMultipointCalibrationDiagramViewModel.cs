/*
 * Turns a live collection of calibration table rows into chart data for a multipoint calibration
 * diagram. Reference is plotted on the X axis and duty on the primary Y axis, while the secondary
 * Y axis shows factor or offset depending on the selected display mode. Every input change (the
 * enabled flag, the mirror flag, rows being added or removed, a row's duty or reference, or a new
 * display mode) leads to Update, which rebuilds all series, titles, formats and visible ranges and
 * then raises change notifications. The constructor hooks the rows already present, and the
 * collection handler keeps per-row hooks in step with later adds and removes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.UI.Common;
using LordeNo.Definitions;
using SciChart.Charting.Model.DataSeries;
using SciChart.Data.Model;

namespace LordeNo.UI.SetupView
{
   public class CalibrationMultipointCalibrationDiagramViewModel : ViewModelBase
   {
      private readonly ITransmitterValue<bool> m_IsEnabled;
      private readonly ITransmitterValue<bool> m_IsMirrorMode;
      private readonly ObservableCollection<CalibrationTableData> m_TableData;
      /// <summary>
      /// Its ItemValue decides whether the secondary axis uses each row's offset or its factor.
      /// </summary>
      private CommonValue m_SelectedDisplayMode;

      public CalibrationMultipointCalibrationDiagramViewModel(
         ITransmitterValue<bool> isEnabled,
         ITransmitterValue<bool> isMirrorMode,
         ObservableCollection<CalibrationTableData> tableData)
         : base("")
      {
         m_IsEnabled = isEnabled;
         m_IsEnabled.ValueChanged += m_IsEnabled_ValueChanged;
         m_IsMirrorMode = isMirrorMode;
         m_IsMirrorMode.ValueChanged += m_IsMirrorMode_ValueChanged;
         m_TableData = tableData;
         // Rows present before the CollectionChanged subscription are hooked here, because the
         // collection handler only sees rows added later.
         foreach (var data in m_TableData)
         {
            data.ReferenceOrDutyValueChangedEvent += CalibrationData_DutyOrReferenceValueChanged;
         }
         m_TableData.CollectionChanged += m_TableData_CollectionChanged;
         DisplayModes = new ObservableCollection<CommonValue>(
            new[]
            {
               new CommonValue(Setup.CommonFactor, ECalibrationPointEditMode.CalibrationPointEditModeFactor),
               new CommonValue(Setup.CommonNumericError, ECalibrationPointEditMode.CalibrationPointEditModeOffset),
            });
         // This is set before the Update call because Update reads SelectedDisplayMode.ItemValue.
         m_SelectedDisplayMode = DisplayModes.First();
         Update();
      }

      public bool IsEnabled { get; private set; }

      public string XAxisTitle { get; private set; }

      public string XAxisFormatting { get; private set; }
      
      public DoubleRange VisibleXRange { get; private set; }

      public string PrimaryYAxisTitle { get; private set; }

      public string PrimaryYAxisFormatting { get; private set; }

      public DoubleRange VisiblePrimaryYRange { get; private set; }

      public string SecondaryYAxisTitle { get; private set; }

      public string SecondaryYAxisFormatting { get; private set; }

      public DoubleRange VisibleSecondaryYRange { get; private set; }

      public IXyDataSeries<double, double> DataSeries { get; private set; }

      public IXyDataSeries<double, double> SecondaryDataSeries { get; private set; }

      public ObservableCollection<CommonValue> DisplayModes { get; private set; }

      public CommonValue SelectedDisplayMode
      {
         get
         {
            return m_SelectedDisplayMode;
         }
         set
         {
            // There is no equality check, so assigning the current mode still rebuilds everything.
            m_SelectedDisplayMode = value;
            Update();
         }
      }

      private void m_IsEnabled_ValueChanged(object sender, EventArgs e)
      {
         Update();
      }

      private void m_IsMirrorMode_ValueChanged(object sender, EventArgs e)
      {
         Update();
      }

      private void m_TableData_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
      {
         // Only Add and Remove change row subscriptions, but every action ends in a rebuild.
         switch (e.Action)
         {
            case NotifyCollectionChangedAction.Add:
               foreach (var data in e.NewItems.Cast<CalibrationTableData>())
               {
                  data.ReferenceOrDutyValueChangedEvent += CalibrationData_DutyOrReferenceValueChanged;
               }
               break;
            case NotifyCollectionChangedAction.Remove:
               foreach (var data in e.OldItems.Cast<CalibrationTableData>())
               {
                  data.ReferenceOrDutyValueChangedEvent -= CalibrationData_DutyOrReferenceValueChanged;
               }
               break;
         }
         Update();
      }

      private void CalibrationData_DutyOrReferenceValueChanged(object sender, EventArgs e)
      {
         Update();
      }

      private void Update()
      {
         // A disabled or empty table stops here and announces only IsEnabled, so the other
         // properties keep their previous values. It also keeps First, Min and Max below from
         // running on an empty sequence, where they would throw.
         IsEnabled = m_IsEnabled.Value && m_TableData.Any();
         if (!IsEnabled)
         {
            OnPropertyChanged(() => IsEnabled);
            return;
         }

         var entries = new List<MultipointCalibrationDiagramEntryViewModel>();
         foreach (var data in m_TableData)
         {
            var duty = data.Duty.Value;
            var reference = data.Reference.Value;
            var secondary = SelectedDisplayMode.ItemValue == ECalibrationPointEditMode.CalibrationPointEditModeOffset
               ? data.DutyOffset.Value
               : data.DutyFactor.Value;

            var entry = new MultipointCalibrationDiagramEntryViewModel {Duty = duty, Reference = reference, Secondary = secondary};
            entries.Add(entry);
            // Mirror mode adds the row reflected through the origin and keeps its secondary value.
            // For example, duty 2 at reference 5 also yields duty -2 at reference -5.
            if (m_IsMirrorMode.Value)
            {
               var inversedEntry = new MultipointCalibrationDiagramEntryViewModel { Duty = -duty, Reference = -reference, Secondary = secondary };
               entries.Add(inversedEntry);
            }
         }
         // The points are sorted by reference so the series X values ascend. List.Sort is not
         // stable, so entries with equal references may land in either order.
         entries.Sort((e1, e2) => e1.Reference.CompareTo(e2.Reference));

         bool isFactorDisplayMode = SelectedDisplayMode.ItemValue == ECalibrationPointEditMode.CalibrationPointEditModeFactor;
         // Units for every axis are taken from the first row only.
         var firstData = m_TableData.First();
         var primaryUnit = firstData.Duty.GPPUnit;
         var referenceUnit = firstData.Reference.GPPUnit;
         var secondaryUnit = isFactorDisplayMode ? firstData.DutyFactor.GPPUnit : firstData.DutyOffset.GPPUnit;

         var minPrimary = entries.Select(e => e.Duty).Min();
         var maxPrimary = entries.Select(e => e.Duty).Max();
         var minReference = entries.Select(e => e.Reference).Min();
         var maxReference = entries.Select(e => e.Reference).Max();
         // offset diagram should have symmetrical y scale relative to 0 offset
         var secondaryBase = isFactorDisplayMode ? 1 : 0;
         // The amplitude is the largest distance of any secondary value from the base (1 for
         // factor, 0 for offset). For example, factors 0.98 and 1.03 give an amplitude of 0.03.
         var secondaryAmplitude = entries.Select(e => Math.Abs(e.Secondary - secondaryBase)).Max();

         XAxisTitle = GetAxisTitle(Setup.CalibrationPointReference, referenceUnit);
         XAxisFormatting = GetAxisFormatting(referenceUnit, minReference, maxReference);
         PrimaryYAxisTitle = GetAxisTitle(Setup.CalibrationPointDuty, primaryUnit);
         PrimaryYAxisFormatting = GetAxisFormatting(primaryUnit, minPrimary, maxPrimary);
         SecondaryYAxisTitle = isFactorDisplayMode ? Setup.CommonFactor : GetAxisTitle(Setup.CommonNumericError, secondaryUnit);
         // The format is chosen from the symmetric span of minus to plus amplitude in both modes.
         SecondaryYAxisFormatting = GetAxisFormatting(secondaryUnit, -secondaryAmplitude, secondaryAmplitude);

         var dataSeries = new XyDataSeries<double, double>();
         var secondaryDataSeries = new XyDataSeries<double, double>();
         foreach (var entry in entries)
         {
            dataSeries.Append(entry.Reference, entry.Duty);
            secondaryDataSeries.Append(entry.Reference, entry.Secondary);
         }

         // Fresh series objects replace the old ones, so the chart binding receives a new
         // reference when notified.
         DataSeries = dataSeries;
         SecondaryDataSeries = secondaryDataSeries;

         // The lower bound is pulled down to at most 0, then both ends are padded by 10% of the
         // span. For example, duties 2 to 10 give min 0 and delta 10, so the range becomes -1 to
         // 11. All-negative data does not raise the maximum to 0.
         minPrimary = Math.Min(0.0, minPrimary);
         var deltaPrimary = maxPrimary - minPrimary;
         var primaryExtent = deltaPrimary*0.1;
         minPrimary -= primaryExtent;
         maxPrimary += primaryExtent;

         VisiblePrimaryYRange = new DoubleRange { Min = minPrimary, Max = maxPrimary };
         // The reference axis follows the same rule: the low end is clamped to at most 0, then 10%
         // padding is added on each side.
         minReference = Math.Min(0.0, minReference);
         var deltaReference = maxReference - minReference;
         var referenceExtent = deltaReference*0.1;
         minReference -= referenceExtent;
         maxReference += referenceExtent;

         VisibleXRange = new DoubleRange { Min = minReference, Max = maxReference };

         // The secondary range is symmetric about the base and padded by 10% of the full
         // 2×amplitude width. For example, base 1 with amplitude 0.03 gives an extent of 0.006, so
         // the range is 0.964 to 1.036. An amplitude of 0 collapses the range to the base alone.
         var doubledSecondaryAmplitude = 2 * secondaryAmplitude;
         var secondaryRangeExtent = doubledSecondaryAmplitude*0.1;
         VisibleSecondaryYRange = new DoubleRange { Min = secondaryBase - secondaryAmplitude - secondaryRangeExtent, Max = secondaryBase + secondaryAmplitude + secondaryRangeExtent };

         OnPropertyChanged(() => IsEnabled);
         OnPropertyChanged(()=>XAxisTitle);
         OnPropertyChanged(()=>XAxisFormatting);
         OnPropertyChanged(() => PrimaryYAxisTitle);
         OnPropertyChanged(() => PrimaryYAxisFormatting);
         OnPropertyChanged(() => SecondaryYAxisTitle);
         OnPropertyChanged(() => SecondaryYAxisFormatting);
         OnPropertyChanged(() => DataSeries);
         OnPropertyChanged(() => SecondaryDataSeries);
         OnPropertyChanged(() => VisibleXRange);
         OnPropertyChanged(() => VisiblePrimaryYRange);
         OnPropertyChanged(() => VisibleSecondaryYRange);
         // SelectedDisplayMode is announced as well, so a bound selector picks up a mode that was
         // just assigned.
         OnPropertyChanged(() => SelectedDisplayMode);
      }

      /// <summary>
      /// Produces the title "prefix gpp [unit]", with both the gpp label and the unit text taken
      /// from the localizer.
      /// </summary>
      private static string GetAxisTitle(string titlePrefix, IUnit unit)
      {
         var gpp = Localizator.GetGPP(unit.GPP);
         var gppUnit = Localizator.GetGPPUnit(unit);
         var title = $"{titlePrefix} {gpp} [{gppUnit}]";
         return title;
      }

      private static string GetAxisFormatting(IUnit unit, double min, double max)
      {
         var formatString = NumericFormatting.GetFormatString(min, max, unit.DecimalPlaces);
         // The ';' splits a .NET custom format into positive and negative sections. The negative
         // section must supply its own '-', and the positive section gets a leading space in that
         // sign's place.
         var formatting = $" {formatString};-{formatString}";
         return formatting;
      }
   }
}
