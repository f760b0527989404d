using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Common;

namespace LordeNo.DataSource.ArmFluxus
{
    /// <summary>
    /// A default value given by the program (not by the device), fixed or taken from a function on
    /// each read.
    /// </summary>
    internal class CustomDefaultContainer<T> : IDefaultContainer<T>
    {
        private readonly Func<T> m_Default;

        public CustomDefaultContainer(T defaultValue)
        {
            m_Default = () => defaultValue;
        }

        public CustomDefaultContainer(Func<T> defaultValue)
        {
            m_Default = defaultValue;
        }

        public T Default { get { return m_Default(); } }
    }

    /// <summary>
    /// Fixed bounds given by the program (not by the device).
    /// </summary>
    internal class CustomMinMaxContainer<T> : IMinMaxContainer<T>
    {
        public CustomMinMaxContainer(T minValue, T maxValue, bool user)
        {
            MinValue = minValue;
            MaxValue = maxValue;
            User = user;
        }

        public T MinValue { get; private set; }
        public T MaxValue { get; private set; }
        public bool User { get; private set; }

        public IMinMaxContainer<double> AsDouble
        {
            get { return new CustomMinMaxContainer<double>(Convert.ToDouble(MinValue), Convert.ToDouble(MaxValue), User); }
        }
    }

    /// <summary>
    /// Several bounds for one value: the lowest minimum and the highest maximum of them, read on
    /// each access.
    /// </summary>
    internal class MinMaxContainerCombo<T> : IMinMaxContainer<T>
    {
        private readonly IMinMaxContainer<T>[] m_Containers;

        public MinMaxContainerCombo(params IMinMaxContainer<T>[] containers)
        {
            m_Containers = containers;
        }

        public T MinValue { get { return m_Containers.Select(c => c.MinValue).Min(); } }
        public T MaxValue { get { return m_Containers.Select(c => c.MaxValue).Max(); } }
        public bool User { get { return m_Containers.Any(c => c.User); } }
    }
}
