/*
 * Adapts a physical measuring channel's data-source object into editable transmitter values and
 * child proxies: transducer location, heating/cooling type, wave-injector type, input linkages,
 * remote actions, fluid, working point and alarms. The constructor stores the channel, registers
 * this proxy with the unit selector and then runs Initialize, which builds every child and hands
 * it to AddItem. Three of the values have no direct field behind them. Their getters and setters
 * translate between an enum shown to the user and one or more flags on the channel, so the data
 * source stays the only place where state is kept.
 */
using System;
using System.Collections.Generic;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Logic.Contracts;
using LordeNo.Definitions;
using LordeNo.Localization.Setup;
using IInputLinkage = LordeNo.Contracts.DataSource.IInputLinkage;
using IPhysicalChannel = LordeNo.Contracts.DataSource.IPhysicalChannel;

namespace LordeNo.Logic
{
    /// <summary>
    /// Abstract set of properties for the physical channel of the transmitter.
    /// </summary>
    public abstract class PhysicalChannelProxy : ChannelProxy
    {
        #region Constructors

        protected PhysicalChannelProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo,
                                       IPhysicalChannel physicalChannel, ILogicDefinitions logicDefinitions,
                                       IGlobalSetups globalSetups, ILogicGlobalUnits globalUnits,
                                       IDeviceDescription deviceDescription,
                                       TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, physicalChannel, unitSelector, globalUnits)
        {
            // The `as` cast leaves m_LogicSetup null when the container is not a LogicSetup.
            // SourceSetup and the alarms proxy both rely on this field, so callers are expected to
            // pass a LogicSetup.
            m_LogicSetup = container as LogicSetup;

            m_PhysicalChannel = physicalChannel;

            // User fluids and materials are captured as enumerables from the logic definitions;
            // this proxy does not copy them into a list.
            UserFluids = logicDefinitions.Fluids.UserFluids.UserFluids;
            UserMaterials = logicDefinitions.Materials.UserMaterials.UserMaterials;

            // The proxy is registered with the unit selector before Initialize builds the child
            // proxies that receive that same selector.
            unitSelector.AddChannelProxy(this);
            Initialize(globalSetups, deviceDescription, unitSelector);
        }

        #endregion

        #region Public Properties

        #region Common

        public TransmitterValue<ETransducerLocation> TransducerLocation
        {
            get { return m_TransducerLocation; }
        }

        public TransmitterValue<EHeatingCoolingType> HeatingCoolingType
        {
            get { return m_HeatingCoolingType; }
        }

        #region Fluid
        internal FluidProxy Fluid
        {
            get { return m_Fluid; }
        }

        internal IEnumerable<ILogicUserFluid> UserFluids { get; private set; }
        #endregion

        internal IEnumerable<ILogicUserMaterial> UserMaterials { get; private set; }

        public WorkingPointProxy WorkingPoint
        {
            get { return m_WorkingPoint; }
        }

        public ProcessInputLinkagesCollectionProxy InputLinkages
        {
            get { return m_InputLinkages; }
        }

        public TransmitterValue<EExtendedWaveInjectorType> WaveInjectorType
        {
            get { return m_WaveInjectorType; }
        }

        public override RemoteActionsCollectionProxy RemoteActions
        {
            get { return m_RemoteActions; }
        }

        public override AlarmsCollectionProxy Alarms
        {
            get { return m_Alarms; }
        }

        #endregion

        /// <summary>
        /// Reads through m_LogicSetup on each access, so it reflects the setup's current
        /// SourceSetup rather than one captured at construction.
        /// </summary>
        internal ISetup SourceSetup
        {
            get { return m_LogicSetup.SourceSetup; }
        }

        #endregion

        #region Public Methods
        public abstract EPhysicalChannelType Type { get; }
        #endregion

        #region Private Members

        private readonly IPhysicalChannel m_PhysicalChannel;
        private readonly LogicSetup m_LogicSetup;
        private FluidProxy m_Fluid;
        private WorkingPointProxy m_WorkingPoint;
        private ProcessInputLinkagesCollectionProxy m_InputLinkages;
        private RemoteActionsCollectionProxy m_RemoteActions;
        private AlarmsCollectionProxy m_Alarms;
        private TransmitterValue<ETransducerLocation> m_TransducerLocation;
        private TransmitterValue<EHeatingCoolingType> m_HeatingCoolingType;
        private TransmitterValue<EExtendedWaveInjectorType> m_WaveInjectorType;

