/*
 * Presents one alarm of a channel as a set of editable transmitter values that read from and write
 * back to the underlying IAlarm. The source category is not stored: it is derived from the alarm's
 * source item id, and choosing a category writes that category's first source id. A new source id
 * in turn refreshes the units, difference flags and bounds of the threshold values. Trigger and
 * WindowCenter share the alarm's Trigger field, Hysterese and WindowWidth share its Hysterese
 * field, and the alarm function decides which of each pair may write. For the wAnalytics source,
 * units come from the analytics of the channel's measurement point, whose change events are
 * followed while that source is selected.
 */
using System;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Localization.Setup;
using EAlarmSourceValueType = LordeNo.Contracts.Logic.EAlarmSourceValueType;

namespace LordeNo.Logic
{
	public class AlarmProxy : TransmitterItemContainerBase
	{
		#region FIELDS

		/// <summary>
		/// Each proxy creates its own bound provider, which supplies the min/max ranges of the
		/// threshold values by quantity id.
		/// </summary>
		private readonly LordeNo.Contracts.DataSource.IBoundProvider m_BoundProvider = new LordeNo.DataSource.Common.BoundProvider();
		/// <summary>
		/// Owning collection, used here only to reach the LogicSetup when looking up the
		/// measurement point.
		/// </summary>
		private readonly AlarmsCollectionProxy m_AlarmsCollectionProxy;
		private readonly IAlarm m_Alarm;
		/// <summary>
		/// Channel whose unit selection and measurement point decide the units of the threshold
		/// values.
		/// </summary>
		private readonly string m_ChannelId;
		private readonly TransmitterUnitSelector m_UnitSelector;

		#endregion

		#region CONSTRUCTION

		/// <summary>
		/// Fields are assigned before Initialize because building the values and subscribing to
		/// events already read the alarm, channel id, unit selector and owning collection.
		/// </summary>
		internal AlarmProxy( AlarmsCollectionProxy container, LocalizationInfo nameLocalizationInfo, IAlarm alarm, string alarmId, string channelId, TransmitterUnitSelector unitSelector )
			: base( container, nameLocalizationInfo, true )
		{
			m_AlarmsCollectionProxy	= container;
			m_Alarm = alarm;
			Id = alarmId;
			m_ChannelId = channelId;
			m_UnitSelector = unitSelector;
			Initialize();
		}

		#endregion

		#region PROPERTIES

		/// <summary>
		/// Either the alarm's own name or, when that is blank, a name the collection assigns from
		/// the alarm's position.
		/// </summary>
		public string Id { get; private set; }

		#region - VALUES

		public TransmitterValue<bool> IsEnabled { get; private set; }
		/// <summary>
		/// Its setter writes nothing to the alarm; a chosen category takes effect only through
		/// OnSourceCategoryChanged, which picks a source id.
		/// </summary>
		public TransmitterValue<EAlarmSourceValueType> SourceCategory { get; private set; }
		public TransmitterValue<EChannelAlarmSourceRid> SourceItemId { get; private set; }
		public TransmitterValue<EAlarmFunction> Function { get; private set; }
		public TransmitterValue<EAlarmMode> Mode { get; private set; }
		/// <summary>
		/// Trigger and WindowCenter both map to m_Alarm.Trigger, and Hysterese and WindowWidth both
		/// map to m_Alarm.Hysterese; Function decides which member of each pair may write.
		/// </summary>
		public TransmitterValue Trigger { get; private set; }
		public TransmitterValue Hysterese { get; private set; }
		public TransmitterValue WindowCenter { get; private set; }
		public TransmitterValue WindowWidth { get; private set; }
		public TransmitterValue HoldInterval { get; private set; }
		public TransmitterValue GlitchInterval { get; private set; }
		public TransmitterValue FailDelay { get; private set; }

		#endregion

		#endregion

		#region INTERFACE

		/// <summary>
		/// Units are recomputed after the base undo because the restored source id can change both
		/// the unit and the difference flag.
		/// </summary>
		public override void Undo()
		{
			UndoChanges();
			UpdateValuesDependsOnSourceUnit();
			IsChanged = false;
		}

		/// <summary>
		/// Lets the owner refresh units and re-attach analytics handlers after a change outside
		/// this alarm that can affect the source unit or the measurement point.
		/// </summary>
		internal void UpdateSourceUnit()
		{
			UpdateValuesDependsOnSourceUnit();
			SubscribeMeasurementPointEvents();
		}

