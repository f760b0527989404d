/*
 * Base class for bindable objects: it raises INotifyPropertyChanged.PropertyChanged through
 * several overloads, taking an explicit name list, the caller's member name, a property-access
 * lambda or ready-made event args. A debug-only check throws when a name is not a public property
 * of the runtime type.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace LordeNo.UI.Common
{
    /// <summary>
    /// 数据绑定对象基类
    /// </summary>
    public class NotifyBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 通过属性名通知属性发生变更（不支持无法静态确定的更新）
        /// </summary>
        /// <param name="propertyName">属性名</param>
        /// <param name="moreProperties">更多属性名</param>
        public void OnPropertyChanged(string propertyName, params string[] moreProperties)
        {
            if (PropertyChanged != null)
            {
                // Each name goes through the event-args overload, so every name raises its own
                // event, starting with propertyName and then moreProperties in order.
                this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

                // Params normally arrives as an empty array, but a caller can still pass an
                // explicit null array.
                if (moreProperties != null)
                {
                    foreach (string s in moreProperties)
                    {
                        this.OnPropertyChanged(new PropertyChangedEventArgs(s));
                    }
                }
            }
        }

        /// <summary>
        /// 通知全部属性进行属性值刷新
        /// </summary>
        public void OnPropertyChangedAll()
        {
            // Data binding conventionally reads a null property name as "every property changed".
            this.OnPropertyChanged(new PropertyChangedEventArgs(null));
        }

        /// <summary>
        /// 通过属性修改事件变量通知属性发生变更
        /// </summary>
        /// <param name="e">属性修改事件变量</param>
        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        } 

        /// <summary>
        /// 通知属性发生变更
        /// </summary>
        /// <param name="callerName">属性名（可以使用CallerMemberName无需进行指定）</param>
        public void OnPropertyChanged([CallerMemberName] string callerName = "")
        {
            if (PropertyChanged != null)
            {
                // When called from a property setter with no argument, CallerMemberName supplies
                // that property's name; an explicit argument overrides it.
                this.PropertyChanged(this, new PropertyChangedEventArgs(callerName));
            }
        }

        /// <summary>
        /// 使用强类型通知属性发生变更（弃用）
        /// </summary>
        /// <typeparam name="T">强类型</typeparam>
        /// <param name="exp">强类型表达式 " () => this.PropertyName "</param>
        protected void OnPropertyChanged<T>(Expression<Func<T>> exp)
        {
            // The cast throws InvalidCastException unless the lambda body is a plain member
            // access; for example, () => this.Title yields "Title".
            var me = (MemberExpression)exp.Body;
            var propertyName = me.Member.Name;
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Calls to this method are compiled only when DEBUG is defined. A null name passes,
        /// matching the "every property" case.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (propertyName != null && TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                string msg = "Type " + this.GetType() + " does not have public property " + propertyName;
                throw new DataException(msg);
            }
        }
    }
}