        /// <summary>
        /// Builds the three translated values first, then the child containers, each with a
        /// LocalizationInfo keyed by this channel's ID. Items reach AddItem in this order:
        /// location, heating/cooling, injector, input linkages, remote actions, fluid, working
        /// point, alarms.
        /// </summary>
        private void Initialize(IGlobalSetups globalSetups, IDeviceDescription deviceDescription, TransmitterUnitSelector unitSelector)
        {
            #region Transducer Location
            // Getter and setter delegates are passed instead of a source property, because
            // location, heating/cooling and injector type are each derived from other channel
            // flags.
            m_TransducerLocation = new TransmitterValue<ETransducerLocation>(this, Localization.ChannelTransducerLocation, GetTransducerLocation, SetTransducerLocation);
            #endregion

            #region Heating-Cooling
            m_HeatingCoolingType = new TransmitterValue<EHeatingCoolingType>(this, Localization.ChannelHeatingCooling, GetHeatingCoolingType, SetHeatingCoolingType);
            #endregion

            #region Wave Injector Type
            m_WaveInjectorType = new TransmitterValue<EExtendedWaveInjectorType>(this, Localization.PhysicalChannelWaveInjectorType, GetWaveInjectorType, SetWaveInjectorType);
            #endregion

            AddItem(m_TransducerLocation);
            AddItem(m_HeatingCoolingType);
            AddItem(m_WaveInjectorType);

            // The channel ID is read once here and used as the key in every child LocalizationInfo
            // below.
            string channelId = m_PhysicalChannel.ChannelID;

            var inputLinkagesLocInfo = new LocalizationInfo(() => Setup.InputLinkagesContainer, () => Setup.MeasuringPointInputLinkagesTabToolTip, channelId);
            m_InputLinkages = new ProcessInputLinkagesCollectionProxy(this, inputLinkagesLocInfo, m_PhysicalChannel);

            var fluidLocInfo = new LocalizationInfo(() => Setup.ChannelContainer, channelId, "Fluid");
            // The fluid type is passed as a delegate, so it is recomputed from the current device,
            // channel and main-mode settings each time FluidProxy invokes it, rather than being
            // fixed at construction.
            m_Fluid = new FluidProxy(this, fluidLocInfo, m_PhysicalChannel, () => GetFluidType(deviceDescription, m_PhysicalChannel, globalSetups.MainModes), unitSelector);

            var wpLocInfo = new LocalizationInfo(() => Setup.ChannelContainer, channelId, "Working Point");
            m_WorkingPoint = new WorkingPointProxy(this, wpLocInfo, m_PhysicalChannel.WorkingPoint, unitSelector);

            var actionsCollectionLocInfo = new LocalizationInfo(() => Setup.RemoteActionsContainer, channelId);
            m_RemoteActions = new RemoteActionsCollectionProxy(this, actionsCollectionLocInfo, channelId, m_PhysicalChannel.RemoteActions);

            var alarmsCollectionLocInfo = new LocalizationInfo(() => Setup.AlarmsContainer, channelId);
            m_Alarms = new AlarmsCollectionProxy(this, alarmsCollectionLocInfo, m_LogicSetup, m_PhysicalChannel.Alarms, m_ChannelId, unitSelector);

            AddItem(m_InputLinkages);
            AddItem(m_RemoteActions);
            AddItem(m_Fluid);
            AddItem(m_WorkingPoint);
            AddItem(m_Alarms);
        }

