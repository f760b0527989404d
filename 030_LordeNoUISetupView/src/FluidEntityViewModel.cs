/*
 * Shows the selected fluid as a diagram entity. The fluid's name is the main text and its
 * localized fluid type is the lower text. Changes to the fluid type raise a lower-text
 * notification, and switching the selected fluid raises a name notification. Unsubscribe removes
 * exactly those two handlers after the base cleanup. The entity is always active and lists ten
 * fluid and analytics transmitters without custom labels.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;

// ReSharper disable ConvertToLambdaExpression
namespace LordeNo.UI.SetupView
{
    public class FluidEntityViewModel : EntityDiagramViewModel
    {
        readonly ILogicMeasurementAndFluid m_MeasurementAndFluid;

        [Obsolete("For WPF Designer Use only")]
        public FluidEntityViewModel()
        {}

        public FluidEntityViewModel(ILogicMeasurementAndFluid measurementAndFluid, IEditStateValueProvider valueProvider)
            : base(string.Empty, null, valueProvider)
        {
            m_MeasurementAndFluid = measurementAndFluid;
            // Each handler matches the property it refreshes: FluidType feeds LowerTextImp, and
            // the selected fluid feeds NameImp.
            m_MeasurementAndFluid.SelectedFluid.FluidType.ValueChanged += FireLowerTextChanged;
            m_MeasurementAndFluid.SelectedFluid.SelectedFluidChanged += FireNameChanged;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            // The removals must mirror the constructor's subscriptions; otherwise the logic
            // objects keep referencing this view model and keep calling its handlers.
            m_MeasurementAndFluid.SelectedFluid.FluidType.ValueChanged -= FireLowerTextChanged;
            m_MeasurementAndFluid.SelectedFluid.SelectedFluidChanged -= FireNameChanged;
        }

        public override bool IsActive
        {
            // Always true, regardless of what the transmitters hold.
            get { return true; }
        }

        protected override string NameImp
        {
            get 
            {
                // When Designer.Active is set, fixed placeholder text is returned. Otherwise the
                // logic object resolves the display name of the currently selected fluid.
                return Designer.Active ? "Fluidname" : m_MeasurementAndFluid.GetFluidName(m_MeasurementAndFluid.SelectedFluid.SelectedFluid);
            }
        }

        protected override string LowerTextImp
        {
            get
            {
                // Converts the fluid type enum value to display text through Localizator.
                return Designer.Active ? "Fluidtype" : Localizator.GetEnumText(m_MeasurementAndFluid.SelectedFluid.FluidType.Value); 
            }
        }

        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            yield return new RelevantTransmitter(m_MeasurementAndFluid.SelectedFluid.FluidType);
            yield return new RelevantTransmitter(m_MeasurementAndFluid.SelectedFluid.FluidSelectionMode);
            yield return new RelevantTransmitter(m_MeasurementAndFluid.SelectedFluid.SelectedFluidName);
            yield return new RelevantTransmitter(m_MeasurementAndFluid.SelectedFluid.AnalyticMeasureResult);
            yield return new RelevantTransmitter(m_MeasurementAndFluid.SelectedFluid.AnalyticsConcentrationUnit);
            yield return new RelevantTransmitter(m_MeasurementAndFluid.SelectedFluid.AnalyticsFractionMassUnit);
            yield return new RelevantTransmitter(m_MeasurementAndFluid.SelectedFluid.AnalyticsFractionMolUnit);
            yield return new RelevantTransmitter(m_MeasurementAndFluid.SelectedFluid.AnalyticsFractionVolumeUnit);
            yield return new RelevantTransmitter(m_MeasurementAndFluid.SelectedFluid.AnalyticsGlobalUnit);
            yield return new RelevantTransmitter(m_MeasurementAndFluid.SelectedFluid.AnalyticsUserUnit);
        }
    }
}
