/*
 * Represents an ultrasonic physical channel and builds its three child proxies: pipe, further
 * settings and transducer. Each child gets its own localization key derived from the channel id.
 * Each child receives this proxy as its container, and the transducer proxy reaches back through
 * it for SourceSetup and UltrasonicChannel when it computes an optimal distance. The children are
 * registered as items in the order pipe, further settings, transducer.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using LordeNo.Contracts.DataSource;
using LordeNo.Logic.Contracts;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;

namespace LordeNo.Logic
{
    public class UltraSonicChannelProxy : PhysicalChannelProxy
    {
        readonly IUltrasonicChannel m_UltrasonicChannel;
        readonly FurtherSettingsProxy m_FurtherSettings;
        readonly TransducerProxy m_Transducer;
        readonly PipeProxy m_Pipe;

        public UltraSonicChannelProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, IUltrasonicChannel ultrasonicChannel, ILogicDefinitions logicDefinitions, IGlobalSetups globalSetups, ILogicGlobalUnits globalUnits, IDeviceDescription deviceDescription, TransmitterUnitSelector unitSelector)
            : base(container, nameLocalizationInfo, ultrasonicChannel, logicDefinitions , globalSetups, globalUnits, deviceDescription, unitSelector)
        {
            // Assigned before the children are built, because they receive this proxy and the
            // transducer reads UltrasonicChannel from it.
            this.m_UltrasonicChannel = ultrasonicChannel;
            // The channel id keys the localization of all three children and is also handed to the
            // pipe and transducer proxies.
            String channelId = ultrasonicChannel.ChannelID;

            // pipe
            var pipeLocalizationInfo = new LocalizationInfo(() => Setup.ChannelContainer, channelId, "Pipe");
            this.m_Pipe = new PipeProxy(this, pipeLocalizationInfo, ultrasonicChannel.Pipe,channelId,unitSelector);

            // further settings
            var furtherSettingsLocalizationInfo = new LocalizationInfo(() => Setup.FurtherSettingsContainer, channelId);
            this.m_FurtherSettings = new FurtherSettingsProxy(this, furtherSettingsLocalizationInfo, ultrasonicChannel, unitSelector);

            // transducer
            var transducerLocalizationInfo = new LocalizationInfo(() => Setup.TransducerContainer, channelId);
            this.m_Transducer = new TransducerProxy(this, transducerLocalizationInfo, channelId , ultrasonicChannel.Transducer, unitSelector);

            AddItem(this.m_Pipe);
            AddItem(this.m_FurtherSettings);
            AddItem(this.m_Transducer);
        }

        #region Properties

        /// <summary>
        /// TransducerProxy reads this when it asks the setup for an optimal transducer position.
        /// </summary>
        internal IUltrasonicChannel UltrasonicChannel
        {
            get { return this.m_UltrasonicChannel; }
        }

        public PipeProxy Pipe
        {
            get { return this.m_Pipe; }
        }

        public FurtherSettingsProxy FurtherSettings
        {
            get { return this.m_FurtherSettings; }
        }

        public TransducerProxy Transducer
        {
            get { return this.m_Transducer; }
        }

        public override EPhysicalChannelType Type
        {
            get { return EPhysicalChannelType.Ultrasonic; }
        }

        #endregion
    }
}
