/*
 * Flattens an edit state's comparison results into an ordered list of difference rows. It keeps
 * only rows that differ, plus the containers that lead to them. The constructor walks
 * root.ComparisonResults once and keeps a stack of open container levels. Container rows are
 * created right away but are only appended when a difference at or below them calls
 * MakePathVisible, which inserts the still-hidden ancestors parent-first. Each row carries an
 * indent depth relative to the first shown level and one ComparisonValue per compare slot, with
 * null slots replaced by an EmptyEditState placeholder.
 */
namespace LordeNo.Logic
{
    using System.Collections.Generic;

    using GardeVik.Tools.TraceLog;

    using LordeNo.Localization.UI;
    using LordeNo.Contracts.Logic;

    public class DifferencesTable : IDifferencesTable
    {
        #region Logging declarations

        private static readonly Source s_Log = new Source("Logic.DifferencesTable");

        #endregion

        /// <summary>
        /// The whole table is built here. In this class, m_Differences is only filled during
        /// construction.
        /// </summary>
        public DifferencesTable(IEditState editState)
        {
            m_Differences = new List<DifferenceEntry>();
            AddDifferences(editState);
        }

        /// <summary>
        /// Returns the internal list itself, in display order, so each container row comes before
        /// the rows nested under it.
        /// </summary>
        public IEnumerable<IDifferenceEntry> Differences
        {
            get
            {
                return m_Differences;
            }
        }

        #region Helper: Add differences

        /// <summary>
        /// Makes a single pass in which the stack holds the chain of containers from the root to
        /// the current one. Each level records whether its row is already in the list. Every
        /// container's parent must already be on the stack when the container's entry is reached.
        /// </summary>
        private void AddDifferences(IEditState root)
        {
            Stack<DifferenceLevel> differenceLevels = new Stack<DifferenceLevel>();

            // Value comparison entries cannot be added without having a valid container
            // in which they are contained. As long as there has not been created any
            // differences entry for a valid container, visibility checks are skipped.
            int baseLevel = 1;

            // Example: with the root row hidden (baseLevel 1) and the stack holding root and A, a
            // container B inside A gets depth 2 - 1 = 1, while a direct child of the root gets
            // depth 0.
            foreach (IComparisonEntry comparisonEntry in root.ComparisonResults)
            {
                IContainerComparisonEntry containerEntry = comparisonEntry as IContainerComparisonEntry;
                if (containerEntry != null)
                {
                    IEditState containerToCompare = containerEntry.ReferenceContainer;

                    // The entry whose reference container is the root itself opens the bottom
                    // stack level, at depth 0.
                    if (root == containerToCompare)
                    {
                        // 1st level container has been found
                        var viewModel = CreateContainerDifferenceEntry(0, containerEntry);
                        var differenceLevel = new DifferenceLevel(root, viewModel);
                        differenceLevels.Push(differenceLevel);

                        // Only a root that differs gets its own row. In that case baseLevel 0
                        // places every later row one level deeper, beneath the root row.
                        if (viewModel.ReferenceItem.HasDifferences)
                        {
                            m_Differences.Add(viewModel);
                            differenceLevel.Visible = true;

                            baseLevel = 0;
                        }
                    }
                    else if (containerToCompare == null)
                    {
                        // This is a container missing from the reference. The code unwinds to the
                        // container's parent, shows the path to it, and appends the row at once,
                        // because the absence is itself a difference. The container is not pushed
                        // onto the stack.
                        DropCompletedContainers(differenceLevels, containerEntry);
                        MakePathVisible(differenceLevels, baseLevel);

                        int depth = differenceLevels.Count - baseLevel;
                        // ReferenceContainer is null in this branch, so the row has no reference
                        // item.
                        var viewModel = new DifferenceEntry(depth, containerEntry.ReferenceContainer);

                        // Present compare slots are marked different, and missing ones get an
                        // unmarked placeholder, the same as in CreateContainerDifferenceEntry.
                        foreach (IEditState compareItem in containerEntry.CompareSetContainers)
                        {
                            if (compareItem != null)
                            {
                                viewModel.AddComparisonValue(new ComparisonValue(true, compareItem));
                            }
                            else
                            {
                                viewModel.AddComparisonValue(new ComparisonValue(false, new EmptyEditState()));
                            }
                        }

                        m_Differences.Add(viewModel);
                    }
                    else
                    {
                        // This is an existing container. The code unwinds to its parent and pushes
                        // a level for it so that later entries can nest under it. Its row stays
                        // hidden unless it, or something found later inside it, differs.
                        DropCompletedContainers(differenceLevels, containerEntry);

                        int depth = differenceLevels.Count - baseLevel;
                        var viewModel = CreateContainerDifferenceEntry(depth, containerEntry);
                        var differenceLevel = new DifferenceLevel(containerToCompare, viewModel);
                        differenceLevels.Push(differenceLevel);

                        if (viewModel.ReferenceItem.HasDifferences)
                        {
                            // The new level is on top of the stack, so this appends its hidden
                            // ancestors first and then the container's own row.
                            MakePathVisible(differenceLevels, baseLevel);
                        }
                    }
                }
                else  // Value entry
                {
                    IValueComparisonEntry valueEntry = comparisonEntry as IValueComparisonEntry;
                    // A value without differences produces no row and leaves the stack unchanged.
                    if (valueEntry.HasDifferences)
                    {
                        // Value entries do not unwind the stack, so a value is placed under
                        // whichever container is currently on top.
                        MakePathVisible(differenceLevels, baseLevel);

                        // The zero-count guard covers a value seen before any container. With
                        // baseLevel 1, the subtraction would otherwise give -1.
                        int depth = differenceLevels.Count == 0 ? 0 : differenceLevels.Count - baseLevel;
                        var viewModel = new DifferenceEntry(depth, valueEntry.ReferenceValue);

                        ITransmitterValueBase[] compareSetValues = valueEntry.CompareSetValues;
                        bool[] compareSetDifferences = valueEntry.CompareSetDifferences;
                        // Both arrays are indexed up to the length of the difference flags, so
                        // CompareSetValues must be at least that long. A null slot keeps its
                        // difference flag but shows an EmptyEditState.
                        for (int i = 0; i < compareSetDifferences.Length; i++)
                        {
                            var item = compareSetValues[i];
                            bool isDifference = compareSetDifferences[i];

                            if (item == null)
                            {
                                viewModel.AddComparisonValue(new ComparisonValue(isDifference, new EmptyEditState()));
                            }
                            else
                            {
                                viewModel.AddComparisonValue(new ComparisonValue(isDifference, item));
                            }
                        }
                        m_Differences.Add(viewModel);
                    }
                }
            }
        }

