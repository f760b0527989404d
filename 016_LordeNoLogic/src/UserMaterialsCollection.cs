/*
 * Keeps an editable list of user materials in step with the setup's user material list. On
 * construction, each source material is wrapped in a UserMaterial and registered as a child item.
 * Remove and Import change only the wrapper list. They then call HandleChanges, which sets the
 * change flags, refreshes the setup's materials list and raises UserMaterialsChanged. Apply writes
 * the wrappers back to the source list only while the definitions flag is set. LoadFromFile and
 * LoadFromDefaultFile return loose wrappers that Import can then add.
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using LordeNo.Localization;
using LordeNo.Logic.Contracts;
using LordeNo.DataSource.Common;
using GardeVik.Tools.TraceLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LordeNo.Logic
{
    public class UserMaterialsCollection : TransmitterItemContainerBase, ILogicUserMaterials, IEditState
    {
        #region PRIVATE

        private static readonly Source s_Log = new Source("Logic.UserMaterialsCollection");

        private readonly MaterialDefinitions m_MaterialDefinitions;
        /// <summary>
        /// The setup's own user material list. Apply rewrites it in place, so the setup sees the
        /// result.
        /// </summary>
        private readonly IList<IUserMaterial> m_UserMaterials;
        /// <summary>
        /// Wrappers shown to callers, kept in the same order as the child items that were added.
        /// </summary>
        private readonly List<ILogicUserMaterial> m_LogicUserMaterials;

        #endregion PRIVATE

        /// <summary>
        /// The container is kept as MaterialDefinitions, because MaxUserMaterialsCount, Remove,
        /// Apply and HandleChanges read its definitions and flag.
        /// </summary>
        public UserMaterialsCollection(MaterialDefinitions container, LocalizationInfo nameLocalizationInfo, LogicSetup setup)
            : base(container, nameLocalizationInfo, true)
        {
            m_MaterialDefinitions = container;
            m_UserMaterials = setup.SourceSetup.UserSubstances.UserMaterials;
            m_LogicUserMaterials = new List<ILogicUserMaterial>();
            Initialize();
        }

        public event EventHandler UserMaterialsChanged;

        #region ILogicUserMaterials Members

        public IEnumerable<ILogicUserMaterial> UserMaterials { get { return m_LogicUserMaterials; } }

        public uint MaxUserMaterialsCount { get { return m_MaterialDefinitions.Definitions.MaxUserMaterialsCount; } }

        /// <summary>
        /// The in-use check comes first, so a material used by the setup stays in the list and
        /// InUse is returned. Success is returned only after the wrapper is dropped from the list
        /// and from the child items, and the changes are handled.
        /// </summary>
        public ERemoveUserSubstanceResult Remove(ILogicUserMaterial userMaterial)
        {
            LogicSetup logicSetup = m_MaterialDefinitions.Definitions.LogicSetup;
            IDescriptorAndHash descriptorAndHash = ((IMedium)userMaterial.SourceUserMaterial).DescriptorAndHash;
            if (logicSetup.IsUserMaterialInUse(descriptorAndHash))
            {
                return ERemoveUserSubstanceResult.InUse;
            }

            bool removeResult = m_LogicUserMaterials.Remove(userMaterial);
            if (removeResult==false)
            {
                return ERemoveUserSubstanceResult.Failed;
            }

            UserMaterial obj = userMaterial as UserMaterial;
            if (obj == null)
            {
                return ERemoveUserSubstanceResult.Failed;
            }

            RemoveItem(obj);

            HandleChanges();

            return ERemoveUserSubstanceResult.Success;
        }

        /// <summary>
        /// Wraps each material from the file with the single-argument UserMaterial constructor, so
        /// the results do not belong to this collection until they are passed to Import. An
        /// exception raised while loading is logged and gives an empty sequence.
        /// </summary>
        public IEnumerable<ILogicUserMaterial> LoadFromFile(string fileName)
        {
            try
            {
                UserSubstanceLoader loader = new UserSubstanceLoader();

                IUserSubstances fileUserMaterials = loader.LoadFromFile(new System.IO.FileInfo(fileName));
                return fileUserMaterials.UserMaterials.Select<IUserMaterial, UserMaterial>((material) => { return new UserMaterial(material); });
            }
            catch (Exception e)
            {
                s_Log.LogError(string.Format("Error when loading User substances from file {0}\n{1}", fileName, e));
                return Enumerable.Empty<ILogicUserMaterial>();
            }
        }

        /// <summary>
        /// Has no try/catch, so a failure in LoadDefaultFile reaches the caller.
        /// </summary>
        public IEnumerable<ILogicUserMaterial> LoadFromDefaultFile()
        {
            UserSubstanceLoader loader = new UserSubstanceLoader();

            IUserSubstances fileUserMaterials = loader.LoadDefaultFile();
            return fileUserMaterials.UserMaterials.Select<IUserMaterial, UserMaterial>((material) => { return new UserMaterial(material); });
        }

        /// <summary>
        /// A null or empty input returns false and changes nothing.
        /// </summary>
        public bool Import(IEnumerable<ILogicUserMaterial> userMaterials)
        {
            if (userMaterials == null || userMaterials.Any() == false)
            {
                return false;
            }

            try
            {
                foreach (ILogicUserMaterial importUserMaterial in userMaterials)
                {
                    // A match by IsEqual is treated as a replacement. The old wrapper is removed
                    // and a new one is added at the end of the list.
                    ILogicUserMaterial oldUserMaterial = m_LogicUserMaterials.FirstOrDefault(uf => uf.IsEqual(importUserMaterial));
                    if (oldUserMaterial == null)
                    {
                        // The name index is the current count. With three entries, a new material
                        // is named "3".
                        int count = m_LogicUserMaterials.Count;
                        LocalizationInfo localizationInfo = new LocalizationInfo(() => Setup.UserMaterialContainer, count.ToString(), count.ToString());
                        UserMaterial newUserMaterial = new UserMaterial(this, localizationInfo, (IUserMaterial)importUserMaterial.SourceUserMaterial);
                        m_LogicUserMaterials.Add(newUserMaterial);
                        AddItem(newUserMaterial);
                    }
                    else
                    {
                        m_LogicUserMaterials.Remove(oldUserMaterial);
                        UserMaterial obj = oldUserMaterial as UserMaterial;
                        RemoveItem(obj);

                        // The count is taken after the removal. With three entries, the
                        // replacement is named "2" and moves to the end.
                        int count = m_LogicUserMaterials.Count;
                        LocalizationInfo localizationInfo = new LocalizationInfo(() => Setup.UserMaterialContainer, count.ToString(), count.ToString());
                        UserMaterial newUserMaterial = new UserMaterial(this, localizationInfo, (IUserMaterial)importUserMaterial.SourceUserMaterial);
                        m_LogicUserMaterials.Add(newUserMaterial);
                        AddItem(newUserMaterial);
                    }
                }
                // Called once for the whole import. If an exception is caught earlier, entries
                // already changed stay as they are, this call is skipped and false is returned.
                HandleChanges();
            }
            catch (Exception e)
            {
                s_Log.LogError(string.Format("Exception caught in Import: {0}", e));
                return false;
            }
            return true;
        }

        #endregion ILogicUserMaterials Members

        public override void Apply()
        {
            if (m_MaterialDefinitions.AreMaterialDefinitionsChanged)
            {
                // The source list is emptied with RemoveAt(0) and then refilled from the wrappers,
                // so it ends up in wrapper order.
                while (m_UserMaterials.Count > 0)
                {
                    m_UserMaterials.RemoveAt(0);
                }

                foreach (ILogicUserMaterial userMaterial in m_LogicUserMaterials)
                {
                    m_UserMaterials.Add(userMaterial.SourceUserMaterial);
                }
                // The flag is cleared so that a later Apply, with no new edit, does not rewrite
                // the list.
                m_MaterialDefinitions.AreMaterialDefinitionsChanged = false;
            }

            base.Apply();
        }

        private void Initialize()
        {
            m_LogicUserMaterials.Clear();

            int index = 0;
            foreach (IUserMaterial userMaterial in m_UserMaterials)
            {
                // Names come from the position in the source list, starting at "0".
                LocalizationInfo localizationInfo = new LocalizationInfo(() => Setup.UserMaterialContainer, index.ToString(), index.ToString());
                UserMaterial newUserMaterial = new UserMaterial(this, localizationInfo, userMaterial);
                m_LogicUserMaterials.Add(newUserMaterial);
                AddItem(newUserMaterial);
                ++index;
            }
        }

        private void HandleChanges()
        {
            // Both flags are set: IsChanged marks this container as edited, and
            // AreMaterialDefinitionsChanged lets Apply write the list back.
            IsChanged = true;
            m_MaterialDefinitions.AreMaterialDefinitionsChanged = true;
            m_MaterialDefinitions.Definitions.LogicSetup.UpdateMaterialsList();
            SignalUserMaterialsChanged();
        }

        private void SignalUserMaterialsChanged()
        {
            // The handler is copied first, so an unsubscribe between the null check and the call
            // cannot leave it null.
            var handler = UserMaterialsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
