/*
 * Groups the material, fluid and transducer definitions under one branch whose parent is the logic
 * setup. The constructor keeps the setup and fixes the user limits at 32 fluids and 16 materials.
 * It then builds the three definition branches, passing each this container and the shared unit
 * selector, and registers them in that order. Public members return the branches as interfaces.
 * Internal members return the concrete types, the limits and the setup for use inside the
 * assembly.
 */
#region Using Directives

using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using LordeNo.Localization.UI;
using LordeNo.Logic.Contracts;

#endregion

namespace LordeNo.Logic
{
    public class LogicDefinitions : TransmitterItemContainerBase, ILogicDefinitions
    {
        private readonly LogicSetup m_LogicSetup;
        private readonly MaterialDefinitions m_Materials;
        private readonly FluidDefinitions m_Fluids;
        private readonly TransducerDefinitions m_Transducers;

        public LogicDefinitions(LogicSetup setup, LocalizationInfo nameLocalizationInfo,
                                TransmitterUnitSelector unitSelector)
            : base(setup, nameLocalizationInfo, true)
        {
            // The setup is passed to the base as the parent container and is also kept here so
            // that LogicSetup can return it with its concrete type.
            m_LogicSetup = setup;

            // The private setters are assigned only here in the shown code, so both limits stay at
            // 32 and 16 for the object's lifetime.
            MaxUserFluidsCount = 32u;
            MaxUserMaterialsCount = 16u;

            var materialsHeadline = new LocalizationInfo(() => UI.SetupViewTreeViewMaterials);
            var mediaHeadline = new LocalizationInfo(() => UI.SetupViewTreeViewMedia);
            var transducersHeadline = new LocalizationInfo(() => UI.SetupViewTreeViewTransducers);

            m_Materials = new MaterialDefinitions(this, materialsHeadline, unitSelector);
            m_Fluids = new FluidDefinitions(this, mediaHeadline, unitSelector);
            m_Transducers = new TransducerDefinitions(this, transducersHeadline, unitSelector);

            // Materials, media and transducers are registered in this order, matching their
            // construction order.
            AddItem(m_Materials);
            AddItem(m_Fluids);
            AddItem(m_Transducers);
        }

        #region Interface Members

        /// <summary>
        /// Materials
        /// </summary>
        public IMaterialDefinitions Materials
        {
            get { return m_Materials; }
        }

        /// <summary>
        /// Fluids
        /// </summary>
        public IFluidDefinitions Fluids
        {
            get { return m_Fluids; }
        }

        /// <summary>
        /// Transducers
        /// </summary>
        public ITransducerDefinitions Transducers
        {
            get { return m_Transducers; }
        }

        #endregion

        #region Internals

        /// <summary>
        /// Max amount of fluids the transmitter supports
        /// </summary>
        internal uint MaxUserFluidsCount { get; private set; }

        /// <summary>
        /// Max amount of materials the transmitter supports
        /// </summary>
        internal uint MaxUserMaterialsCount { get; private set; }

        /// <summary>
        /// These internal accessors return the same instances as the public ones, but typed
        /// concretely, so members not on the interfaces can be reached.
        /// </summary>
        internal LogicSetup LogicSetup
        {
            get { return m_LogicSetup; }
        }

        internal MaterialDefinitions MaterialDefinitions
        {
            get { return m_Materials; }
        }

        internal FluidDefinitions FluidDefinitions
        {
            get { return m_Fluids; }
        }

        internal TransducerDefinitions TransducerDefinitions
        {
            get { return m_Transducers; }
        }

        #endregion
    }
}
