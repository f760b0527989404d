/*
 * Exposes the setup of an ultrasonic channel's transducer as transmitter values, in three groups:
 * mounting data, fallback values and used values. Initialize builds every value on the ITransducer
 * given at construction, mostly as getter and setter delegates so reads and writes go through to
 * the transducer, and registers each value as a child item. The serial number goes through
 * GetSerialNumber and SetSerialNumber, which tie it to the transducer's setup name.
 * CalculateOptimalTransducerDistance asks the parent channel's setup for an optimal position and,
 * on success, writes the distance into TransducerDistance.
 */
using System;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Logic.Models.Setup.Common;
using LordeNo.Localization.Setup;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Logic
{
    public class TransducerProxy : TransmitterItemContainerBase
    {
        static readonly Source s_Log = new Source("Logic.TransducerProxy");

        readonly ITransducer m_Transducer;
        readonly TransmitterUnitSelector m_UnitSelector;
        /// <summary>
        /// The owning channel; CalculateOptimalTransducerDistance reads its SourceSetup and
        /// UltrasonicChannel.
        /// </summary>
        readonly UltraSonicChannelProxy m_UltraSonicChannelProxy;

        public TransducerProxy(UltraSonicChannelProxy container, LocalizationInfo nameLocalizationInfo, string channeId, ITransducer transducer, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            this.ChannelId = channeId;
            this.m_UltraSonicChannelProxy = container;
            this.m_UnitSelector = unitSelector;
            this.m_Transducer = transducer;
            // Runs last, so every field that the value delegates use is already assigned.
            Initialize();
        }

        #region Properties

        internal String ChannelId { get; private set; }

        internal TransmitterValue<ETransducerSensorToUse> TransducerType { get; private set; }

        internal TransmitterValue<String> SerialNumber { get; private set; }

        internal TransmitterValue<uint> SoundPathNumber { get; private set; }

        internal TransmitterValue CableLength { get; private set; }

        internal TransmitterValue TransducerDistance { get; private set; }

        internal TransmitterValue<double> FallbackPiezoAngle { get; private set; }
        internal TransmitterValue<double> FallbackSoundPathLength { get; private set; }
        internal TransmitterValue<double> FallbackSoundspeedMin { get; private set; }
        internal TransmitterValue<double> FallbackSoundspeedMax { get; private set; }
        internal TransmitterValue<double> FallbackEdgeOffset { get; private set; }
        internal TransmitterValue<double> FallbackTolerance { get; private set; }

        internal TransmitterValue<double> UsedPiezoAngle { get; private set; }
        internal TransmitterValue<double> UsedSoundPathLength { get; private set; }
        internal TransmitterValue<double> UsedSoundspeedMin { get; private set; }
        internal TransmitterValue<double> UsedSoundspeedMax { get; private set; }
        internal TransmitterValue<double> UsedEdgeOffset { get; private set; }

        #endregion

        /// <summary>
        /// Returns true only when a distance was written. Any step that yields nothing usable (no
        /// setup, a false result, a null position, a null distance or NaN) returns false and leaves
        /// TransducerDistance unchanged. An exception is logged and also gives false.
        /// </summary>
        internal bool CalculateOptimalTransducerDistance()
        {
            var setup = m_UltraSonicChannelProxy.SourceSetup;
            if (setup == null)
                return false;

            try
            {
                IOptimalTransducerPosition optTransdPos;
                var result = setup.CalculateOptimalTransducerSetup(m_UltraSonicChannelProxy.UltrasonicChannel,
                    out optTransdPos);

                if (!result)
                    return false;

                if (optTransdPos == null)
                    return false;

                var trDist = optTransdPos.TransducerDistance;
                if (trDist == null)
                    return false;
                if (double.IsNaN(trDist.Value))
                    return false;

                var value = trDist.Value;

                // The calculated number is stored as a default-unit value; no unit conversion
                // happens in this method.
                TransducerDistance.ValueInDefaultUnit = value;

                return true;
            }
            catch (Exception e)
            {
                s_Log.LogError($"CalculateOptimalTransducerDistance failed with exception: {e}");
            }
            return false;
        }

        private void Initialize()
        {
            var t = m_Transducer;
            // The fallback object is fetched once and captured by the fallback delegates below, so
            // they keep working on this instance.
            var fb = t.FallbackValues;
            TransducerType = new TransmitterValue<ETransducerSensorToUse>(this, Localization.TransducerEmptyType, t.SetupSensorToUse);
            SerialNumber = new TransducerSerialNumberTransmitterValue(this, Localization.TransducerTypeSerialNumber, GetSerialNumber, SetSerialNumber);
            SoundPathNumber = new TransmitterValue<uint>(this, Localization.TransducerSoundpathNumber, t.MountingSoundPathsNumber);
            // Units are passed as delegates, so the selector is consulted each time a delegate is
            // invoked rather than once here.
            CableLength = new TransmitterValue(this, Localization.TransducerCableLength,t.MountingCableLength,()=>GetCableLengthUnit(),false);
            TransducerDistance = new TransmitterValue(this, Localization.TransducerDistance, t.MountingDistance,()=>GetDistanceUnit(),false);

            FallbackPiezoAngle = new DoubleTransmitterValue(this, Localization.TransducerFallbackPiezoAngle, () => fb.PiezoAngle_deg, b => fb.PiezoAngle_deg = b);
            FallbackSoundPathLength = new DoubleTransmitterValue(this, Localization.TransducerFallbackSoundpathLength, () => fb.SoundPathLength, b => fb.SoundPathLength = b);
            FallbackSoundspeedMin = new DoubleTransmitterValue(this, Localization.TransducerFallbackSoundspeedMin, () => fb.SoundSpeedMin, b => fb.SoundSpeedMin = b);
            FallbackSoundspeedMax = new DoubleTransmitterValue(this, Localization.TransducerFallbackSoundspeedMax, () => fb.SoundSpeedMax, b => fb.SoundSpeedMax = b);
            FallbackEdgeOffset = new DoubleTransmitterValue(this, Localization.TransducerFallbackEdgeOffset, () => fb.EdgeOffset, b => fb.EdgeOffset = b);
            // The cast to uint drops any fractional part; for example, 12.7 is stored as 12.
            FallbackTolerance = new DoubleTransmitterValue(this, Localization.TransducerFallbackTolerance, () => fb.Tolerance_ns, b => fb.Tolerance_ns = (uint)b);

            // Used values go through t on every access, so each read or write looks up the
            // transducer's current used field.
            UsedPiezoAngle = new TransmitterValue<double>(this, Localization.TransducerUsedPiezoAngle, () => t.UsedPiezoAngle.Value, v => t.UsedPiezoAngle.Value = v);
            UsedSoundPathLength = new TransmitterValue<double>(this, Localization.TransducerUsedSoundpathLength, () => t.UsedSoundPathLength.Value, v => t.UsedSoundPathLength.Value = v);
            UsedSoundspeedMin = new TransmitterValue<double>(this, Localization.TransducerUsedSoundspeedMin, () => t.UsedSoundspeed.Value, v => t.UsedSoundspeed.Value = v);
            UsedSoundspeedMax = new TransmitterValue<double>(this, Localization.TransducerUsedSoundspeedMax, () => t.UsedSoundspeed.Value, v => t.UsedSoundspeed.Value = v);
            UsedEdgeOffset = new TransmitterValue<double>(this, Localization.TransducerUsedEdgeOffset, () => t.UsedEdgeOffset.Value, v => t.UsedEdgeOffset.Value = v);

            AddItem(TransducerType);
            AddItem(SerialNumber);
            AddItem(SoundPathNumber);
            AddItem(CableLength);
            AddItem(TransducerDistance);

            AddItem(FallbackPiezoAngle);
            AddItem(FallbackSoundPathLength);
            AddItem(FallbackSoundspeedMin);
            AddItem(FallbackSoundspeedMax);
            AddItem(FallbackEdgeOffset);
            AddItem(FallbackTolerance);

            AddItem(UsedPiezoAngle);
            AddItem(UsedSoundPathLength);
            AddItem(UsedSoundspeedMin);
            AddItem(UsedSoundspeedMax);
            AddItem(UsedEdgeOffset);
        }

        /// <summary>
        /// Falls back to the setup name when the used serial number is blank or the literal
        /// "$STANDARD$". If the setup name is empty too, the original value is returned unchanged,
        /// even if it is blank.
        /// </summary>
        private string GetSerialNumber()
        {
            var value = this.m_Transducer.UsedSerialNumber.Value;

            if (string.IsNullOrWhiteSpace(value) || value == "$STANDARD$")
            {
                if (!string.IsNullOrEmpty(this.m_Transducer.SetupName.Value))
                    return this.m_Transducer.SetupName.Value;
            }
            return value;
        }

        private void SetSerialNumber(string serialNumber)
        {
            // Truncates to the setup name's MaxChars; for example, with MaxChars 8, ABCDEFGHIJ
            // becomes ABCDEFGH. Null or empty input skips truncation.
            if (!string.IsNullOrEmpty(serialNumber) && serialNumber.Length > this.m_Transducer.SetupName.MaxChars)
                serialNumber = serialNumber.Substring(0, (int)this.m_Transducer.SetupName.MaxChars);
            // The same text goes to both fields, so a later GetSerialNumber returns exactly this
            // value.
            this.m_Transducer.SetupName.Value = serialNumber;
            this.m_Transducer.UsedSerialNumber.Value = serialNumber;
        }
        
        /// <summary>
        /// Cable length uses the unit of mode CableLength, not the distance unit.
        /// </summary>
        IUnit GetCableLengthUnit()
        {
            return this.m_UnitSelector.GetUnit(EUnitSelectionMode.CableLength);
        }

        /// <summary>
        /// Transducer distance follows the general length unit selection, unlike cable length.
        /// </summary>
        IUnit GetDistanceUnit()
        {
            return this.m_UnitSelector.GetUnit(GPP.Length);
        }
    }
}
