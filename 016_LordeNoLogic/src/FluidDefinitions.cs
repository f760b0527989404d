/*
 * Holds a setup's fluid definitions: one user-fluids collection built in the constructor, and a
 * list of other fluids that grows through the Add overloads. Each added fluid is tracked in the
 * full list and in a pending list. Undo uses the pending list to take back the fluids added since
 * the last Apply, and Apply just clears it. Changes to either part are reported through the
 * OtherFluidsChanged and UserFluidsChanged events.
 */
namespace LordeNo.Logic
{
    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;
    using LordeNo.Logic.Models.Setup.Definitions;
    using System.Collections.Generic;
    using System;
    using System.Linq;

    public class FluidDefinitions : TransmitterItemContainerBase, IFluidDefinitions, IEditState
    {
        private readonly TransmitterUnitSelector m_UnitSelector;
        private readonly List<ILogicOtherFluid> m_OtherFluids;
        /// <summary>
        /// Holds the fluids added since the last Apply. Apply clears it, and Undo drains it,
        /// removing the same fluids from m_OtherFluids.
        /// </summary>
        private readonly List<ILogicOtherFluid> m_UnappliedOtherFluids;
        private readonly UserFluidsCollection m_LogicUserFluids;

        public FluidDefinitions(LogicDefinitions container, LocalizationInfo nameLocalizationInfo, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            this.AreFluidDefinitionsChanged = false;
            
            this.Definitions = container;
            this.m_UnitSelector = unitSelector;
            this.m_OtherFluids = new List<ILogicOtherFluid>();

            this.m_UnappliedOtherFluids = new List<ILogicOtherFluid>();
            LocalizationInfo lui = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewUserMedia);
            this.m_LogicUserFluids = new UserFluidsCollection(this, lui, container.LogicSetup);
            // Passes the collection's change notification on as this object's UserFluidsChanged,
            // with this object as the sender.
            this.m_LogicUserFluids.UserFluidsChanged += (sender, args) => this.SignalUserFluidsChanged();
            this.AddItem(this.m_LogicUserFluids);
        }

        public IList<ILogicOtherFluid> OtherFluids
        {
            get
            {
                // Returns a read-only wrapper over the live list, so callers see later additions
                // and removals but cannot change the list.
                return this.m_OtherFluids.AsReadOnly();
            }
        }

        public ILogicUserFluids UserFluids
        {
            get
            {
                return this.m_LogicUserFluids;
            }
        }

        internal LogicDefinitions Definitions
        {
            get;
            private set;
        }

        internal bool AreFluidDefinitionsChanged
        {
            get;
            set;
        }

        #region Events
        /// <summary>
        /// Starts with an empty handler, so the Signal methods can invoke the events without a null
        /// check.
        /// </summary>
        public event EventHandler OtherFluidsChanged = delegate { };

        public event EventHandler UserFluidsChanged = delegate { };

        #endregion

        public override void Apply()
        {
            this.m_UnappliedOtherFluids.Clear();
            base.Apply();
        }

        public override void Undo()
        {
            // Captured before the loop so that OtherFluidsChanged fires once, and only if there
            // was something to take back.
            bool updateTotal = this.m_UnappliedOtherFluids.Any();
            while (this.m_UnappliedOtherFluids.Any())
            {
                OtherFluid otherUserMedium = this.m_UnappliedOtherFluids.First() as OtherFluid;
                if (otherUserMedium != null)
                {
                    this.m_UnappliedOtherFluids.Remove(otherUserMedium);
                    this.m_OtherFluids.Remove(otherUserMedium);
                    // Removes the fluid's rules and its item entry as well, reversing the setup
                    // done in Add.
                    otherUserMedium.RemoveRules();
                    this.RemoveItem(otherUserMedium);
                }
            }
            if (updateTotal)
            {
                this.SignalOtherFluidsChanged();
            }
            base.Undo();
        }

        internal OtherFluid Add(double damping, double density, double gasCompFactor, double soundspeedMax, double soundspeedMin, double viscosity)
        {
            // This one-based number is used in the display name, while the fluid's index is the
            // zero-based count before adding. With two fluids present, the new one is named "3"
            // and gets index 2.
            int count = this.m_OtherFluids.Count + 1;
            LocalizationInfo lui = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.OtherMediumContainer, count.ToString());
            OtherFluid fluid = new OtherFluid(this, lui, this.m_UnitSelector, this.m_OtherFluids.Count(), damping, density, gasCompFactor, soundspeedMax, soundspeedMin, viscosity);

            this.m_UnappliedOtherFluids.Add(fluid);
            this.m_OtherFluids.Add(fluid);
            this.AddItem(fluid);
            fluid.AddRules();
            this.SignalOtherFluidsChanged();
            return fluid;
        }

        internal OtherFluid Add()
        {
            // Creates a fluid with all six properties set to zero.
            return Add(0, 0, 0, 0, 0, 0);
        }

        internal OtherFluid Add(ILogicOtherFluid master)
        {
            // Copies each of master's properties in its default unit, so the copy does not depend
            // on the unit master is shown in.
            return Add(master.Damping.ValueInDefaultUnit, master.Density.ValueInDefaultUnit,
                       master.GasCompressionFactor.ValueInDefaultUnit, master.SoundSpeedMax.ValueInDefaultUnit,
                       master.SoundSpeedMin.ValueInDefaultUnit, master.Viscocity.ValueInDefaultUnit);
            
        }

        internal void Add(IEnumerable<ILogicOtherFluid> fluids)
        {
            // Each fluid goes through Add(master) on its own, so adding n fluids raises
            // OtherFluidsChanged n times and queues n entries for Undo.
            foreach (var fluid in fluids)
                Add(fluid);
        }

        private void SignalUserFluidsChanged()
        {
            this.UserFluidsChanged(this, EventArgs.Empty);
        }

        private void SignalOtherFluidsChanged()
        {
            this.OtherFluidsChanged(this, EventArgs.Empty);
        }
    }
}
