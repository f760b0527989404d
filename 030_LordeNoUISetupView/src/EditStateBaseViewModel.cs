/*
 * Supplies a view model over an IEditState that exposes its localized name and description, and
 * reports no default, minimum or maximum value; subclasses override those virtual members where a
 * value has them. In the designer each text getter returns a fixed placeholder instead of reading
 * the edit state.
 */
using System.ComponentModel;
using System.Windows;
using LordeNo.Contracts.Logic;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
    /// <summary>
    /// Base class for non settable value
    /// </summary>
    public class EditStateBaseViewModel : ViewModelBase
    {
        private readonly IEditState m_EditState;
        protected EditStateBaseViewModel(IEditState editState) : base("")
        {
            m_EditState = editState;
        }

        /// <summary>
        /// Display name of the ValueBase.
        /// </summary>
        public virtual string LocalizedName
        {
            get
            {
                // A fresh DependencyObject is enough for the designer check; in the designer a
                // placeholder is returned and the edit state is not read.
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return "LocalizedName";
                }
                    return m_EditState.LocalizedName;
            }
        }

        /// <summary>
        /// Description of the ValueBase.
        /// </summary>
        public virtual string LocalizedDescription
        {
            get 
            {
                if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                {
                    return "LocalizedDescription";
                }
                
                // A missing description is only logged, on every read of this getter, and the null
                // or empty value is still returned to the binding.
                if (string.IsNullOrEmpty(m_EditState.LocalizedDescription))
                {
                    s_BaseLog.LogWarning(string.Format("LocalizedDescription missing for {0}", LocalizedName));
                }
                
                return m_EditState.LocalizedDescription; 
            }
        }

        /// <summary>
        /// These defaults describe a value without a default or limits: the flags are false and the
        /// texts are empty.
        /// </summary>
        public virtual bool HasDefaultValue
        {
            get { return false; }
        }

        public virtual bool HasMinMaxValue
        {
            get { return  false; }
        }

        public virtual string DefaultValueText
        {
            get { return string.Empty; }
        }

        public virtual string MinValueText
        {
            get { return string.Empty; }
        }

        public virtual string MaxValueText
        {
            get { return string.Empty; }
        }

        public virtual bool DiffersFromDefaultValue
        {
            get { return false; }
        }
    }
}
