/*
 * Adapts one generated calculation-channel record to the ICalculation model. The constructor wraps
 * each calculation node in a SourceChannel. It also builds one property object per record field,
 * each holding a setter lambda that writes through SetValue and a getter lambda that reads the
 * record. Reads and writes therefore go straight to the held record instance, with no local copy.
 * Enumerations are kept in the record as uint fields and cast only at the property boundary.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;

namespace LordeNo.DataSource.Common
{
    /// <summary>
    /// Inherits ModelBase, which receives the change handler and supplies the SetValue used by
    /// every writable property here.
    /// </summary>
    internal class Calculation : ModelBase, ICalculation
    {
        /// <summary>
        /// Every getter and setter lambda below closes over this record, so it must stay the same
        /// instance for the object's lifetime, which readonly ensures.
        /// </summary>
        private readonly CalculationChannelCalculation m_Calculation;
        private readonly IList<ISourceChannel> m_SourceChannels;

        public Calculation(CalculationChannelCalculation calculation, DataChangedHandler dataChangedHandler) 
            :base(dataChangedHandler)
        {
            m_Calculation = calculation;

            // Filled once, one SourceChannel per node in record order; nodes added to the record
            // afterwards do not appear, an empty Nodes gives an empty list, and a null Nodes
            // throws in the foreach.
            m_SourceChannels = new List<ISourceChannel>();
            foreach (CalculationChannelCalculationNode c in m_Calculation.Nodes)
            {
                var sc = new SourceChannel(c);
                m_SourceChannels.Add(sc);
            }
            
            // Gets the flag's value rather than a getter, and no setter, so it shows the import
            // error state as it was when this object was built.
            ErrorOnImport = new ReadOnlyFluxusProperty<bool>("ErrorOnImport", m_Calculation.ErrorOnImport, new CustomDefaultContainer<bool>(false));

            // The setter casts the enum to uint for CalculationType_ENUM and the getter casts
            // back, so a stored number with no matching member comes back as an unnamed enum value
            // rather than failing.
            CalculationType = new FluxusProperty<ECalculationType>(
                "CalculationType",
                v => SetValue(ref m_Calculation.CalculationType_ENUM, (uint)v),
                () => (ECalculationType)m_Calculation.CalculationType_ENUM,
                new CustomDefaultContainer<ECalculationType>((ECalculationType)2));

            CalculationFunction = new FluxusPropertyWithString(
                "CalculationFunction",
                v => SetValue(ref m_Calculation.Calculation, v),
                () => m_Calculation.Calculation,
                uint.MaxValue,
                null);

            // This flag and the two after it follow one pattern: a bool record field read and
            // written directly, each with its own default from ArmFluxusDefaults.
            IsMean = new FluxusProperty<bool>(
                "IsMean",
                v => SetValue(ref m_Calculation.isCalcMean, v),
                () => m_Calculation.isCalcMean,
                ArmFluxusDefaults.Values.User.BoolTrue);

            IsIgnoreFailInput = new FluxusProperty<bool>(
                "IsIgnoreFailInput",
                v => SetValue(ref m_Calculation.isIgnoreFailInput, v),
                () => m_Calculation.isIgnoreFailInput,
                ArmFluxusDefaults.Values.User.BoolFalse);

            IsScaleValue = new FluxusProperty<bool>(
                "IsScaleValue",
                v => SetValue(ref m_Calculation.isScaleValue, v),
                () => m_Calculation.isScaleValue,
                ArmFluxusDefaults.Values.User.BoolFalse);

            // Slope, offset and the four cut and clip limits are bounded double properties, all
            // given the WithoutBounds range and the DoubleZero default.
            ScaleSlope = new BoundedFluxusProperty<double>(
                "ScaleSlope",
                v => SetValue(ref m_Calculation.ScaleSlope, v),
                () => m_Calculation.ScaleSlope,
                ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
                ArmFluxusDefaults.Values.User.DoubleZero);

            ScaleOffset = new BoundedFluxusProperty<double>(
                "ScaleOffset",
                v => SetValue(ref m_Calculation.ScaleOffset, v),
                () => m_Calculation.ScaleOffset,
                ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
                ArmFluxusDefaults.Values.User.DoubleZero);

            // Low cuts are split by sign into LowCutPOS and LowCutNEG, so each side is set on its
            // own.
            LowCutPositiveValues = new BoundedFluxusProperty<double>(
                "LowCutPositiveValues",
                v => SetValue(ref m_Calculation.LowCutPOS, v),
                () => m_Calculation.LowCutPOS,
                ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
                ArmFluxusDefaults.Values.User.DoubleZero);

            LowCutNegativeValues = new BoundedFluxusProperty<double>(
                "LowCutNegativeValues",
                v => SetValue(ref m_Calculation.LowCutNEG, v),
                () => m_Calculation.LowCutNEG,
                ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
                ArmFluxusDefaults.Values.User.DoubleZero);

            HighClipPositiveValues = new BoundedFluxusProperty<double>(
                "HighClipPositiveValues",
                v => SetValue(ref m_Calculation.HighClipPOS, v),
                () => m_Calculation.HighClipPOS,
                ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
                ArmFluxusDefaults.Values.User.DoubleZero);

            HighClipNegativeValues = new BoundedFluxusProperty<double>(
                "HighClipNegativeValues",
                v => SetValue(ref m_Calculation.HighClipNEG, v),
                () => m_Calculation.HighClipNEG,
                ArmFluxusDefaults.MinMax.WithoutBounds.AsDouble,
                ArmFluxusDefaults.Values.User.DoubleZero);

            // The clipping modes use the same uint-cast pattern as CalculationType, defaulting to
            // the enum's default value. The positive and negative modes map to
            // HighClipModePOS_ENUM and HighClipModeNEG_ENUM.
            HighClipPositiveValuesClippingMode = new FluxusProperty<EClippingModeType>(
                "HighClipPositiveValuesClippingMode",
                v => SetValue(ref m_Calculation.HighClipModePOS_ENUM, (uint)v),
                () => (EClippingModeType)m_Calculation.HighClipModePOS_ENUM,
                new CustomDefaultContainer<EClippingModeType>(default(EClippingModeType)));

            HighClipNegativeValuesClippingMode = new FluxusProperty<EClippingModeType>(
                "HighClipNegativeValuesClippingMode",
                v => SetValue(ref m_Calculation.HighClipModeNEG_ENUM, (uint)v),
                () => (EClippingModeType)m_Calculation.HighClipModeNEG_ENUM,
                new CustomDefaultContainer<EClippingModeType>(default(EClippingModeType)));
        }

        /// <summary>
        /// Returns the constructor's list itself, so adding or removing entries changes this
        /// object's list but not the record's Nodes.
        /// </summary>
        public IList<ISourceChannel> SourceChannels => m_SourceChannels;

        public IFluxusProperty<ECalculationType> CalculationType { get; private set; }

        public IFluxusPropertyWithString CalculationFunction { get; private set; }

        public IReadOnlyFluxusProperty<bool> ErrorOnImport { get; private set; }

        public IFluxusProperty<bool> IsMean { get; private set; }

        public IFluxusProperty<bool> IsIgnoreFailInput { get; private set; }

        public IFluxusProperty<bool> IsScaleValue { get; private set; }

        public IBoundedFluxusProperty<double> ScaleSlope { get; private set; }

        public IBoundedFluxusProperty<double> ScaleOffset { get; private set; }

        public IBoundedFluxusProperty<double> LowCutPositiveValues { get; private set; }

        public IBoundedFluxusProperty<double> LowCutNegativeValues { get; private set; }

        public IBoundedFluxusProperty<double> HighClipPositiveValues { get; private set; }

        public IBoundedFluxusProperty<double> HighClipNegativeValues { get; private set; }

        public IFluxusProperty<EClippingModeType> HighClipPositiveValuesClippingMode { get; private set; }

        public IFluxusProperty<EClippingModeType> HighClipNegativeValuesClippingMode { get; private set; }
    }
}
