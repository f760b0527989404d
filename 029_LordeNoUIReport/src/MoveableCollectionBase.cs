/*
 * Supplies an observable, reorderable list with add, delete, move-up and move-down commands for
 * derived settings view models. Adding an item subscribes to its property changes and removing it
 * unsubscribes, so a derived class hears about per-item edits through ItemChanged. Each command
 * that changes the list then calls the abstract CollectionChanged hook; direct collection edits by
 * derived code do not. T needs a public parameterless constructor because adding creates items
 * with new T().
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;
using System.Windows.Input;

namespace LordeNo.UI.Report
{
    public abstract class MoveableCollectionBase<T> : SelectionViewModelBase
        where T : class, INotifyPropertyChanged, new()
    {
        public ICommand AddCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand MoveUpCommand { get; private set; }
        public ICommand MoveDownCommand { get; private set; }

        protected ObservableCollection<T> m_Collection;
        private IEditableCollectionView m_EditableCollectionView;

        public ObservableCollection<T> Collection
        {
            get
            {
                return m_Collection;
            }
            // Moving the handler from the old collection to the new one stops a replaced
            // collection's events from reaching this instance. A null value leaves no subscription
            // and no view.
            private set
            {
                if (m_Collection == value)
                {
                    return;
                }

                if (m_Collection != null)
                {
                    m_Collection.CollectionChanged -= CollectionChanged;
                }

                m_Collection = value;
                if (m_Collection == null)
                {
                    return;
                }

                m_Collection.CollectionChanged += CollectionChanged;
                // Cast to the editable interface so that CommitEditableCollectionView can commit
                // pending edits on this collection's default view.
                m_EditableCollectionView = (IEditableCollectionView) CollectionViewSource.GetDefaultView(m_Collection);

                OnPropertyChanged(() => Collection);
            }
        }

        protected MoveableCollectionBase()
            :base("")
        {
            AddCommand = new RelayCommandWithParameter(OnAdd, OnCanAdd, Logic.ApplicationReportManager);
            DeleteCommand = new RelayCommandWithParameter(OnDelete, OnCanDelete, Logic.ApplicationReportManager);
            MoveUpCommand = new RelayCommandWithParameter(OnMoveUp, OnCanMoveUp, Logic.ApplicationReportManager);
            MoveDownCommand = new RelayCommandWithParameter(OnMoveDown, OnCanMoveDown, Logic.ApplicationReportManager);

            Collection = new ObservableCollection<T>();
        }

        /// <summary>
        /// Removes items one at a time so that each removal carries the old item and its property
        /// handler is detached. Clear would raise a reset without old items and leave the handlers
        /// attached.
        /// </summary>
        protected void ClearCollection()
        {
            while (m_Collection.Any())
            {
                m_Collection.RemoveAt(0);                
            }            
        }
        public void CommitEditableCollectionView()
        {
            m_EditableCollectionView.CommitEdit();
        }

        protected abstract void ItemChanged(T item, string property);
        protected abstract void CollectionChanged();

        /// <summary>
        /// Handles the collection's own event; its signature selects it over the parameterless hook
        /// of the same name. It only manages item subscriptions.
        /// </summary>
        private void CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (T newItem in e.NewItems)
                {
                    newItem.PropertyChanged += ItemPropertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (T oldItem in e.OldItems)
                {
                    oldItem.PropertyChanged -= ItemPropertyChanged;
                }
            }
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A sender that is not a T arrives as null.
            ItemChanged(sender as T, e.PropertyName);
        }

        private void OnAdd(object parameter)
        {
            // Adding raises the collection event first, which subscribes the new item, and then
            // the derived hook runs.
            m_Collection.Add(new T());
            CollectionChanged();
        }
        private bool OnCanAdd(object parameter)
        {
            return true;
        }
        private void OnDelete(object parameter)
        {
            var old = parameter as T;
            if (old == null)
            {
                return;
            }

            m_Collection.Remove(old);
            CollectionChanged();
        }
        private bool OnCanDelete(object parameter)
        {
            var toDelete = parameter as T;
            if (toDelete == null)
            {
                return false;
            }

            return true;
        }

        private void OnMoveUp(object parameter)
        {
            var toMove = parameter as T;
            if (toMove == null)
            {
                return;
            }

            // The first item cannot move up, so index 0 returns without a change or a
            // notification.
            var currentIndex = m_Collection.IndexOf(toMove);
            if (currentIndex == 0)
            {
                return;
            }

            m_Collection.Move(currentIndex, currentIndex - 1);
            CollectionChanged();
        }
        /// <summary>
        /// Disabled for a non-T parameter, an empty list or the first item.
        /// </summary>
        private bool OnCanMoveUp(object parameter)
        {
            var toMove = parameter as T;
            if (toMove == null)
            {
                return false;
            }

            if (!m_Collection.Any())
            {
                return false;
            }

            if (m_Collection.First() == toMove)
            {
                return false;
            }

            return true;
        }

        private void OnMoveDown(object parameter)
        {
            var toMove = parameter as T;
            if (toMove == null)
            {
                return;
            }

            var currentIndex = m_Collection.IndexOf(toMove);
            // Count minus 2 is the last index that can still move down; with 3 items, index 2
            // exceeds 1 and returns.
            if (currentIndex > m_Collection.Count - 2)
            {
                return;
            }

            m_Collection.Move(currentIndex, currentIndex + 1);
            CollectionChanged();
        }
        private bool OnCanMoveDown(object parameter)
        {
            var toMove = parameter as T;
            if (toMove == null)
            {
                return false;
            }

            if (!m_Collection.Any())
            {
                return false;
            }

            if (m_Collection.Last() == toMove)
            {
                return false;
            }

            return true;
        }

    }
}
