/*
 * Wraps one fluid definition from the logic layer for the setup view, giving each of its six
 * numeric parameters its own TransmitterValueGppViewModel. It also fills the inherited
 * MeasurementPointNames from definition data built by the helper. The base constructor gets its
 * display name from that same helper, so the definition data is built once for the base call and
 * again in UpdateDefinitionData. UnsubscribeEvents detaches the six child view models and then the
 * base, so they stop listening to their logic values.
 */
namespace LordeNo.UI.SetupView
{
    using Contracts.Logic;

    public class OtherFluidViewModel : OtherViewModelBase
    {
        readonly ILogicOtherFluid m_OtherFluid;
        /// <summary>
        /// Definition data from the latest UpdateDefinitionData call; it is the source of the
        /// measurement point names shown for this fluid.
        /// </summary>
        DefinitionData m_Data;

        public OtherFluidViewModel(ILogicOtherFluid otherFluid, bool isFirst)
            : base(otherFluid, isFirst, TransmitterHelper.CreateOtherFluidDefinitionData(otherFluid).Name)
        {
            m_OtherFluid = otherFluid;

            // Must run after m_OtherFluid is assigned, because it reads that field.
            UpdateDefinitionData();

            Damping = new TransmitterValueGppViewModel(m_OtherFluid.Damping);
            Density = new TransmitterValueGppViewModel(m_OtherFluid.Density);
            GasCompressionFactor = new TransmitterValueGppViewModel(m_OtherFluid.GasCompressionFactor);
            SoundspeedMin = new TransmitterValueGppViewModel(m_OtherFluid.SoundSpeedMin);
            SoundspeedMax = new TransmitterValueGppViewModel(m_OtherFluid.SoundSpeedMax);
            Viscosity = new TransmitterValueGppViewModel(m_OtherFluid.Viscocity);
        }

        public TransmitterValueGppViewModel Damping
        {
            get;
            private set;
        }

        public TransmitterValueGppViewModel Density
        {
            get;
            private set;
        }

        public TransmitterValueGppViewModel GasCompressionFactor
        {
            get;
            private set;
        }

        public TransmitterValueGppViewModel SoundspeedMin
        {
            get;
            private set;
        }

        public TransmitterValueGppViewModel SoundspeedMax
        {
            get;
            private set;
        }

        public TransmitterValueGppViewModel Viscosity
        {
            get;
            private set;
        }

        public override void UnsubscribeEvents()
        {
            Damping.UnsubscribeEvents();
            Density.UnsubscribeEvents();
            GasCompressionFactor.UnsubscribeEvents();
            SoundspeedMin.UnsubscribeEvents();
            SoundspeedMax.UnsubscribeEvents();
            Viscosity.UnsubscribeEvents();

            base.UnsubscribeEvents();
        }

        void UpdateDefinitionData()
        {
            m_Data = TransmitterHelper.CreateOtherFluidDefinitionData(m_OtherFluid);
            // The names are copied into a new observable collection, so changes to the definition
            // data only show after this method runs again.
            MeasurementPointNames = new System.Collections.ObjectModel.ObservableCollection<string>(m_Data.MeasurementPointNames);
        }
    }
}
