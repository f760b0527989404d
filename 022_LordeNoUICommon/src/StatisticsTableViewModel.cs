/*
 * Drives a statistics table: a collection of StatisticsViewModel rows, fourteen column visibility
 * flags and two tri-state master switches. ShowMinMax summarizes the seven point and min/max
 * flags, and ShowAll summarizes all fourteen with QualityOnly counted inverted. Each summary takes
 * the group's common value when AllAreEqual accepts the group, and null otherwise. Setting an
 * individual flag recomputes the summaries, while setting a summary to true or false pushes that
 * value down into the individual fields. ReadFromConfiguration and WriteToConfiguration copy the
 * flags to and from a stored table config, and the summaries are derived again on read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using LordeNo.Configuration.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.UI;

namespace LordeNo.UI.Common
{
    public partial class StatisticsTableViewModel : ViewModelBase
    {
        /// <summary>
        /// Every visibility flag starts false and both summaries start null; they are computed only
        /// once a flag setter changes a value or ReadFromConfiguration runs.
        /// </summary>
        public StatisticsTableViewModel()
            : base(string.Empty)
        {
            Statistics = new ObservableCollection<StatisticsViewModel>();
            IsStatisticValid = true;
        }

        #region PublicMembers

        public ObservableCollection<StatisticsViewModel> Statistics
        {
            get { return m_Statistics; }
            private set
            {
                if (value == m_Statistics)
                    return;

                m_Statistics = value;

                OnPropertyChanged(() => Statistics);
            }
        }

        public bool IsStatisticValid
        {
            get { return m_IsStatisticValid; }
            set
            {
                if (value == m_IsStatisticValid)
                    return;

                m_IsStatisticValid = value;

                OnPropertyChanged(() => IsStatisticValid);
            }
        }

        public bool ChannelVisible
        {
            get { return m_ChannelVisible; }
            set
            {
                // The equality guard skips both the notification and the summary recalculation, so
                // assigning an unchanged value leaves the summaries as they were.
                if (value == m_ChannelVisible)
                    return;

                m_ChannelVisible = value;

                OnPropertyChanged(() => ChannelVisible);
                SetShowAllState();
            }
        }

        public bool QuantityVisible
        {
            get { return m_QuantityVisible; }
            set
            {
                if (value == m_QuantityVisible)
                    return;

                m_QuantityVisible = value;

                OnPropertyChanged(() => QuantityVisible);
                SetShowAllState();
            }
        }

        public bool QualityVisible
        {
            get { return m_QualityVisible; }
            set
            {
                if (value == m_QualityVisible)
                    return;

                m_QualityVisible = value;

                OnPropertyChanged(() => QualityVisible);
                SetShowAllState();
            }
        }

        public bool MeanVisible
        {
            get { return m_MeanVisible; }
            set
            {
                if (value == m_MeanVisible)
                    return;

                m_MeanVisible = value;

                OnPropertyChanged(() => MeanVisible);
                SetShowAllState();
            }
        }

        public bool StdDevVisible
        {
            get { return m_StdDevVisible; }
            set
            {
                if (value == m_StdDevVisible)
                    return;

                m_StdDevVisible = value;

                OnPropertyChanged(() => StdDevVisible);
                SetShowAllState();
            }
        }

        public bool UnitsVisible
        {
            get { return m_UnitsVisible; }
            set
            {
                if (value == m_UnitsVisible)
                    return;

                m_UnitsVisible = value;

                OnPropertyChanged(() => UnitsVisible);
                SetShowAllState();
            }
        }

        public bool PointsVisible
        {
            get { return m_PointsVisible; }
            set
            {
                if (value == m_PointsVisible)
                    return;

                m_PointsVisible = value;

                OnPropertyChanged(() => PointsVisible);
                // Flags in the point and min/max group refresh ShowMinMax first, then ShowAll,
                // which reads the same values.
                SetShowMinMaxState();
                SetShowAllState();
            }
        }

        public bool ValidVisible
        {
            get { return m_ValidVisible; }
            set
            {
                if (value == m_ValidVisible)
                    return;

                m_ValidVisible = value;

                OnPropertyChanged(() => ValidVisible);
                SetShowMinMaxState();
                SetShowAllState();
            }
        }

        public bool MinVisible
        {
            get { return m_MinVisible; }
            set
            {
                if (value == m_MinVisible)
                    return;

                m_MinVisible = value;

                OnPropertyChanged(() => MinVisible);
                SetShowMinMaxState();
                SetShowAllState();
            }
        }

        public bool MaxVisible
        {
            get { return m_MaxVisible; }
            set
            {
                if (value == m_MaxVisible)
                    return;

                m_MaxVisible = value;

                OnPropertyChanged(() => MaxVisible);
                SetShowMinMaxState();
                SetShowAllState();
            }
        }

        public bool MaxMinVisible
        {
            get { return m_MaxMinVisible; }
            set
            {
                if (value == m_MaxMinVisible)
                    return;

                m_MaxMinVisible = value;

                OnPropertyChanged(() => MaxMinVisible);
                SetShowMinMaxState();
                SetShowAllState();
            }
        }

        public bool MinAtVisible
        {
            get { return m_MinAtVisible; }
            set
            {
                if (value == m_MinAtVisible)
                    return;

                m_MinAtVisible = value;

                OnPropertyChanged(() => MinAtVisible);
                SetShowMinMaxState();
                SetShowAllState();
            }
        }

        public bool MaxAtVisible
        {
            get { return m_MaxAtVisible; }
            set
            {
                if (value == m_MaxAtVisible)
                    return;

                m_MaxAtVisible = value;

                OnPropertyChanged(() => MaxAtVisible);
                SetShowMinMaxState();
                SetShowAllState();
            }
        }

        public bool QualityOnly
        {
            get { return m_QualityOnly; }
            set
            {
                if (value == m_QualityOnly)
                    return;

                m_QualityOnly = value;

                OnPropertyChanged(() => QualityOnly);
                // QualityOnly only affects ShowAll, not ShowMinMax.
                SetShowAllState();
            }
        }

        public bool? ShowMinMax
        {
            get { return m_ShowMinMax; }
            set
            {
                if (value == m_ShowMinMax)
                    return;

                m_ShowMinMax = value;

                OnPropertyChanged(() => ShowMinMax);
                // A null value is stored and announced, but SetStatesDependingOnShowMinMax returns
                // at once and the seven flags keep their values; ShowAll is then derived again
                // because the group may now agree with the other columns.
                SetStatesDependingOnShowMinMax();
                SetShowAllState();
            }
        }

        public bool? ShowAll
        {
            get { return m_ShowAll; }
            set
            {
                if (value == m_ShowAll)
                    return;

                m_ShowAll = value;

                OnPropertyChanged(() => ShowAll);
                // No SetShowAllState follows: pushing a true or false value makes every flag match
                // it, so the stored value already holds.
                SetStatesDependingOnShowAll();
            }
        }

        public string Title
        {
            get
            {
                // A null or empty Name yields the bare localized heading; otherwise the name is
                // appended after " - ".
                if (String.IsNullOrEmpty(m_Name))
                    return LordeNo.Localization.UI.UI.CommonDiagnostics;
                else
                    return LordeNo.Localization.UI.UI.CommonDiagnostics + @" - " + m_Name;
            }
        }

        public string Name
        {
            get { return m_Name; }
            set
            {
                // There is no equality guard, so every assignment notifies both Name and Title,
                // even when the value is unchanged.
                m_Name = value;

                OnPropertyChanged(() => Name);
                OnPropertyChanged(() => Title);
            }
        }

        #endregion

        #region Methods and Eventhandler

        public void Clear()
        {
            // Emptying the rows and the name also resets Title to the bare heading; the visibility
            // flags are kept.
            m_Statistics.Clear();
            Name = string.Empty;
        }

        public void Add(IEnumerable<Statistics> statistics)
        {
            // A null sequence throws at the foreach. Null elements, or statistics whose series is
            // not found, still add a row, which holds default values.
            foreach (var statistic in statistics)
            {
                var addedStatistic = new StatisticsViewModel(statistic);
                m_Statistics.Add(addedStatistic);
            }
        }

        public void InitializeForMeasurementTab()
        {
            // Turns the basic columns on and turns the whole point and min/max group and
            // QualityOnly off. The summaries are refreshed only by setters whose value actually
            // changes.
            ChannelVisible = true;
            QuantityVisible = true;
            QualityVisible = true;
            MeanVisible = true;
            StdDevVisible = true;
            UnitsVisible = true;
            PointsVisible = false;
            ValidVisible = false;
            MinVisible = false;
            MaxVisible = false;
            MaxMinVisible = false;
            MinAtVisible = false;
            MaxAtVisible = false;
            QualityOnly = false;
        }

        public void ReadFromConfiguration(IDiagnosticsViewTableConfig diagnosticTableConfig)
        {
            ChannelVisible = diagnosticTableConfig.ChannelVisible;
            QuantityVisible = diagnosticTableConfig.QuantityVisible;
            QualityVisible = diagnosticTableConfig.QualityVisible;
            MeanVisible = diagnosticTableConfig.MeanVisible;
            StdDevVisible = diagnosticTableConfig.StdDevVisible;
            UnitsVisible = diagnosticTableConfig.UnitsVisible;
            PointsVisible = diagnosticTableConfig.PointsVisible;
            ValidVisible = diagnosticTableConfig.ValidVisible;
            MinVisible = diagnosticTableConfig.MinVisible;
            MaxVisible = diagnosticTableConfig.MaxVisible;
            MaxMinVisible = diagnosticTableConfig.MaxMinVisible;
            MinAtVisible = diagnosticTableConfig.MinAtVisible;
            MaxAtVisible = diagnosticTableConfig.MaxAtVisible;
            QualityOnly = diagnosticTableConfig.ShowQualityOnly;

            // Recomputed explicitly because the setters above skip recalculation when a value is
            // unchanged. For example, a config with every flag false matches the constructor's
            // defaults, so no setter would fire and both summaries would stay null.
            SetShowMinMaxState();
            SetShowAllState();
        }

        public void WriteToConfiguration(IDiagnosticsViewTableConfig diagnosticTableConfig)
        {
            // Only the fourteen individual flags are stored; ShowMinMax and ShowAll are rebuilt
            // from them on read.
            diagnosticTableConfig.ChannelVisible = ChannelVisible;
            diagnosticTableConfig.QuantityVisible = QuantityVisible;
            diagnosticTableConfig.QualityVisible = QualityVisible;
            diagnosticTableConfig.MeanVisible = MeanVisible;
            diagnosticTableConfig.StdDevVisible = StdDevVisible;
            diagnosticTableConfig.UnitsVisible = UnitsVisible;
            diagnosticTableConfig.PointsVisible = PointsVisible;
            diagnosticTableConfig.ValidVisible = ValidVisible;
            diagnosticTableConfig.MinVisible = MinVisible;
            diagnosticTableConfig.MaxVisible = MaxVisible;
            diagnosticTableConfig.MaxMinVisible = MaxMinVisible;
            diagnosticTableConfig.MinAtVisible = MinAtVisible;
            diagnosticTableConfig.MaxAtVisible = MaxAtVisible;
            diagnosticTableConfig.ShowQualityOnly = QualityOnly;
        }

        private void SetShowMinMaxState()
        {
            // If AllAreEqual accepts the seven flags, PointsVisible stands for their shared value;
            // otherwise null marks a mixed group, such as Points on and Min off.
            var allSame = AllAreEqual(new[] { PointsVisible, ValidVisible, MinVisible, MaxVisible, MaxMinVisible, MinAtVisible, MaxAtVisible });

            // The field is written, not the property, so this recalculation never pushes values
            // back down into the flags.
            m_ShowMinMax = allSame ? PointsVisible : new bool?();

            OnPropertyChanged(() => ShowMinMax);
        }

        private void SetShowAllState()
        {
            // QualityOnly is negated so that it agrees with the others when everything is shown;
            // ChannelVisible then supplies the common value.
            var allSame = AllAreEqual(new[] { ChannelVisible, QuantityVisible, QualityVisible, MeanVisible, StdDevVisible, UnitsVisible, PointsVisible, ValidVisible, MinVisible, MaxVisible, MaxMinVisible, MinAtVisible, MaxAtVisible, !QualityOnly });

            m_ShowAll = allSame ? ChannelVisible : new bool?();

            OnPropertyChanged(() => ShowAll);
        }

        private void SetStatesDependingOnShowMinMax()
        {
            // A null summary means the group is mixed, so there is nothing to push down.
            if (!m_ShowMinMax.HasValue)
                return;

            // Fields are assigned instead of properties. Each property setter would call
            // SetShowMinMaxState, which would set m_ShowMinMax to null after the first flag
            // changed and make the later .Value reads throw.
            m_PointsVisible = m_ShowMinMax.Value;
            OnPropertyChanged(() => PointsVisible);

            m_ValidVisible = m_ShowMinMax.Value;
            OnPropertyChanged(() => ValidVisible);

            m_MinVisible = m_ShowMinMax.Value;
            OnPropertyChanged(() => MinVisible);

            m_MaxVisible = m_ShowMinMax.Value;
            OnPropertyChanged(() => MaxVisible);

            m_MaxMinVisible = m_ShowMinMax.Value;
            OnPropertyChanged(() => MaxMinVisible);

            m_MinAtVisible = m_ShowMinMax.Value;
            OnPropertyChanged(() => MinAtVisible);

            m_MaxAtVisible = m_ShowMinMax.Value;
            OnPropertyChanged(() => MaxAtVisible);
        }

        private void SetStatesDependingOnShowAll()
        {
            if (!m_ShowAll.HasValue)
                return;

            // Same direct-field pattern: with ShowAll true, every basic column turns on,
            // ShowMinMax becomes true and QualityOnly becomes false.
            m_ChannelVisible = m_ShowAll.Value;
            OnPropertyChanged(() => ChannelVisible);

            m_QuantityVisible = m_ShowAll.Value;
            OnPropertyChanged(() => QuantityVisible);

            m_QualityVisible = m_ShowAll.Value;
            OnPropertyChanged(() => QualityVisible);

            m_MeanVisible = m_ShowAll.Value;
            OnPropertyChanged(() => MeanVisible);

            m_StdDevVisible = m_ShowAll.Value;
            OnPropertyChanged(() => StdDevVisible);

            m_UnitsVisible = m_ShowAll.Value;
            OnPropertyChanged(() => UnitsVisible);

            // ShowMinMax is set on the field first so that the call at the end has a value to push
            // into the seven group flags.
            m_ShowMinMax = m_ShowAll.Value;
            OnPropertyChanged(() => ShowMinMax);

            m_QualityOnly = !m_ShowAll.Value;
            OnPropertyChanged(() => QualityOnly);

            SetStatesDependingOnShowMinMax();
        }

        #endregion

        #region PrivateMembers

        private ObservableCollection<StatisticsViewModel> m_Statistics;
        private bool m_IsStatisticValid;
        private bool m_ChannelVisible;
        private bool m_QuantityVisible;
        private bool m_QualityVisible;
        private bool m_MeanVisible;
        private bool m_StdDevVisible;
        private bool m_UnitsVisible;
        private bool m_PointsVisible;
        private bool m_ValidVisible;
        private bool m_MinVisible;
        private bool m_MaxVisible;
        private bool m_MaxMinVisible;
        private bool m_MinAtVisible;
        private bool m_MaxAtVisible;
        private bool m_QualityOnly;
        /// <summary>
        /// Null while the group is mixed or before the first recalculation.
        /// </summary>
        private bool? m_ShowMinMax;
        /// <summary>
        /// Same meaning as m_ShowMinMax, taken over all fourteen flags.
        /// </summary>
        private bool? m_ShowAll;
        private string m_Name;

        #endregion
    }
}