		#endregion

		#region METHODS

		private void Initialize()
		{
			IsEnabled				= new TransmitterValue<bool>( this, Localization.AlarmIsEnabled, m_Alarm.IsEnabled );
			SourceCategory			= new TransmitterValue<EAlarmSourceValueType>( this, Localization.AlarmSourceCategory, GetSourceCategory, e => { } );
			SourceItemId			= new TransmitterValue<EChannelAlarmSourceRid>( this, Localization.AlarmSourceRid, GetSourceRid, SetSourceRid );
			// IsDifferenceValue reads SourceItemId.Value, so SourceItemId has to be created before
			// this flag is computed.
			var isDifferenceValue	= IsDifferenceValue();
			Function				= new TransmitterValue<EAlarmFunction>( this, Localization.AlarmFunction, m_Alarm.Function );
			Mode					= new TransmitterValue<EAlarmMode>( this, Localization.AlarmMode, m_Alarm.Mode );
			// Threshold values take their unit from GetSourceUnit and their range from the bound
			// provider; Hysterese and WindowWidth use the offset bounds and are always treated as
			// difference values.
			Trigger					= new TransmitterValue( this, Localization.AlarmTrigger, () => m_Alarm.Trigger.Value, SetTriggerValue, GetSourceUnit, GetMinMaxContainerForGpp, isDifferenceValue );
			Hysterese				= new TransmitterValue( this, Localization.AlarmHysterese, () => m_Alarm.Hysterese.Value, SetTriggerHysteresis, GetSourceUnit, GetMinMaxContainerForGppOffset, true );
			WindowCenter			= new TransmitterValue( this, Localization.AlarmTriggerWindowCenter, () => m_Alarm.Trigger.Value, SetWindowCenter, GetSourceUnit, GetMinMaxContainerForGpp, isDifferenceValue );
			WindowWidth				= new TransmitterValue( this, Localization.AlarmTriggerWindowWidth, () => m_Alarm.Hysterese.Value, SetWindowWidth, GetSourceUnit, GetMinMaxContainerForGppOffset, true );
			// Time values are converted through the unit selector directly rather than through the
			// source unit.
			HoldInterval			= new TransmitterValue( this, Localization.AlarmHoldInterval, m_UnitSelector, m_Alarm.HoldInterval );
			GlitchInterval			= new TransmitterValue( this, Localization.AlarmGlitchInterval, m_UnitSelector, m_Alarm.GlitchInterval );
			FailDelay				= new TransmitterValue( this, Localization.AlarmFailDelay, m_UnitSelector, m_Alarm.FailDelay );

			AddItem( IsEnabled );
			AddItem( SourceCategory );
			AddItem( SourceItemId );
			AddItem( Function );
			AddItem( Mode );
			AddItem( Trigger );
			AddItem( Hysterese );
			AddItem( WindowCenter );
			AddItem( WindowWidth );
			AddItem( HoldInterval );
			AddItem( GlitchInterval );
			AddItem( FailDelay );

			// Subscription comes last because the handlers and the measurement point lookup use
			// the values created above.
			SubscribeEvents();
		}

		private bool IsDifferenceValue()
		{
			return LordeNo.Definitions.ColConversions.IsDifferenceRid( SourceItemId.Value.ToString() );
		}

		private LordeNo.Contracts.Common.IMinMaxContainer<double> GetMinMaxContainerForGpp()
		{
			// The enum name is the key ColConversions uses both to find the quantity id and to
			// tell difference sources apart.
			var rid			= SourceItemId.Value;
			var ridName		= Enum.GetName( typeof( LordeNo.Contracts.DataSource.EChannelAlarmSourceRid ), rid );
			var gppId		= LordeNo.Definitions.ColConversions.GetGPPIdFromRID( ridName );
			var isDifference= LordeNo.Definitions.ColConversions.IsDifferenceRid( ridName );

			// A difference source gets the bounds of GPP.Undef, not the bounds of its own quantity.
			return m_BoundProvider.GetBounds( isDifference ? LordeNo.Contracts.Common.GPP.Undef : gppId );
		}

		private LordeNo.Contracts.Common.IMinMaxContainer<double> GetMinMaxContainerForGppOffset()
		{
			// Hysterese and WindowWidth get the offset form of the same bounds that Trigger and
			// WindowCenter use.
			return GetMinMaxContainerForGpp().ForOffsets();
		}

