/*
 * Wraps one transducer definition for the setup view, giving each of its six numeric parameters
 * its own TransmitterValueGppViewModel. The parameters are piezo angle, minimum and maximum sound
 * speed, sound path length, edge offset and tolerance. The name and the measurement point names
 * come from the helper's transducer definition data, built from the transducer and the measurement
 * tasks. The helper runs once for the base constructor and once for the names. UnsubscribeEvents
 * detaches the six children before the base class, and must be called before the instance is
 * dropped so the children stop listening to their logic values.
 */
namespace LordeNo.UI.SetupView
{
    using System.Collections.ObjectModel;
    using Contracts.Logic;

    public class OtherTransducerViewModel : OtherViewModelBase
    {
        public OtherTransducerViewModel(ILogicOtherTransducer other, bool isFirst, ILogicMeasurementTasks tasks)
            : base(other, isFirst, TransmitterHelper.CreateTransducerDefinitionData(other, tasks).Name)
        {
            DefinitionData data = TransmitterHelper.CreateTransducerDefinitionData(other, tasks);
            // The names are copied into a new collection, so they reflect the tasks as they were
            // when this instance was built.
            MeasurementPointNames = new ObservableCollection<string>(data.MeasurementPointNames);

            PiezoAngle = new TransmitterValueGppViewModel(other.PiezoAngle);
            SoundspeedMin = new TransmitterValueGppViewModel(other.SoundspeedMin);
            SoundspeedMax = new TransmitterValueGppViewModel(other.SoundspeedMax);
            SoundpathLength = new TransmitterValueGppViewModel(other.SoundPathLength);
            EdgeOffset = new TransmitterValueGppViewModel(other.EdgeOffset);
            Tolerance = new TransmitterValueGppViewModel(other.Tolerance);
        }

        public TransmitterValueGppViewModel PiezoAngle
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

        public TransmitterValueGppViewModel SoundpathLength
        {
            get;
            private set;
        }

        public TransmitterValueGppViewModel EdgeOffset
        {
            get;
            private set;
        }

        public TransmitterValueGppViewModel Tolerance
        {
            get;
            private set;
        }

        public override void UnsubscribeEvents()
        {
            PiezoAngle.UnsubscribeEvents();
            SoundspeedMin.UnsubscribeEvents();
            SoundspeedMax.UnsubscribeEvents();
            SoundpathLength.UnsubscribeEvents();
            EdgeOffset.UnsubscribeEvents();
            Tolerance.UnsubscribeEvents();

            base.UnsubscribeEvents();
        }
    }
}
