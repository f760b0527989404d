/*
 * Exposes the unit settings held in a GlobalSetupsUnits record as nine bounded unit properties and
 * one prefix property. For each physical quantity, a UnitContainer is built around getter and
 * setter lambdas on the record's matching field and passed to Helpers.Register together with
 * m_AllUnits. A bounded property then reads and writes that container's Unit. SetUnitId is a
 * second write path into the same containers, chosen by GPP. The volume-flow prefix skips
 * containers and converts between the enum and the stored number with the two MapUnitPrefix
 * overloads.
 */
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;
using GardeVik.Tools.TraceLog;

namespace LordeNo.DataSource.Common
{
    /// <summary>
    /// Both write paths for a quantity, its bounded property and SetUnitId, end at the same
    /// UnitContainer, so the record field holds whichever value was written last.
    /// </summary>
    internal class GlobalUnits : ModelBase, IGlobalUnits
    {
        /// <summary>
        /// The record the prefix property reads and writes; the container lambdas capture the
        /// constructor argument, which is this same object.
        /// </summary>
        private readonly GlobalSetupsUnits m_Units;

        /// <summary>
        /// One container per quantity, each tied to one GPP key and to one field of the record.
        /// </summary>
        private readonly UnitContainer m_UnitsUnitTemperature;
        private readonly UnitContainer m_UnitsUnitPressure;
        private readonly UnitContainer m_UnitsUnitLength;
        private readonly UnitContainer m_UnitsUnitSoundspeed;
        private readonly UnitContainer m_UnitsUnitDensity;
        private readonly UnitContainer m_UnitsUnitViscosityKin;
        private readonly UnitContainer m_UnitsUnitViscosityDyn;
        private readonly UnitContainer m_UnitsUnitDamping;
        private readonly UnitContainer m_UnitsUnitConductance;

        /// <summary>
        /// The list SetUnitId searches by GPP; that search expects at most one container per GPP.
        /// </summary>
        private readonly List<UnitContainer> m_AllUnits = new List<UnitContainer>();

        /// <summary>
        /// Shared by all instances and used here only to report an unknown GPP in SetUnitId.
        /// </summary>
        private static readonly Source s_Log = new Source("DataSource.Common.GlobalUnits");

        public GlobalUnits(GlobalSetupsUnits units, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_Units = units;

            // Each container is built with its GPP and the record's matching field, then handed to
            // Helpers.Register with m_AllUnits. The returned value is kept in the field so the
            // bounded properties below can reach it. Adding a quantity needs a line here, a
            // property further down and a public member.
            m_UnitsUnitTemperature = Helpers.Register(new UnitContainer(GPP.Temperature, () => units.UnitTemperature_ENUM, u => units.UnitTemperature_ENUM = u), m_AllUnits);
            m_UnitsUnitPressure = Helpers.Register(new UnitContainer(GPP.Pressure, () => units.UnitPressure_ENUM, u => units.UnitPressure_ENUM = u), m_AllUnits);
            m_UnitsUnitLength = Helpers.Register(new UnitContainer(GPP.Length, () => units.UnitLength_ENUM, u => units.UnitLength_ENUM = u), m_AllUnits);
            m_UnitsUnitSoundspeed = Helpers.Register(new UnitContainer(GPP.SoundSpeed, () => units.UnitSoundspeed_ENUM, u => units.UnitSoundspeed_ENUM = u), m_AllUnits);
            m_UnitsUnitDensity = Helpers.Register(new UnitContainer(GPP.Density, () => units.UnitDensity_ENUM, u => units.UnitDensity_ENUM = u), m_AllUnits);
            m_UnitsUnitViscosityKin = Helpers.Register(new UnitContainer(GPP.ViscosityKIN, () => units.UnitViscosityKIN_ENUM, u => units.UnitViscosityKIN_ENUM = u), m_AllUnits);
            m_UnitsUnitViscosityDyn = Helpers.Register(new UnitContainer(GPP.ViscosityDYN, () => units.UnitViscosityDYN_ENUM, u => units.UnitViscosityDYN_ENUM = u), m_AllUnits);
            m_UnitsUnitDamping = Helpers.Register(new UnitContainer(GPP.Damping, () => units.UnitDamping_ENUM, u => units.UnitDamping_ENUM = u), m_AllUnits);
            m_UnitsUnitConductance = Helpers.Register(new UnitContainer(GPP.Conductance, () => units.UnitConductance_ENUM, u => units.UnitConductance_ENUM = u), m_AllUnits);

            // The property reads and writes only through the container, never the record directly.
            // Its limits come from CreateGppUnitContainer for the same GPP, and its default is the
            // unsigned zero from ArmFluxusDefaults. The GPP given here must match the one the
            // container above was built with.
            UnitsUnitTemperature = new BoundedFluxusProperty<uint>(
                "UnitsUnitTemperature",
                v => m_UnitsUnitTemperature.Unit = v,
                () => m_UnitsUnitTemperature.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.Temperature), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            UnitsUnitPressure = new BoundedFluxusProperty<uint>(
                "UnitsUnitPressure",
                v => m_UnitsUnitPressure.Unit = v,
                () => m_UnitsUnitPressure.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.Pressure), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            UnitsUnitLength = new BoundedFluxusProperty<uint>(
                "UnitsUnitLength",
                v => m_UnitsUnitLength.Unit = v,
                () => m_UnitsUnitLength.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.Length), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            UnitsUnitSoundspeed = new BoundedFluxusProperty<uint>(
                "UnitsUnitSoundspeed",
                v => m_UnitsUnitSoundspeed.Unit = v,
                () => m_UnitsUnitSoundspeed.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.SoundSpeed), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            UnitsUnitDensity = new BoundedFluxusProperty<uint>(
                "UnitsUnitDensity",
                v => m_UnitsUnitDensity.Unit = v,
                () => m_UnitsUnitDensity.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.Density), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            UnitsUnitViscosityKIN = new BoundedFluxusProperty<uint>(
                "UnitsUnitViscosityKIN",
                v => m_UnitsUnitViscosityKin.Unit = v,
                () => m_UnitsUnitViscosityKin.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.ViscosityKIN), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            UnitsUnitViscosityDYN = new BoundedFluxusProperty<uint>(
                "UnitsUnitViscosityDYN",
                v => m_UnitsUnitViscosityDyn.Unit = v,
                () => m_UnitsUnitViscosityDyn.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.ViscosityDYN), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            UnitsUnitDamping = new BoundedFluxusProperty<uint>(
                "UnitsUnitDamping",
                v => m_UnitsUnitDamping.Unit = v,
                () => m_UnitsUnitDamping.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.Damping), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            UnitsUnitConductance = new BoundedFluxusProperty<uint>(
                "UnitsUnitConductance",
                v => m_UnitsUnitConductance.Unit = v,
                () => m_UnitsUnitConductance.Unit,
                ArmFluxusDefaults.MinMax.User.CreateGppUnitContainer(GPP.Conductance), ArmFluxusDefaults.Values.User.UnsignedIntZero);

            // The prefix property's default is the enum default, which is also what a stored 0
            // maps back to, so a zeroed record field and the property default read the same.
            var defaultValue = default(EVolumeFlowUnitPrefix);
            // Setting StdVol stores 2 in the record field through the base class's SetValue, and
            // reading maps 2 back to StdVol. A member outside the three mapped ones is stored as 0
            // and reads back as the default.
            UnitsVolumeFlowUnitPrefix = new FluxusProperty<EVolumeFlowUnitPrefix>("UnitsVolumeFlowUnitPrefix",
                                                                                  v => SetValue(ref m_Units.VolumeFlowUnitPrefix_ENUM, MapUnitPrefix(v)),
                                                                                  () => MapUnitPrefix(m_Units.VolumeFlowUnitPrefix_ENUM),
                                                                                  new CustomDefaultContainer<EVolumeFlowUnitPrefix>(defaultValue));
        }

