/*
 * Parses one signal snapshot, given as rows of string columns, into typed header properties,
 * sample signals and a display scaling factor. The constructor runs a fixed sequence. It first
 * reads the caller and timestamp, then copies header values into a name-keyed dynamic dictionary
 * filtered by caller, then builds property objects from that dictionary and the rows, then reads
 * the sample columns between a start and an end marker row, and finally computes the scaling
 * factor. The caller decides which header keys exist, how status, gain and time bases are
 * computed, and whether Signals yields raw columns or four NoiseTrek curves. Most missing or
 * unparsable header values become zero. An unknown caller string or a malformed date row throws.
 */
namespace LordeNo.DataSource.Common
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Globalization;
	using System.Linq;

    using LordeNo.Contracts.Common;
    using LordeNo.Contracts.DataSource;
    using LordeNo.DataSource.Common.Models.Data.Snaps;

    using GardeVik.Tools.TraceLog;

    /// <summary>
    /// Built once from raw rows; every public property is set in the constructor and only read
    /// afterwards.
    /// </summary>
    internal class SignalSnap : ISignalSnap
	{
		#region Constants
		/// <summary>
		/// Flag bit 15 of the ErrorGain value; when it is set, CalcAktVerstaerkDb skips its formula
		/// and returns 99.
		/// </summary>
		private const int ErrGainNochUndef  = 32768;
		/// <summary>
		/// Also serves as the NaN padding length and the sample count of the first two NoiseTrek
		/// curves, and as the bit-7 mask that marks a NoiseTrek status as successful.
		/// </summary>
		private const int ValidVaValue      = 128;		//Komprimierte und komprimierte + rectified NoiseTrek-Signale beginnen bei Index 128
		/// <summary>
		/// Factor applied to the transmit voltage value in both gain formulas.
		/// </summary>
		private const double ApHighVoltDb                            = 14.0;
		#endregion

        #region Fields
        /// <summary>
        /// One log source shared by all instances; only the non-Try lookups and the converters
        /// write to it.
        /// </summary>
        private static readonly Source s_Log = new Source("DataSource.Common.SignalSnap");
        #endregion

        /// <summary>
        /// Each entry is one row split into columns; header lookups match the trimmed first column,
        /// and row 1 must hold channel, date and time.
        /// </summary>
        private readonly List<string[]> m_RawSnapValues;
        /// <summary>
        /// Decides in AddAndGetTransducerProperties whether a lone "fehlpos" value goes to wij or
        /// to wil.
        /// </summary>
        private readonly bool m_IsArmFluxusSnap;
        /// <summary>
        /// The Int variants store int values and the Double variants store double values, so a read
        /// such as int tmp = ... needs an int-added key, or the runtime binder throws. Keys exist
        /// only for the callers passed to the Add methods, and reading a key the current caller
        /// lacks throws KeyNotFoundException. Each name may be added only once, because
        /// Dictionary.Add throws on duplicates.
        /// </summary>
        private readonly Dictionary<string, dynamic> m_RawAttr;

        public SignalSnap(List<string[]> snapValues, bool armFluxusSnap)
		{
		    this.m_RawSnapValues  = snapValues;
            this.m_IsArmFluxusSnap = armFluxusSnap;
            this.m_RawAttr        = new Dictionary<string, dynamic>();
			// Caller must be known first, because ReadRawProperties and every later step filter or
			// branch on it.
			this.ReadPrimarySnapInfos();
			this.ReadRawProperties();
            // Reads WIJ_WiwiL_mm from m_RawAttr, so it must run after ReadRawProperties.
            this.TransducerProperties     = this.AddAndGetTransducerProperties();
            this.PipeProperties           = this.AddAndGetPipeProperties();
            this.FluidProperties          = this.AddAndGetFluidProperties();
            // Adds the SollLZ and window keys only in fluid-detection mode; the Optional pairs the
            // result with that mode flag.
            var fluidDetectionProps       = this.AddAndGetFluidDetectionModeProperties();
            this.FluidDetectionProperties = new Optional<ISignalSnapFluidDetectionProperties>(fluidDetectionProps, this.IsFluidDetectionMode());
            this.MeasureProperties        = this.AddAndGetMeasureProperties();
			// Must precede CalculateScaling, which enumerates Signals and so reads RawSignals.
			this.InitRawSignals();
            this.CalculateScaling();
		}

        public ESignalSnapStatus Status { get; private set; }
        public ESignalSnapCaller Caller { get; private set; }
        public string Channel { get; private set; }
        public DateTime Time { get; private set; }
        public double ScalingFactor { get; private set; }
        public String MeasuringPointName { get;  private set; }
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISignalSnapPipeProperties PipeProperties { get; private set; }
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISignalSnapFluidProperties FluidProperties { get; private set; }
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISignalSnapTransducerProperties TransducerProperties { get; private set; }
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ISignalSnapMeasureProperties MeasureProperties { get; private set; }
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public Optional<ISignalSnapFluidDetectionProperties> FluidDetectionProperties { get; private set; }

        /// <summary>
        /// Lazy iterator: each enumeration rebuilds the NoiseTrek curves into new lists.
        /// </summary>
        public IEnumerable<IEnumerable<double>> Signals
        {
            get
            {
                if (this.Caller == ESignalSnapCaller.NoiseTrek)
                {
                    List<double> series1 = new List<double>();
                    List<double> series2 = new List<double>();
                    List<double> hulllCurve = new List<double>();
                    List<double> rectCurve = new List<double>();

                    // By parameter order, the third list receives channel-1 samples 256–511
                    // divided by maxr2, and the fourth receives their envelope magnitude divided
                    // by maxr2.
                    this.CalculateNoiseTrekCurves(series1, series2, hulllCurve, rectCurve);

                    yield return series1;
                    yield return series2;
                    yield return hulllCurve;
                    yield return rectCurve;
                    yield break;
                }

                yield return this.RawSignals.Item1;
                // In fluid-detection mode only the first channel is exposed.
                if (this.IsFluidDetectionMode()==false)
                {
                    yield return this.RawSignals.Item2;
                }
            }
        }

        private void InitRawSignals()
		{
		    // FindIndex gives -1 without a start mark, so sampling then begins at row 0.
		    Int32 firstSampleEntry = 1 + m_RawSnapValues.FindIndex(IsSampleStartMark); //Elementzahl (nicht Ordinalzahl!) des Punktes, ab dem Fluss-Signal vorhanden ist
			
			var endEntry = m_RawSnapValues.FindIndex(IsSampleEndMark);
			// Samples lie strictly between the marker rows: start mark at row 10 and end mark at
			// row 522 give rows 11–521, which is 511 entries. A missing end mark makes the count
			// negative, and Take then yields nothing.
			var numEntries = endEntry - firstSampleEntry;
		    var entries1 = m_RawSnapValues.Skip(firstSampleEntry).Take(numEntries);
            double[] massenstrom = entries1.Select(entries => (double)ConvertToInt(entries[0])).ToArray();

            var entries2 = m_RawSnapValues.Skip(firstSampleEntry).Take(numEntries);
		    // Rows with a single column contribute 0 to the second signal; text that int.TryParse
		    // rejects also becomes 0.
		    this.RawSignals = new Tuple<double[], double[]>(massenstrom, entries2.Select(entries => entries.Length > 1 ? (double)ConvertToInt(entries[1]) : 0).ToArray());
		}

		private Tuple<double[], double[]> RawSignals { get; set; }

		#region NoiseTrek
		/// <summary>
		/// Magnitude of the pair as a complex number, e.g. (3, 4) gives 5.
		/// </summary>
		private static double GetHuellKurvenValue(int real, int imag) //Geometrische Matheoperation - Einhüllende
		{
			return Math.Sqrt(real * real + imag * imag);
		}
		/// <summary>
		/// Scans indices von to min(bis, 512), so RawSignals needs at least that many samples. With
		/// isKkf the second channel is replaced by the rounded envelope. The result is the smallest
		/// 2^n with n ≥ 1 strictly above the largest magnitude: 100 gives 128, 128 gives 256, and 0
		/// gives 2.
		/// </summary>
		private int FindMaximumAndRoundUp(int von, int bis, bool isKkf = false) { //findet Maximum der kompr+rect Kurven, rundet max auf nächsten Wert als Potenz von 2 auf
			int Max = 0;
			for (int i = von; i < Math.Min(bis, 512); i++)
			{
				int re = (int)RawSignals.Item1[i];
				int im = (int)RawSignals.Item2[i];

				if (isKkf) im = (int)Math.Round(GetHuellKurvenValue(re, im));

				Max = Math.Max(Math.Abs(Max), Math.Abs(re));
				Max = Math.Max(Math.Abs(Max), Math.Abs(im));
			}

			//Auf 2^n runden (ab 2^0/1 minimale kGröße, darunter max darstellbarer größter kWert = 1)
			for (int i = 1; i < 32; i++)           //suche 2^n somit auf 1 starten und nicht t2^0 (= 1) (da bei <= 0 sonst nichts gefunden wird)
			{
				int tmp = 1 << i;                 //2^n
				if (Max < tmp)
				{
					Max = tmp;
					break;
				}
			}
			return Max;
		}

		/// <summary>
		/// Needs 512 samples. The first two series hold 128 NaNs followed by samples 0–127, each
		/// divided by maxr1, which is taken over indices 0–511. The other two hold 256 values from
		/// indices 256–511, divided by maxr2, which also covers the envelope.
		/// </summary>
		private void CalculateNoiseTrekCurves(ICollection<double> series1, ICollection<double> series2, ICollection<double> kkr, ICollection<double> hull) //Kompriemiere und BetratschungsFilter
		{
			//Berechnung Skalierungskoeffizient OhneKKF (von 0 bis 511) ... und MitKKF (von 256 bis 511)
			int maxr1 = FindMaximumAndRoundUp(0, 512, false);
			int maxr2 = FindMaximumAndRoundUp(256, 512, true);
      
			for (int i = 0; i < ValidVaValue; i++)
			{
				series1.Add(double.NaN);
				series2.Add(double.NaN);
			}
      
			for (int i = 0; i < ValidVaValue; i++)
			{
				// Double divided by int stays fractional; since maxr1 exceeds every magnitude
				// scanned, the results fall strictly between -1 and 1.
				double val1 = (RawSignals.Item1[i] / maxr1);
				double val2 = (RawSignals.Item2[i] / maxr1);
				series1.Add(val1);
				series2.Add(val2);
			}
      
			for (int i = 256; i < 512; i++)
			{
				double val1 = (RawSignals.Item1[i] / maxr2);
				double val2 = (GetHuellKurvenValue((int)RawSignals.Item1[i], (int)RawSignals.Item2[i]) / maxr2);
				kkr.Add(val1);
				hull.Add(val2);
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Only a row with exactly two columns can match, and it must match one of the two
		/// recognized header pairs after trimming.
		/// </summary>
		private Boolean IsSampleStartMark(String[] strings) //trennt Zeilen der Raw-Datei in Abschnitte (der liste von strings[])
		{
            if (strings.Length != 2) { return false; }
            var startMarkBascomWDM = (strings[0].Trim() == "SAMPLES_HIN" && strings[1].Trim() == "SAMPLES_RUECK");
            var startMarkBascomCSSDSP = (strings[0].Trim() == "MODE_X" && strings[1].Trim() == "MODE_Y");
			return startMarkBascomWDM || startMarkBascomCSSDSP; 
		}

		/// <summary>
		/// An empty row never matches; otherwise any first column containing the marker text
		/// counts.
		/// </summary>
		private Boolean IsSampleEndMark(String[] strings) //trennt Zeilen der Raw-Datei in Abschnitte (der liste von strings[])
		{
			if (!strings.Any()) return false;
			var endMark = strings[0].Contains("%THIS_IS_THE_END_SNAP");
			return endMark;
		}

		/// <summary>
		/// GetRawStringProperty does not trim the value, so the caller text must match a case label
		/// exactly, surrounding spaces included.
		/// </summary>
		private void ReadPrimarySnapInfos()
		{
			String callerString = GetRawStringProperty("Caller", 1);
			this.Caller               = GetCallerFromCallerString(callerString);
			this.MeasuringPointName   = this.GetRawStringProperty("MeasPoint", 1);

			//Kanal
			string channel = m_RawSnapValues[1][0].Trim();
			// Colons are dropped, so "A:" becomes "A".
			this.Channel = channel.Replace(":", "");

			//Datum
			string date = m_RawSnapValues[1][1].Trim();
			string time = m_RawSnapValues[1][2].Trim();
			// Expects day, month and year at character offsets 0, 3 and 6, and hours, minutes and
			// seconds likewise; text that is too short or not numeric throws and aborts
			// construction.
			this.Time = new DateTime(Convert.ToInt32(date.Substring(6, 4)), Convert.ToInt32(date.Substring(3, 2)), Convert.ToInt32(date.Substring(0, 2)),
				Convert.ToInt32(time.Substring(0, 2)), Convert.ToInt32(time.Substring(3, 2)), Convert.ToInt32(time.Substring(6, 2)));
		}

		/// <summary>
		/// Trailing caller arguments restrict which callers receive the key; the bool selects hex
		/// parsing with a "$" prefix.
		/// </summary>
		private void ReadRawProperties()
		{ 
			//A20 - Status 
			this.AddRawPropertyInt("NumAkku",   1, "NumAkkumulate", false, ESignalSnapCaller.UserPosition, ESignalSnapCaller.SoundSpeed, ESignalSnapCaller.TransitTime);

			this.AddRawPropertyInt("ErrorGain", 1, "ErrorGain",     true,  ESignalSnapCaller.UserPosition, ESignalSnapCaller.SoundSpeed, ESignalSnapCaller.TransitTime);
			// The Try variants add their key for every caller, as 0 when absent or unparsable, and
			// log nothing.
			this.TryAddRawPropertyInt("NumPerIst",1,"NumPeriodsIst",false);
		    this.AddRawPropertyInt("Voltage",   1, "SendeSpannung", false, ESignalSnapCaller.UserPosition, ESignalSnapCaller.SoundSpeed, ESignalSnapCaller.TransitTime, ESignalSnapCaller.NoiseTrek);
			this.AddRawPropertyDouble("Gain",   1, "Verstaerkung_dB", ESignalSnapCaller.UserPosition, ESignalSnapCaller.SoundSpeed, ESignalSnapCaller.TransitTime);

			this.AddRawPropertyInt("ErrorF",    1, "ErrorFindSignal", true,     ESignalSnapCaller.UserPosition, ESignalSnapCaller.TransitTime);
			this.AddRawPropertyInt("ErrorDT",   1, "ErrorHWZuck",     true,     ESignalSnapCaller.UserPosition, ESignalSnapCaller.TransitTime);
			this.AddRawPropertyInt("ErrorKM",   1, "ErrorFindKm",     true,     ESignalSnapCaller.UserPosition, ESignalSnapCaller.TransitTime);
			this.AddRawPropertyInt("ErrorMeas", 1, "ErrorMessung",    true,     ESignalSnapCaller.SoundSpeed, ESignalSnapCaller.WallThickness, ESignalSnapCaller.TransitTime);

			this.AddRawPropertyDouble("aktT", 1, "aktT_ns");
			this.AddRawPropertyDouble("*tAcquStrt", 1, "Fensteranfang", ESignalSnapCaller.UserPosition, ESignalSnapCaller.SoundSpeed, ESignalSnapCaller.TransitTime);
			this.AddRawPropertyDouble("SNR", 1, "SNR", ESignalSnapCaller.UserPosition, ESignalSnapCaller.SoundSpeed, ESignalSnapCaller.TransitTime);
			this.AddRawPropertyDouble("LZABS", 1, "ISTLaufzeit_ns", ESignalSnapCaller.UserPosition, ESignalSnapCaller.SoundSpeed, ESignalSnapCaller.TransitTime);
            // Column 4 of the WI row; a non-zero value makes AddAndGetTransducerProperties read WI
            // column 1.
            this.TryAddRawPropertyDouble("WI", 4, "WIJ_WiwiL_mm");
		    this.TryAddRawPropertyInt("SM_Bits",1,"SM_Bits",true);

		    // These keys exist only for NoiseTrek snaps, which read them in the status and gain
		    // calculations.
		    if (Caller == ESignalSnapCaller.NoiseTrek) //Noise Trek Datensatz
			{
				AddRawPropertyInt("MITTLWERTE", 1, "NoiseTrek_MittelwerteStatus", true);
				AddRawPropertyDouble("*tAquStrt", 1, "NoiseTrek_SubModeVar0_tAcqu");
				AddRawPropertyDouble("Gaind[dB]", 1, "NoiseTrek_SubModeVar0_Gain");

				AddRawPropertyDouble("VA", 1, "VA_MSNR__db", ESignalSnapCaller.NoiseTrek);
				AddRawPropertyDouble("VA", 2, "VA_MSNCR_db", ESignalSnapCaller.NoiseTrek);
			}

			if (Caller == ESignalSnapCaller.WallThickness) //WDM Datensatz  
				AddRawPropertyDouble("LZfein", 1, "LaufzeitFein_ns", ESignalSnapCaller.WallThickness);

		}

        private ISignalSnapFluidProperties AddAndGetFluidProperties()
        {
            var kind = this.GetRawStringProperty("Fluid", 1);
            // Raw values carry a factor of ten, e.g. 14800 becomes 1480.
            var schallgeschw = this.GetRawDoubleProperty("Fluid", 2) * 0.1; // Schallgeschwindigkeit
            var dichte = this.GetRawDoubleProperty("Fluid", 3) * 0.1;
            return new SignalSnapFluidProperties(kind, schallgeschw, dichte);
        }

        private ISignalSnapPipeProperties AddAndGetPipeProperties()
        {
            var kind          = this.GetRawStringProperty("Pipe", 1);
            var diameter      = this.GetRawDoubleProperty("Pipe", 2) * 0.1;
            var wandstaerke   = this.GetRawDoubleProperty("Pipe", 3) * 0.1;            
            
            return new SignalSnapPipeProperties(kind, diameter, wandstaerke);
        }

        private ISignalSnapTransducerProperties AddAndGetTransducerProperties() 
        {
            double? wi = null;
            double? wij = null;
            double? wil = null;
            var typ = this.GetRawStringProperty("Trans", 1);
            var frequency = this.GetRawDoubleProperty("Trans", 2) * 0.1;
            // Read unscaled and later truncated toward zero by the int cast, so 45.7 becomes 45.
            var winkel = this.GetRawDoubleProperty("SWF", 1); //wirdin xml ohne umrechnung übernommen
            // hasWij tests column 1 and hasWil tests column 2 of the "fehlpos" row.
            bool hasWij = !String.IsNullOrEmpty(this.TryGetRawStringProperty("fehlpos", 1));
            bool hasWil = !String.IsNullOrEmpty(this.TryGetRawStringProperty("fehlpos", 2));
            // With both columns present, column 1 goes to wil and column 2 to wij; with only
            // column 1, the flag picks the target; with neither, both stay null.
            if (hasWij)
            {
                if (hasWil)
                {
                    wil = this.GetRawDoubleProperty("fehlpos", 1);
                    wij = this.GetRawDoubleProperty("fehlpos", 2);
                }
                else if (this.m_IsArmFluxusSnap)
                {
                    wij = this.GetRawDoubleProperty("fehlpos", 1);
                }
                else
                {
                    wil = this.GetRawDoubleProperty("fehlpos", 1);
                }
            }
            double? keilTemp = GetKeilTempIfAvailable();

            // Dynamic comparison against the double stored by TryAddRawPropertyDouble; an absent
            // WI column 4 yields 0 and leaves wi null.
            if (this.m_RawAttr["WIJ_WiwiL_mm"] != 0)
            {
                wi = this.GetRawDoubleProperty("WI", 1);
            }
            

            return new SignalSnapTransducerProperties(typ, frequency, (int)winkel, wij, wil, keilTemp, wi);
        }

        private ISignalSnapMeasureProperties AddAndGetMeasureProperties()
        {
            bool success = false;
			bool gainOK = false;
			double aktZeitBasis = 0;
			double startZeitBasis = 0;
			double verstaerk = 0;
			double snr = 0;
            double snrCr = 0;
			double isttZeitBasis = 0;
            double lzabsNs;    //[n]sec
            double lzfeinNs;   //[n]sec
            double korrBits;
			
            // Each case reads only keys that ReadRawProperties adds for that caller.
            switch (Caller) 
			{
					#region ESignalSnapCaller.UserPosition
					case ESignalSnapCaller.UserPosition:
					{
						// gainOK needs all four error codes to be zero; this case never sets
						// success, so the status can only be User or Invalid.
						gainOK = this.m_RawAttr["ErrorGain"] == 0 && this.m_RawAttr["ErrorFindSignal"] == 0 &&
							this.m_RawAttr["ErrorHWZuck"] == 0 && this.m_RawAttr["ErrorFindKm"] == 0;

						// Time bases are scaled by 0.001: aktT_ns 50 gives 0.05, and a
						// Fensteranfang of 200 then gives a start of 10.
						aktZeitBasis = this.m_RawAttr["aktT_ns"] * 0.001;
						startZeitBasis = this.m_RawAttr["Fensteranfang"] * aktZeitBasis;

						verstaerk = this.CalcAktVerstaerkDb();
						isttZeitBasis = this.m_RawAttr["ISTLaufzeit_ns"] * 0.001;

						break;
					}
					#endregion ESignalSnapCaller.UserPosition

					#region ESignalSnapCaller.TransitTime
					case ESignalSnapCaller.TransitTime:
					{
						gainOK = this.m_RawAttr["ErrorGain"] == 0 && this.m_RawAttr["ErrorFindSignal"] == 0 &&
							this.m_RawAttr["ErrorHWZuck"] == 0 && this.m_RawAttr["ErrorFindKm"] == 0;

						// Transit time also requires a zero measurement error.
						success = gainOK && this.m_RawAttr["ErrorMessung"] == 0;

						aktZeitBasis = this.m_RawAttr["aktT_ns"] * 0.001;
						startZeitBasis = this.m_RawAttr["Fensteranfang"] * aktZeitBasis;

						verstaerk = this.CalcAktVerstaerkDb();
						isttZeitBasis = this.m_RawAttr["ISTLaufzeit_ns"] * 0.001;

						break;
					}
					#endregion ESignalSnapCaller.TransitTime

					#region ESignalSnapCaller.NoiseTrek
					case ESignalSnapCaller.NoiseTrek:
					{
						int tmp = this.m_RawAttr["NoiseTrek_MittelwerteStatus"];
						// Bit 7 decides: a status of 0x81 succeeds and 0x01 fails.
						success = (tmp & ValidVaValue) == 0 ? false : true;

						aktZeitBasis = this.m_RawAttr["aktT_ns"] * 0.001;
						// A negative start of 128 steps places sample index 128 at time zero.
						startZeitBasis = -ValidVaValue * aktZeitBasis;

						verstaerk = this.CalcAktVerstaerkDbNoiseTrek();

						break;
					}
					#endregion ESignalSnapCaller.NoiseTrek

					#region ESignalSnapCaller.SoundSpeed
					case ESignalSnapCaller.SoundSpeed:
					{
						gainOK = this.m_RawAttr["ErrorGain"] == 0 && this.m_RawAttr["ErrorMessung"] == 0;
						success = gainOK;

						aktZeitBasis = this.m_RawAttr["aktT_ns"] * 0.001;
						startZeitBasis = this.m_RawAttr["Fensteranfang"] * aktZeitBasis;

						verstaerk = this.CalcAktVerstaerkDb();
						isttZeitBasis = this.m_RawAttr["ISTLaufzeit_ns"] * 0.001;
						break;
					}
					#endregion ESignalSnapCaller.SoundSpeed

					#region ESignalSnapCaller.WallThickness
					case ESignalSnapCaller.WallThickness:
					{
						success = this.m_RawAttr["ErrorMessung"] == 0;

						aktZeitBasis = this.m_RawAttr["aktT_ns"] * 0.001;
						startZeitBasis = 0.0;
						verstaerk = 0.0;
						isttZeitBasis = this.m_RawAttr["LaufzeitFein_ns"] * 0.001;

						break;
					}
					#endregion

					// GenericMeasure leaves every value at zero and success false, so its status
					// always ends up Invalid.
					case ESignalSnapCaller.GenericMeasure:
						break;
					default:
						// Reached only for enum values that none of the cases above handle.
						throw new DataException("CTor - Invalid caller: " + this.Caller);       
			}

			// WallThickness and GenericMeasure keep both SNR values at 0.
			if (Caller == ESignalSnapCaller.UserPosition || Caller == ESignalSnapCaller.TransitTime || Caller == ESignalSnapCaller.SoundSpeed)
			{
				snr = this.m_RawAttr["SNR"];
                snrCr = 0; //nicht vorhanden -> 0
			}
			else if (Caller == ESignalSnapCaller.NoiseTrek)
			{
				snr = this.m_RawAttr["VA_MSNR__db"];
				snrCr = this.m_RawAttr["VA_MSNCR_db"];
			}

			//Vorschrift: Alles mit success=false is schlecht 04.04.2014
			this.Status = ESignalSnapStatus.Invalid;
			if (success) 
				this.Status = ESignalSnapStatus.Valid;
			if (Caller == ESignalSnapCaller.UserPosition && gainOK)
				this.Status = ESignalSnapStatus.User;

			// Only UserPosition, TransitTime and SoundSpeed ever set gainOK, so any other caller
			// in this mode becomes Invalid.
			if (this.IsFluidDetectionMode())
			{
				this.Status = gainOK ? ESignalSnapStatus.User : ESignalSnapStatus.Invalid;
			}

            // Read through the logging lookup, so a missing SollLZ row is logged and yields 0.
            lzabsNs = this.GetRawDoubleProperty("SollLZ", 1) * 0.001; //immer neu berechnet im Mode "surface/mode changed" ; //beim Wasserdetektor im NachlaufModus auf festen Wert gesetzt ;im UserSuchModus aus rechn
			// An absent "Korr:" row silently gives 0 for both correction values.
			lzfeinNs = this.TryGetRawDoubleProperty("Korr:", 1) * 0.01; //aus Doppler Ultraschall Tool
			korrBits = this.TryGetRawDoubleProperty("Korr:", 2) * 0.01;

			return new SignalSnapMeasureProperties(
											this.Caller,
											lzabsNs,
											isttZeitBasis,
											verstaerk,
											snr,
											snrCr,
											lzfeinNs,
											korrBits,
											startZeitBasis,
											aktZeitBasis,
											this.IsFlowDirectionMode(),
                                            this.IsPIGDetectionMode());
		}
		/// <summary>
		/// Outside fluid-detection mode it adds no keys and returns an all-zero result flagged
		/// false.
		/// </summary>
		private ISignalSnapFluidDetectionProperties AddAndGetFluidDetectionModeProperties()
		{
			if (this.IsFluidDetectionMode() == false)
			{
				return new SignalSnapFluidDetectionProperties(false, 0.0, 0.0, 0.0, 0.0);
			}
			this.AddRawPropertyDouble("SollLZ", 1, "SollLZ");
			this.AddRawPropertyDouble("tMinMax", 1, "niFensterMIN_Ref");
			this.AddRawPropertyDouble("tMinMax", 2, "niFensterMAX_Ref");
			this.AddRawPropertyDouble("Swin", 1, "SearchWinRel");

			double firstAcousticEventTime_SollLZ_ns      = this.m_RawAttr["SollLZ"]; //Berechnete Schall-Laufzeit bei SollTemperatur
            double tMinWRT_firstAcousticEventTime_SollLZ = this.m_RawAttr["niFensterMIN_Ref"];
            double aktT                                  = this.m_RawAttr["aktT_ns"];
            double searchWinRel                          = this.m_RawAttr["SearchWinRel"]; 

			// Example: SollLZ 100000, niFensterMIN_Ref 1000 and aktT 50 give tMin 50000, diff1
			// 50000, diff2 60000, detectTmax 90000 and detectTmin 30000.
			var uvMinTime = firstAcousticEventTime_SollLZ_ns;
			var tMin      = tMinWRT_firstAcousticEventTime_SollLZ * aktT;
			var diff1     = uvMinTime - tMin;
			var diff2     = 1.2 * diff1;
			var detectTmax = uvMinTime - 0.2 * diff1;
            var detectTmin = detectTmax - diff2;
            
			// Relative window in percent of detectTmax: a SearchWinRel of 10 with detectTmax 90000
			// gives 9000.
			var uvSearchWindow = searchWinRel / 100 * detectTmax;

			//Ausgabe in µs
			var detectTmin_us	= detectTmin/1000;
			var detectTdet_us	= (detectTmin + diff2)/1000;
			var detectTmax_us	= detectTmax/1000;
			var detectUVsearch	= (detectTmax + uvSearchWindow)/1000;
			return new SignalSnapFluidDetectionProperties(true, detectTmin_us, detectTdet_us, detectTmax_us, detectUVsearch);
		}
		private void CalculateScaling()
		{
			// Takes the largest magnitude over all signals. An empty signal counts as 0, and the
			// value 2 serves as a floor.
			var maximumConvertedValue = this.Signals.Select(signal => signal.DefaultIfEmpty().Select(Math.Abs).Max()).Concat(new double[] { 2 }).Max(); 
			// Rounds up to a power of two: 300 gives log2 ≈ 8.23, then 9, then 512; an exact 256
			// stays 256.
			var exp = Math.Log(maximumConvertedValue, 2);
			exp = Math.Ceiling(exp);
			maximumConvertedValue = Math.Pow(2, exp);
			// NoiseTrek curves are already normalized by FindMaximumAndRoundUp, so their factor
			// stays 1.
			this.ScalingFactor = this.Caller == ESignalSnapCaller.NoiseTrek ? 1 : 1 / maximumConvertedValue; //"Normalisierung" 1 = 2^0
		}

		private double CalcAktVerstaerkDb()
		{
			// Computes only when some accumulation happened and ErrorGain bit 15 is clear.
			if (this.m_RawAttr["NumAkkumulate"] > 0 && (this.m_RawAttr["ErrorGain"] & ErrGainNochUndef) == 0)
			{
			    // One period adds nothing; each further period adds 3, and the floor at 0 keeps
			    // zero periods from subtracting.
			    double numPerIst = this.m_RawAttr["NumPeriodsIst"] - 1;
				numPerIst = Math.Max(numPerIst, 0);
			    // Example: voltage 2, gain 30.5, 100 accumulations and 4 periods give 28 + 30.5 +
			    // 40 + 9 = 107.5. The log term is rounded, so 30 accumulations add 20.
			    double aktVerstaerkVal = ApHighVoltDb * this.m_RawAttr["SendeSpannung"] + this.m_RawAttr["Verstaerkung_dB"] //14 fest im Client -> doppler ultraschall tool
			                             + 20d * Math.Round(Math.Log10(Math.Max(this.m_RawAttr["NumAkkumulate"], 1e-8))) + 3 * numPerIst;
				return aktVerstaerkVal;
			}

			// Fixed value returned when the gain cannot be computed.
			return 99;
		}
        #region Modes 

        private Boolean IsFluidDetectionMode()
        {
            // Fluid detection is bit 22, so SM_Bits 0x400000 turns it on; flow direction and PIG
            // detection below use bits 13 and 14.
            int smBits = this.m_RawAttr["SM_Bits"];
            var currBIT22 = (smBits >> 22) & 1;
            return (currBIT22 == 1);
        }

        private Boolean IsFlowDirectionMode()
        {
            int smBits = this.m_RawAttr["SM_Bits"];
            var currBIT13 = (smBits >> 13) & 1;
            return (currBIT13 == 1);
        }

        private Boolean IsPIGDetectionMode()
        {
            int smBits = this.m_RawAttr["SM_Bits"];
            var currBIT14 = (smBits >> 14) & 1;
            return (currBIT14 == 1);
        }

        #endregion

		private Double CalcAktVerstaerkDbNoiseTrek()
		{
			// Example: voltage 3 and sub-mode gain 20 give 62.
			double aktVerstaerkVal = ApHighVoltDb /*!14 fest im Client -> doppler ultraschall tool*/ * this.m_RawAttr["SendeSpannung"] + this.m_RawAttr["NoiseTrek_SubModeVar0_Gain"];
			return aktVerstaerkVal;
		}

		private static LordeNo.Contracts.Common.ESignalSnapCaller GetCallerFromCallerString(string callerString)
		{
			// Matching is exact and case-sensitive; both "UserSuc" and "UserSuch" map to
			// UserPosition.
			switch (callerString)
			{
				case "Generic":				return LordeNo.Contracts.Common.ESignalSnapCaller.GenericMeasure;
				case "UserSuc":				return LordeNo.Contracts.Common.ESignalSnapCaller.UserPosition;
				case "UserSuch":			return LordeNo.Contracts.Common.ESignalSnapCaller.UserPosition;
				case "Transit":				return LordeNo.Contracts.Common.ESignalSnapCaller.TransitTime;
				case "WDM":					return LordeNo.Contracts.Common.ESignalSnapCaller.WallThickness;
				case "Trekki":				return LordeNo.Contracts.Common.ESignalSnapCaller.NoiseTrek;
				case "CSSDSP":				return LordeNo.Contracts.Common.ESignalSnapCaller.SoundSpeed;
	            default:	                throw new DataException("GetCallerFromCallerString - Invalid caller string: " + callerString);
			}
	    }

		private String GetRawStringProperty(String entryName, Int32 index)
		{
			// The first row whose trimmed first column equals the name wins; later rows with the
			// same name are ignored.
			var entry = m_RawSnapValues.FirstOrDefault(oneElem => oneElem.Length > 0 && oneElem[0].Trim() == entryName);
			var result = String.Empty;
            
			if (entry != null && entry.Length > index)
			{
				result = entry[index];
			}
			else
			{
                // A missing row or a row too short for the column both yield an empty string,
                // which the converters turn into 0.
                s_Log.LogError(string.Format("Raw string property {0} could not be retrieved; index = {1}", entryName, index));
			}

			return result;
		}

        /// <summary>
        /// Same lookup without logging, for entries that are optional.
        /// </summary>
        private String TryGetRawStringProperty(String entryName, Int32 index)
        {
            var entry = m_RawSnapValues.FirstOrDefault(oneElem => oneElem.Length > 0 && oneElem[0].Trim() == entryName);
            var result = String.Empty;

            if (entry != null && entry.Length > index)
            {
                result = entry[index];
            }

            return result;
        }


        /***
         * entryName: Waterdetec: "SollLZ" (ns)
         *            UserSuc: "NumAkkumulate" (->int) ...
         */
		private Double GetRawDoubleProperty(String entryName, Int32 index, params ESignalSnapCaller[] modes)
		{
			// Callers outside the given modes get 0 without any lookup.
			if (modes.Any() && modes.Contains(this.Caller) == false)
				return 0.0;

			String numString = GetRawStringProperty(entryName, index);
			try
			{
				return ConvertToDouble(numString);
			}
			catch
			{
                s_Log.LogError(string.Format("Raw double property {0} could not be retrieved; index = {1}; string is {2}", entryName, index, numString));
				return 0.0;
			}
		}

        /// <summary>
        /// Lookup and conversion failures both yield 0 silently.
        /// </summary>
        private Double TryGetRawDoubleProperty(String entryName, Int32 index)
        {
            String numString = TryGetRawStringProperty(entryName, index);
            try
            {
                return ConvertToDouble(numString);
            }
            catch
            {
                return 0.0;
            }
        }

		/// <summary>
		/// Unlike GetRawDoubleProperty, a caller outside the modes gets no key at all rather than a
		/// 0.
		/// </summary>
		private void AddRawPropertyInt(String entryName, Int32 index, String propertyName, Boolean isHEX, params ESignalSnapCaller[] modes)
		{
			if (modes.Any() && modes.Contains(this.Caller) == false)
				return;

			var preStr = GetRawStringProperty(entryName, index);
			try
			{
				// A conversion failure still adds the key as int 0, so callers in the mode list
				// can always read it.
				this.m_RawAttr.Add(propertyName, isHEX ? ConvertHEXToInt(preStr) : ConvertToInt(preStr));
			}
			catch
			{
                s_Log.LogError(string.Format("Raw string property {0} with name {1} at index {2} could not be converted as integer", preStr, entryName, index));
				this.m_RawAttr.Add(propertyName, 0);
			}
		}

        /// <summary>
        /// Int counterpart without a mode filter; an empty hex string parses to 0.
        /// </summary>
        private void TryAddRawPropertyInt(String entryName, Int32 index, String propertyName, Boolean isHEX)
        {
            var preStr = TryGetRawStringProperty(entryName, index);
            try
            {
                this.m_RawAttr.Add(propertyName, isHEX ? ConvertHEXToInt(preStr) : ConvertToInt(preStr));
            }
            catch
            {
                this.m_RawAttr.Add(propertyName, 0);
            }
        }

		/// <summary>
		/// Double counterpart: a caller outside the modes gets no key, and a failed conversion
		/// stores 0.0.
		/// </summary>
		private void AddRawPropertyDouble(String entryName, Int32 index, String propertyName, params ESignalSnapCaller[] modes)
		{
			if (modes.Any() && modes.Contains(this.Caller) == false)
				return;

			var preStr = GetRawStringProperty(entryName, index);
			try
			{
				this.m_RawAttr.Add(propertyName, ConvertToDouble(preStr));
			}
			catch
			{
                s_Log.LogError(string.Format("Raw string property {0} with name {1} at index {2} could not be converted as double", preStr, entryName, index));
				this.m_RawAttr.Add(propertyName, 0.0);
			}
		}

        private void TryAddRawPropertyDouble(String entryName, Int32 index, String propertyName)
        {
            var preStr = TryGetRawStringProperty(entryName, index);
            try
            {
                this.m_RawAttr.Add(propertyName, ConvertToDouble(preStr));
            }
            catch
            {
                this.m_RawAttr.Add(propertyName, 0.0);
            }
        }

		/// <summary>
		/// Commas become dots before invariant parsing, so "12,5" gives 12.5; text that still fails
		/// throws FormatException for the callers to catch.
		/// </summary>
		private static Double ConvertToDouble(String doubleString)
		{
			if (String.IsNullOrEmpty(doubleString))
				return 0;

		    doubleString = doubleString.Replace(',', '.');

		    var result = Convert.ToDouble(doubleString, CultureInfo.InvariantCulture);
			return result;
		}

		/// <summary>
		/// int.TryParse does not throw here; "12.5" returns 0 and is logged unless skipError is
		/// set.
		/// </summary>
		private static Int32 ConvertToInt(String intString, bool skipError=false)
		{
			if (String.IsNullOrEmpty(intString))
				return 0;

		    Int32 result;

		    if (!int.TryParse(intString, out result))
		    {
		        result = 0;
                if (!skipError) s_Log.LogError(string.Format("Parsing text \"{0}\" as int failed. Returning 0", intString));
		    }

		    return result;
		}

		/// <summary>
		/// Removes carriage returns and "$" before hex parsing, so "$80" gives 128; non-hex text
		/// throws FormatException, which the Add methods catch.
		/// </summary>
		private static Int32 ConvertHEXToInt(String intHEXString)
		{
			intHEXString = intHEXString.Replace("\r", String.Empty);
			intHEXString = intHEXString.Replace("$", String.Empty);
			if (String.IsNullOrEmpty(intHEXString))
				return 0;

			Int32 result = Int32.Parse(intHEXString, NumberStyles.HexNumber);
			return result;
		}

	    /// <summary>
	    /// The wedge temperature comes from column 4 of the Fluid row; it is null when that row is
	    /// missing or has fewer than five columns.
	    /// </summary>
	    private Double? GetKeilTempIfAvailable()
        {
            var fluidEntry = m_RawSnapValues.FirstOrDefault(oneElem => oneElem.Length > 0 && oneElem[0].Trim() == "Fluid");

            if (fluidEntry == null)
				return null;
			if (fluidEntry.Length < 5)
				return null;

			var preStr = fluidEntry[4];
			double doubleValue;
			try
			{
				doubleValue = ConvertToInt(preStr,true); //Fluid:;1500;10000000;$4B0;0;$CA = 0.0
			}
			catch
			{
				return null;
			}

			// Values above 32768 pass through a cast to short, following the 16-bit note.
			if (doubleValue > 32768)
				doubleValue = (short)doubleValue;		//Datentyp-Änderung 16-Bit unsignet -> signet
			
			// Scaled by 0.1, so 235 gives 23.5.
			doubleValue *= 0.1;	 //0.1 Grad Celsius
            return (Double?)doubleValue;
        }

	    #endregion
	}
}
