/*
 * Extends the measurement point diagram with ultrasonic parts: field calibration, pipe and
 * transducer view models, plus a transducer arrangement derived from the point. The base
 * constructor runs first and builds the shared children, then this constructor adds the three
 * ultrasonic ones from the same value provider. Unsubscribe detaches the base's handler and
 * children before those three.
 */
using System;
using System.Linq.Expressions;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class UltrasonicMeasurementPointDiagramViewModel : MeasurementPointDiagramViewModel
    {
        /// <summary>
        /// Keeps the point under its ultrasonic interface, since the base class holds its own copy
        /// privately and only as the general type.
        /// </summary>
        private readonly ILogicUltraSonicMeasurementPoint m_MeasurementPoint;
        private readonly TransducerArrangementProvider m_ArrangementProvider = new TransducerArrangementProvider();

        /// <summary>
        /// The base parameterless constructor runs first, so m_MeasurementPoint stays null here.
        /// </summary>
        [Obsolete("For WPF Designer Use only")]
        public UltrasonicMeasurementPointDiagramViewModel()
        {
            FieldCalibration = new FieldCalibrationEntityViewModel();
            Pipe = new PipeEntityViewModel();
            Transducers = new TransducersEntityViewModel();
        }

        public UltrasonicMeasurementPointDiagramViewModel(ILogicUltraSonicMeasurementPoint measurementPoint, ILogicProcessInputs logicInputs, IEditStateValueProvider valueProvider) : base(measurementPoint, logicInputs, valueProvider)
        {
            m_MeasurementPoint = measurementPoint;
            FieldCalibration = new FieldCalibrationEntityViewModel(measurementPoint.FurtherSettings.FieldCalibration, valueProvider);
            Pipe = new PipeEntityViewModel(measurementPoint.PipeAndTransducers.Pipe, valueProvider);
            // Transducers also receive the wave injector type taken from the point's measurement
            // and fluid settings.
            Transducers = new TransducersEntityViewModel(measurementPoint.PipeAndTransducers, valueProvider, m_MeasurementPoint.MeasurementAndFluid.WaveInjectorType);
        }

        public FieldCalibrationEntityViewModel FieldCalibration { get; private set; }

        public PipeEntityViewModel Pipe { get; private set; }  

        public TransducersEntityViewModel Transducers { get; private set; }

        /// <summary>
        /// Asks the provider on every read and raises no change notification of its own.
        /// </summary>
        public TransducerArrangement TransducerArrangement { get { return m_ArrangementProvider.GetTransducerArrangement(m_MeasurementPoint); } }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            FieldCalibration.Unsubscribe();
            Pipe.Unsubscribe();
            Transducers.Unsubscribe();
        }
    }
}