		private IUnit GetSourceUnit()
		{
			var rid =  SourceItemId.Value;
			var gppId = LordeNo.Definitions.ColConversions.GetGPPIdFromRID( Enum.GetName( typeof( LordeNo.Contracts.DataSource.EChannelAlarmSourceRid ), rid ) );

			// Only wAnalytics takes its unit from the fluid analytics; None falls back to the unit
			// for GPP.Undef.
			if( EChannelAlarmSourceRid.wAnalytics != rid )
				return m_UnitSelector.GetUnit( EChannelAlarmSourceRid.Unknown == rid ? LordeNo.Contracts.Common.GPP.Undef : gppId, m_ChannelId );

			var mp = GetMeasurementPointForChannelId();

			// With no measurement point reachable for the channel, a new GPPUnit with an empty
			// name is returned instead of asking the selector.
			if( mp == null )
				return new GPPUnit( string.Empty, 1, 0, 0 );

			// OnAnalyticResultChanged recomputes this unit whenever one of the followed analytics
			// settings of the selected fluid changes.
			var unit = m_UnitSelector.GetAnalyticsUnit( gppId, m_ChannelId );

			return unit;
		}

		/// <summary>
		/// Writes the trigger only for an enabled alarm whose function is neither Error nor a
		/// window function; in window mode the same field is written by SetWindowCenter, and every
		/// other case drops the value.
		/// </summary>
		private void SetTriggerValue( double value )
		{
			if( !IsEnabled.Value || EAlarmFunction.Error == Function.Value )
				return;

			if( EAlarmFunction.InsideWindow == Function.Value || EAlarmFunction.OutsideWindow == Function.Value )
				return;

			m_Alarm.Trigger.Value = value;
		}

		/// <summary>
		/// Mirrors SetTriggerValue for the alarm's Hysterese field, which SetWindowWidth writes
		/// instead in window mode.
		/// </summary>
		private void SetTriggerHysteresis( double value )
		{
			if( !IsEnabled.Value || EAlarmFunction.Error == Function.Value )
				return;

			if( EAlarmFunction.InsideWindow == Function.Value || EAlarmFunction.OutsideWindow == Function.Value )
				return;

			m_Alarm.Hysterese.Value = value;
		}

		/// <summary>
		/// Counterpart of SetTriggerValue. Example: with Function = OutsideWindow, setting
		/// WindowCenter to 5 stores 5 in m_Alarm.Trigger, while setting Trigger to 5 does nothing.
		/// </summary>
		private void SetWindowCenter( double value )
		{
			if( !IsEnabled.Value || EAlarmFunction.Error == Function.Value )
				return;

			if( EAlarmFunction.InsideWindow == Function.Value || EAlarmFunction.OutsideWindow == Function.Value )
				m_Alarm.Trigger.Value = value;
		}

		/// <summary>
		/// The window width is stored in the alarm's Hysterese field and is written only under the
		/// two window functions.
		/// </summary>
		private void SetWindowWidth( double value )
		{
			if( !IsEnabled.Value || EAlarmFunction.Error == Function.Value )
				return;

			if( EAlarmFunction.InsideWindow == Function.Value || EAlarmFunction.OutsideWindow == Function.Value )
				m_Alarm.Hysterese.Value = value;
		}

		/// <summary>
		/// Category lists are checked in a fixed order and the first list containing the source
		/// name wins; a name found in none of them yields SourceNoSource.
		/// </summary>
		private EAlarmSourceValueType GetSourceCategory()
		{
			var rid = GetSourceRid();
			var name = Enum.GetName( typeof( LordeNo.Contracts.DataSource.EChannelAlarmSourceRid ), rid );

			if( LordeNo.Definitions.AlarmSources.FlowMoment.Contains( name ) )
				return EAlarmSourceValueType.SourceFlowMoment;
			
			if( LordeNo.Definitions.AlarmSources.Hpi.Contains( name ) )
				return EAlarmSourceValueType.SourceHpi;
			
			if( LordeNo.Definitions.AlarmSources.MiscInfo.Contains( name ) )
				return EAlarmSourceValueType.SourceMiscInfo;

			if( LordeNo.Definitions.AlarmSources.Properties.Contains( name ) )
				return EAlarmSourceValueType.SourceProperties;

			if( LordeNo.Definitions.AlarmSources.SignalDiagnostics.Contains( name ) )
				return EAlarmSourceValueType.SourceSignalDiagnostics;

			if( LordeNo.Definitions.AlarmSources.Soundspeed.Contains( name ) )
				return EAlarmSourceValueType.SourceSoundspeed;

			if( LordeNo.Definitions.AlarmSources.Totalizing.Contains( name ) )
				return EAlarmSourceValueType.SourceTotalizing;

			if( LordeNo.Definitions.AlarmSources.ExtendedDiagnostics.Contains( name ) )
				return EAlarmSourceValueType.SourceExtendedDiagnostics;

			return EAlarmSourceValueType.SourceNoSource;
		}

