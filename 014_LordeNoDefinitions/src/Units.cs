using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using GardeVik.Tools.TraceLog;
using LordeNo.Definitions.UnitTemplates;

namespace LordeNo.Definitions
{
	public static class Units
	{
		/// <summary>
		/// Get the Units of a GPP. If the ID is not found GetDefaultGPPUnit(gpp) is returned.
		/// </summary>
		public static IUnit GetGPPUnit (GPP gpp, int id)
		{
			// Unknown GPPs come back as the Undef list, so the lookup below still works for them.
			// The result is then the Undef default unit.
			var Units = GetGPPUnits (gpp);

			var resultingUnit = Units.FirstOrDefault (unit => id == unit.Id);

			if (resultingUnit != null)
				return resultingUnit;

		    s_Log.LogError($"GPPUnit for GPP {gpp} with ID {id} not found");

			// An unknown id is logged and replaced by the default, not reported to the caller.
			// This throws only if the GPP's list breaks the single-default rule.
			return GetDefaultGPPUnit (gpp);
		}

		/// <summary>
		/// Returns all avaiable GPP units 
		/// </summary>
		public static IList<IUnit> GetGPPUnits (GPP gpp)
		{
		    // Template-backed cases build a new list from All on every call. The hand-written
		    // lists are shared read-only instances, so callers must not try to modify what they
		    // get back.
		    switch (gpp)
			{
                case GPP.Undef:
                case GPP.Unitless:
                case GPP.Status:
                case GPP.Color:
                case GPP.Ratio:
                case GPP.Slope:
                case GPP.Counter:                       return Undef;
                case GPP.Ident:                         return FluidIndex;
                case GPP.VGC:                           return ViscGrade;
                case GPP.Salinity:                      return Sanility;
                case GPP.DryMatter:                     return DryMatter;
                case GPP.Humidity:                      return Humidity;
                case GPP.Symmetry:                      return Symmetry;
                case GPP.RefrInd:                       return RefractionIndex;
                case GPP.EnableAnalyticResultUndefined: return AnalyticsUndef;
                case GPP.ApiGravity:                    return Api;
                case GPP.Bit:                           return Bit;
                case GPP.Current:                       return Current;
                case GPP.Voltage:                       return Voltage;
				case GPP.Frequency:                     return Frequency.All.ToList();
				case GPP.Length:                        return Length.All.ToList();
				case GPP.Angle:                         return Angle.All.ToList();
				case GPP.Damping:                       return Damping;
				case GPP.Gain:                          return Gain.All.ToList();
				case GPP.Amplitude:                     return Amplitude;
				case GPP.Quality:                       return Quality;
				case GPP.NoiseRate:                     return NoiseRate.All.ToList();
				case GPP.Variation:                     return Variation;
				case GPP.DetectionRate:                 return DetectionRate;
				case GPP.Bits:                          return Bits;
				case GPP.Percent:                       return Percent.All.ToList();
				case GPP.Temperature:                   return Temperature.All.ToList();
				case GPP.Pressure:                      return Pressure.All.ToList();
				case GPP.Density:                       return Density.All.ToList();
				case GPP.ViscosityKIN:                  return ViscosityKIN;
				case GPP.ViscosityDYN:                  return ViscosityDYN;
				case GPP.GasCompfactor:                 return GasCompfactor;
				case GPP.Conductance:                   return Conductance;
				case GPP.CPL:                           return cpl;
				case GPP.PHValue:                       return pHValue;
				case GPP.SoundSpeed:                    return SoundSpeed.All.ToList();
				case GPP.FlowVelocity:                  return FlowVelocity.All.ToList();
				// The flow and total templates go through OfType to yield a list typed as IUnit.
				case GPP.VolumeFlow:                    return VolumeFlow.All.OfType<IUnit>().ToList();
				case GPP.VolumeTotal:                   return VolumeTotal.All.OfType<IUnit>().ToList();
				case GPP.MassFlow:                      return MassFlow.All.OfType<IUnit>().ToList();
				case GPP.MassTotal:                     return MassTotal.All.OfType<IUnit>().ToList();
				case GPP.HeatFlow:                      return HeatFlow.All.OfType<IUnit>().ToList();
				case GPP.HeatTotal:                     return HeatTotal.All.OfType<IUnit>().ToList();
				case GPP.Concentration:                 return Concentration.All.ToList();
				case GPP.SlopePerTime:                  return SlopePerTime.All.ToList();
				case GPP.Time:                          return Time.All.ToList();
				case GPP.FractionMol:                   return FractionMol.All.ToList();
				case GPP.FractionMass:                  return FractionMass.All.ToList();
				case GPP.FractionVolume:                return FractionVolume.All.ToList();
            	// Falls back to Undef instead of throwing, so new GPP values silently get a
            	// unitless list until a case is added here.
            	default:
		            s_Log.LogError("GetGPPUnits - Unknown GPP " + gpp);
		            return Undef;
			}
		}
		/// <summary>
		/// Get the DefaultUnit of a GPP. GPPs without defined Units are using GPP.Undef
		/// </summary>
		public static IUnit GetDefaultGPPUnit (GPP gpp)
		{
			// Single throws InvalidOperationException if the list has no default unit or more than
			// one. Any list returned by GetGPPUnits must keep exactly one default.
			return GetGPPUnits (gpp).Single (unit => unit.IsDefaultUnit);
		}