        /// <summary>
        /// Picks the fluid type in fixed priority order: HPI, then Analytics, then Gas, then
        /// Liquid. For HPI and gas, a per-channel usage of On forces that type and Off blocks it.
        /// Any other usage value falls back to the global main-mode flag. Example: HPI equipped
        /// with the channel's HPI usage Off, and concentration equipped and enabled, gives
        /// Analytics.
        /// </summary>
        private static EFluidType GetFluidType(IDeviceDescription deviceDescription, IPhysicalChannel physicalChannel, IMainModes mainModes)
        {
            bool isGasEquipped = deviceDescription.IsGasEquipped.Value;
            bool isUseGas = physicalChannel.OverrideUsage.GasMeasureUsage.Value == EUsage.On;
            bool isUseNoGas = physicalChannel.OverrideUsage.GasMeasureUsage.Value == EUsage.Off;
            bool isConcEquipped = deviceDescription.MiscEquipment.IsConcentrationEquipped.Value;
            bool isConcMode = mainModes.IsConcentrationMeasureEnabled.Value;

            bool isHpiEquipped = deviceDescription.HpiModule.Value != EHpiMode.NoHpi;
            bool isUseHpi = physicalChannel.OverrideUsage.HPIMeasureUsage.Value == EUsage.On;
            bool isUseNoHpi = physicalChannel.OverrideUsage.HPIMeasureUsage.Value == EUsage.Off;

            // HPI is checked only when the device has an HPI module, meaning any mode other than
            // NoHpi. An On usage wins even when the global HPI mode is disabled.
            if (isHpiEquipped)
            {
                if (isUseHpi)
                    return EFluidType.Hpi;
                if (!isUseNoHpi && mainModes.IsHpiMeasureEnabled.Value)
                    return EFluidType.Hpi;
            }
			
			// Concentration has no per-channel override here. Equipment plus the global mode alone
			// select Analytics, and this comes before any gas check.
			if (isConcEquipped && isConcMode)
                return EFluidType.Analytics;

            // Gas follows the same rule as HPI. For example, when gas equipment is fitted, the
            // usage is neither On nor Off, and global gas measurement is enabled, the result is
            // Gas.
            if (isGasEquipped)
            {
            	if (isUseGas)
                    return EFluidType.Gas;
            	if (!isUseNoGas && mainModes.IsGasMeasureEnabled.Value)
                    return EFluidType.Gas;
                
            }

            // Liquid is the fallback when no earlier branch applies, including a device with no
            // HPI, concentration or gas equipment.
            return EFluidType.Liquid;
        }

        #region Common

        #region Transducer Location
        /// <summary>
        /// Maps the single Btu flag IsTransducerAtSupply: true gives Supply, false gives Return.
        /// </summary>
        private ETransducerLocation GetTransducerLocation()
        {
            if (!m_PhysicalChannel.Btu.IsTransducerAtSupply.Value)
                return ETransducerLocation.Return;

            return ETransducerLocation.Supply;
        }

        private void SetTransducerLocation(ETransducerLocation value)
        {
            // Any value other than Supply writes false, so it reads back as Return.
            m_PhysicalChannel.Btu.IsTransducerAtSupply.Value = ETransducerLocation.Supply == value;
        }
        #endregion

        #region Heating-Cooling

        /// <summary>
        /// IsKeepSign is consulted only for cooling systems; a non-cooling system reads as Heating
        /// whatever the sign flag holds.
        /// </summary>
        private EHeatingCoolingType GetHeatingCoolingType()
        {
            if (m_PhysicalChannel.Btu.IsCoolingSystem.Value == false)
                return EHeatingCoolingType.Heating;

            if (m_PhysicalChannel.Btu.IsKeepSign.Value == false)
                return EHeatingCoolingType.CoolingPositiveSign;

            return EHeatingCoolingType.CoolingPhysicalSign;
        }

        /// <summary>
        /// Each case writes both Btu flags. Heating also sets IsKeepSign to true, which its getter
        /// ignores. A value outside the three cases writes nothing.
        /// </summary>
        private void SetHeatingCoolingType(EHeatingCoolingType value)
        {
            switch (value)
            {
                case EHeatingCoolingType.Heating:
                    m_PhysicalChannel.Btu.IsCoolingSystem.Value = false;
                    m_PhysicalChannel.Btu.IsKeepSign.Value = true;
                    break;
                case EHeatingCoolingType.CoolingPhysicalSign:
                    m_PhysicalChannel.Btu.IsCoolingSystem.Value = true;
                    m_PhysicalChannel.Btu.IsKeepSign.Value = true;
                    break;
                case EHeatingCoolingType.CoolingPositiveSign:
                    m_PhysicalChannel.Btu.IsCoolingSystem.Value = true;
                    m_PhysicalChannel.Btu.IsKeepSign.Value = false;
                    break;
            }
        }

        #endregion