		/// <summary>
		/// Assigns a fixed first source id for the chosen category to SourceItemId, whose setter is
		/// SetSourceRid and whose change handler refreshes the units.
		/// </summary>
		private void GetFirstSourceRidForSelectedCategory()
		{
			switch( SourceCategory.Value )
			{
				case EAlarmSourceValueType.SourceFlowMoment:
					SourceItemId.Value =  EChannelAlarmSourceRid.FSTR; 
					break;

				case EAlarmSourceValueType.SourceHpi:
					SourceItemId.Value =  EChannelAlarmSourceRid.HCBC; 
					break;

				case EAlarmSourceValueType.SourceMiscInfo:
					SourceItemId.Value =  EChannelAlarmSourceRid.MCI1; 
					break;

				case EAlarmSourceValueType.SourceProperties:
					SourceItemId.Value =  EChannelAlarmSourceRid.PTF_; 
					break;

				case EAlarmSourceValueType.SourceSignalDiagnostics:
					SourceItemId.Value =  EChannelAlarmSourceRid.SSC_; 
					break;

				case EAlarmSourceValueType.SourceSoundspeed:
					SourceItemId.Value =  EChannelAlarmSourceRid.CFLU; 
					break;

				case EAlarmSourceValueType.SourceTotalizing:
					SourceItemId.Value =  EChannelAlarmSourceRid.QVP_; 
					break;

				case EAlarmSourceValueType.SourceExtendedDiagnostics:
					SourceItemId.Value =  EChannelAlarmSourceRid.YSCN; 
					break;

				// SetSourceRid ignores Unknown, so for SourceNoSource or any unlisted category the
				// alarm keeps its stored source.
				default:
					SourceItemId.Value =  EChannelAlarmSourceRid.Unknown; 
					break;
			}
		}

		private EChannelAlarmSourceRid GetSourceRid()
		{
			// Parsing ignores case; a missing or unrecognised source string becomes Unknown
			// instead of throwing.
			EChannelAlarmSourceRid rid;
			if( !Enum.TryParse( m_Alarm.SourceItemId.Value, true, out rid ) )
				return EChannelAlarmSourceRid.Unknown;

			return rid;
		}

		private void SetSourceRid( EChannelAlarmSourceRid sourceRid )
		{
			// Unknown is never written back, so this path only ever stores the name of a defined
			// source.
			if( sourceRid == EChannelAlarmSourceRid.Unknown )
				return;

			m_Alarm.SourceItemId.Value = Enum.GetName( typeof( LordeNo.Contracts.DataSource.EChannelAlarmSourceRid ), sourceRid );
		}

		/// <summary>
		/// Runs on every IsEnabled change; if the alarm still has no usable source, CFLU becomes
		/// the default.
		/// </summary>
		private void InitializeSourceRidIfNotDefined()
		{
			if( SourceItemId.Value != EChannelAlarmSourceRid.Unknown )
				return;

			SourceItemId.Value = EChannelAlarmSourceRid.CFLU;
		}

		private void UpdateValuesDependsOnSourceUnit()
		{
			// Only Trigger and WindowCenter switch between absolute and difference mode with the
			// source; Hysterese and WindowWidth were built as difference values and keep that. All
			// four then refresh their units from GetSourceUnit.
			var isDifferenceValue = IsDifferenceValue();

			Trigger.IsDifferenceValue			= isDifferenceValue;
			WindowCenter.IsDifferenceValue		= isDifferenceValue;

			Trigger.UpdateUnits();
			Hysterese.UpdateUnits();
			WindowCenter.UpdateUnits();
			WindowWidth.UpdateUnits();
		}

		private void SubscribeEvents()
		{
			// Removing the handlers first keeps a repeated call from attaching each one twice;
			// removing a handler that was never added has no effect.
			UnsubscribeEvents();

			IsEnabled.ValueChanged		+= OnEnabledChanged;
			SourceCategory.ValueChanged	+= OnSourceCategoryChanged;
			SourceItemId.ValueChanged	+= OnSourceItemIdChanged;

			SubscribeMeasurementPointEvents();
		}