		/// <summary>
		/// Get gpp needed to check if slope exists
		/// </summary>
		public static GPP GetHpiSlopeSourceGPP(EHpiSourceType hpiSourceType)
		{
			// Several source types share one GPP; for example Sos, MeasurementTube, Sdt and
			// LowerHeatValue all check against SoundSpeed. Unknown values are logged and give
			// Undef.
			switch (hpiSourceType)
			{
				case EHpiSourceType.Sos:
					return GPP.SoundSpeed;
				case EHpiSourceType.Flow:
					return GPP.VolumeFlow;
				case EHpiSourceType.MeasurementTube:
					return GPP.SoundSpeed;
				case EHpiSourceType.Sdt:
					return GPP.SoundSpeed;
				case EHpiSourceType.Api:
					return GPP.ApiGravity;
				case EHpiSourceType.Density:
					return GPP.Density;
				case EHpiSourceType.StandardDensity:
					return GPP.Density;
				case EHpiSourceType.Mass:
					return GPP.Unitless;
				case EHpiSourceType.MolFraction:
					return GPP.FractionMol;
				case EHpiSourceType.MassFraction:
					return GPP.FractionMass;
				case EHpiSourceType.VolFraction:
					return GPP.FractionVolume;
				case EHpiSourceType.Concentration:
					return GPP.Concentration;
				case EHpiSourceType.Water:
					return GPP.Concentration;
				case EHpiSourceType.RelativeHumidity:
					return GPP.Density;
				case EHpiSourceType.VaporPressure:
					return GPP.Density;
				case EHpiSourceType.DewPoint:
					return GPP.Temperature;
				case EHpiSourceType.ColorCieLab1Undef:
					return GPP.Undef;
				case EHpiSourceType.LowerHeatValue:
					return GPP.SoundSpeed;
				case EHpiSourceType.ExplosionEnvelopeIec:
					return GPP.Undef;
				case EHpiSourceType.Reference:
					return GPP.Undef;
				case EHpiSourceType.HydrateSignal:
					return GPP.Undef;
				case EHpiSourceType.HydrateSignalWarning:
					return GPP.Unitless;
				case EHpiSourceType.HydrateSignalAlarm:
					return GPP.Unitless;
				case EHpiSourceType.HydrateSignalApiDeviation:
					return GPP.ApiGravity;
                default:
					s_Log.LogError($"Unknown HPISourceType {hpiSourceType}");
					return GPP.Undef;
			}
		}
		/// <summary>
		/// Same mapping as the matching entries in GetHpiSlopeSourceGPP. A change to one mapping
		/// should be mirrored in the other.
		/// </summary>
		public static GPP GetAnalyticsGPP(EAnalyticResult analyticResult)
		{
			switch (analyticResult)
			{
				case EAnalyticResult.Mass:
					return GPP.Unitless;
				case EAnalyticResult.MolFraction:
					return GPP.FractionMol;
				case EAnalyticResult.MassFraction:
					return GPP.FractionMass;
				case EAnalyticResult.VolFraction:
					return GPP.FractionVolume;
				case EAnalyticResult.Concentration:
					return GPP.Concentration;
				case EAnalyticResult.Water:
					return GPP.Concentration;
				case EAnalyticResult.RelativeHumidity:
					return GPP.Density;
				case EAnalyticResult.VaporPressure:
					return GPP.Density;
				case EAnalyticResult.DewPoint:
					return GPP.Temperature;
				case EAnalyticResult.LowerHeatValue:
					return GPP.SoundSpeed;
				case EAnalyticResult.ExplosionEnvelopeIec:
					return GPP.Undef;
				case EAnalyticResult.Reference:
					return GPP.Undef;
				case EAnalyticResult.ColorCieLab1Undef:
					return GPP.Undef;
				case EAnalyticResult.HydrateSignal:
					return GPP.Undef;
				case EAnalyticResult.HydrateSignalWarning:
					return GPP.Unitless;
				case EAnalyticResult.HydrateSignalAlarm:
					return GPP.Unitless;
				case EAnalyticResult.HydrateSignalApiDeviation:
					return GPP.ApiGravity;
				default:
					s_Log.LogError($"Unexpected EAnalyticResult {analyticResult}");
					return GPP.Undef;
			}
		}
		// GPP for each type of unit template class
		public static readonly Frequencies Frequency = new Frequencies ();
		public static readonly Pressures Pressure = new Pressures ();
		public static readonly Temperatures Temperature = new Temperatures ();
		public static readonly Densities Density = new Densities ();
		public static readonly Lengths Length = new Lengths ();
		public static readonly SoundSpeeds SoundSpeed = new SoundSpeeds ();
		public static readonly FlowVelocities FlowVelocity = new FlowVelocities ();
		public static readonly Concentration Concentration = new Concentration ();
		public static readonly FractionMol FractionMol = new FractionMol ();
		public static readonly FractionMass FractionMass = new FractionMass ();
		public static readonly FractionVolume FractionVolume = new FractionVolume ();
		public static readonly VolumeTotal VolumeTotal = new VolumeTotal ();
		/// <summary>
		/// Static fields are initialised in textual order, so VolumeTotal must stay declared above
		/// VolumeFlow. Moving it below would pass null into the VolumeFlow constructor.
		/// </summary>
		public static readonly VolumeFlow VolumeFlow = new VolumeFlow (VolumeTotal);
		public static readonly MassTotal MassTotal = new MassTotal ();
		/// <summary>
		/// Same ordering rule: MassTotal has to be initialised before MassFlow receives it.
		/// </summary>
		public static readonly MassFlow MassFlow = new MassFlow (MassTotal);
		public static readonly HeatTotal HeatTotal = new HeatTotal ();
		/// <summary>
		/// Same ordering rule: HeatTotal has to be initialised before HeatFlow receives it.
		/// </summary>
		public static readonly HeatFlow HeatFlow = new HeatFlow (HeatTotal);

