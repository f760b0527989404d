/*
 * Backs a multipoint calibration setup tab. It wraps one calibration logic object, shows its pipe
 * and fluid values through transmitter value view models, and mirrors its calibration points into
 * a collection of table rows that the diagram view model shares. Two edit mode selections,
 * reference and duty, are combined into the logic's Usage. Each change of mode rebuilds the rows
 * and raises the header and column visibility notifications. Logic events keep the rows and
 * environment values current until UnsubscribeEvents detaches them.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;
using LordeNo.Localization;
using LordeNo.Localization.Setup;

namespace LordeNo.UI.SetupView
{
	public class CalibrationMultipointCalibrationTabViewModel : SetupViewModelBase {

		#region ReadOnly fields

		private readonly ILogicMultiPointCalibration m_MultiPointCalibration;
		/// <summary>
		/// Fixed at construction; when true, the add, remove and cleanup commands stay disabled and
		/// MultiPointCalibrationCanBeChanged is false.
		/// </summary>
		private readonly bool m_IsSetupReadOnly;
		/// <summary>
		/// Both mode lists are cleared and refilled in place rather than replaced, so anything
		/// bound to them keeps the same collection instance.
		/// </summary>
		private readonly ObservableCollection<CommonValue> m_DutyPointsEditModes = new ObservableCollection<CommonValue>();
		private readonly ObservableCollection<CommonValue> m_ReferencePointsEditModes = new ObservableCollection<CommonValue>();

		#endregion

		/// <summary>
		/// FillDutyEditModes writes this field directly, bypassing the property setter, so
		/// refilling the list does not write Usage to the logic.
		/// </summary>
		private CommonValue m_SelectedDutyPointsEditMode;
		private CommonValue m_SelectedReferencePointsEditMode;
		/// <summary>
		/// Starts at 0, so until the view sets it, removal targets the first point; a negative
		/// value disables removal.
		/// </summary>
		private int m_SelectedCalibrationPointIndex;

		public CalibrationMultipointCalibrationTabViewModel(ILogicMultiPointCalibration multiPointCalibration, bool isSetupReadOnly)
			: base(multiPointCalibration) {
			m_IsSetupReadOnly = isSetupReadOnly;
			m_MultiPointCalibration = multiPointCalibration;
			// Created before UpdateCalibrationTable and the diagram, so that both work on this one
			// instance for the object's whole lifetime.
			CalibrationTableDataCollection = new System.Collections.ObjectModel.ObservableCollection<CalibrationTableData>(); 
			IsEnabled = new TransmitterValueBoolViewModel(multiPointCalibration.IsEnabled);
			IsMirrorMode = new TransmitterValueBoolViewModel(multiPointCalibration.IsMirrorMode);
			OuterDiameter = new TransmitterValueGppViewModel(multiPointCalibration.PipeOuterDiameter);
			WallThickness = new TransmitterValueGppViewModel(multiPointCalibration.PipeWallThickness);
			Lining = new TransmitterValueGppViewModel(multiPointCalibration.PipeLiningThickness);
			FluidName = new TransmitterValueStringViewModel(multiPointCalibration.SelectedFluidName);
			// Fills the rows using whatever Usage the logic already holds, before any edit mode
			// has been chosen here.
			UpdateCalibrationTable();
			// The diagram gets the live collection; because UpdateCalibrationTable clears and
			// refills it rather than reassigning it, the diagram sees every rebuild.
			CalibrationDiagram = new CalibrationMultipointCalibrationDiagramViewModel(multiPointCalibration.IsEnabled, multiPointCalibration.IsMirrorMode, CalibrationTableDataCollection);
			// Must run after the transmitter wrappers and the table exist. FillDutyEditModes reads
			// SelectedReferencePointsEditMode inside its loop, which is why
			// InitializeEditModesLists fills the reference list first.
			InitializeEditModesLists();
			// Always executable; it goes through the SelectedReferencePointsEditMode setter, so
			// unlike initialization it also writes Usage as FlowVelocity and rebuilds the duty
			// list.
			InitTabCommand = new RelayCommand(OnInitTabExecuted, () => true, ViewModelBase.Logic.ApplicationReportManager);
			AddCalibrationPointCommand = new RelayCommand(OnAddCalibrationPointExecuted, () => IsAddCalibrationPointSupported, ViewModelBase.Logic.ApplicationReportManager);
			RemoveCalibrationPointCommand = new RelayCommand(OnRemoveCalibrationPointExecuted, () => IsRemoveCalibrationPointSupported, ViewModelBase.Logic.ApplicationReportManager);
			CleanUpCalibrationTableCommand = new RelayCommand(OnCleanupCalibrationTableCommandExecuted, () => IsCleanupCalibrationTableSupported, ViewModelBase.Logic.ApplicationReportManager);
			// Subscribes last, because the handlers write into the wrappers created above.
			Subscribe();
		}

		#region Commands

		public ICommand CleanUpCalibrationTableCommand {
			get;
			private set;
		}

		public ICommand AddCalibrationPointCommand {
			get;
			private set;
		}

		public ICommand RemoveCalibrationPointCommand {
			get;
			private set;
		}

		public ICommand InitTabCommand {
			get;
			private set;
		}

		#endregion

		public CalibrationMultipointCalibrationDiagramViewModel CalibrationDiagram {
			get;
			private set;
		}

		public ObservableCollection<CalibrationTableData> CalibrationTableDataCollection {
			get;
			private set;
		}

		#region Transmitter values

		public TransmitterValueBoolViewModel IsEnabled {
			get;
			private set;
		}

		public TransmitterValueBoolViewModel IsMirrorMode {
			get;
			private set;
		}

		public TransmitterValueGppViewModel OuterDiameter {
			get;
			private set;
		}

		public TransmitterValueGppViewModel WallThickness {
			get;
			private set;
		}

		public TransmitterValueGppViewModel Lining {
			get;
			private set;
		}

		public TransmitterValueStringViewModel FluidName {
			get;
			private set;
		}

		#endregion

		public bool MultiPointCalibrationCanBeChanged{
			get{
				// Raised again from OnIsEnabledChanged; it is true only while the logic is enabled
				// and the setup is writable.
				return m_MultiPointCalibration.IsEnabled.Value && !m_IsSetupReadOnly; 
			}
		}

		public string CalibrationPointReferenceHeader {
			get{
				// Units come from the first point only; with no points the header is the plain
				// localized label with no bracketed unit.
				var firstPoint = m_MultiPointCalibration.CalibrationPoints.FirstOrDefault();
				string unitString = GetReferenceUnitString(firstPoint);
				string stringValue = Setup.CalibrationPointReference;
				if (!string.IsNullOrEmpty (unitString)){
					stringValue += string.Format(" [{0}]", unitString);
				}
				return stringValue;
			}
		}

		public string CalibrationPointDutyValueHeader {
			get{
				var firstPoint = m_MultiPointCalibration.CalibrationPoints.FirstOrDefault();
				string unitString = GetDutyUnitString(firstPoint);
				string stringValue = Setup.CalibrationPointDuty;
				if (!string.IsNullOrEmpty (unitString)){
					stringValue += string.Format(" [{0}]", unitString);
				}
				return stringValue;
			}
		}

		public string CalibrationPointDutyFactorHeader {
			get{
				// Carries no unit and does not depend on points or usage, so no code path
				// re-raises it.
				return string.Format("{0} {1}", Setup.CalibrationPointDuty, Setup.CommonFactor);
			}
		}

		public string CalibrationPointDutyOffsetHeader {
			get{
				var firstPoint = m_MultiPointCalibration.CalibrationPoints.FirstOrDefault();
				string unitString = GetDutyUnitString(firstPoint);
				string stringValue = string.Format("{0} {1}", Setup.CalibrationPointDuty, Setup.CommonNumericError);
				if (!string.IsNullOrEmpty (unitString)){
					stringValue += string.Format(" [{0}]", unitString);
				}
				return stringValue;
			}
		}

		public int SelectedCalibrationPointIndex {
			get {
				return m_SelectedCalibrationPointIndex;
			}
			set {
				// No range check is done here; the index is only used when removal runs, through
				// GetSelectedCalibrationPoint.
				m_SelectedCalibrationPointIndex = value;
				OnPropertyChanged(() => IsRemoveCalibrationPointSupported);
			}
		}

		public bool IsAddCalibrationPointSupported {
			get {
				if (m_IsSetupReadOnly) {
					return false;
				}
				if (!m_MultiPointCalibration.IsEnabled.Value) {
					return false;
				}
				return true;
			}
		}

		public bool IsRemoveCalibrationPointSupported {
			get {
				if (m_IsSetupReadOnly) {
					return false;
				}
				if (!m_MultiPointCalibration.IsEnabled.Value) {
					return false;
				}
				//Remove Calibration Point is not supported if we have 2 or less of them.
				if (CalibrationTableDataCollection.Count() <= 2) {
					return false;
				}

				//if SelectedCalibrationPointIndex is smaller then 0, Remove Calibration Point is not supported
				return m_SelectedCalibrationPointIndex >= 0;
			}
		}

		public bool IsCleanupCalibrationTableSupported
		{
			get
			{
				if (m_IsSetupReadOnly)
				{
					return false;
				}
				if (!m_MultiPointCalibration.IsEnabled.Value)
				{
					return false;
				}
				// Same threshold as removal: cleanup is offered only with three or more rows.
				return CalibrationTableDataCollection.Count() > 2;
			}
		}

		public ObservableCollection<CommonValue> ReferencePointsEditModes
		{
			get
			{
				return m_ReferencePointsEditModes;
			}
		}

		public ObservableCollection<CommonValue> DutyPointsEditModes
		{
			get
			{
				return m_DutyPointsEditModes;
			}
		}


		public CommonValue SelectedDutyPointsEditMode
		{
			get
			{
				return m_SelectedDutyPointsEditMode;
			}
			set
			{
				// A null value is ignored, so the previous duty selection stays in place.
				if (value == null) {
					return;
				}
				m_SelectedDutyPointsEditMode = value;
				OnPropertyChanged(()=>SelectedDutyPointsEditMode);			
				if(m_SelectedDutyPointsEditMode == null){
					return;
				}
				// Without a reference selection no factor or offset usage can be derived, so only
				// the selection change is announced.
				if(m_SelectedReferencePointsEditMode == null){
					return;
				}
				// An absolute duty mode maps straight to the usage of the same name. Factor and
				// Offset combine with the reference mode; for example, duty Factor with reference
				// VolumeFlow gives VolumeFlowFactor.
				var changedDutyEditModeValue = m_SelectedDutyPointsEditMode.ItemValue;
				if (changedDutyEditModeValue == ECalibrationPointEditMode.CalibrationPointEditModeFlowVelocity)
				{
					m_MultiPointCalibration.Usage = EMultiPointCalibrationPointUsage.FlowVelocity;
				}
				else if (changedDutyEditModeValue == ECalibrationPointEditMode.CalibrationPointEditModeVolumeFlow)
				{
					m_MultiPointCalibration.Usage = EMultiPointCalibrationPointUsage.VolumeFlow;
				}
				else if (changedDutyEditModeValue == ECalibrationPointEditMode.CalibrationPointEditModeFactor)
				{
					var referencePointMode = m_SelectedReferencePointsEditMode.ItemValue;
					if (referencePointMode == ECalibrationPointEditMode.CalibrationPointEditModeFlowVelocity)
					{
						m_MultiPointCalibration.Usage = EMultiPointCalibrationPointUsage.FlowVelocityFactor;
					}
					else if (referencePointMode == ECalibrationPointEditMode.CalibrationPointEditModeVolumeFlow)
					{
						m_MultiPointCalibration.Usage = EMultiPointCalibrationPointUsage.VolumeFlowFactor;
					}
				}
				else if (changedDutyEditModeValue == ECalibrationPointEditMode.CalibrationPointEditModeOffset)
				{
					var referencePointMode = m_SelectedReferencePointsEditMode.ItemValue;
					if (referencePointMode == ECalibrationPointEditMode.CalibrationPointEditModeFlowVelocity)
					{
						m_MultiPointCalibration.Usage = EMultiPointCalibrationPointUsage.FlowVelocityOffset;
					}
					else if (referencePointMode == ECalibrationPointEditMode.CalibrationPointEditModeVolumeFlow)
					{
						m_MultiPointCalibration.Usage = EMultiPointCalibrationPointUsage.VolumeFlowOffset;
					}
				}
				// Rows are rebuilt because each CalibrationTableData captures the usage when it is
				// constructed.
				UpdateCalibrationTable();
				OnPropertyChanged(() => CalibrationPointDutyValueHeader);
				OnPropertyChanged(() => CalibrationPointDutyOffsetHeader);
				OnPropertyChanged(() => IsDutyValueVisible);
				OnPropertyChanged(() => IsDutyOffsetVisible);
				OnPropertyChanged(() => IsDutyFactorVisible);
			}
		}

		public CommonValue SelectedReferencePointsEditMode
		{
			get
			{
				return m_SelectedReferencePointsEditMode;
			}
			set
			{
				// A null value is ignored, as in the duty setter.
				if (value == null) {
					return;
				}
				m_SelectedReferencePointsEditMode = value;
				OnPropertyChanged(()=>SelectedReferencePointsEditMode);
				if(m_SelectedReferencePointsEditMode == null){
					return;
				}
				var changedReferenceEditModeValue = m_SelectedReferencePointsEditMode.ItemValue;
				// Only these two reference modes act; any other value is stored and announced but
				// changes neither the lists nor Usage.
				if (changedReferenceEditModeValue == ECalibrationPointEditMode.CalibrationPointEditModeFlowVelocity
					|| changedReferenceEditModeValue == ECalibrationPointEditMode.CalibrationPointEditModeVolumeFlow)
				{
					// Refilling resets the duty selection to the mode equal to the reference. That
					// is why Usage is set to the plain FlowVelocity or VolumeFlow below, dropping
					// any factor or offset chosen earlier.
					FillDutyEditModes();

					if (changedReferenceEditModeValue == ECalibrationPointEditMode.CalibrationPointEditModeFlowVelocity)
					{
						m_MultiPointCalibration.Usage = EMultiPointCalibrationPointUsage.FlowVelocity;
					}
					else
					{
						m_MultiPointCalibration.Usage = EMultiPointCalibrationPointUsage.VolumeFlow;
					}
					UpdateCalibrationTable();
					OnPropertyChanged(() => CalibrationPointReferenceHeader);
					OnPropertyChanged(() => CalibrationPointDutyValueHeader);
					OnPropertyChanged(() => CalibrationPointDutyOffsetHeader);
					OnPropertyChanged(() => IsDutyValueVisible);
					OnPropertyChanged(() => IsDutyOffsetVisible);
					OnPropertyChanged(() => IsDutyFactorVisible);
				}
			}
		}

		public bool IsDutyValueVisible
		{
			// The three visibility flags read SelectedDutyPointsEditMode without a null check. For
			// the four modes named here, exactly one of the flags is true.
			get
			{
				return SelectedDutyPointsEditMode.ItemValue == ECalibrationPointEditMode.CalibrationPointEditModeFlowVelocity ||
				       SelectedDutyPointsEditMode.ItemValue == ECalibrationPointEditMode.CalibrationPointEditModeVolumeFlow;
			}
		}

		public bool IsDutyFactorVisible
		{
			get
			{
				return SelectedDutyPointsEditMode.ItemValue == ECalibrationPointEditMode.CalibrationPointEditModeFactor;
			}
		}

		public bool IsDutyOffsetVisible
		{
			get
			{
				return SelectedDutyPointsEditMode.ItemValue == ECalibrationPointEditMode.CalibrationPointEditModeOffset;
			}
		}

		#region public methods

		/// <summary>
		/// Detaches the logic events first, then each wrapper and each row, and finally the base
		/// class.
		/// </summary>
		public override void UnsubscribeEvents() {
			Unsubscribe();
			IsMirrorMode.UnsubscribeEvents();
			IsEnabled.UnsubscribeEvents();
			OuterDiameter.UnsubscribeEvents();
			WallThickness.UnsubscribeEvents();
			Lining.UnsubscribeEvents();
			FluidName.UnsubscribeEvents();
			foreach (var calibrationTableData  in CalibrationTableDataCollection){
				calibrationTableData.UnsubscribeEvents();
			}
			base.UnsubscribeEvents();
		}

		#endregion

		#region private methods

		private void OnInitTabExecuted(){
			SelectedReferencePointsEditMode = ReferencePointsEditModes.FirstOrDefault (em => em.ItemValue == ECalibrationPointEditMode.CalibrationPointEditModeFlowVelocity);
		}

		private void OnAddCalibrationPointExecuted(){
			// The new row reaches the table only through OnNumberOfCalibrationPointsChanged. The
			// headers are re-raised because a first point, and with it a unit, may now exist.
			m_MultiPointCalibration.AddCalibrationPoint ();
			OnPropertyChanged(() => CalibrationPointReferenceHeader);
			OnPropertyChanged(() => CalibrationPointDutyValueHeader);
			OnPropertyChanged(() => CalibrationPointDutyOffsetHeader);
		}

		private void OnRemoveCalibrationPointExecuted(){
			var selectedCalibrationPoint = GetSelectedCalibrationPoint ();
			if (selectedCalibrationPoint == null) {
				return;
			}
			// The table is not rebuilt here; it relies on OnNumberOfCalibrationPointsChanged, the
			// same as adding.
			m_MultiPointCalibration.RemoveCalibrationPoint (selectedCalibrationPoint);
		}

		private void OnCleanupCalibrationTableCommandExecuted()
		{
			// Removes the first point repeatedly until none remain, so the two-point minimum used
			// to enable this command does not limit how many points go.
			while (m_MultiPointCalibration.CalibrationPoints.Any())
			{
				m_MultiPointCalibration.RemoveCalibrationPoint(m_MultiPointCalibration.CalibrationPoints.First());
			}
		}

		private void UpdateCalibrationTable() {
			// Old rows are unsubscribed before the clear so that discarded rows stop listening to
			// their points.
			foreach (var item in CalibrationTableDataCollection) {
				item.UnsubscribeEvents ();
			}
			CalibrationTableDataCollection.Clear ();
			foreach (var item in m_MultiPointCalibration.CalibrationPoints) {
				CalibrationTableDataCollection.Add (new CalibrationTableData (item, m_MultiPointCalibration.Usage));
			}
			OnPropertyChanged(() => CalibrationTableDataCollection);
		}

		private ILogicCalibrationPoint GetSelectedCalibrationPoint(){
			// A negative index yields null; any other index must be below the number of points in
			// the logic.
			if (m_SelectedCalibrationPointIndex < 0) {
				return null;
			}
			// Copies the points to an array on each call so they can be indexed by position.
			var calibrationPoint = m_MultiPointCalibration.CalibrationPoints.ToArray () [m_SelectedCalibrationPointIndex];
			return calibrationPoint;
		}

		private string GetReferenceUnitString(ILogicCalibrationPoint calibrationPoint){
			if (calibrationPoint == null) {
				return string.Empty;
			}
			string unitString = string.Empty;
			// Chooses the unit by usage family: every FlowVelocity usage takes the reference flow
			// velocity unit, every VolumeFlow usage takes the reference volume flow unit, and any
			// other usage gives an empty string.
			switch (m_MultiPointCalibration.Usage) {
			case EMultiPointCalibrationPointUsage.FlowVelocity:
			case EMultiPointCalibrationPointUsage.FlowVelocityFactor:
			case EMultiPointCalibrationPointUsage.FlowVelocityOffset:
				unitString = Localizator.GetGPPUnit (calibrationPoint.ReferenceFlowVelocity.Unit);
				break;
			case EMultiPointCalibrationPointUsage.VolumeFlow:
			case EMultiPointCalibrationPointUsage.VolumeFlowFactor:
			case EMultiPointCalibrationPointUsage.VolumeFlowOffset:
				unitString = Localizator.GetGPPUnit (calibrationPoint.ReferenceVolumeFlow.Unit);
				break;
			}
			return unitString;
		}

		private string GetDutyUnitString(ILogicCalibrationPoint calibrationPoint){
			if (calibrationPoint == null) {
				return string.Empty;
			}
			// Same family mapping as GetReferenceUnitString, but it reads the duty quantities of
			// the point.
			switch (m_MultiPointCalibration.Usage) {
			case EMultiPointCalibrationPointUsage.FlowVelocity:
			case EMultiPointCalibrationPointUsage.FlowVelocityFactor:
			case EMultiPointCalibrationPointUsage.FlowVelocityOffset:
				return Localizator.GetGPPUnit (calibrationPoint.DutyFlowVelocity.Unit);
			case EMultiPointCalibrationPointUsage.VolumeFlow:
			case EMultiPointCalibrationPointUsage.VolumeFlowFactor:
			case EMultiPointCalibrationPointUsage.VolumeFlowOffset:
				return Localizator.GetGPPUnit (calibrationPoint.DutyVolumeFlow.Unit);
			}
			return string.Empty;
		}

		private void Subscribe() {
			// Unsubscribing first means a repeated Subscribe does not attach the handlers twice,
			// because removing a handler that is not attached does nothing.
			Unsubscribe ();
			m_MultiPointCalibration.IsEnabled.ValueChanged += OnIsEnabledChanged;
			m_MultiPointCalibration.NumberOfCalibrationPointsChanged += OnNumberOfCalibrationPointsChanged;
			m_MultiPointCalibration.EnvironmentPipeLiningChanged += OnEnvironmentPipeLiningChanged;
			m_MultiPointCalibration.EnvironmentPipeOuterDiameterChanged += OnEnvironmentPipeOuterDiameterChanged;
			m_MultiPointCalibration.EnvironmentPipeWallChanged += OnEnvironmentPipeWallChanged;
			m_MultiPointCalibration.EnvironmentSelectedFluidChanged += OnEnvironmentFluidChanged;
		}

		private void Unsubscribe() {
			m_MultiPointCalibration.EnvironmentSelectedFluidChanged -= OnEnvironmentFluidChanged;
			m_MultiPointCalibration.EnvironmentPipeLiningChanged -= OnEnvironmentPipeLiningChanged;
			m_MultiPointCalibration.EnvironmentPipeOuterDiameterChanged -= OnEnvironmentPipeOuterDiameterChanged;
			m_MultiPointCalibration.EnvironmentPipeWallChanged -= OnEnvironmentPipeWallChanged;
			m_MultiPointCalibration.NumberOfCalibrationPointsChanged -= OnNumberOfCalibrationPointsChanged;
			m_MultiPointCalibration.IsEnabled.ValueChanged -= OnIsEnabledChanged;
		}

		private void InitializeEditModesLists()
		{
			// Order matters: FillDutyEditModes filters against, and selects from, the reference
			// selection set by FillReferenceEditModes.
			FillReferenceEditModes();
			FillDutyEditModes();
		}

		private void FillReferenceEditModes()
		{
			m_ReferencePointsEditModes.Clear();
			foreach (ECalibrationPointEditMode value in Enum.GetValues(typeof (ECalibrationPointEditMode)))
			{
				// Factor and Offset are left out, so the reference list holds only the remaining
				// modes.
				if (value == ECalibrationPointEditMode.CalibrationPointEditModeFactor ||
					value == ECalibrationPointEditMode.CalibrationPointEditModeOffset)
				{
					continue;
				}
				AddReferencePointsValue(value, typeof (ECalibrationPointEditMode));
			}
			// Assigned through the field, so initialization does not trigger the setter, which
			// would write Usage and refill the duty list.
			m_SelectedReferencePointsEditMode = ReferencePointsEditModes.FirstOrDefault(em => em.ItemValue == ECalibrationPointEditMode.CalibrationPointEditModeFlowVelocity);
			OnPropertyChanged(() => ReferencePointsEditModes);
			OnPropertyChanged(()=>SelectedReferencePointsEditMode);
		}

		private void FillDutyEditModes()
		{
			m_DutyPointsEditModes.Clear();
			foreach (ECalibrationPointEditMode editMode in Enum.GetValues(typeof (ECalibrationPointEditMode))) {
				// The negated condition adds a mode when it is Factor, Offset or equal to the
				// reference mode. Example: with reference FlowVelocity the list holds
				// FlowVelocity, Factor and Offset in enum order, and VolumeFlow is left out.
				if (!(editMode != ECalibrationPointEditMode.CalibrationPointEditModeFactor
					&& editMode != ECalibrationPointEditMode.CalibrationPointEditModeOffset
					&& editMode != SelectedReferencePointsEditMode.ItemValue)) {
					AddDutyPointsValue (editMode, typeof (ECalibrationPointEditMode));
				}
			}
			if (SelectedReferencePointsEditMode != null) {
				// The duty selection is reset to the entry matching the reference mode, bypassing
				// the setter.
				m_SelectedDutyPointsEditMode = m_DutyPointsEditModes.FirstOrDefault(em => em.ItemValue == SelectedReferencePointsEditMode.ItemValue);
			} else {
				m_SelectedDutyPointsEditMode = m_DutyPointsEditModes.FirstOrDefault(em => em.ItemValue == ECalibrationPointEditMode.CalibrationPointEditModeFlowVelocity);				
			}
			OnPropertyChanged(() => DutyPointsEditModes);
			OnPropertyChanged(() => SelectedDutyPointsEditMode);
		}

		private void AddDutyPointsValue(object value, Type type)
		{
			// The display text is looked up under the enum member name; the enum value itself is
			// kept as ItemValue for the comparisons in the setters.
			var name = Enum.GetName(type, value);
			var text = Localizator.GetText(ECategory.StaticText, name);
			m_DutyPointsEditModes.Add(new CommonValue(text, value));
		}

		private void AddReferencePointsValue(object value, Type type)
		{
			var name = Enum.GetName(type, value);
			var text = Localizator.GetText(ECategory.StaticText, name);
			m_ReferencePointsEditModes.Add(new CommonValue(text, value));
		}

		#endregion

		#region event handlers

		private void OnNumberOfCalibrationPointsChanged(object sender, EventArgs args) {
			// A full rebuild occurs each time the logic reports a change in the point count,
			// including once per point during cleanup.
			UpdateCalibrationTable ();
		}

		private void OnEnvironmentPipeLiningChanged(object sender, EventArgs args) {
			// The environment handlers copy the logic's current value into the matching wrapper,
			// which in turn drives the view.
			Lining.Value = m_MultiPointCalibration.PipeLiningThickness.Value;
		}

		private void OnEnvironmentPipeOuterDiameterChanged(object sender, EventArgs args) {
			OuterDiameter.Value = m_MultiPointCalibration.PipeOuterDiameter.Value;
		}

		private void OnEnvironmentPipeWallChanged(object sender, EventArgs args) {
			WallThickness.Value = m_MultiPointCalibration.PipeWallThickness.Value;
		}

		private void OnEnvironmentFluidChanged(object sender, EventArgs args) {
			FluidName.Value = m_MultiPointCalibration.SelectedFluidName.Value;
		}

		private void OnIsEnabledChanged(object sender, EventArgs e) {
			// Only the editability flag is re-raised here; the command availability properties are
			// recomputed when their commands query them.
			OnPropertyChanged (() => MultiPointCalibrationCanBeChanged);
		}
		#endregion
	}
}