        #endregion

        #region Helper: Dropping of completed containers

        /// <summary>
        /// Pops levels until the top one is the entry's parent container, compared by reference.
        /// The popped levels are finished because the walk has left them. The parent must be on the
        /// stack, since Peek on an empty Stack throws InvalidOperationException.
        /// </summary>
        private static void DropCompletedContainers(Stack<DifferenceLevel> levels, IContainerComparisonEntry containerEntry)
        {
            var containerToCheck = containerEntry.Container;
            while (!ReferenceEquals(containerToCheck, levels.Peek().Container))
            {
                levels.Pop();
            }
        }

        #endregion

        #region Helper: Create container difference entry

        /// <summary>
        /// Builds a container row without adding it to the list. Callers decide when the row
        /// becomes visible.
        /// </summary>
        private static DifferenceEntry CreateContainerDifferenceEntry(int depth, IContainerComparisonEntry containerEntry)
        {
            var viewModel = new DifferenceEntry(depth, containerEntry.ReferenceContainer);

            for (int i = 0; i < containerEntry.CompareSetContainers.Length; i++)
            {
                // A null slot is shown as an empty placeholder without a difference mark; all
                // other slots are marked different.
                bool isNullDifference = containerEntry.CompareSetContainers[i] == null;
                if (isNullDifference)
                {
                    viewModel.AddComparisonValue(new ComparisonValue(false, new EmptyEditState()));
                }
                else
                {
                    viewModel.AddComparisonValue(new ComparisonValue(true, containerEntry.CompareSetContainers[i]));
                }
            }

            return viewModel;
        }

        #endregion

        #region Helper: Expanding of paths

