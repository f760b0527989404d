/*
 * Stateless helpers for the logic layer. They map a channel's primary measure result to its unit
 * or totalizer-unit value, and resolve units and localized names for fluids, materials, units and
 * connection kinds. They also run bulk operations on transmitter items and proxy collections. The
 * largest part decides whether two physical channels may form one measurement point:
 * IsCompatibleMeasurementPoint descends through UsingSamePipe into damping, pipe geometry, coat,
 * material, fluid, calibration and working-point comparisons, and each returns false at the first
 * mismatch. The only shared state is the trace source, which the apply/undo loops and the unit
 * fallback write to.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.DataSource.Common;
using LordeNo.Definitions;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;
using GardeVik.Tools.TraceLog;
using TransmitterValueExtensions = LordeNo.Contracts.Logic.TransmitterValueExtensions;

namespace LordeNo.Logic
{
	public static class Helpers
	{
		/// <summary>
		/// Trace source written to on per-item apply/undo failures and when no unit can be found
		/// for a GPP.
		/// </summary>
		private static readonly Source s_Log = new Source("Logic.Helpers");

		/// <summary>
		/// Returns the transmitter value holding the unit id for the channel's current primary
		/// result, e.g. MassFlow yields MassFlowUnit and NormVolumeFlow shares the volume flow
		/// unit. NotAvailable, Temperature and Pressure give null, so callers must handle a missing
		/// unit.
		/// </summary>
		public static ITransmitterValue<uint> GetPrimaryMeasureResultUnidId(ILogicChannelMeasure channelMeasure)
		{
			ITransmitterValue<uint> primaryUnitId = null;
			EPrimaryResultId primaryResultId = channelMeasure.PrimaryMeasureResult.Value;
			switch (primaryResultId)
			{
				case EPrimaryResultId.NotAvailable:
					break;
				case EPrimaryResultId.FlowVelocity:
					primaryUnitId = channelMeasure.FlowVelocityUnit;
					break;
				case EPrimaryResultId.NormVolumeFlow:
				case EPrimaryResultId.VolumeFlow:
					primaryUnitId = channelMeasure.VolumeFlowUnit;
					break;
				case EPrimaryResultId.MassFlow:
					primaryUnitId = channelMeasure.MassFlowUnit;
					break;
				case EPrimaryResultId.ThermalFlow:
					primaryUnitId = channelMeasure.HeatFlowUnit;
					break;
				case EPrimaryResultId.SoundSpeed:
					primaryUnitId = channelMeasure.SoundSpeedUnit;
					break;
				case EPrimaryResultId.Analytics:
					primaryUnitId = channelMeasure.AnalyticsUnit;
					break;
				case EPrimaryResultId.Temperature:
					break;
				case EPrimaryResultId.Pressure:
					break;
				default:
					// Only values without a case land here, such as an integer cast to
					// EPrimaryResultId outside the listed members.
					throw new ArgumentOutOfRangeException("channelMeasure");
			}
			return primaryUnitId;
		}

		/// <summary>
		/// Same mapping for totalizer units: only volume, norm volume, mass and thermal flow have a
		/// total unit, and the other listed results return null.
		/// </summary>
		public static ITransmitterValue<uint> GetPrimaryMeasureResultTotalUnidId(ILogicChannelMeasure channelMeasure)
		{
			ITransmitterValue<uint> primaryTotalUnitId = null;
			EPrimaryResultId primaryResultId = channelMeasure.PrimaryMeasureResult.Value;
			switch (primaryResultId)
			{
				case EPrimaryResultId.NotAvailable:
					break;
				case EPrimaryResultId.NormVolumeFlow:
				case EPrimaryResultId.VolumeFlow:
					primaryTotalUnitId = channelMeasure.VolumeFlowTotalUnit;
					break;
				case EPrimaryResultId.MassFlow:
					primaryTotalUnitId = channelMeasure.MassFlowTotalUnit;
					break;
				case EPrimaryResultId.ThermalFlow:
					primaryTotalUnitId = channelMeasure.HeatFlowTotalUnit;
					break;
				case EPrimaryResultId.SoundSpeed:
					break;
				case EPrimaryResultId.Analytics:
					break;
				case EPrimaryResultId.Temperature:
					break;
				case EPrimaryResultId.Pressure:
					break;
				// FlowVelocity has no case in this switch, so a channel whose primary result is
				// FlowVelocity throws here instead of returning null.
				default:
					throw new ArgumentOutOfRangeException("channelMeasure");
			}
			return primaryTotalUnitId;
		}

		public static void ApplyChanges(IEnumerable<ITransmitterItem> transmitterItems)
		{
			foreach (ITransmitterItem proxy in transmitterItems)
			{
				// Each item gets its own try, so a failing Apply is logged and the remaining items
				// are still applied; the exception is not rethrown, so the caller cannot tell that
				// an item failed.
				try
				{
					proxy.Apply();
				}
				catch (Exception ex)
				{
					s_Log.LogError(String.Format("ApplyChanges failed: {0}", ex));
				}
			}
		}

		/// <summary>
		/// Mirrors ApplyChanges for Undo: failures are logged per item and the loop carries on with
		/// the next item.
		/// </summary>
		public static void UndoChanges(IEnumerable<ITransmitterItem> transmitterItems)
		{
			foreach (ITransmitterItem proxy in transmitterItems)
			{
				try
				{
					proxy.Undo();
				}
				catch (Exception ex)
				{
					s_Log.LogError(String.Format("UndoChanges failed: {0}", ex));
				}
			}
		}

		/// <summary>
		/// Unlike apply/undo there is no per-item guard: an exception from one item stops the loop
		/// and reaches the caller, leaving later items unchanged.
		/// </summary>
		public static void SetIsReadOnly(IEnumerable<ITransmitterItem> transmitterItems, bool isReadOnly)
		{
			foreach (ITransmitterItem transmitterItem in transmitterItems)
			{
				transmitterItem.SetIsReadOnly(isReadOnly);
			}
		}

		public static readonly EInputLinkageType[] InputLinkageTypes = new[]
		{
			EInputLinkageType.PTF_,
			EInputLinkageType.PTX_,
			EInputLinkageType.PPF_,
			EInputLinkageType.PPX_,
			EInputLinkageType.PROH,
			EInputLinkageType.PVK_,
			EInputLinkageType.PVD_,
			EInputLinkageType.PGCF,
			EInputLinkageType.MCI1, 
			EInputLinkageType.MCI2,
			EInputLinkageType.MCI3,
			EInputLinkageType.MCI4,
			EInputLinkageType.FluidSelector
		};

		public static readonly ERemoteActionType[] RemoteActionTypes = new[]
		{
			ERemoteActionType.SignalLock,
			ERemoteActionType.ResetTotalizer,
			ERemoteActionType.StopTotalizer,
			ERemoteActionType.ActivateFastFood, 
			ERemoteActionType.NoCalcChanUse,
		};

		public static readonly string[] AlarmIds = new[] { "R1", "R2", "R3", "R4" };

		/// <summary>
		/// Extension that raises an EventHandler only when it has subscribers; it passes null
		/// rather than EventArgs.Empty as the event args, so handlers must not dereference them.
		/// </summary>
		public static void FireEvent(this EventHandler handler, object sender)
		{
			if (handler == null)
			{
				return;
			}
			handler(sender, null);
		}

		/// <summary>
		/// Searches all tasks and their measurement points for enabled input linkages whose
		/// MeasuredByInput names the given input, and maps each such linkage to the channel id of
		/// the point that owns it. A null task list, or a task without points, yields no entries
		/// rather than an error.
		/// </summary>
		public static IDictionary<ILogicInputLinkage, string> GetLinkages(IEnumerable<ILogicMeasurementTask> measurementTasks, string inputName)
		{
			var result = new Dictionary<ILogicInputLinkage, string>();

			if (measurementTasks == null)
			{
				return result;
			}

			foreach (ILogicMeasurementTask measurementTask in measurementTasks)
			{
				IEnumerable<ILogicMeasurementPoint> logicMeasurementPointProxies = measurementTask.MeasurementPoints;

				if (logicMeasurementPointProxies == null)
				{
					continue;
				}

				foreach (ILogicMeasurementPoint point in logicMeasurementPointProxies)
				{
					IEnumerable<ILogicInputLinkage> inputLinkages = point.InputLinkages.InputLinkages;
					foreach (ILogicInputLinkage link in inputLinkages)
					{
						if (!link.IsEnabled.Value)
						{
							continue;
						}

						string linkInputName = link.MeasuredByInput.Value;

						// Ordinal ignore-case comparison, so "T1" matches "t1"; a null inputName
						// matches only a null link name.
						bool matches = String.Compare(inputName, linkInputName, StringComparison.OrdinalIgnoreCase) == 0;
						if (matches)
						{
							// Dictionary.Add throws ArgumentException if the same linkage object
							// is reached twice, for example when two points expose it.
							result.Add(link, point.ChannelId);
						}

					}
				}
			}
			return result;
		}

		/// <summary>
		/// Translates the primary result into its GPP and asks the selector for the unit configured
		/// for that GPP on the given channel.
		/// </summary>
		public static IUnit GetMeasureUnit(EPrimaryResultId resultId, string channelId, ITransmitterUnitSelector unitSelector)
		{
			GPP measureGpp = MeasResults.GetGPPIdFromPrimaryMeasResult(resultId);

			IUnit measureUnit = unitSelector.GetUnit(measureGpp, channelId);
			return measureUnit;
		}

		/// <summary>
		/// For GPP.UserValue this builds a unit from the user's unit text and digit count;
		/// otherwise it asks the selector. A null result, or one whose GPP is Undef, falls back to
		/// the library default unit for the GPP; if that is missing too, a warning is logged and
		/// null is returned.
		/// </summary>
		public static IUnit GetInputMeasureUnit(GPP measureGpp, string userValueUnit, uint userValueDigits, ITransmitterUnitSelector unitSelector)
		{
			IUnit internalValueUnit = GPP.UserValue == measureGpp
				? GPPUnit.CreateUserUnit(userValueUnit, 1, 0, (int)userValueDigits)
				: unitSelector.GetUnit(measureGpp);

			if (internalValueUnit != null && internalValueUnit.GPP != GPP.Undef)
			{
				return internalValueUnit;
			}

			internalValueUnit = Units.GetDefaultGPPUnit(measureGpp);
			if (internalValueUnit == null)
			{
				s_Log.LogWarning(String.Format("GetMeasureUnit: Could not found unit for gpp {0}.",measureGpp));
			}

			return internalValueUnit;
		}

		/// <summary>
		/// Only temperature and pressure have their own GPP; every other input type gets the
		/// default unit of GPP.Undef.
		/// </summary>
		public static IUnit GetDefaultGppUnitForProcessInputType(EProcessInputType type)
		{
			switch (type)
			{
				case EProcessInputType.Temperature:
					return Units.GetDefaultGPPUnit(GPP.Temperature);
				case EProcessInputType.Pressure:
					return Units.GetDefaultGPPUnit(GPP.Pressure);
				default:
					return Units.GetDefaultGPPUnit(GPP.Undef);
			}
		}

		/// <summary>
		/// Analytic value, energy and mass outputs all resolve to the default unit of
		/// GPP.AnalyticsUndef; unlisted output types fall back to GPP.Undef.
		/// </summary>
		public static IUnit GetDefaultGppUnitForProcessOutputType(EProcessOutputType type)
		{
			switch (type)
			{
				case EProcessOutputType.Temperature:
					return Units.GetDefaultGPPUnit(GPP.Temperature);
				case EProcessOutputType.Pressure:
					return Units.GetDefaultGPPUnit(GPP.Pressure);
				case EProcessOutputType.AnalyticValue:
					return Units.GetDefaultGPPUnit(GPP.AnalyticsUndef);
				case EProcessOutputType.Energy:
				case EProcessOutputType.Mass:
					return Units.GetDefaultGPPUnit(GPP.AnalyticsUndef);
				default:
					return Units.GetDefaultGPPUnit(GPP.Undef);
			}
		}

		/// <summary>
		/// Looks the GPP up by the enum member's name string, so the enum names must match the keys
		/// ColConversions knows. A source whose GPP is Bit can carry only a status bit.
		/// </summary>
		internal static bool SourceRidCanOnlyHandleStatus(ITransmitterValue<EProcessOutputSourceRid> sourceRid)
		{
			return ColConversions.GetGPPIdFromRID(sourceRid.Value.ToString()) == GPP.Bit;
		}

		public static void ClearProxyCollection<T>(ObservableCollection<T> collection)
		{
			// Iterates a snapshot because removing from the collection while enumerating it would
			// throw. Removing item by item raises one Remove notification per element instead of
			// the single Reset that Clear raises.
			foreach (T item in collection.ToArray())
			{
				collection.Remove(item);
			}
		}

		/// <summary>
		/// Joins the non-empty terminal names with ", ", e.g. {"", "A", null, "B"} gives "A, B".
		/// terminalIndex counts only kept names, so leading empty entries never produce a leading
		/// separator; no usable terminal gives an empty string.
		/// </summary>
		public static string ReadTerminals(IDevicePin devicePin)
		{
			string data = string.Empty;

			int terminalIndex = 0;
			foreach (string terminal in devicePin.Terminals)
			{
				if (!string.IsNullOrEmpty(terminal))
				{
					data = terminalIndex == 0 ? terminal : string.Format("{0}, {1}", data, terminal);
					terminalIndex++;
				}
			}
			return data;
		}

		/// <summary>
		/// Known and other media are localized from the library by descriptor alone, while user
		/// media are looked up in userFluids by descriptor plus hash. A user descriptor with no
		/// match, a null list, or any other category yields the localized unknown-fluid text.
		/// </summary>
		public static string GetFluidName(ushort descriptor, ushort hash, IEnumerable<ILogicUserFluid> userFluids)
		{
			EMediumCategory category = MediaLibraries.Constants.Descriptor.GetMediumCategory(descriptor);
			if (EMediumCategory.Known == category ||
				EMediumCategory.Other == category)
			{
				return Localizator.GetMedium(descriptor);
			}
			
			if (EMediumCategory.User == category
			    && userFluids != null)
			{
				ILogicUserFluid userFluid = userFluids.FirstOrDefault(uf => uf.DescriptorAndHash.IsEqual(descriptor, hash));
				if (userFluid != null)
				{
					return userFluid.Name;
				}
			}

			return Setup.ChannelFluidUnknown;
		}

		/// <summary>
		/// Same resolution as GetFluidName, applied to materials, with the unknown-material text as
		/// fallback.
		/// </summary>
		public static string GetMaterialName(ushort descriptor, ushort hash, IEnumerable<ILogicUserMaterial> userMaterials)
		{
			EMediumCategory category = MediaLibraries.Constants.Descriptor.GetMediumCategory(descriptor);
			if (EMediumCategory.Known == category ||
				EMediumCategory.Other == category)
			{
				return Localizator.GetMaterial(descriptor);
			}

			if (EMediumCategory.User == category
				&& userMaterials != null)
			{
				ILogicUserMaterial userMaterial = userMaterials.FirstOrDefault(uf => uf.DescriptorAndHash.IsEqual(descriptor, hash));
				if (userMaterial != null)
				{
					return userMaterial.Name;
				}
			}

			return Setup.ChannelMaterialUnknown;
		}

		/// <summary>
		/// Two level channels are always compatible. Any other pair must consist of two ultrasonic
		/// channels, so mixed pairs and all other types are rejected.
		/// </summary>
		public static bool IsCompatibleMeasurementPoint(PhysicalChannelProxy channel1, PhysicalChannelProxy channel2)
		{
			if (channel1.Type == EPhysicalChannelType.Level
				&& channel2.Type == EPhysicalChannelType.Level)
			{
				return true;
			}

			if (channel1.Type != EPhysicalChannelType.Ultrasonic
				|| channel2.Type != EPhysicalChannelType.Ultrasonic)
			{
				return false;
			}

			// The casts rely on Ultrasonic-typed channels being UltraSonicChannelProxy instances;
			// any other instance would throw InvalidCastException.
			return UsingSamePipe((UltraSonicChannelProxy)channel1, (UltraSonicChannelProxy)channel2);
		}

		/// <summary>
		/// Requires equal primary result, wave injector type, damping, pipe geometry, fluid, field
		/// calibration and fluid selection mode, plus working temperatures within tolerance. The
		/// first differing aspect returns false.
		/// </summary>
		private static bool UsingSamePipe(UltraSonicChannelProxy physicalChannel1, UltraSonicChannelProxy physicalChannel2)
		{
			if (physicalChannel1.PrimaryMeasureResult.Value != physicalChannel2.PrimaryMeasureResult.Value)
			{
				return false;
			}

			if (physicalChannel1.WaveInjectorType.Value != physicalChannel2.WaveInjectorType.Value)
			{
				return false;
			}

			if (!IsSameDamping(physicalChannel1, physicalChannel2))
			{
				return false;
			}

			if (!UsingSamePipeGeometry(physicalChannel1.Pipe, physicalChannel2.Pipe))
			{
				return false;
			}

			if (!UsingSameFluid(physicalChannel1.Fluid, physicalChannel2.Fluid))
			{
				return false;
			}

			if (!UsingSameFieldCalibrations(physicalChannel1, physicalChannel2))
			{
				return false;
			}

			if (!UsingSameFluidSelectionMode(physicalChannel1.Fluid, physicalChannel2.Fluid))
			{
				return false;
			}

			if (!UsingCompatibleWorkingPoint(physicalChannel1.WorkingPoint, physicalChannel2.WorkingPoint))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Compares the velocity field calibration of both channels: usage must match, and offset
		/// and slope are compared against Double.Epsilon, the smallest positive double, so in
		/// practice only identical values pass.
		/// </summary>
		private static bool UsingSameFieldCalibrations(UltraSonicChannelProxy ultrasonicChannel1, UltraSonicChannelProxy ultrasonicChannel2)
		{
			VelocityCalibrationProxy calibration1 = ultrasonicChannel1.FurtherSettings.FieldCalibration.VelocityCalibrations.VelocityCalibration;
			VelocityCalibrationProxy calibration2 = ultrasonicChannel2.FurtherSettings.FieldCalibration.VelocityCalibrations.VelocityCalibration;

			if (calibration1.Usage.Value != calibration2.Usage.Value)
			{
				return false;
			}

			if (Math.Abs(calibration1.Offset.Value - calibration2.Offset.Value) > Double.Epsilon)
			{
				return false;
			}

			if (Math.Abs(calibration1.Slope.Value - calibration2.Slope.Value) > Double.Epsilon)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Both the damping time and the process-error delay must be equal by the values' own
		/// IsEqual.
		/// </summary>
		private static bool IsSameDamping(ChannelProxy channelProxy1, ChannelProxy channelProxy2)
		{
			if (!channelProxy1.DampingTime.IsEqual(channelProxy2.DampingTime))
			{
				return false;
			}

			if (!channelProxy1.DampingProcErrorDelay.IsEqual(channelProxy2.DampingProcErrorDelay))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Joins the UI label of the device family with the label of the transport, e.g. Modbus_TCP
		/// gives the Modbus label, a space and the TCP label. Unlisted kinds give an empty string.
		/// </summary>
		public static string GetDeviceNameFromConnectionKind(EConnectionKind connectionKind)
		{
			switch (connectionKind)
			{
				case EConnectionKind.V25_COM:
					return String.Format("{0} {1}", UI.DataSourceViewConnectionDeviceFluxus, UI.DataSourceViewConnectionDeviceCOM);
				case EConnectionKind.V25_TCP:
					return String.Format("{0} {1}", UI.DataSourceViewConnectionDeviceFluxus, UI.DataSourceViewConnectionDeviceTCP);
				case EConnectionKind.V25_Bluetooth:
					return String.Format("{0} {1}", UI.DataSourceViewConnectionDeviceFluxus, UI.DataSourceViewConnectionDeviceBluetooth);
				case EConnectionKind.ARM_TCP:
					return String.Format("{0} {1}", UI.DataSourceViewConnectionDeviceFluxusX2, UI.DataSourceViewConnectionDeviceTCP);
				case EConnectionKind.ARM_USB:
					return String.Format("{0} {1}", UI.DataSourceViewConnectionDeviceFluxusX2, UI.DataSourceViewConnectionDeviceUSB);
				case EConnectionKind.Modbus_COM:
					return String.Format("{0} {1}", UI.DataSourceViewConnectionDeviceModbus, UI.DataSourceViewConnectionDeviceCOM);
				case EConnectionKind.Modbus_TCP:
					return String.Format("{0} {1}", UI.DataSourceViewConnectionDeviceModbus, UI.DataSourceViewConnectionDeviceTCP);
				default:
					return String.Empty;
			}
		}

		/// <summary>
		/// Disables every enabled alarm and remote action of the channel without writing values
		/// that are already false. The channel is marked changed even when nothing was enabled.
		/// </summary>
		public static void DeactivateAllAlarmsAndRemoteActions(ChannelProxy physicalChannel)
		{
			foreach (AlarmProxy alarmProxy in physicalChannel.Alarms.Alarms)
			{
				if (alarmProxy.IsEnabled.Value)
				{
					alarmProxy.IsEnabled.Value = false;
				}
			}

			foreach (RemoteActionProxy remoteActionProxy in physicalChannel.RemoteActions.RemoteActions)
			{
				if (remoteActionProxy.IsEnabled.Value)
				{
					remoteActionProxy.IsEnabled.Value = false;
				}
			}

			physicalChannel.SetIsChanged(true);
		}

		public static GPP GetAnalyticsGpp(EAnalyticResult result)
		{
			return Units.GetAnalyticsGPP(result);
		}

		/// <summary>
		/// Descriptors must match first. User media also need the same hash, and other media must
		/// agree on their physical properties; for any remaining descriptor the descriptor alone
		/// decides.
		/// </summary>
		private static bool UsingSameFluid(FluidProxy fluid1, FluidProxy fluid2)
		{
			if (fluid1.FluidDescriptor.Value != fluid2.FluidDescriptor.Value)
			{
				return false;
			}

			if (Media.IsUserMedium(fluid1.FluidDescriptor.Value))
			{
				if (fluid1.FluidHash.Value != fluid2.FluidHash.Value)
				{
					return false;
				}
			}
			else
			{
				if (Media.IsOtherMedium(fluid1.FluidDescriptor.Value))
				{
					if (!IsSameOtherMedium(fluid1,fluid2))
					{
						return false;
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// Selection modes are compared only when at least one fluid is of type Hpi; two non-Hpi
		/// fluids match whatever their modes.
		/// </summary>
		private static bool UsingSameFluidSelectionMode(FluidProxy fluid1, FluidProxy fluid2)
		{
			if (EFluidType.Hpi != fluid1.FluidType.Value
				&& EFluidType.Hpi != fluid2.FluidType.Value)
			{
				return true;
			}

			if (fluid1.FluidSelectionMode.Value != fluid2.FluidSelectionMode.Value)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Working temperatures may differ by at most 0.1 in the value's own unit: 20.0 and 20.05
		/// pass, while 20.0 and 20.2 fail.
		/// </summary>
		private static bool UsingCompatibleWorkingPoint(WorkingPointProxy workingPoint1, WorkingPointProxy workingPoint2)
		{
			if (Math.Abs(workingPoint1.Temperature.Value - workingPoint2.Temperature.Value) >  0.1)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Outer diameters must be equal, and the wall, second lining and coating layers must each
		/// pass CheckCoat.
		/// </summary>
		private static bool UsingSamePipeGeometry(PipeProxy pipe1, PipeProxy pipe2)
		{
			if (!pipe1.OuterDiameter.IsEqual(pipe2.OuterDiameter))
			{
				return false;
			}

			if (!CheckCoat(pipe1.CoatProxies[ECoatType.Wall], pipe2.CoatProxies[ECoatType.Wall]))
			{
				return false;
			}

			if (!CheckCoat(pipe1.CoatProxies[ECoatType.Lining2], pipe2.CoatProxies[ECoatType.Lining2]))
			{
				return false;
			}

			if (!CheckCoat(pipe1.CoatProxies[ECoatType.Coating], pipe2.CoatProxies[ECoatType.Coating]))
			{
				return false;
			}
			
			if (!CheckCoat(pipe1.CoatProxies[ECoatType.Wall], pipe2.CoatProxies[ECoatType.Wall]))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// A wall layer must be enabled on both pipes, otherwise the pipes never match. For other
		/// layers the enabled flags must agree, and two disabled layers match without further
		/// checks. Enabled layers then need equal thickness, non-null materials and the same
		/// material descriptor; user materials also need equal hashes, and other materials need
		/// equal properties.
		/// </summary>
		private static bool CheckCoat(CoatProxy coat1, CoatProxy coat2)
		{
			if (ECoatType.Wall == coat1.Type)
			{
				if (!coat1.IsEnabled.Value || !coat2.IsEnabled.Value)
				{
					return false;
				}
			}
			else
			{
				if (coat1.IsEnabled.Value != coat2.IsEnabled.Value)
				{
					return false;
				}
				if (!coat1.IsEnabled.Value)
				{
					return true;
				}
			}

			if (!coat1.Thickness.IsEqual(coat2.Thickness))
			{
				return false;
			}

			MaterialProxy material1 = coat1.MaterialProxy;
			MaterialProxy material2 = coat2.MaterialProxy;

			if (material1 == null ||
				material2 == null)
			{
				return false;
			}

			if (material1.MaterialDescriptor.Value != material2.MaterialDescriptor.Value)
			{
				return false;
			}

			if (Materials.IsUserMaterial(material1.MaterialDescriptor.Value))
			{
				if (material1.MaterialHash.Value != material2.MaterialHash.Value)
				{
					return false;
				}
			}
			else
			{
				if (Materials.IsOtherMaterial(material1.MaterialDescriptor.Value))
				{
					if (!IsSameOtherMaterial(material1, material2))
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Other materials carry their own properties, so damping, typical roughness, sound speed
		/// and property bits must all be equal.
		/// </summary>
		private static bool IsSameOtherMaterial(MaterialProxy material1, MaterialProxy material2)
		{
			if (!material1.Damping.IsEqual(material2.Damping))
			{
				return false;
			}
			if (!material1.TypicalRoughness.IsEqual(material2.TypicalRoughness))
			{
				return false;
			}
			if (!material1.SoundSpeed.IsEqual(material2.SoundSpeed))
			{
				return false;
			}
			if (material1.PropertyBits.Value != material2.PropertyBits.Value)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Other media are compared by damping, density, gas compression factor, kinematic
		/// viscosity and both sound-speed limits.
		/// </summary>
		private static bool IsSameOtherMedium(FluidProxy fluid1, FluidProxy fluid2)
		{
			if (!fluid1.Damping.IsEqual(fluid2.Damping))
			{
				return false;
			}

			if (!fluid1.Density.IsEqual(fluid2.Density))
			{
				return false;
			}

			if (!fluid1.GasCompressionFactor.IsEqual(fluid2.GasCompressionFactor))
			{
				return false;
			}

			if (!fluid1.KinematicViscosity.IsEqual(fluid2.KinematicViscosity))
			{
				return false;
			}

			if (!fluid1.SoundSpeedMax.IsEqual(fluid2.SoundSpeedMax))
			{
				return false;
			}

			if (!fluid1.SoundSpeedMin.IsEqual(fluid2.SoundSpeedMin))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns null when the GPP has no unit with that id.
		/// </summary>
		public static IUnit GetGppUnit(GPP gpp, uint unitId)
		{
			IList<IUnit> units = Units.GetGPPUnits(gpp);
			return units.FirstOrDefault(u => u.Id == unitId);
		}

		/// <summary>
		/// Falls back to the bare id when no unit matches, e.g. an unknown id 17 is shown as "17".
		/// </summary>
		public static string GetLocalizedUnit(GPP gpp, uint unitId)
		{
			IList<IUnit> units = Units.GetGPPUnits(gpp);
			IUnit unit = units.FirstOrDefault(u => u.Id == unitId);
			return unit == null ? 
				unitId.ToString() : 
				Localizator.GetGPPUnit(unit);
		}
	}
}
