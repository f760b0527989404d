/*
 * Keeps an editable list of user fluids for one setup in step with the source setup's user fluid
 * list. The constructor reads the source list once and wraps each entry in a UserFluid, which is
 * also added as a child item. Remove and Import change only the wrapper list and the child items.
 * Each successful change then goes through HandleChanges, which flags the fluid definitions as
 * changed, asks the logic setup to refresh its fluid list and raises UserFluidsChanged. Apply
 * writes the wrapper list back to the source list, and only when that flag is set. LoadFromFile
 * and LoadFromDefaultFile build detached wrappers that Import can take in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.Logic;
using LordeNo.DataSource.Common;
using LordeNo.Localization.Setup;

namespace LordeNo.Logic.Models.Setup.Definitions
{
    public class UserFluidsCollection : TransmitterItemContainerBase, ILogicUserFluids
    {

        #region construction
        /// <summary>
        /// Fields are assigned before Initialize because it reads m_UserFluids and
        /// m_Setup.TransmitterUnitSelector.
        /// </summary>
        public UserFluidsCollection(FluidDefinitions container, LocalizationInfo nameLocalizationInfo, LogicSetup setup)
            : base(container, nameLocalizationInfo, true)
        {
            m_FluidDefinitions = container;
            m_Setup = setup;
            m_SourceSetup = setup.SourceSetup;
            m_UserFluids = m_SourceSetup.UserSubstances.UserFluids;
            m_LogicUserFluids = new List<ILogicUserFluid>();
            Initialize();
        } 
        #endregion

        #region Implementaion of ILogicUserFluids

        /// <summary>
        /// Raised by HandleChanges after Remove or Import; Apply, SetDeviceBinding and the loaders
        /// do not raise it.
        /// </summary>
        public event EventHandler UserFluidsChanged;
        

        public IEnumerable<ILogicUserFluid> UserFluids
        {
            get { return m_LogicUserFluids; }
        }

        public uint MaxUserFluidsCount
        {
            get { return m_FluidDefinitions.Definitions.MaxUserFluidsCount; }
        }

        /// <summary>
        /// Returns InUse, changing nothing, when the logic setup reports the fluid's descriptor as
        /// in use. A fluid not found in the wrapper list gives Failed. On success the child item is
        /// detached and HandleChanges runs. The source list itself is left alone until Apply.
        /// </summary>
        public ERemoveUserSubstanceResult Remove(ILogicUserFluid userFluid)
        {
            var logicSetup = m_FluidDefinitions.Definitions.LogicSetup;
            var userSubstanceDescriptorHash = userFluid.SourceUserFluid.DescriptorAndHash;
            if (logicSetup.IsUserFluidInUse(userSubstanceDescriptorHash))
                return ERemoveUserSubstanceResult.InUse;

            var isRemoved = m_LogicUserFluids.Remove(userFluid);
            if (!isRemoved)
                return ERemoveUserSubstanceResult.Failed;

            var logicUserFluid = userFluid as UserFluid;
            if (logicUserFluid == null)
                return ERemoveUserSubstanceResult.Failed;

            RemoveItem(logicUserFluid);
            HandleChanges();
            return ERemoveUserSubstanceResult.Success;
        }

        /// <summary>
        /// Only a fluid that is bound to a device, but not to this one, can be rebound, and only
        /// when the source setup supports binding. NotBound, BoundToSameDevice and a null fluid all
        /// give false.
        /// </summary>
        public bool IsSetDataBindingSupported(ILogicUserFluid userFluid)
        {
            if (!m_SourceSetup.SupportsFluidBinding) return false;
            if (userFluid == null) return false;
            var boundToDeviceState = userFluid.BoundToDeviceState;
            if (LordeNo.Contracts.Logic.EBoundToDeviceState.NotBound == boundToDeviceState ||
                LordeNo.Contracts.Logic.EBoundToDeviceState.BoundToSameDevice == boundToDeviceState) return false;
            return true;
        }

        public bool SetDeviceBinding(ILogicUserFluid userFluid, string unlockCode)
        {
            if (!IsSetDataBindingSupported(userFluid)) return false;
            try
            {
                // UpdateFluidBinding reports whether the source fluid changed. If it did, the
                // wrapper rebuilds its values from the same source object. The setup's rules are
                // then removed and added again so that they refer to the newly created values.
                var substanceWasChanged = m_SourceSetup.UpdateFluidBinding(userFluid.SourceUserFluid, unlockCode);
                if (substanceWasChanged)
                {
                    var logicUserFluid = userFluid as UserFluid;
                    if (logicUserFluid != null)
                    {
                        logicUserFluid.Reinitialize(userFluid.SourceUserFluid);
                        m_Setup.RemoveRules();
                        m_Setup.AddRules();
                    }
                }
                return substanceWasChanged;
            }
            catch (Exception ex)
            {
                // Any exception is logged and returned as false, the same result as a fluid that
                // did not change.
                s_Log.LogError(String.Format("Exception caught in SetDeviceBinding: {0}", ex));
                return false;
            }
        }

        /// <summary>
        /// The result comes from Select and is lazy, so each enumeration creates new UserFluid
        /// objects. These use the detached constructor and are not children of this collection
        /// until Import wraps their source fluids. If reading the file throws, the error is logged
        /// and an empty sequence is returned.
        /// </summary>
        public IEnumerable<ILogicUserFluid> LoadFromFile(string fileName)
        {
            try
            {
                var userSubstancesLoader = new UserSubstanceLoader();
                var userSubstances = userSubstancesLoader.LoadFromFile(new System.IO.FileInfo(fileName));
                var convertedUserFluids =
                    userSubstances.UserFluids.Select(userFluid => new UserFluid(this, userFluid, m_Setup.TransmitterUnitSelector));
                return convertedUserFluids;
            }
            catch (Exception ex)
            {
                s_Log.LogError(String.Format("Error when loading User substances from file {0}\n{1}", fileName, ex));
                return Enumerable.Empty<ILogicUserFluid>();
            }
        }

        /// <summary>
        /// Same conversion as LoadFromFile, applied to the loader's default file. There is no catch
        /// here, so loading errors reach the caller.
        /// </summary>
        public IEnumerable<ILogicUserFluid> LoadFromDefaultFile()
        {
            var userSubstancesLoader = new UserSubstanceLoader();
            var userSubstances = userSubstancesLoader.LoadDefaultFile();
            var convertedUserFluids =
                userSubstances.UserFluids.Select(userFluid => new UserFluid(this, userFluid, m_Setup.TransmitterUnitSelector));
            return convertedUserFluids;
        }
        #endregion


        #region Overrides of TransmitterItemContainerBase

        /// <summary>
        /// Returns false for a null or empty sequence. Each incoming fluid is matched against the
        /// list by descriptor and hash. An unmatched one is appended; a matched one is removed and
        /// replaced by a fresh wrapper appended at the end. Names take the list count at that
        /// moment: with three fluids a new import gets 3, while a replacement first drops the count
        /// to 2 and so gets 2.
        /// </summary>
        public bool Import(IEnumerable<ILogicUserFluid> userFluids)
        {
            if (userFluids == null || !userFluids.Any())
                return false;

            try
            {
                foreach (var importUserFluid in userFluids)
                {
                    var existingUserFluid = m_LogicUserFluids.FirstOrDefault(uf => uf.IsEqual(importUserFluid));
                    if (existingUserFluid == null)
                    {
                        var count = m_LogicUserFluids.Count;
                        var locInfo = new LocalizationInfo(
                            () => { return LordeNo.Localization.Setup.Setup.UserMediumContainer; },
                            count.ToString(),
                            count.ToString());
                        // The imported source fluid gets a new attached wrapper rather than
                        // reusing the passed one, because loaded wrappers are parented under Root
                        // and not attached here.
                        var newFluid = new UserFluid(this, locInfo, importUserFluid.SourceUserFluid, m_Setup.TransmitterUnitSelector);
                        m_LogicUserFluids.Add(newFluid);
                        AddItem(newFluid);
                        continue;
                    }
                    
                    m_LogicUserFluids.Remove(existingUserFluid);
                    var existingLogicUserFluid = existingUserFluid as UserFluid;
                    RemoveItem(existingLogicUserFluid);
                    var idx=m_LogicUserFluids.Count;
                    var loc = new LocalizationInfo(
                        () => { return LordeNo.Localization.Setup.Setup.UserMediumContainer; },
                        idx.ToString(),
                        idx.ToString());
                    var importLogicUserFluid = new UserFluid(this, loc, importUserFluid.SourceUserFluid, m_Setup.TransmitterUnitSelector);
                    m_LogicUserFluids.Add(importLogicUserFluid);
                    AddItem(importLogicUserFluid);

                }
                // HandleChanges runs once after the whole loop. If an exception stops the loop
                // partway, the earlier additions stay in place without it.
                HandleChanges();
                
                return true;
            }
            catch (Exception ex)
            {
                s_Log.LogError(String.Format("Exception caught in Import: {0}", ex));
                return false;
            }
        }

        /// <summary>
        /// When the definitions are flagged as changed, the source list is emptied and refilled
        /// with each wrapper's source fluid in wrapper order, and then the flag is cleared.
        /// base.Apply runs in every case.
        /// </summary>
        public override void Apply()
        {
            if (m_FluidDefinitions.AreFluidDefinitionsChanged)
            {
                // Entries are removed one by one through the IList interface because the field
                // holds the source setup's own list object.
                while (m_UserFluids.Count > 0)
                {
                    m_UserFluids.RemoveAt(0);
                }
                foreach (var userFluid in m_LogicUserFluids)
                {
                    m_UserFluids.Add(userFluid.SourceUserFluid);
                }
                m_FluidDefinitions.AreFluidDefinitionsChanged = false;
            }
            base.Apply();
        }

        #endregion

        #region private members

        private static readonly Source s_Log = new Source("Logic.UserFluidsCollection");
        private readonly LogicSetup m_Setup;
        private readonly LordeNo.Contracts.DataSource.ISetup m_SourceSetup;
        private readonly FluidDefinitions m_FluidDefinitions;
        /// <summary>
        /// The source setup's user fluid list; it is read at construction and written only by
        /// Apply.
        /// </summary>
        private readonly IList<IUserFluid> m_UserFluids;
        /// <summary>
        /// Wrappers in display order, kept in step with the child items through paired AddItem and
        /// RemoveItem calls.
        /// </summary>
        private readonly List<LordeNo.Contracts.Logic.ILogicUserFluid> m_LogicUserFluids;
       
        /// <summary>
        /// Lets UserFluid reach the device serial number when it works out its binding state.
        /// </summary>
        internal LordeNo.Contracts.DataSource.ISetup SourceSetup
        {
            get { return m_SourceSetup; }
        }

        /// <summary>
        /// Names each wrapper by its position in the source list, starting at 0.
        /// </summary>
        private void Initialize()
        {
            m_LogicUserFluids.Clear();
            var idx = 0;
            foreach (var userFluid in m_UserFluids)
            {
                var locInfo = new LocalizationInfo(
                    () => {return LordeNo.Localization.Setup.Setup.UserMediumContainer; },
                    idx.ToString(),
                    idx.ToString());
                var logUserFluid = new UserFluid(this, locInfo, userFluid, m_Setup.TransmitterUnitSelector);
                m_LogicUserFluids.Add(logUserFluid);
                AddItem(logUserFluid);
                ++idx;
            }
        }

        /// <summary>
        /// Shared closing step of Remove and Import. Setting AreFluidDefinitionsChanged is what
        /// makes the next Apply write the list back.
        /// </summary>
        private void HandleChanges()
        {
            IsChanged = true;
            m_FluidDefinitions.AreFluidDefinitionsChanged = true;
            m_FluidDefinitions.Definitions.LogicSetup.UpdateFluidsList();
            SignalUserFluidsChanged();
        }

        private void SignalUserFluidsChanged()
        {
            // Does nothing when no handler is attached.
            if (UserFluidsChanged != null)
                UserFluidsChanged(this, EventArgs.Empty);
        }

        #endregion
    }
}
