/*
 * Builds the display texts for one measurement or calculation channel of a data set. Set reads the
 * channel's measure and units and writes them into string properties. For ultrasonic physical
 * channels it also reads the pipe, fluid and transducer settings. Numbers are converted from
 * default units, rounded to the unit's decimal places and then shortened by
 * GetFormattedNumberString. The channel id given at construction ties this object to its unit
 * lookups, its transducer and its logged series. UpdateIsLogged, also called at the end of Set,
 * decides whether the channel counts as logged or set up and raises a change notification for it.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using LordeNo.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Definitions;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using SciChart.Core.Extensions;
using EChannelType = LordeNo.Contracts.DataSource.EChannelType;

namespace LordeNo.UI.Common
{
    public class ChannelData : NotifyBase
    {
        #region Fields

        /// <summary>
        /// Key for the channel-specific unit lookup of the primary result, for matching a
        /// transducer by its Name, and for finding this channel among the data set's measurement
        /// series.
        /// </summary>
        private readonly string m_ChannelId;
        /// <summary>
        /// Chooses which branch of Set fills the extra texts: Physical fills Pipe, Medium and
        /// Transducer, while Calculation fills FunctionString.
        /// </summary>
        private readonly EChannelType m_ChannelType;
        /// <summary>
        /// Turns the transducer type or serial number settings into their display text.
        /// </summary>
        private readonly IEditStateValueProvider m_ValueProvider;

        #endregion

        #region Construction

        public ChannelData(string channelId, EChannelType channelType, IEditStateValueProvider valueProvider)
        {
            m_ChannelId = channelId;
            m_ChannelType = channelType;
            m_ValueProvider = valueProvider;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Written only by UpdateIsLogged, which raises the change notification; the other
        /// properties here are plain auto-properties set without notification.
        /// </summary>
        public bool IsLoggedOrSetup { get; private set; }
        
        public string MeasuringPoint { get; set; }

        public string PrimaryResultAndUnit { get; set; }

        public string Pipe { get; set; }

        public string Medium { get; set; }

        public string Transducer { get; set; }

        public string FunctionString { get; set; }

        public bool IsCalculationChannel { get { return m_ChannelType == EChannelType.Calculation; } }

        #endregion

        #region Public Methods

        /// <summary>
        /// If both logic objects are null, only MeasuringPoint gets the not-available text, and
        /// everything else, including IsLoggedOrSetup, keeps its previous value. When both are
        /// given, the measurement point's measure is used. Properties outside the branch for this
        /// channel type are not touched, so they keep earlier values.
        /// </summary>
        public void Set(DataSetViewModel dataSetViewModel, ILogicMeasurementPoint measurementPoint, ILogicCalculationChannel calculationChannel)
        {
            if (measurementPoint == null && calculationChannel == null)
            {
                MeasuringPoint = Localization.UI.UI.CommonNotAvailable;
                return;
            }

            ILogicDataSet dataSet = dataSetViewModel.DataSet;
            
            string measuringPointText = string.Empty;
            string primaryResult1Text = string.Empty;
            // The unit text starts as a placeholder that is replaced only when the data set
            // returns a unit; a unit of Undef gives an empty text, and the result is then
            // shown without parentheses.
            string primaryResult1UnitText = "n/a";

            ILogicChannelMeasure measure = measurementPoint != null ? measurementPoint.Measure : calculationChannel.Measure;

            if (measure != null)
            {
                // The name is followed by the id, separated by a space; without a measure, the
                // measuring point and result texts stay empty.
                measuringPointText = string.Format("{0} {1}", measure.MeasuringPointName.Value, measure.MeasuringPointId.Value);
                EPrimaryResultId primaryResultId = measure.PrimaryMeasureResult.Value;
                // The primary result id is mapped twice: once to a text id for its localized name,
                // and once through a logger column to the quantity used to look up its unit for
                // this channel.
                string rid = ColConversions.GetRIDFromPrimaryMeasureResult(primaryResultId);
                primaryResult1Text = Localizator.GetDescriptionFromRID(rid);

                ELoggerCol col = ColConversions.GetLoggerColFromPrimaryMeasureResult(primaryResultId);
                GPP primaryResultGPP = ColConversions.GetGPPIdFromLoggerCol(col);
                IUnit primaryResultUnit = dataSet.GetLordeNoUnit(primaryResultGPP, m_ChannelId);
                if (primaryResultUnit != null)
                {
                    primaryResult1UnitText = primaryResultUnit.GPP != GPP.Undef ? Localizator.GetGPPUnit(primaryResultUnit) : string.Empty;
                }
            }
            MeasuringPoint = measuringPointText;
            // Example: result text R with unit U gives "R (U)"; when no unit object is found the
            // placeholder stays and gives "R (n/a)".
            PrimaryResultAndUnit = primaryResult1UnitText.IsNullOrWhiteSpace() ? primaryResult1Text : string.Format("{0} ({1})", primaryResult1Text, primaryResult1UnitText);
            switch (m_ChannelType)
            {
                case EChannelType.Physical:

                    // A physical channel without a measurement point leaves Pipe, Medium and
                    // Transducer unchanged.
                    if (measurementPoint != null)
                    {
                        IUnit pipeLength = dataSet.GetLordeNoUnit(GPP.Length);
                        Pipe = GetPipeText(measurementPoint, pipeLength);

                        string fluidTemperatureUnt = string.Empty;
                        string fluidPressureUnit = string.Empty;
                        string fluidTemperature = string.Empty; 
                        string fluidPressure = string.Empty;

                        ILogicMeasurementAndFluid measurementAndFluidLogic = measurementPoint.MeasurementAndFluid;
                        string fluidSelection = measurementAndFluidLogic.GetFluidName(measurementPoint.MeasurementAndFluid.SelectedFluid.SelectedFluid);

                        IUnit fluidTemperatureUnit = dataSet.GetLordeNoUnit(measurementAndFluidLogic.WorkingPoint.Temperature.Unit.GPP);
                        IUnit fluidPressureUnitLg15 = dataSet.GetLordeNoUnit(measurementAndFluidLogic.WorkingPoint.Pressure.Unit.GPP);

                        if (fluidTemperatureUnit != null)
                        {
                            fluidTemperatureUnt = Localizator.GetGPPUnit(fluidTemperatureUnit);
                            // Working-point values are held in default units; they are converted
                            // into the data set's unit, rounded to its decimal places and then
                            // shortened. A missing unit leaves both the value and the unit empty
                            // in Medium.
                            double temp = fluidTemperatureUnit.FromDefaultValue(measurementAndFluidLogic.WorkingPoint.Temperature.ValueInDefaultUnit);
                            double temperature = Math.Round(temp, fluidTemperatureUnit.DecimalPlaces);
                            fluidTemperature = GetFormattedNumberString(temperature);
                        }
                        if (fluidPressureUnitLg15 != null)
                        {
                            fluidPressureUnit = Localizator.GetGPPUnit(fluidPressureUnitLg15);
                            double pres = fluidPressureUnitLg15.FromDefaultValue(measurementAndFluidLogic.WorkingPoint.Pressure.ValueInDefaultUnit);
                            double pressure = Math.Round(pres, fluidPressureUnitLg15.DecimalPlaces);
                            fluidPressure = GetFormattedNumberString(pressure);
                        }

                        // Fluid, temperature with unit, pressure with unit; e.g. 20 and 1 give "F,
                        // 20.0 T, 1.00 P", and empty parts keep their commas and spaces.
                        Medium = string.Format("{0}, {1} {2}, {3} {4}", fluidSelection, fluidTemperature, fluidTemperatureUnt, fluidPressure, fluidPressureUnit);
                        Transducer = GetTransducerText(measurementPoint);
                    }
                    break;
                case EChannelType.Calculation:
                    // A calculation channel without a calculation object gets an empty function
                    // string.
                    string calculationFunction = calculationChannel != null ? calculationChannel.Calculation.CalculationFunction.Value : string.Empty;
                    FunctionString = string.Format("{0}", calculationFunction);
                    break;
            }
            UpdateIsLogged(dataSetViewModel);
        }

        /// <summary>
        /// Returns "outer x wall unit, material" for ultrasonic points and an empty text for other
        /// types; the cast depends on that type check. Example with one decimal place: 114.3 and
        /// 2.6 stay as rounded and are shown as "114 x 2.60 mm, material", because values of 100
        /// and above lose their decimals.
        /// </summary>
        private string GetPipeText(ILogicMeasurementPoint measurementPoint, IUnit lengthUnit)
        {
            if (measurementPoint.Type == EPhysicalChannelType.Ultrasonic)
            {
                string pipeDimensionUnit = string.Empty;
                string outerDiameter = string.Empty;
                string wallThickness = string.Empty;
                string pipeMaterialName;

                ILogicPipe pipe = ((ILogicUltraSonicMeasurementPoint) measurementPoint).PipeAndTransducers.Pipe;
                pipeMaterialName = pipe.PipeWall.GetMaterialName(pipe.PipeWall.Material.SelectedMaterial);

                if (lengthUnit != null)
                {
                    pipeDimensionUnit = Localizator.GetGPPUnit(lengthUnit);
                    double outer = lengthUnit.FromDefaultValue(pipe.OuterDiameter.ValueInDefaultUnit);
                    double thickness = lengthUnit.FromDefaultValue(pipe.PipeWall.Thickness.ValueInDefaultUnit);
                    double od = Math.Round(outer, lengthUnit.DecimalPlaces);
                    double th = Math.Round(thickness, lengthUnit.DecimalPlaces);
                    outerDiameter = GetFormattedNumberString(od);
                    wallThickness = GetFormattedNumberString(th);
                }

                return string.Format("{0} x {1} {2}, {3}", outerDiameter, wallThickness, pipeDimensionUnit, pipeMaterialName);
            }
            return string.Empty;
        }

        /// <summary>
        /// For ultrasonic points, finds the transducer whose Name equals the channel id. It shows
        /// the transducer's serial number, or its type when the serial number is marked irrelevant;
        /// for other types the text is empty.
        /// </summary>
        private string GetTransducerText(ILogicMeasurementPoint measurementPoint)
        {
            if (measurementPoint.Type == EPhysicalChannelType.Ultrasonic)
            {
                string transducer = string.Empty;

                ILogicTransducer selectedTransducer = ((ILogicUltraSonicMeasurementPoint) measurementPoint).PipeAndTransducers.Transducers.FirstOrDefault(t => t.Name == m_ChannelId);

                if (selectedTransducer != null)
                {
                    transducer = selectedTransducer.SerialNumber.IsIrrelevant
                                     ? m_ValueProvider.GetValueText(selectedTransducer.TransducerType)
                                     : m_ValueProvider.GetValueText(selectedTransducer.SerialNumber);
                }

                EExtendedWaveInjectorType waveInjector = measurementPoint.MeasurementAndFluid.WaveInjectorType.Value;

                // Any wave injector other than none is appended, looked up by its
                // enum name in the units texts.
                if (waveInjector != EExtendedWaveInjectorType.WaveInjectorNoWI)
                {
                    string adapterRing = Enum.GetName(typeof(EExtendedWaveInjectorType), waveInjector);
                    string wave = Localizator.GetText(ECategory.Units, adapterRing);
                    // The wave injector text follows after a comma, or stands alone when no
                    // transducer text was found.
                    transducer = !string.IsNullOrWhiteSpace(transducer)
                                     ? string.Format("{0}, {1}", transducer, wave)
                                     : wave;
                }

                return transducer;
            }
            return string.Empty;
        }

        /// <summary>
        /// A channel counts as logged when the data set has no measurement series, when the first
        /// series holds no data points, or when any series belongs to this channel id. A setup data
        /// set makes the flag true regardless. The notification is raised even when the value did
        /// not change.
        /// </summary>
        public void UpdateIsLogged(DataSetViewModel dataSetViewModel)
        {
            bool isLogged = !dataSetViewModel.MeasurementSeries.Any() || dataSetViewModel.MeasurementSeries.First().DataSeries.Count == 0 || dataSetViewModel.MeasurementSeries.Any(s => s.Channel.ChannelId == m_ChannelId);
            bool isSetup = dataSetViewModel.IsSetup;

            IsLoggedOrSetup = isLogged ? true : isSetup;

            OnPropertyChanged(() => IsLoggedOrSetup);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Decimals are chosen by magnitude: none from 100 upward, one from 10, two from 0.1.
        /// Example 0.05: log10 is about -1.30, whose ceiling in absolute value is 2, plus one gives
        /// 3 decimals, so "0.050". The floor of 0.01 keeps Log10 away from zero, whose logarithm is
        /// negative infinity.
        /// </summary>
        private static string GetFormattedNumberString(double number)
        {
            double absNum = Math.Abs(number);

            if (absNum >= 100) return string.Format("{0:0}", number);

            if (absNum >= 10) return string.Format("{0:0.0}", number);

            if (absNum >= 0.1) return string.Format("{0:0.00}", number);

            double log = Math.Log10(Math.Max(0.01, absNum));

            int count = (int)(Math.Ceiling(Math.Abs(log)) + 1);

            string formatString = "{0:0.";

            for (int i = 0; i < count; i++)
            {
                formatString += "0";
            }
            formatString += "}";

            return string.Format(formatString, number);
        }

        #endregion
    }
}
