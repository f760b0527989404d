/*
 * Presents one user-defined fluid: its name, a localized type label, its position index, and three
 * parameters that each come in a default variant and a user variant. The three parameters are
 * analytic working point, DensityAtBc and flow calibration factor. Each has a bool view model for
 * its activation flag. The matching value view model wraps the user variant when the flag is true
 * and the default variant otherwise. Handlers on the flags' ValueChanged events replace the value
 * view model when a flag flips and raise a property change so the view rebinds. UnsubscribeEvents
 * removes those handlers and detaches all six child view models.
 */
namespace LordeNo.UI.SetupView
{
    using System;
    using Contracts.Logic;
    using Localization;
    using UI.Common;

    public class UserFluidViewModel : ViewModelBase
    {
        public UserFluidViewModel(ILogicUserFluid userFluid, int index)
            : base(String.Empty)
        {
            UserFluid = userFluid;

            // The enum member's name, not its number, is the key for the localized label in the UI
            // category.
            var typeName = Enum.GetName(typeof(EUserFluidType), userFluid.UserFluidType);
            Type = Localizator.GetText(ECategory.UI, typeName);

            // Position in the parent list, supplied by the caller.
            Index = index;

            // create transmitter viewmodels
            ActivateUserAnalyticWorkingPoint = new TransmitterValueBoolViewModel(userFluid.ActivateUserAnalyticWorkingPoint);
            ActivateUserDensityAtBc = new TransmitterValueBoolViewModel(userFluid.ActivateUserDensityAtBc);
            ActivateUserFlowCalibrationFactor = new TransmitterValueBoolViewModel(userFluid.ActivateUserFlowCalibrationFactor);

            // Reads the flag's current value only once, here; later flips are handled by
            // OnActivateAnalyticWorkingPointChanged.
            if (userFluid.ActivateUserAnalyticWorkingPoint.Value)
            {
                AnalyticWorkingPoint = new TransmitterValueGppViewModel(userFluid.UserAnalyticWorkingPoint);
            }
            else
            {
                AnalyticWorkingPoint = new TransmitterValueGppViewModel(userFluid.AnalyticWorkingPoint);
            }

            if (userFluid.ActivateUserDensityAtBc.Value)
            {
                DensityAtBc = new TransmitterValueGppViewModel(userFluid.UserDensityAtBc);
            }
            else
            {
                DensityAtBc = new TransmitterValueGppViewModel(userFluid.DensityAtBc);
            }

            if (userFluid.ActivateUserFlowCalibrationFactor.Value)
            {
                FlowCalibrationFactor = new TransmitterValueGppViewModel(userFluid.UserFlowCalibrationFactor);
            }
            else
            {
                FlowCalibrationFactor = new TransmitterValueGppViewModel(userFluid.FlowCalibrationFactor);
            }

            // Needed to re-insert ViewModel for sub items, because the contents of the parameter depend on values of other parameters
            userFluid.ActivateUserAnalyticWorkingPoint.ValueChanged -= OnActivateAnalyticWorkingPointChanged;
            // Removing the handler before adding it leaves at most one subscription of this
            // instance's handler on the flag.
            userFluid.ActivateUserAnalyticWorkingPoint.ValueChanged += OnActivateAnalyticWorkingPointChanged;

            userFluid.ActivateUserDensityAtBc.ValueChanged -= OnActivateDensityChanged;
            userFluid.ActivateUserDensityAtBc.ValueChanged += OnActivateDensityChanged;

            userFluid.ActivateUserFlowCalibrationFactor.ValueChanged -= OnActivateFlowCalibrationFactorChanged;
            userFluid.ActivateUserFlowCalibrationFactor.ValueChanged += OnActivateFlowCalibrationFactorChanged;
        }

        public ILogicUserFluid UserFluid
        {
            get;
            private set;
        }

        public int Index
        {
            get;
            private set;
        }

        public string Name
        {
            get
            {
                return UserFluid.Name;
            }
        }

        public string Type
        {
            get;
            private set;
        }

        public TransmitterValueBoolViewModel ActivateUserDensityAtBc
        {
            get;
            private set;
        }

        public TransmitterValueBoolViewModel ActivateUserFlowCalibrationFactor
        {
            get;
            private set;
        }

        public TransmitterValueBoolViewModel ActivateUserAnalyticWorkingPoint
        {
            get;
            private set;
        }

        public TransmitterValueGppViewModel DensityAtBc
        {
            get;
            private set;
        }

