/*
 * One snap slot in the report: a slot number (Id), whether the slot is shown (Include), and the
 * position of the chosen snapshot in the device's snap list (Index). Each setter raises
 * PropertyChanged only when the value really changes. This matters because SnapsViewModel treats
 * any change notification from a slot as a manual edit.
 */
using LordeNo.UI.Common;

namespace LordeNo.UI.Report
{
    public class SnapData : SelectionViewModelBase
    {
        private int m_Id;
        private bool m_Include;
        private int m_Index;

        public SnapData(int id, bool include, int index) : base("")
        {
            m_Id = id;
            m_Include = include;
            m_Index = index;
        }

        /// <summary>
        /// SnapsViewModel assigns 1-based slot numbers, so the first slot has Id 1.
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set
            {
                if (value == m_Id)
                {
                    return;
                }
                m_Id = value;
                OnPropertyChanged(() => Id);
            }
        }

        public bool Include
        {
            get { return m_Include; }
            set
            {
                if (value == m_Include)
                {
                    return;
                }
                m_Include = value;
                OnPropertyChanged(() => Include);
            }
        }

        public int Index
        {
            get { return m_Index; }
            set
            {
                if (value == m_Index)
                {
                    return;
                }
                m_Index = value;
                OnPropertyChanged(() => Index);
            }
        }
    }
}
