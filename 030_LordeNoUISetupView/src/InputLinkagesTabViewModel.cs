/*
 * Builds one LinkageData row per entry of the logic layer's input linkages and keeps that list in
 * step with the process inputs. The constructor fills the rows first. Only then does it hook the
 * IsActive flag of every binary input and the IsActive and Measure values of every current,
 * temperature and voltage input. A change to any of those values rebuilds the whole list.
 * UnsubscribeEvents releases the rows, then this class's own handlers, then the base class, in
 * that order.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;

#endregion

namespace LordeNo.UI.SetupView
{
    public class InputLinkagesTabViewModel : SetupViewModelBase
    {
        private readonly ILogicInputLinkages m_InputLinkages;
        private readonly ILogicProcessInputs m_ProcessInputs;
        private readonly ILogicDeviceConnections m_DeviceConnections;
        /// <summary>
        /// LinkagesData exposes this collection unchanged, and the readonly field is never
        /// replaced. A bound view therefore keeps the same collection and sees only Clear and Add
        /// notifications on each rebuild.
        /// </summary>
        private readonly ObservableCollection<LinkageData> m_LinkagesData;
        /// <summary>
        /// This value and the transducer location below are passed through to every LinkageData
        /// row; this view model never reads them itself.
        /// </summary>
        private readonly ITransmitterValue<EPrimaryResultId> m_PrimaryMeasureResult;
        private readonly ITransmitterValue<ETransducerLocation> m_TransducerLocation;

        public InputLinkagesTabViewModel(ILogicInputLinkages logicInputLinkages, ILogicProcessInputs processInputs,
            ILogicDeviceConnections deviceConnections, ITransmitterValue<EPrimaryResultId> primaryMeasureResult,
            ITransmitterValue<ETransducerLocation> transducerLocation) : base(logicInputLinkages)
        {
            m_InputLinkages = logicInputLinkages;
            m_ProcessInputs = processInputs;
            m_DeviceConnections = deviceConnections;
            m_PrimaryMeasureResult = primaryMeasureResult;
            m_TransducerLocation = transducerLocation;
            m_LinkagesData = new ObservableCollection<LinkageData>();
            // This runs before Subscribe, so on this first call the old-row loop in
            // InitializeLinkages finds an empty list and only the add loop does work.
            InitializeLinkages();
            Subscribe();
        }

        public ObservableCollection<LinkageData> LinkagesData { get { return m_LinkagesData; } }

        /// <summary>
        /// The rows are released before this class's own handlers, so no row keeps reacting to
        /// source changes. The rows themselves stay in LinkagesData afterwards; they are released,
        /// not removed.
        /// </summary>
        public override void UnsubscribeEvents()
        {
            foreach (var linkageData in m_LinkagesData)
            {
                linkageData.UnsubscribeEvents();
            }
            Unsubscribe();
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// The row objects are recreated from scratch on every call. The old rows are released with
        /// UnsubscribeEvents before they are cleared from the list.
        /// </summary>
        private void InitializeLinkages()
        {
            foreach (var oldLinkageData in m_LinkagesData)
            {
                oldLinkageData.UnsubscribeEvents();
            }
            // Clear raises a single Reset notification on the ObservableCollection, followed by
            // one Add notification per new row. With no linkages the list simply ends up empty.
            m_LinkagesData.Clear();
            LinkageData linkageData;
            // The rows follow the order of InputLinkages. A new LinkageData is built even for
            // linkages whose content did not change.
            foreach (var linkage in m_InputLinkages.InputLinkages)
            {
                linkageData = new LinkageData(linkage, m_ProcessInputs, m_DeviceConnections, m_PrimaryMeasureResult, 
                    m_TransducerLocation);
                m_LinkagesData.Add(linkageData);
            }
        }

        private void Subscribe()
        {
            // Removing a handler that is not attached does nothing, so this pass is harmless on
            // the first call. It also stops a repeated Subscribe from attaching
            // OnProcessInputsChanged twice, which would rebuild the rows twice per change.
            Unsubscribe();
            // Handlers attach only to the inputs enumerated right now. For binary inputs only the
            // IsActive flag is watched.
            foreach (var binaryInput in m_ProcessInputs.BinaryInputs.BinaryInputs)
            {
                binaryInput.IsActive.ValueChanged += OnProcessInputsChanged;
            }
            foreach (var currentInput in m_ProcessInputs.CurrentInputs.CurrentInputs)
            {
                currentInput.IsActive.ValueChanged += OnProcessInputsChanged;
                currentInput.Measure.ValueChanged += OnProcessInputsChanged;
            }
            foreach (var temperatureInput in m_ProcessInputs.TemperatureInputs.TemperatureInputs)
            {
                temperatureInput.IsActive.ValueChanged += OnProcessInputsChanged;
                temperatureInput.Measure.ValueChanged += OnProcessInputsChanged;
            }
            foreach (var voltageInput in m_ProcessInputs.VoltageInputs.VoltageInputs)
            {
                voltageInput.IsActive.ValueChanged += OnProcessInputsChanged;
                voltageInput.Measure.ValueChanged += OnProcessInputsChanged;
            }
        }

        /// <summary>
        /// This must list exactly the values Subscribe lists. Any value added to one method but not
        /// the other leaves its handler attached after UnsubscribeEvents.
        /// </summary>
        private void Unsubscribe()
        {
            foreach (var binaryInput in m_ProcessInputs.BinaryInputs.BinaryInputs)
            {
                binaryInput.IsActive.ValueChanged -= OnProcessInputsChanged;
            }
            foreach (var currentInput in m_ProcessInputs.CurrentInputs.CurrentInputs)
            {
                currentInput.IsActive.ValueChanged -= OnProcessInputsChanged;
                currentInput.Measure.ValueChanged -= OnProcessInputsChanged;
            }
            foreach (var temperatureInput in m_ProcessInputs.TemperatureInputs.TemperatureInputs)
            {
                temperatureInput.IsActive.ValueChanged -= OnProcessInputsChanged;
                temperatureInput.Measure.ValueChanged -= OnProcessInputsChanged;
            }
            foreach (var voltageInput in m_ProcessInputs.VoltageInputs.VoltageInputs)
            {
                voltageInput.IsActive.ValueChanged -= OnProcessInputsChanged;
                voltageInput.Measure.ValueChanged -= OnProcessInputsChanged;
            }
        }

        /// <summary>
        /// The sender and arguments are ignored, so every change, whichever input raised it, costs
        /// a full rebuild of all rows.
        /// </summary>
        private void OnProcessInputsChanged(object sender, EventArgs e)
        {
            InitializeLinkages();
        }
    }
}