        public TransmitterValueGppViewModel FlowCalibrationFactor
        {
            get;
            private set;
        }

        public TransmitterValueGppViewModel AnalyticWorkingPoint
        {
            get;
            private set;
        }

        /// <summary>
        /// True only for BoundToSameDevice; this flag and IsBoundToDeviceFail are both false for
        /// any other state.
        /// </summary>
        public bool IsBoundToDeviceOk
        {
            get
            {
                return EBoundToDeviceState.BoundToSameDevice == UserFluid.BoundToDeviceState;
            }
        }

        public bool IsBoundToDeviceFail
        {
            get
            {
                return EBoundToDeviceState.BoundToOtherDevice == UserFluid.BoundToDeviceState;
            }
        }

        /// <summary>
        /// Must be called before the instance is dropped, or the logic flags keep calling its
        /// handlers. It removes the handlers from the logic flags first, then detaches the
        /// children.
        /// </summary>
        public void UnsubscribeEvents()
        {
            UserFluid.ActivateUserAnalyticWorkingPoint.ValueChanged -= OnActivateAnalyticWorkingPointChanged;
            UserFluid.ActivateUserDensityAtBc.ValueChanged -= OnActivateDensityChanged;
            UserFluid.ActivateUserFlowCalibrationFactor.ValueChanged -= OnActivateFlowCalibrationFactorChanged;
            ActivateUserAnalyticWorkingPoint.UnsubscribeEvents();
            ActivateUserDensityAtBc.UnsubscribeEvents();
            ActivateUserFlowCalibrationFactor.UnsubscribeEvents();
            DensityAtBc.UnsubscribeEvents();
            FlowCalibrationFactor.UnsubscribeEvents();
            AnalyticWorkingPoint.UnsubscribeEvents();
        }

        void OnActivateAnalyticWorkingPointChanged(object sender, EventArgs e)
        {
            // Returns without rebuilding when there is no current view model.
            if (AnalyticWorkingPoint == null)
            {
                return;
            }

            // The old view model is detached before it is replaced, so it stops listening to the
            // value it wrapped.
            AnalyticWorkingPoint.UnsubscribeEvents();
            AnalyticWorkingPoint = null;

            // For example, setting the flag to true makes the property wrap
            // UserAnalyticWorkingPoint; setting it back to false wraps AnalyticWorkingPoint again.
            if (UserFluid.ActivateUserAnalyticWorkingPoint.Value)
            {
                AnalyticWorkingPoint = new TransmitterValueGppViewModel(UserFluid.UserAnalyticWorkingPoint);
            }
            else
            {
                AnalyticWorkingPoint = new TransmitterValueGppViewModel(UserFluid.AnalyticWorkingPoint);
            }

            // The property gets a new instance rather than an updated one, so the view only shows
            // it after this change is raised.
            OnPropertyChanged(() => AnalyticWorkingPoint);
        }

        /// <summary>
        /// Same steps as the working point handler, applied to DensityAtBc and its flag.
        /// </summary>
        void OnActivateDensityChanged(object sender, EventArgs e)
        {
            if (DensityAtBc == null)
            {
                return;
            }

            DensityAtBc.UnsubscribeEvents();
            DensityAtBc = null;

            if (UserFluid.ActivateUserDensityAtBc.Value)
            {
                DensityAtBc = new TransmitterValueGppViewModel(UserFluid.UserDensityAtBc);
            }
            else
            {
                DensityAtBc = new TransmitterValueGppViewModel(UserFluid.DensityAtBc);
            }

            OnPropertyChanged(() => DensityAtBc);
        }

        /// <summary>
        /// Same steps again, applied to FlowCalibrationFactor and its flag.
        /// </summary>
        void OnActivateFlowCalibrationFactorChanged(object sender, EventArgs e)
        {
            if (FlowCalibrationFactor == null)
            {
                return;
            }

            FlowCalibrationFactor.UnsubscribeEvents();
            FlowCalibrationFactor = null;

            if (UserFluid.ActivateUserFlowCalibrationFactor.Value)
            {
                FlowCalibrationFactor = new TransmitterValueGppViewModel(UserFluid.UserFlowCalibrationFactor);
            }
            else
            {
                FlowCalibrationFactor = new TransmitterValueGppViewModel(UserFluid.FlowCalibrationFactor);
            }

            OnPropertyChanged(() => FlowCalibrationFactor);
        }
    }
}
