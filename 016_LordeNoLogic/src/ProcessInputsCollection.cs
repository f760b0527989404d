/*
 * Groups a transmitter's process inputs into four typed child collections: binary, current,
 * temperature and voltage. All four are built from the same set of physical inputs. The
 * constructor creates the four collections, registers them as child items, and then copies every
 * input they hold into one flat set for callers that need all inputs at once. After construction,
 * the class only exposes these objects.
 */
namespace LordeNo.Logic
{
    using LordeNo.Contracts.DataSource;
    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;
    using System.Collections.Generic;

    public class ProcessInputsCollection : TransmitterItemContainerBase, ILogicProcessInputs, IEditState
    {
        private readonly ILogicBinaryInputs m_BinaryInputs;
        private readonly ILogicCurrentInputs m_CurrentInputs;
        private readonly ILogicTemperatureInputs m_TemperatureInputs;
        private readonly ILogicVoltageInputs m_VoltageInputs;
        /// <summary>
        /// A flat cache of the inputs from all four collections. It is filled once in the
        /// constructor and is not updated here afterwards.
        /// </summary>
        private readonly HashSet<ILogicProcessInput> m_AllProcessInputs;

        public ProcessInputsCollection(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IEnumerable<IProcessInput> physicalInputs, ILogicDisplayAndEdits displayAndEditSettings, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            this.m_AllProcessInputs = new HashSet<ILogicProcessInput>();

            // BinaryInputs
            LocalizationInfo lui = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTreeViewBinaryInputs);
            // Each collection receives the full physicalInputs sequence. Only the current,
            // temperature and voltage collections also get the unit selector, and only the
            // temperature collection gets the display and edit settings.
            this.m_BinaryInputs = new BinaryInputsCollection(this, lui, physicalInputs);

            // CurrentInputs
            lui = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTreeViewCurrentInputs);
            this.m_CurrentInputs = new CurrentInputsCollection(this, lui, physicalInputs, unitSelector);

            // TemperatureInputs
            lui = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTreeViewTemperatureInputs);
            this.m_TemperatureInputs = new TemperatureInputsCollection(this, lui, physicalInputs, displayAndEditSettings, unitSelector);

            // VoltageInputs
            lui = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewTreeViewVoltageInputs);
            this.m_VoltageInputs = new VoltageInputsCollection(this, lui, physicalInputs, unitSelector);

            // Registers the four collections as child items, in the same order they were built.
            this.AddItem(this.m_BinaryInputs);
            this.AddItem(this.m_CurrentInputs);
            this.AddItem(this.m_TemperatureInputs);
            this.AddItem(this.m_VoltageInputs);

            #region Cache all ProcessInputs in one collection

            // The collections must exist before these loops read their contents. Because this is a
            // HashSet, an input object found in more than one collection is stored only once.
            foreach (var bi in this.m_BinaryInputs.BinaryInputs)
                this.m_AllProcessInputs.Add(bi);

            foreach (var ci in this.m_CurrentInputs.CurrentInputs)
                this.m_AllProcessInputs.Add(ci);

            foreach (var ti in this.m_TemperatureInputs.TemperatureInputs)
                this.m_AllProcessInputs.Add(ti);

            foreach (var vi in this.m_VoltageInputs.VoltageInputs)
                this.m_AllProcessInputs.Add(vi);

            #endregion
        }

        /// <summary>
        /// Returns the cached set itself rather than a copy, and the order of enumeration is not
        /// defined.
        /// </summary>
        public IEnumerable<ILogicProcessInput> AllProcessInputs { get { return m_AllProcessInputs; } }

        public ILogicBinaryInputs BinaryInputs
        {
            get
            {
                return this.m_BinaryInputs;
            }
        }

        public ILogicCurrentInputs CurrentInputs
        {
            get
            {
                return this.m_CurrentInputs;
            }
        }

        public ILogicTemperatureInputs TemperatureInputs
        {
            get
            {
                return this.m_TemperatureInputs;
            }
        }

        public ILogicVoltageInputs VoltageInputs
        {
            get
            {
                return this.m_VoltageInputs;
            }
        }
    }
}