        #region Wave Injector Type
        /// <summary>
        /// The data source stores the injector type and the transducer-box flag separately. Only
        /// WI400 and WI400KG fold the box flag into the extended enum, and every other type reads
        /// the same with or without a box.
        /// </summary>
        private EExtendedWaveInjectorType GetWaveInjectorType()
        {
            IFluxusProperty<bool> hasTransducerBox = m_PhysicalChannel.HasTransducerBox;

            switch (m_PhysicalChannel.WaveInjectorTypeEnum.Value)
            {
                case EWaveInjectorType.WaveInjectorUserWI:
                    {
                        return EExtendedWaveInjectorType.WaveInjectorUserWI;
                    }
                case EWaveInjectorType.WaveInjectorSpecialWI:
                    {
                        return EExtendedWaveInjectorType.WaveInjectorSpecialWI;
                    }
                case EWaveInjectorType.WaveInjectorWI200:
                    {
                        return EExtendedWaveInjectorType.WaveInjectorWI200;
                    }
                case EWaveInjectorType.WaveInjectorWI400:
                    {
                        // Example: a stored WI400 with HasTransducerBox false reads back as
                        // WaveInjectorWI400NoBox.
                        return hasTransducerBox.Value ? EExtendedWaveInjectorType.WaveInjectorWI400 : EExtendedWaveInjectorType.WaveInjectorWI400NoBox;
                    }
                case EWaveInjectorType.WaveInjectorWI400KG:
                    {
                        return hasTransducerBox.Value ? EExtendedWaveInjectorType.WaveInjectorWI400KG : EExtendedWaveInjectorType.WaveInjectorWI400KGNoBox;
                    }
                default:
                    {
                        // Any stored injector type not listed above, including no injector, reads
                        // as WaveInjectorNoWI.
                        return EExtendedWaveInjectorType.WaveInjectorNoWI;
                    }
            }
        }

        /// <summary>
        /// Splits the extended value back into the injector enum and the box flag. The enum is
        /// written first, then the box flag.
        /// </summary>
        private void SetWaveInjectorType(EExtendedWaveInjectorType value)
        {
            // The box flag starts false, so every case except WI400 and WI400KG clears
            // HasTransducerBox.
            bool hasTransducerBox = false;

            switch (value)
            {
                case EExtendedWaveInjectorType.WaveInjectorNoWI:
                // Unknown extended values are treated as no injector.
                default:
                    {
                        m_PhysicalChannel.WaveInjectorTypeEnum.Value = EWaveInjectorType.WaveInjectorNoWI;
                        break;
                    }
                case EExtendedWaveInjectorType.WaveInjectorUserWI:
                    {
                        m_PhysicalChannel.WaveInjectorTypeEnum.Value = EWaveInjectorType.WaveInjectorUserWI;
                        break;
                    }
                case EExtendedWaveInjectorType.WaveInjectorSpecialWI:
                    {
                        m_PhysicalChannel.WaveInjectorTypeEnum.Value = EWaveInjectorType.WaveInjectorSpecialWI;
                        break;
                    }
                case EExtendedWaveInjectorType.WaveInjectorWI200:
                    {
                        m_PhysicalChannel.WaveInjectorTypeEnum.Value = EWaveInjectorType.WaveInjectorWI200;
                        break;
                    }
                case EExtendedWaveInjectorType.WaveInjectorWI400NoBox:
                    {
                        m_PhysicalChannel.WaveInjectorTypeEnum.Value = EWaveInjectorType.WaveInjectorWI400;
                        break;
                    }
                case EExtendedWaveInjectorType.WaveInjectorWI400:
                    {
                        hasTransducerBox = true;
                        m_PhysicalChannel.WaveInjectorTypeEnum.Value = EWaveInjectorType.WaveInjectorWI400;
                        break;
                    }
                case EExtendedWaveInjectorType.WaveInjectorWI400KGNoBox:
                    {
                        m_PhysicalChannel.WaveInjectorTypeEnum.Value = EWaveInjectorType.WaveInjectorWI400KG;
                        break;
                    }
                case EExtendedWaveInjectorType.WaveInjectorWI400KG:
                    {
                        hasTransducerBox = true;
                        m_PhysicalChannel.WaveInjectorTypeEnum.Value = EWaveInjectorType.WaveInjectorWI400KG;
                        break;
                    }
            }

            // Written unconditionally, so choosing a NoBox variant or a non-WI400 type also resets
            // a box flag that was previously set.
            m_PhysicalChannel.HasTransducerBox.Value = hasTransducerBox;
        }
        #endregion

        #endregion

        #endregion
    }
}
