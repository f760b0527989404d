/*
 * Wraps one material definition for the setup view: a bool view model for the plastic flag,
 * numeric view models for damping, sound speed and typical roughness, and the measurement point
 * names. The helper builds the definition data once for the base constructor's name and again in
 * the body for the names. UnsubscribeEvents detaches the four children and then the base.
 */
namespace LordeNo.UI.SetupView
{
    using System.Collections.ObjectModel;
    using Contracts.Logic;


    public class OtherMaterialViewModel : OtherViewModelBase
    {
        public OtherMaterialViewModel(ILogicOtherMaterial other, bool isFirst, ILogicMeasurementTasks tasks)
            : base(other, isFirst, TransmitterHelper.CreateOtherMaterialDefinitionData(other, tasks).Name)
        {
            DefinitionData data = TransmitterHelper.CreateOtherMaterialDefinitionData(other, tasks);
            // The names are computed from the measurement tasks given at construction; the
            // parent's Update builds new instances to refresh them.
            MeasurementPointNames = new ObservableCollection<string>(data.MeasurementPointNames);

            IsPlastic = new TransmitterValueBoolViewModel(other.IsPlastic);
            Damping = new TransmitterValueGppViewModel(other.Damping);
            Soundspeed = new TransmitterValueGppViewModel(other.SoundSpeed);
            Roughness = new TransmitterValueGppViewModel(other.TypicalRoughness);
        }

        public TransmitterValueBoolViewModel IsPlastic
        {
            get;
            private set;
        }

        public TransmitterValueGppViewModel Damping
        {
            get;
            private set;
        }

        public TransmitterValueGppViewModel Soundspeed
        {
            get;
            private set;
        }

        public TransmitterValueGppViewModel Roughness
        {
            get;
            private set;
        }

        public override void UnsubscribeEvents()
        {
            IsPlastic.UnsubscribeEvents();
            Damping.UnsubscribeEvents();
            Soundspeed.UnsubscribeEvents();
            Roughness.UnsubscribeEvents();

            base.UnsubscribeEvents();
        }
    }
}
