/*
 * Shows an alarm as an entry in a flexible diagram. The base class gets the alarm's localized name
 * and enabled flag. The lower text is the localized description of the alarm's source item. The
 * transmitter list exposes every alarm setting. The constructor subscribes to source item changes
 * so that the lower text refreshes, and Unsubscribe must be called to detach that handler again.
 */
using System.Collections.Generic;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    public class EventTriggerEntityViewModel : FlexibleEntityDiagramViewModel
    {
        private readonly ILogicAlarm m_Alarm;

        /// <summary>
        /// The subscription made here keeps this view model referenced from the alarm's
        /// SourceItemId until Unsubscribe removes it.
        /// </summary>
        public EventTriggerEntityViewModel(ILogicAlarm alarm, IEditStateValueProvider valueProvider)
            : base(alarm.LocalizedName, alarm.IsEnabled, valueProvider)
        {
            m_Alarm = alarm;
            m_Alarm.SourceItemId.ValueChanged += FireLowerTextChanged;
        }

        #region EntityViewModelBase

        public override bool IsActive
        {
            // In the WPF designer the entity always shows as active; at run time the base class
            // decides.
            get { return Designer.Active || base.IsActive; }
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            m_Alarm.SourceItemId.ValueChanged -= FireLowerTextChanged;
        }

        #endregion EntityViewModelBase

        #region FlexibleEntityDiagramViewModel

        protected override string LowerTextImp
        {
            get
            {
                // A fixed placeholder for the designer, so no lookup runs without a real alarm.
                if (Designer.Active)
                    return "Source";

                // The current source item id is turned into a string and passed to
                // GetDescriptionFromRID, which is read again on each access.
                return Localizator.GetDescriptionFromRID(m_Alarm.SourceItemId.Value.ToString());
            }
        }

        /// <summary>
        /// Lazily yields one transmitter per alarm setting in this fixed order, and each
        /// enumeration creates new instances.
        /// </summary>
        protected override IEnumerable<RelevantTransmitter> CreateRelevantTransmitters()
        {
            yield return new RelevantTransmitter(m_Alarm.IsEnabled, null);
            yield return new RelevantTransmitter(m_Alarm.SourceItemId, null);
            yield return new RelevantTransmitter(m_Alarm.Function, null);
            yield return new RelevantTransmitter(m_Alarm.Trigger, null);
            yield return new RelevantTransmitter(m_Alarm.Hysterese, null);
            yield return new RelevantTransmitter(m_Alarm.WindowCenter, null);
            yield return new RelevantTransmitter(m_Alarm.WindowWidth, null);
            yield return new RelevantTransmitter(m_Alarm.Mode, null);
            yield return new RelevantTransmitter(m_Alarm.HoldInterval, null);
            yield return new RelevantTransmitter(m_Alarm.GlitchInterval, null);
            yield return new RelevantTransmitter(m_Alarm.FailDelay, null);
        }

        #endregion FlexibleEntityDiagramViewModel
    }
}
