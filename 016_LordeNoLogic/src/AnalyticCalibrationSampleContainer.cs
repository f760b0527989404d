/*
 * Wraps one analytic calibration run as a tree of logic items: the container copies the run's
 * channel and start time and turns each source sample into an AnalyticCalibrationSample child.
 * Each sample in turn wraps its reference and measured values as two read-write TransmitterValue
 * children that share the caller's unit selector. The samples are kept in a private list, in
 * source order, and also registered with the base container through AddItem. That way they can be
 * read back as LastAnalyticCalibrationResult and are also reachable through the container.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class AnalyticCalibrationSampleContainer : TransmitterItemContainerBase, ILogicAnalyticCalibrationSampleContainer
    {
        private readonly List<ILogicAnalyticCalibrationSample> m_LastAnalyticResult;

        public AnalyticCalibrationSampleContainer(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,

                                  IAnalyticCalibrationSampleContainer calibrationSampleContainer, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            // Name comes from the report resource, not from nameLocalizationInfo, which goes only
            // to the base constructor.
            Name = LordeNo.Localization.Report.Report.ParametersCalibrationHistoryAnalyticSoundspeed;
            ChannelId = calibrationSampleContainer.PhysicalChannel;
            Date = calibrationSampleContainer.MeasurementStart;
            var index = 0;
            m_LastAnalyticResult = new List<ILogicAnalyticCalibrationSample>();
            foreach (var sample in calibrationSampleContainer.Samples)
            {
                // index.ToString() is evaluated here, at construction, so each sample gets its
                // position in Samples as text ("0", "1", …) and not a late-bound counter.
                var sampleLocalizationInfo = new LocalizationInfo(() => "calibration sample", string.Empty, index.ToString());
                var logicSample = new AnalyticCalibrationSample(this, sampleLocalizationInfo, sample, unitSelector);
                // The private list and the base container's items receive the same instance, in
                // the same order.
                m_LastAnalyticResult.Add(logicSample);
                AddItem(logicSample);
                index++;
            }

        }

        public string Name { get; private set; }
        public string ChannelId { get; private set; }
        public DateTime Date { get; private set; }

        public IEnumerable<ILogicAnalyticCalibrationSample> LastAnalyticCalibrationResult { get { return m_LastAnalyticResult; } }
    }


    public class AnalyticCalibrationSample : TransmitterItemContainerBase, ILogicAnalyticCalibrationSample
    {


        public AnalyticCalibrationSample(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
                                    IAnalyticCalibrationSample calibrationSample, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            var refVarLocalizationInfo = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.AnalyticCalibrationReferenceValue, "", calibrationSample.Number.ToString());
            // The sample value's third argument is Number plus 100; for Number 3 the reference
            // value gets "3" and the sample value gets "103".
            var sampleValueLocalizationInfo = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.AnalyticCalibrationSampleValue, "", (calibrationSample.Number + 100).ToString());

            var refVarValue = new TransmitterValue(this, refVarLocalizationInfo,
                                                  unitSelector, calibrationSample.ReferenceValue, false);
            var sampleValue = new TransmitterValue(this, sampleValueLocalizationInfo,
                                                  unitSelector, calibrationSample.SampleValue, false);
            ReferenceValue = refVarValue;
            SampleValue = sampleValue;


            AddItem(refVarValue);
            AddItem(sampleValue);
        }
        public ITransmitterValue ReferenceValue { get; private set; }
        public ITransmitterValue SampleValue { get; private set; }
    }
}
