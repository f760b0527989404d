/*
 * A selectable-list view model used for two value types. The first constructor handles
 * EPrimaryMeasurementTaskType and the second handles EPrimaryResultId. Each constructor throws
 * NotSupportedException for any other T. Task types are filtered by the analytics and HPI
 * equipment. Result ids come from the measurement task definitions for a given task and are
 * filtered by the equipment. SelectedValue maps list entries to and from the wrapped value. The
 * Value setter catches ApplicationException from the transmitter value and shows a message box
 * instead of rethrowing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Xceed.Wpf.Toolkit;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.Logic.Setup.MeasurementTask;
using LordeNo.Localization;
using LordeNo.UI.Common;
using LordeNo.Definitions;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// ViewModel for a single, editable MeasurementTask value.
    /// On top of the <see cref="TransmitterValueViewModelBase{T}"/> this class holds all possible MeasurementTask values.
    /// </summary>
    /// <typeparam name="T">Type of the concrete TransmitterValue</typeparam>
    public class TransmitterValueMeasurementTaskTypeEnumViewModel<T> : TransmitterValueViewModelBase<T>
    {
        /// <summary>
        /// Created once per instance and only cleared and refilled afterwards, so a bound view
        /// keeps the same collection instance.
        /// </summary>
        private readonly ObservableCollection<CommonValue> m_EnumValues;
        private readonly IMeasurementTaskDefinitions m_MeasurementTaskDefinitions;
        private readonly bool m_IsAnalyticsEquipped;
        private readonly EHpiMode m_HpiMode;
        private readonly bool m_IsGasEquipped;
        /// <summary>
        /// Set to true only through the second constructor. It allows the extra NotAvailable entry
        /// for volume flow tasks.
        /// </summary>
        private readonly bool m_IsSecondaryMeasurementTaskType;

        public TransmitterValueMeasurementTaskTypeEnumViewModel(ITransmitterValue<T> value, IMeasurementTaskDefinitions measurementTaskDefinitions,
            ILogicDeviceDescription description)
            : base(value)
        {
            // The first constructor fills the list through InitializeEnumValues, which handles
            // only task types, so it requires T to be EPrimaryMeasurementTaskType.
            if (typeof(T) != typeof(EPrimaryMeasurementTaskType))
            {
                throw new NotSupportedException();
            }

            m_IsSecondaryMeasurementTaskType = false;
            m_MeasurementTaskDefinitions = measurementTaskDefinitions;
            m_IsAnalyticsEquipped = description.MiscEquipment.IsConcentrationEquipped.Value;
            m_HpiMode = description.HpiModule.Value;
            m_IsGasEquipped = description.IsGasEquipped.Value;
            m_EnumValues = new ObservableCollection<CommonValue>();
            InitializeEnumValues();
        }

        public TransmitterValueMeasurementTaskTypeEnumViewModel(ITransmitterValue<T> value, IMeasurementTaskDefinitions measurementTaskDefinitions, EPrimaryMeasurementTaskType taskType,
            ILogicDeviceDescription description, bool isSecondaryMeasurementTaskType)
            : base(value)
        {
            if (typeof(T) != typeof(EPrimaryResultId))
            {
                throw new NotSupportedException();
            }
            m_MeasurementTaskDefinitions = measurementTaskDefinitions;
            m_IsSecondaryMeasurementTaskType = isSecondaryMeasurementTaskType;
            m_IsAnalyticsEquipped = description.MiscEquipment.IsConcentrationEquipped.Value;
            m_HpiMode = description.HpiModule.Value;
            m_IsGasEquipped = description.IsGasEquipped.Value;
            m_EnumValues = new ObservableCollection<CommonValue>();
            // Uses the result-id fill instead of InitializeEnumValues, which would leave the list
            // empty for EPrimaryResultId.
            UpdateResultIdValuesDependsOnPrimaryMeasurementTaskType(taskType);
        }

        [Obsolete("For WPF XAML Binding only")]
        public TransmitterValueMeasurementTaskTypeEnumViewModel() : base(null) { }

        public override T Value
        {
            get
            {
                return m_Value.Value;
            }

            set
            {
                // The previous value is captured before writing so it can be written back if
                // configuration fails.
                T prevValue = m_Value.Value;
                try
                {
                    m_Value.Value = value;
                }
                catch (ApplicationException ex)
                {
                    Style messageBoxStyle = MessageBoxStyle.OKYesNoCancelMessageBoxStyle;
                    // Matched by exact message text. Only this channel-shortage case restores the
                    // previous value and shows localized text. Any other ApplicationException
                    // shows its raw message and leaves the value as it is. Other exception types
                    // are not caught.
                    if (ex.Message == "Configure Measurement Task failed. Not enough unused Physical Channels available.")
                    {
                        m_Value.Value = prevValue;

                        string text = String.Format("{0} {1}",
                        Localizator.GetText(ECategory.Debug, "SetupViewMeasurementTaskConfigureTaskErrorMessage"),
                            Localizator.GetText(ECategory.Debug, "SetupViewMeasurementTaskNotEnoughFreeChannels"));

                        string caption = Localizator.GetText(ECategory.Debug, "SetupViewMeasurementTaskConfigureTask");

                        MessageBoxHelper.ShowMessageBox(text, caption,
                                                        MessageBoxButton.OK, MessageBoxImage.Hand, messageBoxStyle, MessageBoxResult.None);
                    }
                    else
                    {
                        MessageBoxHelper.ShowMessageBox(ex.Message, LordeNo.Localization.UI.UI.CommonLordeNo,
                                                        MessageBoxButton.OK, MessageBoxImage.Hand,
                                                        messageBoxStyle, MessageBoxResult.None);
                    }
                }
            }
        }

        /// <summary>
        /// SelectedValue is derived from m_Value, so it must be re-raised whenever the base reports
        /// a change.
        /// </summary>
        protected override void OnChangedChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(() => SelectedValue);
            base.OnChangedChanged(sender, e);
        }

        public CommonValue SelectedValue
        {
            get
            {
                // Returns null when no entry matches the wrapped value.
                return m_EnumValues.FirstOrDefault(sv => sv.ItemValue == m_Value.Value);
            }

            set
            {
                // A null selection is ignored and leaves the value unchanged.
                if (null == value)
                {
                    return;
                }
                // Goes through the Value setter, so the error handling and restore logic above
                // apply to selections made in the view.
                Value = (T)value.ItemValue;
                OnPropertyChanged(() => SelectedValue);
                OnPropertyChanged(() => Value);
            }
        }

        public ObservableCollection<CommonValue> EnumValues
        {
            get { return m_EnumValues; }
        }

        /// <summary>
        /// Rebuilds the result-id list for a task type. Density needs concentration equipment.
        /// Temperature needs gas or any HPI mode other than NoHpi. Example: on a device without
        /// gas, HPI or concentration, both Density and Temperature are dropped.
        /// </summary>
        public void UpdateResultIdValuesDependsOnPrimaryMeasurementTaskType(EPrimaryMeasurementTaskType taskType)
        {
            m_EnumValues.Clear();
            foreach (EPrimaryResultId primaryResult in m_MeasurementTaskDefinitions.GetPrimaryResults(taskType))
            {
                if ((EPrimaryResultId.Density != primaryResult || m_IsAnalyticsEquipped)
                    && (EPrimaryResultId.Temperature != primaryResult || m_IsGasEquipped || m_HpiMode != EHpiMode.NoHpi))
                {
                    AddEnumValue(primaryResult);
                }
            }
            // NotAvailable is appended only for a secondary selector on a volume flow task.
            if (taskType == EPrimaryMeasurementTaskType.PrimaryTypeVolumeFlow && m_IsSecondaryMeasurementTaskType)
            {
                string text = Localizator.GetEnumText(EPrimaryResultId.NotAvailable);
                m_EnumValues.Add(new CommonValue(text, EPrimaryResultId.NotAvailable));
            }
            OnPropertyChanged(() => EnumValues);
            OnPropertyChanged(() => SelectedValue);
        }

        /// <summary>
        /// Swaps in a different transmitter value object when needed and writes its value back
        /// through the Value setter. It then rebuilds the list through InitializeEnumValues, which
        /// fills entries only when T is EPrimaryMeasurementTaskType.
        /// </summary>
        public void UpdateCurrentPrimaryMeasurementTask(ITransmitterValue<T> value)
        {
            if (!ReferenceEquals(value, m_Value))
            {
                m_Value = value;
                Value = m_Value.Value;
            }
            InitializeEnumValues();
        }

        private void InitializeEnumValues()
        {
            m_EnumValues.Clear();

            Type type = typeof (T);
            // For any other T the list stays empty after this call.
            if (typeof (EPrimaryMeasurementTaskType) == type)
            {
                // Members follow Enum.GetValues order. In each case below, continue skips to the
                // next member without adding it. Analytics needs concentration equipment, Hpi
                // needs SingleProduct or MultiProduct, and HpiInterface needs InterfaceOnly. Every
                // other member is always added.
                foreach (EPrimaryMeasurementTaskType value in Enum.GetValues(typeof(EPrimaryMeasurementTaskType)))
                {
                    switch (value)
                    {
                        case EPrimaryMeasurementTaskType.PrimaryTypeAnalytics:
                            if (!m_IsAnalyticsEquipped)
                            {
                                continue;
                            }
                            break;
                        case EPrimaryMeasurementTaskType.PrimaryTypeHpi:
                            if (EHpiMode.SingleProduct != m_HpiMode && EHpiMode.MultiProduct != m_HpiMode)
                            {
                                continue;
                            }
                            break;
                        case EPrimaryMeasurementTaskType.PrimaryTypeHpiInterface:
                            if (EHpiMode.InterfaceOnly != m_HpiMode)
                            {
                                continue;
                            }
                            break;
                    }
                    AddEnumValue(value);
                }
            }
            OnPropertyChanged(() => EnumValues);
            OnPropertyChanged(() => SelectedValue);
        }

        /// <summary>
        /// The enum member name serves as the localization key in the Channels_Input category.
        /// </summary>
        private void AddEnumValue(EPrimaryMeasurementTaskType value)
        {
            string resultIdName = Enum.GetName(typeof(EPrimaryMeasurementTaskType), value);
            string text = Localizator.GetText(ECategory.Channels_Input, resultIdName);
            m_EnumValues.Add(new CommonValue(text, value));
        }

        /// <summary>
        /// The label comes from the RID that matches the result id, and the item value stays the
        /// EPrimaryResultId.
        /// </summary>
        private void AddEnumValue(EPrimaryResultId value)
        {
            string rid = ColConversions.GetRIDFromPrimaryMeasureResult(value);
            string text = Localizator.GetDescriptionFromRID(rid);
            m_EnumValues.Add(new CommonValue(text, value));
        }
    }
}
