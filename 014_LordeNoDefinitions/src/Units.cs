/*
 * Holds the unit catalogue for every GPP and the mappings from result and source enums to GPPs.
 * Single-unit GPPs get fixed read-only lists of GPPUnit, while the multi-unit GPPs come from
 * template objects whose All sequence is copied into a new list on each request. GetGPPUnits is
 * the central switch: GetGPPUnit searches its result by Id, and GetDefaultGPPUnit picks the one
 * unit flagged as default. The flow and total helpers follow the links that GPPFlowUnit and
 * GPPTotalUnit objects carry, and errors are logged through s_Log.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using GardeVik.Tools.TraceLog;
using static LordeNo.Definitions.UnitTemplates;

namespace LordeNo.Definitions
{
	public static class Units
	{
		/// <summary>
		/// Get the Units of a GPP. If the ID is not found GetDefaultGPPUnit(gpp) is returned.
		/// </summary>
		public static IUnit GetGPPUnit (GPP gpp, int id)
		{
			var Units = GetGPPUnits (gpp);

			// The first unit with a matching Id wins if Ids repeat, and null means no match. For
			// example, ViscosityKIN with id 1 gives the cSt unit, while id 2 gives null and falls
			// through to the default.
			var resultingUnit = Units.FirstOrDefault (unit => id == unit.Id);

			if (resultingUnit != null)
				return resultingUnit;

		    s_Log.LogError($"GPPUnit for GPP {gpp} with ID {id} not found");

			// GetDefaultGPPUnit throws rather than returning null, so an unknown Id never reaches
			// the caller as null. That holds only while the list has exactly one default unit.
			return GetDefaultGPPUnit (gpp);
		}

		/// <summary>
		/// Returns all avaiable GPP units 
		/// </summary>
		public static IList<IUnit> GetGPPUnits (GPP gpp)
		{
		    // The fixed lists are returned as the same shared ReadOnlyCollection instance on every
		    // call, so callers cannot add or remove units. Template-backed GPPs instead get a
		    // fresh List built from All each time.
		    switch (gpp)
			{
                // These seven GPPs have no units of their own and share the Undef list. So
                // GetGPPUnit(GPP.VCF, 0) returns a unit constructed with GPP.Undef, not GPP.VCF.
                case GPP.Undef:
                case GPP.UserValue:
                case GPP.CorellKoeff:
                case GPP.SpecificGravity:
                case GPP.VCF:
                case GPP.VCP:
                case GPP.Descriptor:                       return Undef;
                case GPP.FluidIndex:                         return FluidIndex;
                case GPP.ViscGrade:                           return ViscGrade;
                case GPP.Sanility:                      return Sanility;
                case GPP.DryMatter:                     return DryMatter;
                case GPP.Humidity:                      return Humidity;
                case GPP.Symmetry:                      return Symmetry;
                case GPP.RefractionIndex:                       return RefractionIndex;
                case GPP.AnalyticsUndef: return AnalyticsUndef;
                case GPP.API:                    return Api;
                case GPP.Bit:                           return Bit;
                case GPP.Current:                       return Current;
                case GPP.Voltage:                       return Voltage;
				// ToList copies All, so changes to the returned list do not affect the template
				// object.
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
				case GPP.GasCompFactor:                 return GasCompfactor;
				case GPP.Conductance:                   return Conductance;
				case GPP.CPL:                           return cpl;
				case GPP.pHValue:                       return pHValue;
				case GPP.SoundSpeed:                    return SoundSpeed.All.ToList();
				case GPP.FlowVelocity:                  return FlowVelocity.All.ToList();
				// OfType<IUnit> turns the elements into an IUnit sequence. If All yields a more
				// derived element type, ToList alone would produce a List of that type, which
				// cannot be returned as IList<IUnit> because IList<T> is invariant.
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
            	// An unlisted GPP is logged and treated like Undef, so the default-unit lookup
            	// still finds a unit.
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
			// Single throws InvalidOperationException if no unit, or more than one unit, has
			// IsDefaultUnit set. Every list reachable from GetGPPUnits therefore needs exactly one
			// default unit.
			return GetGPPUnits (gpp).Single (unit => unit.IsDefaultUnit);
		}

		/// <summary>
		/// Get gpp needed to check if slope exists
		/// </summary>
		public static GPP GetHpiSlopeSourceGPP(EHpiSourceType hpiSourceType)
		{
			// Several source types share one GPP; for example SoundSpeedMeasured, SoundSpeedBC,
			// SG_BC_SS and KnzRes_NormSoundSpeed all check against SoundSpeed. Unknown values are logged and give
			// Undef.
			switch (hpiSourceType)
			{
				// The Undef results below (nDT, UserScale, BrixScale, OechsleScale) lead
				// GetGPPUnits to the Undef list.
				case EHpiSourceType.SoundSpeedMeasured:
					return GPP.SoundSpeed;
				case EHpiSourceType.VolumeFlow:
					return GPP.VolumeFlow;
				case EHpiSourceType.SoundSpeedBC:
					return GPP.SoundSpeed;
				case EHpiSourceType.SG_BC_SS:
					return GPP.SoundSpeed;
				case EHpiSourceType.ApiBC_SS:
					return GPP.API;
				case EHpiSourceType.DichteNorm_SS:
					return GPP.Density;
				case EHpiSourceType.DichteBetrieb_SS:
					return GPP.Density;
				case EHpiSourceType.KnzRes_UserValue:
					return GPP.UserValue;
				case EHpiSourceType.KnzRes_FractionMol:
					return GPP.FractionMol;
				case EHpiSourceType.KnzRes_FractionMass:
					return GPP.FractionMass;
				case EHpiSourceType.KnzRes_FractionVolume:
					return GPP.FractionVolume;
				case EHpiSourceType.KnzRes_KnzLoesung:
					return GPP.Concentration;
				case EHpiSourceType.KnzRes_KnzLoesungsmittel:
					return GPP.Concentration;
				case EHpiSourceType.KnzRes_Dichte:
					return GPP.Density;
				case EHpiSourceType.KnzRes_NormDichte:
					return GPP.Density;
				case EHpiSourceType.KnzRes_Gefrierpunkt:
					return GPP.Temperature;
				case EHpiSourceType.KnzRes_nDT:
					return GPP.Undef;
				case EHpiSourceType.KnzRes_NormSoundSpeed:
					return GPP.SoundSpeed;
				case EHpiSourceType.KnzRes_UserScale:
					return GPP.Undef;
				case EHpiSourceType.KnzRes_BrixScale:
					return GPP.Undef;
				case EHpiSourceType.KnzRes_OechsleScale:
					return GPP.Undef;
				case EHpiSourceType.KnzRes_MainDirect:
					return GPP.UserValue;
				case EHpiSourceType.KnzRes_AuxDirect:
					return GPP.UserValue;
				case EHpiSourceType.KnzRes_APInumber:
					return GPP.API;
                default:
					s_Log.LogError($"Unknown HPISourceType {hpiSourceType}");
					return GPP.Undef;
			}
		}
		/// <summary>
		/// Maps an analytic result to the GPP whose units describe it. Both concentration results
		/// share Concentration, both density results share Density, and FreezingPoint maps to
		/// Temperature. The scale results and NDT give Undef, and unknown values are logged and
		/// also give Undef. This method never returns GPP.AnalyticsUndef.
		/// </summary>
		public static GPP GetAnalyticsGPP(EAnalyticResult analyticResult)
		{
			switch (analyticResult)
			{
				case EAnalyticResult.UserValue:
					return GPP.UserValue;
				case EAnalyticResult.FractionMol:
					return GPP.FractionMol;
				case EAnalyticResult.FractionMass:
					return GPP.FractionMass;
				case EAnalyticResult.FractionVolume:
					return GPP.FractionVolume;
				case EAnalyticResult.ConcentrationSolution:
					return GPP.Concentration;
				case EAnalyticResult.ConcentrationSolvent:
					return GPP.Concentration;
				case EAnalyticResult.Density:
					return GPP.Density;
				case EAnalyticResult.NormDensity:
					return GPP.Density;
				case EAnalyticResult.FreezingPoint:
					return GPP.Temperature;
				case EAnalyticResult.NormSoundSpeed:
					return GPP.SoundSpeed;
				case EAnalyticResult.UserScale:
					return GPP.Undef;
				case EAnalyticResult.BrixScale:
					return GPP.Undef;
				case EAnalyticResult.NDT:
					return GPP.Undef;
				case EAnalyticResult.OechsleScale:
					return GPP.Undef;
				case EAnalyticResult.MainDirect:
					return GPP.UserValue;
				case EAnalyticResult.AuxDirect:
					return GPP.UserValue;
				case EAnalyticResult.ApiNumber:
					return GPP.API;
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
		/// VolumeTotal must be declared above this line, because static field initializers run in
		/// text order. Otherwise VolumeFlow would be constructed with a null total. The same
		/// applies to MassTotal before MassFlow and HeatTotal before HeatFlow.
		/// </summary>
		public static readonly VolumeFlow VolumeFlow = new VolumeFlow (VolumeTotal);
		public static readonly MassTotal MassTotal = new MassTotal ();
		public static readonly MassFlow MassFlow = new MassFlow (MassTotal);
		public static readonly HeatTotal HeatTotal = new HeatTotal ();
		public static readonly HeatFlow HeatFlow = new HeatFlow (HeatTotal);

		/// <summary>
		/// The two viscosity units have Ids 0 and 1, and GetGPPUnit matches on these Ids.
		/// </summary>
		public static readonly IList<IUnit> ViscosityKIN = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.ViscosityKIN, 0, "mm2/s", 1.0, 0.0, 2, true, 0, true),
			new GPPUnit (GPP.ViscosityKIN, 1, "cSt", 1.0, 0.0, 2, false)
		});

		public static readonly IList<IUnit> ViscosityDYN = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.ViscosityDYN, 0, "mPa*s", 1.0, 0, 2, true)
		});
		
		/// <summary>
		/// dB/ft carries 0.3048 in the slot where dB/m carries 1.0. Only dB/m is built with the
		/// true flag that the other default-flagged lists also use.
		/// </summary>
		public static readonly IList<IUnit> Damping = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Damping, 0, "dB/m", 1.0, 0, 2, true),
			new GPPUnit (GPP.Damping, 1, "dB/ft", 0.3048, 0, 2, false)
		});
		public static readonly IList<IUnit> Conductance = new ReadOnlyCollection<IUnit>(new GPPUnit[]
		{
			new GPPUnit(GPP.Conductance, 0, "S", 1.0, 0, 2, true)
		});
		/// <summary>
		/// Bit and Bits are separate GPPs, each with its own one-unit list, even though the entries
		/// differ only in GPP and trailing arguments.
		/// </summary>
		public static readonly IList<IUnit> Bit = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Bit, 0, "", 1.0, 0, 0, true)
		});
		public static readonly IList<IUnit> Current = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Current, 0, "mA", 1.0, 0, 2, true)
		});
		public static readonly IList<IUnit> Voltage = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Voltage, 0, "V", 1.0, 0, 2, true)
		});

		/// <summary>
		/// Gain is a template object, so GetGPPUnits returns Gain.All copied into a new list.
		/// </summary>
		public static readonly Gains Gain = new Gains ();

		public static readonly IList<IUnit> Amplitude = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Amplitude, 0, "%", 1.0, 0, 2, true, 0, true)
		});
		public static readonly IList<IUnit> Quality = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Quality, 0, "%", 1.0, 0, 2, true)
		});

		public static readonly Angles Angle = new Angles ();
		public static readonly NoiseRate NoiseRate = new NoiseRate ();

		public static readonly IList<IUnit> Variation = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Variation, 0, "%", 1.0, 0, 2, true, 0, true)
		});
		public static readonly IList<IUnit> DetectionRate = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.DetectionRate, 0, "%", 1.0, 0, 2, true, 0, true)
		});

		public static readonly Percentages Percent = new Percentages ();

		/// <summary>
		/// Each single-unit list uses Id 0, so GetGPPUnit with any other Id logs an error and
		/// returns that same unit as the default.
		/// </summary>
		public static readonly IList<IUnit> pHValue = new ReadOnlyCollection<IUnit>(new GPPUnit[]
		{
			new GPPUnit(GPP.pHValue, 0, "pH", 1.0, 0, 2, true)
		});
		/// <summary>
		/// This is the only list built with 5 in the sixth argument. RefractionIndex uses 6 and
		/// most others use 0, 1 or 2.
		/// </summary>
		public static readonly IList<IUnit> cpl = new ReadOnlyCollection<IUnit>(new GPPUnit[]
		{
			new GPPUnit(GPP.CPL, 0, "CPL", 1.0, 0, 5, true)
		});

		public static readonly Times Time = new Times ();
		public static readonly SlopesPerTime SlopePerTime = new SlopesPerTime ();

		public static readonly IList<IUnit> GasCompfactor = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.GasCompFactor, 0, "", 1.0, 0, 2, true, 0, true)
		});

		public static readonly IList<IUnit> Bits = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Bits, 0, "", 1.0, 0, 0, true, 0, true)
		});
		public static readonly IList<IUnit> FluidIndex = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.FluidIndex, 0, "", 1.0, 0, 0, true, 0, true)
		});
		public static readonly IList<IUnit> ViscGrade = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.ViscGrade, 0, "VG", 1.0, 0, 0, true)
		});
		public static readonly IList<IUnit> Sanility = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Sanility, 0, "g/kg", 1.0, 0, 1, true)
		});
		public static readonly IList<IUnit> DryMatter = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.DryMatter, 0, "%", 1.0, 0, 0, true)
		});
		public static readonly IList<IUnit> Humidity = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Humidity, 0, "%", 1.0, 0, 0, true)
		});
		public static readonly IList<IUnit> Symmetry = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Symmetry, 0, "", 1.0, 0, 0, true)
		});
		public static readonly IList<IUnit> RefractionIndex = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.RefractionIndex, 0, "", 1.0, 0, 6, true)
		});

		/// <summary>
		/// This list serves the unit-less GPPs and the fallback for unknown GPPs, so it must keep
		/// exactly one default unit, or GetDefaultGPPUnit throws for all of them.
		/// </summary>
		public static readonly IList<IUnit> Undef = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Undef, 0, "", 1.0, 0, 2, true, 0, true)
		});

		/// <summary>
		/// Same content as Undef but a separate instance, so AnalyticsUndef gets its
		/// own list object.
		/// </summary>
		public static readonly IList<IUnit> AnalyticsUndef = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.Undef, 0, "", 1.0, 0, 2, true, 0, true)
		});

		public static readonly IList<IUnit> Api = new ReadOnlyCollection<IUnit> (new GPPUnit[]
		{
			new GPPUnit (GPP.API, 0, "°API", 1.0, 0, 2, true, 0, true)
		});

		/// <summary>
		/// These GPPs are listed as global units. None of them also appears in
		/// m_UnitsBoundToChannel.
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

		/// <summary>
		/// These are the flow and total GPPs plus FlowVelocity. All seven are template-backed in
		/// GetGPPUnits.
		/// </summary>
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
        
        /// <summary>
        /// Both properties return the same ReadOnlyCollection instance, so Add or Remove through
        /// the IList interface throws NotSupportedException.
        /// </summary>
        public static IList<GPP> UnitsGlobal => m_UnitsGlobal;
        public static IList<GPP> UnitsBoundToChannel => m_UnitsBoundToChannel;
		/// <summary>
		/// Returns true only for Id 0 of VolumeTotal, MassTotal or HeatTotal. For example,
		/// (MassTotal, 0) gives true, (MassTotal, 1) gives false and (VolumeFlow, 0) gives false.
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
		/// Maps a total GPP to its flow counterpart. Any other GPP logs a warning, not an error,
		/// and gives Undef.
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
	    /// <summary>
	    /// This is the inverse of GetFlowGppFromTotalGpp but logs nothing, so a non-flow GPP
	    /// silently gives Undef.
	    /// </summary>
	    [Obsolete("Use GetTotalUnit(GPPUnit flowUnit) instead.")]
		public static GPP GetTotalGppFromFlowGpp(GPP gpp)
		{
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
		/// This is a pure type test: a null unit or a plain GPPUnit gives false.
		/// </summary>
		public static bool IsFlowUnit(IUnit unit)
		{
			return unit is GPPFlowUnit;
		}

		/// <summary>
		/// NormVolumeFlow counts as a flow result too, although no separate GPP is shown for it.
		/// </summary>
		public static bool IsFlowResult(EPrimaryResultId result)
		{
			switch (result)
			{
				case EPrimaryResultId.VolumeFlow:
				case EPrimaryResultId.MassFlow:
				case EPrimaryResultId.NormVolumeFlow:
				case EPrimaryResultId.ThermalFlow:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// A null argument also fails the as-cast and throws. A non-null result is whatever
		/// TotalUnit the flow unit object holds, with no lookup in GetGPPUnits.
		/// </summary>
		public static GPPTotalUnit GetTotalUnit(IUnit flowUnit)
		{
			var gppFlowUnit = flowUnit as GPPFlowUnit;
			if (gppFlowUnit == null)
				throw new ArgumentOutOfRangeException(nameof(flowUnit), "The provided unit is not a flow unit");
			return gppFlowUnit.TotalUnit;
		}

		/// <summary>
		/// The same pattern as GetTotalUnit, but it starts from a total unit and returns its
		/// UnscaledUnit link. Passing a flow unit throws.
		/// </summary>
		public static GPPTotalUnit GetUnscaledTotalunit(IUnit totalUnit)
		{
			var unit = totalUnit as GPPTotalUnit;
			if (unit == null)
				throw new ArgumentOutOfRangeException(nameof(totalUnit), "The provided unit is no total unit");
			return unit.UnscaledUnit;
		}

        [Obsolete("Handling GPPs and IDs is deprecated. Use GetGPPUnit(GPP,int) and GetTotalUnit(GPPUnit) instead.")]
		public static int GetTotalReplacementUnitForFlowUnit(GPP gppTotal, int unitIdFlow)
		{
			// The total GPP is mapped to its flow GPP first. A non-total GPP is already logged as
			// a warning here, and the Id search then runs over the Undef list.
			var gppFlow = GetFlowGppFromTotalGpp(gppTotal);
			// Unlike GetGPPUnit, an unknown Id does not fall back to the default unit. It leaves
			// null, which the cast below turns into the error path.
			var unitFlow = GetGPPUnits(gppFlow).FirstOrDefault(unit => unit.Id == unitIdFlow);
			var flowUnit = unitFlow as GPPFlowUnit;
			if (flowUnit == null)
			{
				s_Log.LogError("GetTotalDefaultUnitForFlowUnit - Wrong gpp " + gppTotal + " or UnitId of flow unit " + unitIdFlow);
				// The error result 0 equals the Id that IsTotalReplacementUnit accepts for the
				// three total GPPs, so callers cannot tell it apart from a found unit with Id 0.
				return 0;
			}
			// This cannot throw here, because unitFlow was already checked to be a GPPFlowUnit.
			var totalUnit = GetTotalUnit(unitFlow);
			return totalUnit.Id;
		}

		/// <summary>
		/// The logger is only read inside methods, never by the field initializers above. So being
		/// declared last does not leave it null when used.
		/// </summary>
		private static readonly Source s_Log = new Source("Definitions.Units");
	}
}
