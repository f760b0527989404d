/*
 * Wraps a single LwtPipeCalibrationProxy for one channel, exposing a calibration factor and a
 * read-only wall calibration material. Unlike the collection-backed facades, it has no proxy list,
 * no AddProxy or RemoveProxy and no rules.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    public class LwtPipeCalibrationFacade : TransmitterItemContainerBase, ILogicPipeCalibration, ILogicChannelVelocityCalibration
    {
        private readonly TransmitterValueFacade m_Factor;
        private readonly TransmitterValueFacade<string> m_WallCalibrationMaterial;

        public LwtPipeCalibrationFacade(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, LwtPipeCalibrationProxy proxy) 
            : base(container, nameLocalizationInfo, true)
        {
            // ChannelId is copied once from the proxy and cannot change afterwards.
            ChannelId = proxy.ChannelId;

            m_Factor = new TransmitterValueFacade(this, proxy.Factor);
            m_WallCalibrationMaterial = new TransmitterValueFacade<string>(this, proxy.PipeWallCalibrationMaterial);

            AddItem(m_Factor);
            AddItem(m_WallCalibrationMaterial);

            // This is set after AddItem, so the material can be shown but not edited through this
            // facade.
            m_WallCalibrationMaterial.IsReadOnly = true;
        }

        public string ChannelId { get; private set; }

        public ITransmitterValue Factor { get { return m_Factor; } }

        public ITransmitterValue<string> PipeWallCalibrationMaterial { get { return m_WallCalibrationMaterial; } }
    }
}
