/*
 * Three-button choice dialog built only through CreateAddSensorConflictDialogViewModel, which
 * fills its texts from the conflict categories present. Each button's command stores its Options
 * value in Result and then calls CloseAction, which the view must supply beforehand. Result starts
 * at Option3, the cancel choice, so it reads as cancel unless another button's command runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LordeNo.Contracts.Logic;

namespace LordeNo.UI.Common
{
    using LordeNo.Localization.UI;

    public class ThreeChoicesDialogViewModel : DialogViewModelBase
    {
        public enum Options
        {
            Option1,
            Option2,
            Option3
        }


        #region factory

        /// <summary>
        /// Private, so instances come only from the factory below.
        /// </summary>
        private ThreeChoicesDialogViewModel()
        {
            Option1Command = new RelayCommand(OnOption1Choosen, Logic.ApplicationReportManager);
            Option2Command = new RelayCommand(OnOption2Choosen, Logic.ApplicationReportManager);
            Option3Command = new RelayCommand(OnOption3Choosen, Logic.ApplicationReportManager);
        }

        public static ThreeChoicesDialogViewModel CreateAddSensorConflictDialogViewModel(AddSensorConflicts sensorConflicts)
        {
            List<AddSensorConflict> conflicts = sensorConflicts.Conflicts;
            var result = new ThreeChoicesDialogViewModel();
            // The two flags pick one of three text sets: both categories, alarms only, or remote
            // actions only.
            bool hasAlarmConflict = conflicts.Any(c => c.Category == EAddSensorConflict.Alarm);
            bool hasRemoteActionConflict = conflicts.Any(c => c.Category == EAddSensorConflict.RemoteAction);
            // Option3 is the cancel button in every branch, so it is also the preset result.
            result.Result = Options.Option3;
            result.WindowTitle = UI.SetupViewAddSensorHeader;
            result.Option3Text = UI.CommonCancel;
            result.Option3ToolTip = UI.SetupViewAddSensorCancelToolTip;
            // Comparing with false leaves hasRemoteActionConflict unchanged, so this branch means
            // both kinds of conflict are present.
            if (hasAlarmConflict && hasRemoteActionConflict != false)
            {
                // The conflict description and the question are joined with a single space.
                result.ContentText = string.Format("{0} {1}", UI.SetupViewAddSensorConflictAlarmsAndRemoteActions, UI.SetupViewAddSensorConflictQuestion);
                result.Option1Text = UI.SetupViewAddSensorDisableAlarmsAndRemoteActions;
                result.Option2Text = UI.SetupViewAddSensorMoveAlarmsAndRemoteActions;
                result.Option1ToolTip = UI.SetupViewAddSensorDisableAlarmsAndRemoteActionsToolTip;
                result.Option2ToolTip = UI.SetupViewAddSensorMoveAlarmsAndRemoteActionsToolTip;
            }
            else if (hasAlarmConflict)
            {
                result.ContentText = string.Format("{0} {1}", UI.SetupViewAddSensorConflictAlarms, UI.SetupViewAddSensorConflictQuestion);
                result.Option1Text = UI.SetupViewAddSensorDisableAlarms;
                result.Option2Text = UI.SetupViewAddSensorMoveAlarms;
                result.Option1ToolTip = UI.SetupViewAddSensorDisableAlarmsToolTip;
                result.Option2ToolTip = UI.SetupViewAddSensorMoveAlarmsToolTip;
            }
            else if (hasRemoteActionConflict)
            {
                result.ContentText = string.Format("{0} {1}", UI.SetupViewAddSensorConflictRemoteActions, UI.SetupViewAddSensorConflictQuestion);
                result.Option1Text = UI.SetupViewAddSensorDisableRemoteActions;
                result.Option2Text = UI.SetupViewAddSensorMoveRemoteActions;
                result.Option1ToolTip = UI.SetupViewAddSensorDisableRemoteActionsToolTip;
                result.Option2ToolTip = UI.SetupViewAddSensorMoveRemoteActionsToolTip;
            }
            // When the list holds neither category, including an empty list, ContentText and the
            // option 1 and 2 texts and tooltips stay null; only the title and the cancel option
            // are set.
            return result;
        }
        #endregion factory

        public override DialogTypes DialogType
        {
            get
            {
                return DialogTypes.ThreeChoicesConflictDialog;
            }
        }


        public Options Result { get; private set; }
        public string WindowTitle { get; private set; }
        public string ContentText { get; private set; }
        public string Option1Text { get; private set; }
        public string Option2Text { get; private set; }
        public string Option3Text { get; private set; }
        public string Option1ToolTip { get; private set; }
        public string Option2ToolTip { get; private set; }
        public string Option3ToolTip { get; private set; }
        public System.Windows.Input.ICommand Option1Command { get; private set; }
        public System.Windows.Input.ICommand Option2Command { get; private set; }
        public System.Windows.Input.ICommand Option3Command { get; private set; }

        /// <summary>
        /// Must be assigned before any option command runs; every handler invokes it without a null
        /// check.
        /// </summary>
        public Action CloseAction { get; set; }

        private void OnOption1Choosen()
        {
            // Result is set before CloseAction runs, so code reacting to the close already sees
            // the choice.
            Result = Options.Option1;
            CloseAction.Invoke();
        }

        private void OnOption2Choosen()
        {
            Result = Options.Option2;
            CloseAction.Invoke();
        }

        private void OnOption3Choosen()
        {
            Result = Options.Option3;
            CloseAction.Invoke();
        }
    }
}
