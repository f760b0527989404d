/*
 * Holds one labelled row of totals for one property, with a slot for each of the channels A, B, C,
 * D, Y and Z. Set stores a raw value in the slot named by a channel letter and raises a change
 * notice for that channel's display string. Each ChannelXValue getter formats its stored value on
 * every read. It converts the value with the unit that the active data set gives for TotalGpp and
 * that channel.
 */
using LordeNo.Contracts.Common;
using LordeNo.UI.Common;
using LordeNo.Localization;

namespace LordeNo.UI.TotalizerLog
{
    /// <summary>
    /// <para>Class for the view model of an electrical property totalizer row.</para>
    /// </summary>
    public class PropertyTotalRowViewModel : SelectionViewModelBase
    {
        /// <summary>
        /// <para>Initializes a new instance of the <see cref="PropertyTotalRowViewModel"/> class.</para>
        /// </summary>
        /// <param name="totalGpp">The property.</param>
        /// <param name="rowDescription">The row description.</param>
        public PropertyTotalRowViewModel(GPP totalGpp, string rowDescription)
            : base("")
        {
            TotalGpp = totalGpp;
            RowDescription = rowDescription;

            // NaN marks a channel that has no total. The getters show it as "n/a", and
            // PropertyTotalViewModel tests for NaN to decide whether a channel column is
            // available.
            AValue = double.NaN;
            BValue = double.NaN;
            CValue = double.NaN;
            DValue = double.NaN;
            YValue = double.NaN;
            ZValue = double.NaN;
        }

        /// <summary>
        /// Gets or sets the property of the totals.
        /// </summary>
        public GPP TotalGpp { get; set; }

        /// <summary>
        /// Gets the row description.
        /// </summary>
        /// <value>
        /// The row description.
        /// </value>
        public string RowDescription { get; private set; }

        /// <summary>
        /// Each read converts and formats the value again, so a unit change shows up on the next
        /// read once a change notice is raised.
        /// </summary>
        public string ChannelAValue
        {
            get { return GetFormatedValue(AValue, "A"); }
        }

        public string ChannelBValue
        {
            get { return GetFormatedValue(BValue, "B"); }
        }

        public string ChannelCValue
        {
            get { return GetFormatedValue(CValue, "C"); }
        }

        public string ChannelDValue
        {
            get { return GetFormatedValue(DValue, "D"); }
        }

        public string ChannelYValue
        {
            get { return GetFormatedValue(YValue, "Y"); }
        }

        public string ChannelZValue
        {
            get { return GetFormatedValue(ZValue, "Z"); }
        }

        /// <summary>
        /// These raw values are kept in the default unit; only the ChannelXValue strings are
        /// converted.
        /// </summary>
        internal double AValue { get; private set; }
        internal double BValue { get; private set; }
        internal double CValue { get; private set; }
        internal double DValue { get; private set; }
        internal double YValue { get; private set; }
        internal double ZValue { get; private set; }

        /// <summary>
        /// Sets the specified value and calls OnPropertyChanged.
        /// </summary>
        /// <param name="channel">channels as string.</param>
        /// <param name="value">the value.</param>
       public void Set(string channel, double value)
       {
           // Matching is exact and case-sensitive, so "a" or an unknown channel is ignored:
           // nothing is stored and no notice is raised.
           switch (channel)
           {
               case "A":
                   AValue = value;
                   // The notice names the string property because the view binds to ChannelAValue,
                   // not to AValue.
                   OnPropertyChanged(() => ChannelAValue);
                   break;

               case "B":
                   BValue = value;
                   OnPropertyChanged(() => ChannelBValue);
                   break;

               case "C":
                   CValue = value;
                   OnPropertyChanged(() => ChannelCValue);
                   break;

               case "D":
                   DValue = value;
                   OnPropertyChanged(() => ChannelDValue);
                   break;

               case "Y":
                   YValue = value;
                   OnPropertyChanged(() => ChannelYValue);
                   break;

               case "Z":
                   ZValue = value;
                   OnPropertyChanged(() => ChannelZValue);
                   break;
           }
        }

        private string GetFormatedValue(double defaultValue, string channel)
        {
            if (double.IsNaN(defaultValue))
            {
                return "n/a";
            }

            IUnit unit = ActiveDataSet.DataSet.GetLordeNoUnit(TotalGpp, channel);

            // With no unit this returns an empty string, which differs from "n/a": a value exists
            // but cannot be shown.
            if (unit == null)
            {
                return string.Empty;
            }

            // The value is turned from the default unit into the display unit before it is
            // formatted.
            double value = unit.FromDefaultValue(defaultValue);

            // The unit's decimal places and its localized label are passed on to the formatter.
            string formattedValue = NumericFormattingHelper.GetFormattedValue(value, unit.DecimalPlaces,
                                                                              LordeNo.Localization.Localizator.GetGPPUnit(unit),
                                                                              true);

            return formattedValue;
        }
    }
}
