/*
 * Holds a setup's material definitions: one user-materials collection created in the constructor,
 * plus other materials added through the Add overloads. Each new material goes into the full list
 * and into a pending list. Undo removes the pending materials together with their rules and items,
 * and Apply clears the pending list so that those additions are kept. Subscribers learn of changes
 * through the OtherMaterialsChanged and UserMaterialsChanged events.
 */
namespace LordeNo.Logic
{
    using LordeNo.Contracts.Logic;
    using LordeNo.Logic.Contracts;
    using System.Collections.Generic;
    using System.Linq;
    using System;

    public class MaterialDefinitions : TransmitterItemContainerBase, IMaterialDefinitions, IEditState
    {
        private readonly TransmitterUnitSelector m_UnitSelector;
        private readonly List<ILogicOtherMaterial> m_OtherMaterials;

        /// <summary>
        /// Holds the materials added since the last Apply. Undo walks this list to remove them from
        /// m_OtherMaterials and from the item tree.
        /// </summary>
        private readonly List<ILogicOtherMaterial> m_UnappliedOtherMaterials;
        private readonly UserMaterialsCollection m_LogicUserMaterials;

        public MaterialDefinitions(LogicDefinitions container, LocalizationInfo nameLocalizationInfo, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, true)
        {
            this.AreMaterialDefinitionsChanged = false;
            
            this.Definitions = container;
            this.m_UnitSelector = unitSelector;
            this.m_OtherMaterials = new List<ILogicOtherMaterial>();

            this.m_UnappliedOtherMaterials = new List<ILogicOtherMaterial>();
            LocalizationInfo lui = new LocalizationInfo(() => LordeNo.Localization.UI.UI.SetupViewUserMaterials);
            this.m_LogicUserMaterials = new UserMaterialsCollection(this, lui, container.LogicSetup);
            // Passes the user-materials collection's change on as this object's
            // UserMaterialsChanged, with this object as the sender.
            this.m_LogicUserMaterials.UserMaterialsChanged += (sender, args) => this.SignalUserMaterialsChanged();
            this.AddItem(this.m_LogicUserMaterials);
        }

        public IList<ILogicOtherMaterial> OtherMaterials
        {
            get
            {
                // Callers get a read-only view of the live list, so additions and removals made
                // here show through it.
                return this.m_OtherMaterials.AsReadOnly();
            }
        }

        public ILogicUserMaterials UserMaterials
        {
            get
            {
                return this.m_LogicUserMaterials;
            }
        }

        internal LogicDefinitions Definitions
        {
            get;
            private set;
        }

        internal bool AreMaterialDefinitionsChanged
        {
            get;
            set;
        }

        #region Events
        /// <summary>
        /// The empty default handler lets the Signal methods invoke the events directly, even when
        /// nothing is subscribed.
        /// </summary>
        public event EventHandler OtherMaterialsChanged = delegate { };

        public event EventHandler UserMaterialsChanged = delegate { };

        #endregion

        public override void Apply()
        {
            this.m_UnappliedOtherMaterials.Clear();
            base.Apply();
        }

        public override void Undo()
        {
            // Taken before the loop so the change event is raised once, and only when pending
            // materials existed.
            bool updateTotal = this.m_UnappliedOtherMaterials.Any();
            while (this.m_UnappliedOtherMaterials.Any())
            {
                OtherMaterial otherUserMedium = this.m_UnappliedOtherMaterials.First() as OtherMaterial;
                if (otherUserMedium != null)
                {
                    this.m_UnappliedOtherMaterials.Remove(otherUserMedium);
                    this.m_OtherMaterials.Remove(otherUserMedium);
                    // Undoes the AddRules and AddItem steps that Add performed for this material.
                    otherUserMedium.RemoveRules();
                    this.RemoveItem(otherUserMedium);
                }
            }
            if (updateTotal)
            {
                this.SignalOtherMaterialsChanged();
            }
            base.Undo();
        }

        internal OtherMaterial Add(bool isPlastic, double typicalRoughness, double soundSpeed, double damping)
        {
            // This number is one-based and goes into the display name, while the index argument is
            // the zero-based count before adding. With no materials yet, the first is named "1"
            // with index 0.
            int count = this.m_OtherMaterials.Count + 1;
            LocalizationInfo lui = new LocalizationInfo(() => LordeNo.Localization.Setup.Setup.OtherMaterialContainer, count.ToString());
            OtherMaterial material = new OtherMaterial(this, lui, this.m_UnitSelector, this.m_OtherMaterials.Count(), isPlastic, typicalRoughness, soundSpeed, damping);

            this.m_UnappliedOtherMaterials.Add(material);
            this.m_OtherMaterials.Add(material);
            this.AddItem(material);
            material.AddRules();
            this.SignalOtherMaterialsChanged();
            return material;
        }

        internal OtherMaterial Add()
        {
            // Creates a non-plastic material with roughness, sound speed and damping all at zero.
            return Add(false, 0, 0, 0);
        }

        internal OtherMaterial Add(ILogicOtherMaterial master)
        {
            // Copies master's values in their default units, plus its IsPlastic flag, into a new
            // independent material.
            return Add(master.IsPlastic.Value, master.TypicalRoughness.ValueInDefaultUnit,
                       master.SoundSpeed.ValueInDefaultUnit, master.Damping.ValueInDefaultUnit);
            
        }

        internal void Add(IEnumerable<ILogicOtherMaterial> materials)
        {
            // Each material is added separately, so each raises its own OtherMaterialsChanged and
            // becomes its own Undo entry.
            foreach (var mat in materials)
                Add(mat);
        }

        private void SignalOtherMaterialsChanged()
        {
            this.OtherMaterialsChanged(this, EventArgs.Empty);
        }

        private void SignalUserMaterialsChanged()
        {
            this.UserMaterialsChanged(this, EventArgs.Empty);
        }
    }
}
