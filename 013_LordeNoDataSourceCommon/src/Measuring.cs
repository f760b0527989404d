/*
 * Wraps a flow/calculation record and a DSP measurement record as property objects whose getters
 * read and setters write the fields of those records directly, so the records act as shared
 * mutable state for as long as the properties live. The constructor first ensures the DSP record
 * has a channel offset array, creating zero offsets per physical channel when none exists. It then
 * wraps each entry as a ChannelOffset inside an Optional and finally builds the thirteen
 * properties in InitFluxusParmeters. Every write goes through ModelBase.SetValue with the shared
 * dataChangedHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Models;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.Contracts.Common;
using LordeNo.Definitions;

namespace LordeNo.DataSource.Common
{
    internal class Measuring : ModelBase, IMeasuring
    {
        #region private fields

        /// <summary>
        /// Built once from a materialized list; keeps its default value when the constructor
        /// returns early with no physical channels.
        /// </summary>
        private readonly Optional<IEnumerable<IChannelOffset>> m_ChannelOffsets;

        #endregion

        #region ctor

        /// <summary>
        /// Mutates the caller's dspMeasure when it has no offset array, so the generated zero
        /// offsets stay in that record after this object is built.
        /// </summary>
        public Measuring(GlobalSetupsFlowAndCalc flowAndCalc, GlobalSetupsDspMeasure dspMeasure,
                         PhysicalChannel[] physicalChannels, bool isAPM, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            // An existing offset array is used as-is and physicalChannels is not consulted, even
            // if their counts differ.
            if (dspMeasure.dtOffset == null)
            {
                // With no physical channels the constructor returns after setting up the usage and
                // qualified properties, leaving m_ChannelOffsets unset; callers must not assume
                // it exists.
                if (physicalChannels == null)
                {
                    InitFluxusParmeters(flowAndCalc, dspMeasure);
                    return;
                }
                // One slot per channel in channel order, e.g. three channels give three entries
                // with Offset_ps 0 and their ChannelIDs; an empty channel array gives an empty
                // offset array and an empty list, not the early return.
                dspMeasure.dtOffset = new GlobalSetupsDspMeasureChannel[physicalChannels.Length];

                var i = 0;

                foreach (var channel in physicalChannels)
                {
                    var offset = new GlobalSetupsDspMeasureChannel
                    {
                        ID = channel.IDandNames.ChannelID,
                        Offset_ps = 0
                    };
                    dspMeasure.dtOffset[i] = offset;
                    i++;
                }
            }
            // ToList makes enumerating ChannelOffsets return the same ChannelOffset instances each
            // time instead of building new ones per enumeration.
            var channelOffsets = dspMeasure.dtOffset.Select(channel => new ChannelOffset(channel, dataChangedHandler)).ToList();
            m_ChannelOffsets = new Optional<IEnumerable<IChannelOffset>>(channelOffsets, isAPM);
            InitFluxusParmeters(flowAndCalc, dspMeasure);
        }

        /// <summary>
        /// The lambdas capture flowAndCalc and dspMeasure, so every property keeps reading and
        /// writing those records after construction. Both constructor paths call this, so all
        /// thirteen properties are set once construction succeeds. Usage setters cast the enum to
        /// uint for storage, and getters convert it back with EUsg.From.
        /// </summary>
        private void InitFluxusParmeters(GlobalSetupsFlowAndCalc flowAndCalc, GlobalSetupsDspMeasure dspMeasure)
        {
            MultiPointCalibration = new FluxusProperty<EUsage>("MultiPointCalibration",
                (v) => { SetValue(ref flowAndCalc.MultiPointCalib_usage, (uint)v); },
                () => { return EUsg.From(flowAndCalc.MultiPointCalib_usage); },
                ArmFluxusDefaults.Usages.MultiPointCalibration.AsEUsage);

            ConsiderSteamPhase = new FluxusProperty<EUsage>("ConsiderSteamPhase",
                (v) => { SetValue(ref flowAndCalc.SteamInInlet_usage, (uint)v); },
                () => { return EUsg.From(flowAndCalc.SteamInInlet_usage); },
                ArmFluxusDefaults.Usages.SteamInInlet.AsEUsage);

            SmartDamping = new FluxusProperty<EUsage>("SmartDamping",
                (v) => { SetValue(ref flowAndCalc.SmartDamping_usage, (uint)v); },
                () => { return EUsg.From(flowAndCalc.SmartDamping_usage); },
                ArmFluxusDefaults.Usages.SwiftDamping.AsEUsage);

            AlphaCorrection = new FluxusProperty<EUsage>("AlphaCorrection",
                (v) => { SetValue(ref flowAndCalc.AlphaCorrection_usage, (uint)v); },
                () => { return EUsg.From(flowAndCalc.AlphaCorrection_usage); },
                ArmFluxusDefaults.Usages.AlphaCorrection.AsEUsage);

            UseWedgeTemp = new FluxusProperty<EUsage>("UseWedgeTemp",
                (v) => { SetValue(ref flowAndCalc.AlphaCorrWithWT_usage, (uint)v); },
                () => { return EUsg.From(flowAndCalc.AlphaCorrWithWT_usage); },
                ArmFluxusDefaults.Usages.AlphaCorrWithWedgeTemp.AsEUsage);

            HardwareCheck = new FluxusProperty<EUsage>("HardwareCheck",
                (v) => { SetValue(ref dspMeasure.HWCheck_usage, (uint)v); },
                () => { return EUsg.From(dspMeasure.HWCheck_usage); },
                ArmFluxusDefaults.Usages.DspHwCheck.AsEUsage);

            SmallPipePerLambda = new FluxusProperty<EUsage>("SmallPipePerLambda",
                (v) => { SetValue(ref dspMeasure.SmallPipePerLambda_usage, (uint)v); },
                () => { return EUsg.From(dspMeasure.SmallPipePerLambda_usage); },
                ArmFluxusDefaults.Usages.SmallPipePerLambda.AsEUsage);

            KVRCorrection = new FluxusProperty<EUsage>("KVRCorrection",
                (v) => { SetValue(ref dspMeasure.KVR_usage, (uint)v); },
                () => { return EUsg.From(dspMeasure.KVR_usage); },
                ArmFluxusDefaults.Usages.KVRPipeCorr.AsEUsage);

            LambWaveAdvance = new FluxusProperty<EUsage>("LambWaveAdvance",
                (v) => { SetValue(ref dspMeasure.LambWaveAdvance_usage, (uint)v); },
                () => { return EUsg.From(dspMeasure.LambWaveAdvance_usage); },
                ArmFluxusDefaults.Usages.LambWaveAdvance.AsEUsage);

            // The registered name string differs from the property name here, unlike the other
            // properties, so lookups by name must use this string.
            LambWaveZweiPunktNull = new FluxusProperty<EUsage>("LambWave2.0",
                (v) => { SetValue(ref dspMeasure.LambWave2_usage, (uint)v); },
                () => { return EUsg.From(dspMeasure.LambWave2_usage); },
                ArmFluxusDefaults.Usages.LambWaveZweiPunktNull.AsEUsage);

            // Qualified properties also take a min/max range, a unit and a default; this one
            // builds its unit inline instead of taking it from Units.
            StayOnChannel = new QualifiedFluxusProperty<byte>("StayOnChannel",
                (v) => { SetValue(ref dspMeasure.StayOnChannel, v); },
                () => { return dspMeasure.StayOnChannel; },
                ArmFluxusDefaults.MinMax.User.Byte,
                new GPPUnit("NUM", 1, 0, 0),
                ArmFluxusDefaults.Values.User.ByteZero);

            CareBoot = new QualifiedFluxusProperty<ushort>("CareBoot",
                (v) => { SetValue(ref dspMeasure.CareBoot, v); },
                () => { return dspMeasure.CareBoot; },
                ArmFluxusDefaults.MinMax.User.UnsignedShort,
                Units.Time.Seconds0Prec,
                ArmFluxusDefaults.Values.User.UnsignedShortZero);

            // Every write sets FastFoodAdaptionSpecified before storing the value, and the flag is
            // never cleared here; the getter returns FastFoodAdaption whatever the flag holds.
            FastFoodAdaptionInterval = new QualifiedFluxusProperty<ushort>("FastFoodAdaptionInterval",
                (v) => { dspMeasure.FastFoodAdaptionSpecified = true; SetValue(ref dspMeasure.FastFoodAdaption, v); },
                () => { return dspMeasure.FastFoodAdaption; },
                ArmFluxusDefaults.MinMax.User.UnsignedShort,
                Units.Time.Seconds0Prec,
                ArmFluxusDefaults.Values.User.UnsignedShortZero);
        }

        #endregion

        #region FluxusProperties

        public IFluxusProperty<EUsage> MultiPointCalibration { get; private set; }
        public IFluxusProperty<EUsage> ConsiderSteamPhase { get; private set; }
        public IFluxusProperty<EUsage> SmartDamping { get; private set; }
        public IFluxusProperty<EUsage> AlphaCorrection { get; private set; }
        public IFluxusProperty<EUsage> UseWedgeTemp { get; private set; }
        public IFluxusProperty<EUsage> HardwareCheck { get; private set; }
        public IFluxusProperty<EUsage> SmallPipePerLambda { get; private set; }
        public IFluxusProperty<EUsage> KVRCorrection { get; private set; }
        public IFluxusProperty<EUsage> LambWaveAdvance { get; private set; }
        public IFluxusProperty<EUsage> LambWaveZweiPunktNull { get; private set; }
        public IQualifiedFluxusProperty<byte> StayOnChannel { get; private set; }
        public IQualifiedFluxusProperty<ushort> CareBoot { get; private set; }
        public IQualifiedFluxusProperty<ushort> FastFoodAdaptionInterval { get; private set; }

        #endregion

        #region IMeasuring Members

        public Optional<IEnumerable<IChannelOffset>> ChannelOffsets
        {
            get { return this.m_ChannelOffsets; }
        }

        #endregion
    }
}