        /// <summary>
        /// Picks the container whose GPP matches and sets its Unit, which reaches the record
        /// through the same container the matching bounded property uses.
        /// </summary>
        public void SetUnitId(GPP gpp, uint unitId)
        {
            // SingleOrDefault returns null when no container matches and throws
            // InvalidOperationException if two share the GPP, so GPP values in m_AllUnits must
            // stay unique.
            var unit = m_AllUnits.SingleOrDefault(u => u.GPP == gpp);
            if (unit == null)
            {
                // An unknown GPP is logged and the call returns without throwing, leaving every
                // field unchanged.
                s_Log.LogError($"SetUnitId - Unexpected GPP {gpp}");
                return;
            }
            // Writes straight to the container without going through the matching bounded property
            // object.
            unit.Unit = unitId;
        }

        /// <summary>
        /// Each is assigned once in the constructor; the private setter keeps callers from
        /// replacing the property object.
        /// </summary>
        public IBoundedFluxusProperty<uint> UnitsUnitTemperature { get; private set; }
        public IBoundedFluxusProperty<uint> UnitsUnitPressure { get; private set; }
        public IBoundedFluxusProperty<uint> UnitsUnitLength { get; private set; }
        public IBoundedFluxusProperty<uint> UnitsUnitSoundspeed { get; private set; }
        public IBoundedFluxusProperty<uint> UnitsUnitDensity { get; private set; }
        public IBoundedFluxusProperty<uint> UnitsUnitViscosityKIN { get; private set; }
        public IBoundedFluxusProperty<uint> UnitsUnitViscosityDYN { get; private set; }
        public IBoundedFluxusProperty<uint> UnitsUnitDamping { get; private set; }
        public IBoundedFluxusProperty<uint> UnitsUnitConductance { get; private set; }
        public IFluxusProperty<EVolumeFlowUnitPrefix> UnitsVolumeFlowUnitPrefix { get; set; }

        /// <summary>
        /// Maps a stored number to a prefix: 1 is NormFlow, 2 is StdVol and 3 is StdFlowStdVol. Any other
        /// number, 0 included, gives the enum default.
        /// </summary>
        private static EVolumeFlowUnitPrefix MapUnitPrefix(uint value)
        {
            switch (value)
            {
                case 1: return EVolumeFlowUnitPrefix.NormFlow;
                case 2: return EVolumeFlowUnitPrefix.StdVol;
                case 3: return EVolumeFlowUnitPrefix.StdFlowStdVol;
                default: return default(EVolumeFlowUnitPrefix);
            }
        }

        /// <summary>
        /// The inverse of the number-to-prefix mapping. Any prefix other than these three
        /// is stored as 0, so reading it back returns the enum default. A new enum member needs a
        /// case added in both methods.
        /// </summary>
        private static uint MapUnitPrefix(EVolumeFlowUnitPrefix value)
        {
            switch (value)
            {
                case EVolumeFlowUnitPrefix.NormFlow: return 1;
                case EVolumeFlowUnitPrefix.StdVol: return 2;
                case EVolumeFlowUnitPrefix.StdFlowStdVol: return 3;
                default: return 0;
            }
        }
    }
}