        /// <summary>
        /// Appends the rows of all hidden levels from the bottom of the stack up to the top, so
        /// parents land before children. Stack.ToArray lists the top first, which is why the loop
        /// runs backwards, and baseLevel 1 skips the root at the last index. Example: a stack of
        /// root, A, B gives [B, A, root]; with baseLevel 1 the loop runs i = 1, 0 and appends A and
        /// then B if they are still hidden.
        /// </summary>
        private void MakePathVisible(Stack<DifferenceLevel> levels, int baseLevel)
        {
            var levelsToCheck = levels.ToArray();
            for (int i = levelsToCheck.Length - 1 - baseLevel; i >= 0; i--)
            {
                var level = levelsToCheck[i];

                // The Visible flag stops a level's row from being added twice when several
                // differences share the same ancestors.
                if (!level.Visible)
                {
                    m_Differences.Add(level.ViewModel);
                    level.Visible = true;
                }
            }
        }

        #endregion

        #region Helper class: DifferenceLevel

        /// <summary>
        /// One open container on the walk. It holds the edit state that child entries' Container is
        /// matched against, its prepared row, and whether that row is already in the list.
        /// </summary>
        private class DifferenceLevel
        {
            public IEditState Container { get; private set; }

            public DifferenceEntry ViewModel { get; private set; }

            public bool Visible { get; set; }

            public DifferenceLevel(IEditState container, DifferenceEntry viewModel)
            {
                this.Container = container;
                this.ViewModel = viewModel;
            }
        }

        #endregion

        #region Helper class: EmptyEditState

        /// <summary>
        /// Placeholder for an empty compare slot. It is named with the localized CommonNotAvailable
        /// text, its IsChanged, DiffersFromDefaultValue, HasErrorMessages and HasDifferences are
        /// all false, its collections are empty, and it offers no differences table and no compare
        /// items.
        /// </summary>
        private class EmptyEditState : IEditState
        {
            /// <summary>
            /// Returns the placeholder itself instead of null.
            /// </summary>
            public IEditState Parent
            {
                get
                {
                    return this;
                }
            }

            public string LocalizedName
            {
                get
                {
                    return UI.CommonNotAvailable;
                }
            }

            public string LocalizedDescription
            {
                get
                {
                    return string.Empty;
                }
            }

            #region State

            public bool IsChanged
            {
                get
                {
                    return false;
                }
            }

            public bool DiffersFromDefaultValue
            {
                get
                {
                    return false;
                }
            }

            #endregion

            #region Errors

            public bool HasErrorMessages
            {
                get
                {
                    return false;
                }
            }

            public IEnumerable<string> ErrorMessages
            {
                get
                {
                    return System.Linq.Enumerable.Empty<string>();
                }
            }

            public event System.EventHandler ErrorMessagesChanged;
            protected virtual void OnErrorMessagesChanged()
            {
                var handler = this.ErrorMessagesChanged;
                if (handler != null)
                {
                    handler(this, System.EventArgs.Empty);
                }
            }

            #endregion

            #region Differences

            public bool HasDifferences
            {
                get
                {
                    return false;
                }
            }

            public IEnumerable<IComparisonEntry> ComparisonResults
            {
                get
                {
                    return System.Linq.Enumerable.Empty<IComparisonEntry>();
                }
            }

            public IEnumerable<IComparisonEntry> Differences
            {
                get
                {
                    return System.Linq.Enumerable.Empty<IComparisonEntry>();
                }
            }

            #endregion

            public IDifferencesTable CalculateDifferences()
            {
                return null;
            }

            public bool ExistsCompareItem(int compareIndex)
            {
                return false;
            }

            public event System.EventHandler IsChangedChanged;

            protected virtual void OnIsChangedChanged()
            {
                var handler = this.IsChangedChanged;
                if (handler != null)
                {
                    handler(this, System.EventArgs.Empty);
                }
            }

            public event System.EventHandler DiffersFromDefaultValueChanged;

            protected virtual void OnDiffersFromDefaultValueChanged()
            {
                var handler = this.DiffersFromDefaultValueChanged;
                if (handler != null)
                {
                    handler(this, System.EventArgs.Empty);
                }
            }

            public event System.EventHandler HasDifferencesChanged;

            protected virtual void OnHasDifferencesChanged()
            {
                var handler = this.HasDifferencesChanged;
                if (handler != null)
                {
                    handler(this, System.EventArgs.Empty);
                }
            }

            public event System.EventHandler DifferencesChanged;

            protected virtual void OnDifferencesChanged()
            {
                var handler = this.DifferencesChanged;
                if (handler != null)
                {
                    handler(this, System.EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Rows in display order, filled only while the constructor runs.
        /// </summary>
        private readonly List<DifferenceEntry> m_Differences;

        #endregion // Attributes
    }
}
