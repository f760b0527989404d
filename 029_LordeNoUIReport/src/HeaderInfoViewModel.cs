/*
 * Wraps one saved set of header details as a read-only row for the recently-used list. The
 * constructor copies the text fields once. The sound speed is kept in the default unit and
 * converted on every read through the active data set's sound-speed unit. With no active data set,
 * the sound speed reads as 0 and is formatted with "F0".
 */
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    public class HeaderInfoViewModel : SelectionViewModelBase
    {
        #region constructor

        public HeaderInfoViewModel(IHeaderDetails headerDetails)
            : base("")
        {
            // The values are copied here, so later changes to headerDetails do not show up in this
            // row.
            StationName = headerDetails.StationName;
            Company = headerDetails.Company;
            MeterName = headerDetails.MeterName;
            LocationTag = headerDetails.LocationTag;
            Technician = headerDetails.Technician;
            m_ComputedSoundSpeedInDefaultUnit = headerDetails.ComputedSOS;
        }

        #endregion

        #region fields


        /// <summary>
        /// double storage to prevent rounding errors
        /// </summary>
        private readonly double m_ComputedSoundSpeedInDefaultUnit;

        #endregion

        #region properties

        public string StationName { get; private set; }

        public string Company { get; private set; }

        public string MeterName { get; private set; }

        public string LocationTag { get; private set; }

        public string Technician { get; private set; }

        // Just for datagridview
        public string ComputedSoundspeedString
        {
            get
            {
                // Uses the unit's decimal places; for example, DecimalPlaces 2 gives "F2", so
                // 1234.567 is shown as 1234.57 in the current culture's notation.
                return ComputedSOS.ToString(ComputedSOSFormat);
            }
            // Any assigned value is discarded, so the text is always rebuilt from the stored
            // default-unit number.
            set
            {
            }
        }
        public double ComputedSOS
        {
            get
            {
                var unit = GetSoundSpeedUnit();
                // With no unit (no active data set, or none returned), the result is 0 rather than
                // the unconverted default-unit number.
                if (unit == null)
                    return 0;
                return unit.FromDefaultValue(m_ComputedSoundSpeedInDefaultUnit, false);
            }
            set
            {
            }
        }
        public string ComputedSOSFormat
        {
            get
            {
                var unit = GetSoundSpeedUnit();
                if (unit == null)
                    return "F0";
                return string.Format("F{0}", unit.DecimalPlaces);
            }
        }
        #endregion properties

        #region methods

        private IUnit GetSoundSpeedUnit()
        {
            if (!HasActiveDataSet)
                return null;
            return ActiveDataSet.DataSet.GetLordeNoUnit(GPP.SoundSpeed);
        }
        #endregion methods
    }
}
