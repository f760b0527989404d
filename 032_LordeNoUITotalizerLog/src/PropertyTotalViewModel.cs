using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.Logic;
using LordeNo.Definitions;

using LordeNo.UI.Common;
using LordeNo.Localization;


namespace LordeNo.UI.TotalizerLog
{
    /// <summary>
    /// Class for the view model of an electrical property totalizer.
    /// </summary>
    public class PropertyTotalViewModel : SelectionViewModelBase
    {
        #region Private Fields

        /// <summary>
        /// The name of the data set name
        /// </summary>
        private readonly string m_DataSetName;
        
        /// <summary>
        /// Rows collection
        /// </summary>
        private ObservableCollection<PropertyTotalRowViewModel> m_TotalRows;

        #endregion

         #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyTotalViewModel"/> class.
        /// </summary>
        /// <param name="group">The group for the property totalizer.</param>
        /// <param name="dataSetName">The name of the data set to add to the title</param>
        public PropertyTotalViewModel(IGrouping<ETotalType, Total> group, string dataSetName)
            : base("")
        {
            m_DataSetName = dataSetName;

            // The group comes from GroupBy and so holds at least one total; First() would throw on
            // an empty group.
            TotalDef = group.First().TotalDefinition;

            TotalKind = Localizator.GetText(ECategory.TotalizerView, "TotalizerView" + TotalDef.Type);

            // All three rows share the property found from the positive logger column, which sets
            // the unit used for formatting.
            GPP gpp = ColConversions.GetGPPIdFromLoggerCol(TotalDef.PositivLoggerCol);

            // The rows must be added in this order: Calculate writes positive sums to index 0,
            // negative to 1 and overall to 2.
            TotalRows = new ObservableCollection<PropertyTotalRowViewModel>();
            m_TotalRows.Add(new PropertyTotalRowViewModel(gpp, Localizator.GetText(ECategory.TotalizerView, "TotalizerViewTotalPositive")));
            m_TotalRows.Add(new PropertyTotalRowViewModel(gpp, Localizator.GetText(ECategory.TotalizerView, "TotalizerViewTotalNegative")));
            m_TotalRows.Add(new PropertyTotalRowViewModel(gpp, Localizator.GetText(ECategory.TotalizerView, "TotalizerViewTotalOverall")));
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the rows collection
        /// </summary>
        public ObservableCollection<PropertyTotalRowViewModel> TotalRows
        {
            get { return m_TotalRows; }

            private set
            {
                if (value == m_TotalRows)
                {
                    return;
                }

                m_TotalRows = value;
                OnPropertyChanged(() => TotalRows);
            }
        }

        /// <summary>
        /// Gets a value indicating whether channel A is available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has channel A; otherwise, <c>false</c>.
        /// </value>
        public bool ChannelAAvailable { get; private set; }

        /// <summary>
        /// Gets a value indicating whether channel B is available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has channel B; otherwise, <c>false</c>.
        /// </value>
        public bool ChannelBAvailable { get; private set; }

        /// <summary>
        /// Gets a value indicating whether channel C is available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has channel C; otherwise, <c>false</c>.
        /// </value>
        public bool ChannelCAvailable { get; private set; }

        /// <summary>
        /// Gets a value indicating whether channel D is available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has channel D; otherwise, <c>false</c>.
        /// </value>
        public bool ChannelDAvailable { get; private set; }

        /// <summary>
        /// Gets a value indicating whether channel Y is available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has channel Y; otherwise, <c>false</c>.
        /// </value>
        public bool ChannelYAvailable { get; private set; }

        /// <summary>
        /// Gets a value indicating whether channel Z is available.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has channel Z; otherwise, <c>false</c>.
        /// </value>
        public bool ChannelZAvailable { get; private set; }

        /// <summary>
        /// Gets the channel A header.
        /// </summary>
        /// <value>
        /// The channel A header.
        /// </value>
        public string ChannelAHeader
        {
            get
            {
                return "A";
            }
        }

        /// <summary>
        /// Gets the channel B header.
        /// </summary>
        /// <value>
        /// The channel B header.
        /// </value>
        public string ChannelBHeader
        {
            get
            {
                return "B";
            }
        }

        /// <summary>
        /// Gets the channel C header.
        /// </summary>
        /// <value>
        /// The channel C header.
        /// </value>
        public string ChannelCHeader
        {
            get
            {
                return "C";
            }
        }

        /// <summary>
        /// Gets the channel D header.
        /// </summary>
        /// <value>
        /// The channel D header.
        /// </value>
        public string ChannelDHeader
        {
            get
            {
                return "D";
            }
        }

        /// <summary>
        /// Gets the channel Y header.
        /// </summary>
        /// <value>
        /// The channel Y header.
        /// </value>
        public string ChannelYHeader
        {
            get
            {
                return "Y";
            }
        }

        /// <summary>
        /// Gets the channel Z header.
        /// </summary>
        /// <value>
        /// The channel Z header.
        /// </value>
        public string ChannelZHeader
        {
            get
            {
                return "Z";
            }
        }

        /// <summary>
        /// Gets the type of the total.
        /// </summary>
        /// <value>
        /// The type of the total.
        /// </value>
        public string TotalKind { get; private set; }

        /// <summary>
        /// Gets the title including the data set name if defined
        /// </summary>
        public string Title
        {
            get
            {
                // Only compare mode passes a data-set name; single mode passes an empty string, so
                // the title is just the kind of total.
                if (!string.IsNullOrEmpty(m_DataSetName))
                {
                    return string.Format("{0} ({1})", TotalKind, m_DataSetName);
                }

                return TotalKind;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public TotalDefinition TotalDef { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// <para>
        /// Calculate the totals for this property.
        /// </para>
        /// </summary>
        /// <param name="totals">The totals.</param>
        public void Calculate(IEnumerable<Total> totals)
        {
            if (totals == null)
            {
                return;
            }

            // The caller passes every total of the data set, so only those of this type are kept
            // here.
            IEnumerable<Total> filteringTotals = totals.Where(oneElem => oneElem.TotalDefinition.Type == TotalDef.Type);

            // A later total for the same channel overwrites the earlier one; values from a
            // previous call remain for channels not present now.
            foreach (Total total in filteringTotals)
            {
                //set value
               m_TotalRows[0].Set(total.Channel, total.TotalPositive);
               m_TotalRows[1].Set(total.Channel, total.TotalNegative);
               m_TotalRows[2].Set(total.Channel, total.TotalOverall);
            }

            DetermineChannelAvailability();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Determines the channel availability.
        /// </summary>
        private void DetermineChannelAvailability()
        {
                   // A channel counts as available when any of the three rows holds a value for
                   // it, even if the others are NaN.
                   ChannelAAvailable = m_TotalRows.Any(r => !double.IsNaN(r.AValue));
                   ChannelBAvailable = m_TotalRows.Any(r => !double.IsNaN(r.BValue));
                   ChannelCAvailable = m_TotalRows.Any(r => !double.IsNaN(r.CValue));
                   ChannelDAvailable = m_TotalRows.Any(r => !double.IsNaN(r.DValue));
                   ChannelYAvailable = m_TotalRows.Any(r => !double.IsNaN(r.YValue));
                   ChannelZAvailable = m_TotalRows.Any(r => !double.IsNaN(r.ZValue));

                   // The availability properties have private setters without notification, so the
                   // change is raised here explicitly.
                   OnPropertyChanged(() => ChannelAAvailable);
                   OnPropertyChanged(() => ChannelBAvailable);
                   OnPropertyChanged(() => ChannelCAvailable);
                   OnPropertyChanged(() => ChannelDAvailable);
                   OnPropertyChanged(() => ChannelYAvailable);
                   OnPropertyChanged(() => ChannelZAvailable);
        }

        #endregion
    }

}