		private void SubscribeMeasurementPointEvents()
		{
			// Handlers are detached before the source check, so switching away from wAnalytics
			// stops the analytics updates.
			UnsubscribeMeasurementPointEvents();

			// Only the wAnalytics source depends on the fluid's analytics settings, so only then
			// are the seven result and unit values followed.
			if( EChannelAlarmSourceRid.wAnalytics == SourceItemId.Value )
			{
				var measurementPoint = GetMeasurementPointForChannelId();

				if( measurementPoint == null )
					return;

				measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticMeasureResult.ValueChanged			+= OnAnalyticResultChanged;
				measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsConcentrationUnit.ValueChanged		+= OnAnalyticResultChanged;
				measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsFractionMassUnit.ValueChanged		+= OnAnalyticResultChanged;
				measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsFractionMolUnit.ValueChanged		+= OnAnalyticResultChanged;
				measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsFractionVolumeUnit.ValueChanged		+= OnAnalyticResultChanged;
				measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsGlobalUnit.ValueChanged				+= OnAnalyticResultChanged;
				measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsUserUnit.ValueChanged				+= OnAnalyticResultChanged;
			}
		}

		private void UnsubscribeMeasurementPointEvents()
		{
			// The measurement point is looked up again, so handlers are removed from whichever
			// point the channel resolves to at this moment.
			var measurementPoint = GetMeasurementPointForChannelId();

			if( measurementPoint != null )
			{
				measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticMeasureResult.ValueChanged			-= OnAnalyticResultChanged;
				measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsConcentrationUnit.ValueChanged		-= OnAnalyticResultChanged;
				measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsFractionMassUnit.ValueChanged		-= OnAnalyticResultChanged;
				measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsFractionMolUnit.ValueChanged		-= OnAnalyticResultChanged;
				measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsFractionVolumeUnit.ValueChanged		-= OnAnalyticResultChanged;
				measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsGlobalUnit.ValueChanged				-= OnAnalyticResultChanged;
				measurementPoint.MeasurementAndFluid.SelectedFluid.AnalyticsUserUnit.ValueChanged				-= OnAnalyticResultChanged;
			}
		}

		private void UnsubscribeEvents()
		{
			UnsubscribeMeasurementPointEvents();

			IsEnabled.ValueChanged		-= OnEnabledChanged;
			SourceCategory.ValueChanged	-= OnSourceCategoryChanged;
			SourceItemId.ValueChanged	-= OnSourceItemIdChanged;
		}

		/// <summary>
		/// Uses the channel's own measurement point; for a calculation channel it falls back to the
		/// point of its first source channel, and returns null when neither exists.
		/// </summary>
		private ILogicMeasurementPoint GetMeasurementPointForChannelId()
		{
			var logicSetup = m_AlarmsCollectionProxy.GetLogicSetup();
			var mp = logicSetup.GetMeasurementPointForChannel( m_ChannelId );

			if( mp != null )
				return mp;

			var calcChannel = logicSetup.GetLogicCalculationChannel( m_ChannelId );

			if( calcChannel == null )
				return null;

			var sourceChannel = calcChannel.Calculation.SourceChannels.FirstOrDefault();

			return sourceChannel == null ? null : logicSetup.GetMeasurementPointForChannel( sourceChannel.ChannelId.Value );
		}

		private void OnEnabledChanged( object sender, EventArgs e )
		{
			// Gives a newly enabled alarm a source, and with it a unit, if none is set.
			InitializeSourceRidIfNotDefined();
		}

		private void OnSourceCategoryChanged( object sender, EventArgs e )
		{
			// Turns a category choice into a concrete source id, which then drives the unit
			// refresh.
			GetFirstSourceRidForSelectedCategory();
		}

		/// <summary>
		/// A new source can change the unit, the difference mode and whether analytics events must
		/// be followed, so both steps are redone.
		/// </summary>
		private void OnSourceItemIdChanged( object sender, EventArgs e )
		{
			UpdateValuesDependsOnSourceUnit();
			SubscribeMeasurementPointEvents();
		}

		private void OnAnalyticResultChanged( object sender, EventArgs e )
		{
			UpdateValuesDependsOnSourceUnit();
		}

		#endregion
	}
}
