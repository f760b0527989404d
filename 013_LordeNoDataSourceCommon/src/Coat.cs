/*
 * Wraps one generated coat record as a model object whose properties read and write that record's
 * fields directly, so the wrapper keeps no separate copy of the enabled flag or the thickness. The
 * coat type is fixed at construction. It picks both the default of IsEnabled and the min/max range
 * used for Thickness, while Material is built over the same generated record.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;

namespace LordeNo.DataSource.Common
{
    using System.ComponentModel;

    internal class Coat : ModelBase, ICoat
    {
        #region Fields

        private readonly global::LordeNo.DataSource.Common.Generated.Coat m_Coat;

        #endregion



        #region Constructor

        public Coat(global::LordeNo.DataSource.Common.Generated.Coat coat, ECoatType type, DataChangedHandler dataChangedHandler) :
            base(dataChangedHandler)
        {
            m_Coat = coat;
            Type = type;

            // Material is built over the same generated record and change handler as this coat.
            Material = new Material(coat, dataChangedHandler);

            // Only a wall coat defaults to enabled; coating and lining coats default to disabled.
            IsEnabled = new FluxusProperty<bool>(
                "IsEnabled",
                v => SetValue(ref m_Coat.isEnabled, v),
                () => m_Coat.isEnabled,
                type == ECoatType.Wall ?
                    ArmFluxusDefaults.Values.User.BoolTrue :
                    ArmFluxusDefaults.Values.User.BoolFalse);

            // The thickness range comes from GetThicknessMinMaxContainer, so an unsupported type
            // throws ArgumentOutOfRangeException from this constructor.
            Thickness = new QualifiedFluxusProperty<double>(
                "Thickness",
                v => SetValue(ref m_Coat.Thickness, v),
                () => m_Coat.Thickness,
                GetThicknessMinMaxContainer(type),
                Definitions.Units.Length.MetersNoPrec);
        }

        #endregion



        #region Public Properties

        public ECoatType Type { get; private set; }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IMaterial Material { get; private set; }

        public LordeNo.Contracts.Common.IFluxusProperty<bool> IsEnabled { get; private set; }

        public LordeNo.Contracts.Common.IQualifiedFluxusProperty<double> Thickness { get; private set; }

        #endregion



        #region Non-Public Methods

        private static LordeNo.Contracts.Common.IMinMaxContainer<double> GetThicknessMinMaxContainer(ECoatType type)
        {
            switch (type)
            {
                case ECoatType.Coating:
                    return ArmFluxusDefaults.MinMax.PipeCoatingThickness.AsDouble;
                case ECoatType.Wall:
                    return ArmFluxusDefaults.MinMax.PipeWallThickness.AsDouble;
                // Both lining layers share one thickness range.
                case ECoatType.Lining1:
                case ECoatType.Lining2:
                    return ArmFluxusDefaults.MinMax.PipeLiningThickness.AsDouble;
                default:
                    throw new System.ArgumentOutOfRangeException("type", type, null);
            }
        }

        #endregion
    }
}