		/// <summary>
		/// Each hand-written list below must contain exactly one unit flagged as default, because
		/// GetDefaultGPPUnit uses Single and throws on zero or several.
		/// </summary>
		public static readonly IList<IUnit> ViscosityKIN = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.ViscosityKIN, 0, "mm2/s", 1.0, 0.0, 2, true, digits_default:0, digits_editable: true),
			new GPPUnit (GPP.ViscosityKIN, 1, "cSt", 1.0, 0.0, 2, false)
		});

		public static readonly IList<IUnit> ViscosityDYN = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.ViscosityDYN, 0, "mPa*s", 1.0, 0)
		});
		
		/// <summary>
		/// 0.3048 is the number of metres in a foot. dB/m is the default, and dB/ft is the second
		/// entry with that factor.
		/// </summary>
		public static readonly IList<IUnit> Damping = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Damping, 0, "dB/m", 1.0, 0),
			new GPPUnit (GPP.Damping, 1, "dB/ft", 0.3048, 0, 2, false)
		});
		public static readonly IList<IUnit> Conductance = new ReadOnlyCollection<IUnit>(new GPPUnit[]
		{
			new GPPUnit(GPP.Conductance, 0, "S", 1.0, 0)
		});
		public static readonly IList<IUnit> Bit = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Bit, 0, "", 1.0, 0, 0)
		});
		public static readonly IList<IUnit> Current = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Current, 0, "mA", 1.0, 0)
		});
		public static readonly IList<IUnit> Voltage = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Voltage, 0, "V", 1.0, 0)
		});

		public static readonly Gains Gain = new Gains ();

		public static readonly IList<IUnit> Amplitude = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Amplitude, 0, "%", 1.0, 0, digits_default:0, digits_editable: true)
		});
		public static readonly IList<IUnit> Quality = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Quality, 0, "%", 1.0, 0)
		});

		public static readonly Angles Angle = new Angles ();
		public static readonly NoiseRate NoiseRate = new NoiseRate ();

		public static readonly IList<IUnit> Variation = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Variation, 0, "%", 1.0, 0, digits_default: 0, digits_editable: true)
		});
		public static readonly IList<IUnit> DetectionRate = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.DetectionRate, 0, "%", 1.0, 0, digits_default:0, digits_editable: true)
		});

		public static readonly Percentages Percent = new Percentages ();

		public static readonly IList<IUnit> pHValue = new ReadOnlyCollection<IUnit>(new GPPUnit[]
		{
			new GPPUnit(GPP.PHValue, 0, "pH", 1.0, 0)
		});
		public static readonly IList<IUnit> cpl = new ReadOnlyCollection<IUnit>(new GPPUnit[]
		{
			new GPPUnit(GPP.CPL, 0, "CPL", 1.0, displayDiscretizationExponent: 5)
		});

		public static readonly Times Time = new Times ();
		public static readonly SlopesPerTime SlopePerTime = new SlopesPerTime ();

		public static readonly IList<IUnit> GasCompfactor = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.GasCompfactor, 0, "", 1.0, 0, digits_default: 0, digits_editable: true)
		});

		public static readonly IList<IUnit> Bits = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Bits, 0, "", 1.0, 0, 0, true, digits_default: 0, digits_editable: true)
		});
		public static readonly IList<IUnit> FluidIndex = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Ident, 0, "", 1.0, 0, 0, true, digits_default: 0, digits_editable: true)
		});
		public static readonly IList<IUnit> ViscGrade = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.VGC, 0, "VG", 1.0, 0, 0)
		});
		public static readonly IList<IUnit> Sanility = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Salinity, 0, "g/kg", 1.0, 0, 1)
		});
		public static readonly IList<IUnit> DryMatter = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.DryMatter, 0, "%", 1.0, 0, 0)
		});
		public static readonly IList<IUnit> Humidity = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Humidity, 0, "%", 1.0, 0, 0)
		});
		public static readonly IList<IUnit> Symmetry = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Symmetry, 0, "", 1.0, 0, 0)
		});
		public static readonly IList<IUnit> RefractionIndex = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.RefrInd, 0, "", 1.0, displayDiscretizationExponent: 6)
		});

		public static readonly IList<IUnit> Undef = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Undef, 0, "", 1.0, 0, digits_default: 0, digits_editable: true)
		});

		/// <summary>
		/// Same content as Undef but a separate instance, so EnableAnalyticResultUndefined gets its
		/// own list object.
		/// </summary>
		public static readonly IList<IUnit> AnalyticsUndef = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Undef, 0, "", 1.0, 0, digits_default: 0, digits_editable: true)
		});

		public static readonly IList<IUnit> Api = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.ApiGravity, 0, "°API", 1.0, 0, digits_default: 0, digits_editable: true)
		});

		/// <summary>
		/// These GPPs are grouped as global, while the ones in m_UnitsBoundToChannel are grouped
		/// per channel. Both lists are read-only and exposed through the properties below.
		/// </summary>
		private static readonly IList<GPP> m_UnitsGlobal = new ReadOnlyCollection<GPP> (new[]
		{
			GPP.Temperature,
			GPP.Pressure,
			GPP.Density,
			GPP.Length,
			GPP.SoundSpeed,
			GPP.ViscosityKIN,
			GPP.ViscosityDYN,
			GPP.Damping,
			GPP.Conductance
		});

		private static readonly IList<GPP> m_UnitsBoundToChannel = new ReadOnlyCollection<GPP> (new[]
		{
			GPP.FlowVelocity,
			GPP.VolumeFlow,
			GPP.VolumeTotal,
			GPP.MassFlow,
			GPP.MassTotal,
			GPP.HeatFlow,
			GPP.HeatTotal
		});
        
        public static IList<GPP> UnitsGlobal => m_UnitsGlobal;
        public static IList<GPP> UnitsBoundToChannel => m_UnitsBoundToChannel;
		/// <summary>
		/// Id 0 of each total GPP counts as the replacement unit.
		/// GetTotalReplacementUnitForFlowUnit also returns 0 on failure, which matches this id.
		/// </summary>
		public static bool IsTotalReplacementUnit(GPP gpp, int unitId)
		{
			if (gpp == GPP.VolumeTotal && unitId == 0)
				return true;
			if (gpp == GPP.MassTotal && unitId == 0)
				return true;
			if (gpp == GPP.HeatTotal && unitId == 0)
				return true;
			return false;
		}
		/// <summary>
		/// Only the three total GPPs map to a flow GPP. Anything else is logged and gives Undef.
		/// </summary>
		public static GPP GetFlowGppFromTotalGpp(GPP gpp)
		{
			switch (gpp)
			{
				case GPP.VolumeTotal:
					return GPP.VolumeFlow;
				case GPP.MassTotal:
					return GPP.MassFlow;
				case GPP.HeatTotal:
					return GPP.HeatFlow;
				default:
					s_Log.LogWarning("GetFlowGppFromTotalGpp - Wrong gpp " + gpp);
					return GPP.Undef;
			}
		}
	    [Obsolete("Use GetTotalUnit(GPPUnit flowUnit) instead.")]
		public static GPP GetTotalGppFromFlowGpp(GPP gpp)
		{
			// Unlike the reverse mapping, an unmatched GPP returns Undef here without logging.
			switch (gpp)
			{
				case GPP.VolumeFlow:
					return GPP.VolumeTotal;
				case GPP.MassFlow:
					return GPP.MassTotal;
				case GPP.HeatFlow:
					return GPP.HeatTotal;
				default:
					return GPP.Undef;
			}
		}

		/// <summary>
		/// A unit counts as flow only by its runtime type, not by its GPP.
		/// </summary>
		public static bool IsFlowUnit(IUnit unit)
		{
			return unit is GPPFlowUnit;
		}

		/// <summary>
		/// MassFlowGross counts as a flow result too, although no separate GPP is shown for it.
		/// </summary>
		public static bool IsFlowResult(EPrimaryResultId result)
		{
			switch (result)
			{
				case EPrimaryResultId.VolumeFlow:
				case EPrimaryResultId.MassFlow:
				case EPrimaryResultId.MassFlowGross:
				case EPrimaryResultId.HeatFlow:
					return true;
				default:
					return false;
			}
		}

		public static GPPTotalUnit GetTotalUnit(IUnit flowUnit)
		{
			// A null argument also fails this cast, so null throws ArgumentOutOfRangeException
			// here, not ArgumentNullException.
			var gppFlowUnit = flowUnit as GPPFlowUnit;
			if (gppFlowUnit == null)
				throw new ArgumentOutOfRangeException(nameof(flowUnit), "The provided unit is not a flow unit");
			return gppFlowUnit.TotalUnit;
		}

		public static GPPTotalUnit GetUnscaledTotalunit(IUnit totalUnit)
		{
			// A null argument also fails this cast and throws ArgumentOutOfRangeException.
			var unit = totalUnit as GPPTotalUnit;
			if (unit == null)
				throw new ArgumentOutOfRangeException(nameof(totalUnit), "The provided unit is no total unit");
			return unit.UnscaledUnit;
		}

        [Obsolete("Handling GPPs and IDs is deprecated. Use GetGPPUnit(GPP,int) and GetTotalUnit(GPPUnit) instead.")]
		public static int GetTotalReplacementUnitForFlowUnit(GPP gppTotal, int unitIdFlow)
		{
			// A non-total gppTotal maps to Undef. The Undef list holds no flow unit, so that case
			// ends in the logged branch below.
			var gppFlow = GetFlowGppFromTotalGpp(gppTotal);
			var unitFlow = GetGPPUnits(gppFlow).FirstOrDefault(unit => unit.Id == unitIdFlow);
			var flowUnit = unitFlow as GPPFlowUnit;
			if (flowUnit == null)
			{
				s_Log.LogError("GetTotalDefaultUnitForFlowUnit - Wrong gpp " + gppTotal + " or UnitId of flow unit " + unitIdFlow);
				// Failure returns 0, which is the same id as the total replacement unit.
				return 0;
			}
			// Cannot throw here, because unitFlow was just checked to be a GPPFlowUnit.
			var totalUnit = GetTotalUnit(unitFlow);
			return totalUnit.Id;
		}

		/// <summary>
		/// Declared last, so it is still null while the fields above are being initialised. Nothing
		/// run from those initialisers may log through it.
		/// </summary>
		private static readonly Source s_Log = new Source("Definitions.Units");
	}
}
