/*
 * Keeps built-in device bounds, usage defaults and value defaults, one container per id, each
 * registered in a static list of its kind. Loading a device's MMEX, DUSG or DVAL items overwrites
 * the current values through the Apply methods, and the Restore methods bring back the built-in
 * values. The As* properties return thin views whose delegates read the container's current field
 * on each access. A view handed out earlier therefore follows every later Apply or Restore.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.ArmFluxus.Raw;

namespace LordeNo.DataSource.Fluxus
{
    /// <summary>
    /// Device bounds of one value (tExMinMaxBounds id), built in and replaced by the MMEX blob of a
    /// device; the built-in bounds are kept as backup. Every instance is listed in AllDefaults.
    /// The As* views read the current bounds on each access.
    /// </summary>
    internal abstract class MinMaxContainerBase
    {
        /// <summary>
        /// Filled by every constructor and never emptied; AllDefaults returns this list itself.
        /// </summary>
        private static readonly List<MinMaxContainerBase> s_AllDefaults = new List<MinMaxContainerBase>();
        private readonly double m_BackupMin;
        private readonly double m_BackupMax;
        protected double m_Min;
        protected double m_Max;

        protected MinMaxContainerBase(tExMinMaxBounds type, double min, double max)
        {
            Type = type;
            // The constructor arguments are kept apart, so RestoreBackupValues can undo an Apply.
            m_Min = m_BackupMin = min;
            m_Max = m_BackupMax = max;
            lock (s_AllDefaults)
                s_AllDefaults.Add(this);
        }

        public static IEnumerable<MinMaxContainerBase> AllDefaults { get { return s_AllDefaults; } }

        public tExMinMaxBounds Type { get; private set; }

        /// <summary>
        /// Each call builds a new view, but the view reads m_Min and m_Max live rather than copying
        /// them.
        /// </summary>
        public IMinMaxContainer<double> AsDouble { get { return new View<double>(() => m_Min, () => m_Max); } }
        /// <summary>
        /// The cast truncates on each read, e.g. bounds 0.5 and 9.9 read as 0 and 9.
        /// </summary>
        public IMinMaxContainer<int> AsInt { get { return new View<int>(() => (int)m_Min, () => (int)m_Max); } }
        public IMinMaxContainer<uint> AsUInt { get { return new View<uint>(() => (uint)m_Min, () => (uint)m_Max); } }
        public IMinMaxContainer<ushort> AsUShort { get { return new View<ushort>(() => (ushort)m_Min, () => (ushort)m_Max); } }
        public IMinMaxContainer<byte> AsByte { get { return new View<byte>(() => (byte)m_Min, () => (byte)m_Max); } }

        public abstract void ApplyMinMaxFromFluxus(tBI_ExMinMaxBoundsItem item);

        public void RestoreBackupValues()
        {
            m_Min = m_BackupMin;
            m_Max = m_BackupMax;
        }

        private class View<T> : IMinMaxContainer<T>
        {
            private readonly Func<T> m_Min;
            private readonly Func<T> m_Max;

            public View(Func<T> min, Func<T> max)
            {
                m_Min = min;
                m_Max = max;
            }

            public T MinValue { get { return m_Min(); } }
            public T MaxValue { get { return m_Max(); } }
            /// <summary>
            /// Device bounds are never marked as user bounds.
            /// </summary>
            public bool User { get { return false; } }
        }
    }

    internal class MinMaxFloatContainer : MinMaxContainerBase
    {
        public MinMaxFloatContainer(tExMinMaxBounds type, float min, float max) : base(type, min, max) { }

        public override void ApplyMinMaxFromFluxus(tBI_ExMinMaxBoundsItem item)
        {
            // The float bounds of the item become the current bounds, stored as double.
            m_Min = item.Bounds.AsFloat.ExMin;
            m_Max = item.Bounds.AsFloat.ExMax;
        }
    }

    internal class MinMaxIntContainer : MinMaxContainerBase
    {
        public MinMaxIntContainer(tExMinMaxBounds type, int min, int max) : base(type, min, max) { }

        public override void ApplyMinMaxFromFluxus(tBI_ExMinMaxBoundsItem item)
        {
            // Same as the float variant, but it reads the item's bounds as int.
            m_Min = item.Bounds.AsInt.ExMin;
            m_Max = item.Bounds.AsInt.ExMax;
        }
    }

    /// <summary>
    /// Factory default usage (on/off) of one function (tFactoryDefaultUsages id), built in and
    /// replaced by the DUSG blob of a device; unknown (FactoryDefault) when the device does not name
    /// it. Every instance is listed in AllDefaults.
    /// </summary>
    internal class UsageDefaultContainer
    {
        private static readonly List<UsageDefaultContainer> s_AllDefaults = new List<UsageDefaultContainer>();
        private readonly EUsage m_Backup;
        private EUsage m_Usage;

        public UsageDefaultContainer(tFactoryDefaultUsages type, EUsage defaultUsage)
        {
            Type = type;
            // Current usage and backup both start at the built-in usage.
            m_Usage = m_Backup = defaultUsage;
            lock (s_AllDefaults)
                s_AllDefaults.Add(this);
        }

        public static IEnumerable<UsageDefaultContainer> AllDefaults { get { return s_AllDefaults; } }

        public tFactoryDefaultUsages Type { get; private set; }

        /// <summary>
        /// Like the bound views, these read m_Usage on each access, so they follow later changes.
        /// </summary>
        public IDefaultContainer<EUsage> AsEUsage { get { return new CustomDefaultContainer<EUsage>(() => m_Usage); } }
        /// <summary>
        /// True only for On; Off and FactoryDefault both give false.
        /// </summary>
        public IDefaultContainer<bool> AsBool { get { return new CustomDefaultContainer<bool>(() => m_Usage == EUsage.On); } }

        public virtual void ApplyUsageDefaultFromFluxus(tBI_FactoryDefaultUsageItem usageDefaultItem)
        {
            switch (usageDefaultItem.Usage)
            {
                // On and OnDefault both become On; the matching pair below becomes Off.
                case tEnumUsage.EnumUsageOn:
                case tEnumUsage.EnumUsageOnDefault:
                    m_Usage = EUsage.On;
                    break;
                case tEnumUsage.EnumUsageOff:
                case tEnumUsage.EnumUsageOffDefault:
                    m_Usage = EUsage.Off;
                    break;
                default:
                    // Any other item value leaves the usage unknown.
                    m_Usage = EUsage.FactoryDefault;
                    break;
            }
        }

        public virtual void SetToUnknown()
        {
            // Marks the usage unknown without touching the backup.
            m_Usage = EUsage.FactoryDefault;
        }

        public void RestoreFromBackup()
        {
            m_Usage = m_Backup;
        }
    }

    /// <summary>
    /// Factory default value of one setting (tFactoryDefaultValues id), built in and replaced by the
    /// DVAL blob of a device; the built-in value is kept as backup. Every instance is listed in
    /// AllDefaults.
    /// </summary>
    internal abstract class ValueDefaultContainerBase
    {
        private static readonly List<ValueDefaultContainerBase> s_AllDefaults = new List<ValueDefaultContainerBase>();
        private readonly double m_Backup;
        protected double m_Value;

        protected ValueDefaultContainerBase(tFactoryDefaultValues type, double value)
        {
            Type = type;
            // Current value and backup both start at the built-in value.
            m_Value = m_Backup = value;
            lock (s_AllDefaults)
                s_AllDefaults.Add(this);
        }

        public static IEnumerable<ValueDefaultContainerBase> AllDefaults { get { return s_AllDefaults; } }

        public tFactoryDefaultValues Type { get; private set; }

        public IDefaultContainer<double> AsDouble { get { return new CustomDefaultContainer<double>(() => m_Value); } }
        /// <summary>
        /// Casts on each read, e.g. a stored 3.7 reads as 3 through AsInt and as 3.7 through
        /// AsDouble.
        /// </summary>
        public IDefaultContainer<int> AsInt { get { return new CustomDefaultContainer<int>(() => (int)m_Value); } }
        public IDefaultContainer<uint> AsUInt { get { return new CustomDefaultContainer<uint>(() => (uint)m_Value); } }
        public IDefaultContainer<ushort> AsUShort { get { return new CustomDefaultContainer<ushort>(() => (ushort)m_Value); } }
        public IDefaultContainer<byte> AsByte { get { return new CustomDefaultContainer<byte>(() => (byte)m_Value); } }

        public abstract void ApplyValueDefaultFromFluxus(tBI_FactoryDefaultValueItem item);

        public void RestoreFromBackup()
        {
            m_Value = m_Backup;
        }
    }

    internal class IntValueDefault : ValueDefaultContainerBase
    {
        public IntValueDefault(tFactoryDefaultValues type, int value) : base(type, value) { }

        public override void ApplyValueDefaultFromFluxus(tBI_FactoryDefaultValueItem item)
        {
            // Takes the item's value as int; later reads see it through every view.
            m_Value = item.Value.AsInt;
        }
    }

    internal class FloatValueDefault : ValueDefaultContainerBase
    {
        public FloatValueDefault(tFactoryDefaultValues type, float value) : base(type, value) { }

        public override void ApplyValueDefaultFromFluxus(tBI_FactoryDefaultValueItem item)
        {
            // Takes the item's value as float, stored as double.
            m_Value = item.Value.AsFloat;
        }
    }
}
