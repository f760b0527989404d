using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using System;

using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
    /// <summary>
    /// Proxy class for pipe calibration (lwt) setup.
    /// </summary>
    public class LwtPipeCalibrationProxy : TransmitterItemContainerBase
    {
        /// <summary>
        /// The physical channel corrections
        /// </summary>
        private readonly IPhysicalChannelCorrections m_Corrections;

        /// <summary>
        /// The proxy of the material selection
        /// </summary>
        private readonly MaterialProxy m_MaterialProxy;

        /// <summary>
        /// Initializes a new instance of the <see cref="LwtPipeCalibrationProxy"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="nameLocalizationInfo">The NameLocalizationInfo.</param>
        /// <param name="channelId">The channel id.</param>
        /// <param name="corrections">The <see cref="IPhysicalChannelCorrections"/>.</param>
        /// <param name="materialProxy">The MaterialProxy.</param>
        public LwtPipeCalibrationProxy(ITransmitterItemContainer container, LocalizationInfo nameLocalizationInfo, string channelId, IPhysicalChannelCorrections corrections, MaterialProxy materialProxy)
            : base(container, nameLocalizationInfo)
        {
            ChannelId = channelId;
            m_Corrections = corrections;
            m_MaterialProxy = materialProxy;

            // The factor uses a fixed unit with no name, factor 1, offset 0 and 4 decimal places,
            // so the value shown equals the stored value. The device default is passed as the
            // reset value.
            Factor = new TransmitterValue(this, Localization.PipeCalibrationFactor,
                GetFactor, SetFactor, () => new GPPUnit("", 1.0, 0.0, 4), corrections.LwtPipeWallCalibrationFactor.DefaultValue);
            // The material is read only on this page; the setter ignores input and the value
            // changes only through SetFactor or OnFactorChanged.
            PipeWallCalibrationMaterial = new TransmitterValue<string>(this, Localization.PipeWallCalibrationMaterial, GetMaterialName, s => { });

            AddItem(Factor);
            AddItem(PipeWallCalibrationMaterial);
            // Subscribing after both items exist matters because OnFactorChanged writes to
            // PipeWallCalibrationMaterial.
            Subscribe();
        }

        /// <summary>
        /// Gets the channel id.
        /// </summary>
        public string ChannelId { get; private set; }

        /// <summary>
        /// Gets the factor.
        /// </summary>
        /// <value>
        /// The factor.
        /// </value>
        public TransmitterValue Factor { get; private set; }

        /// <summary>
        /// Gets the pipe wall calibration material.
        /// </summary>
        /// <value>
        /// The pipe wall calibration material.
        /// </value>
        public TransmitterValue<string> PipeWallCalibrationMaterial { get; private set; }

        /// <summary>
        /// Called when [factor changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnFactorChanged(object sender, EventArgs e)
        {
            // This uses the stored calibration material, so the displayed name matches the
            // recorded one whenever the factor changes.
            PipeWallCalibrationMaterial.Value = GetMaterialName();
        }

        /// <summary>
        /// Subscribes to the provider events.
        /// </summary>
        private void Subscribe()
        {
            // Unsubscribing first keeps a repeated Subscribe call from attaching the handler
            // twice.
            Unsubscribe();
            Factor.ValueChanged += OnFactorChanged;
        }

        /// <summary>
        /// Unsubscribes to the provider events.
        /// </summary>
        private void Unsubscribe()
        {
            Factor.ValueChanged -= OnFactorChanged;
        }

        /// <summary>
        /// Gets the factor.
        /// </summary>
        /// <returns>The factor.</returns>
        private double GetFactor()
        {
            return m_Corrections.LwtPipeWallCalibrationFactor.Value;
        }

        /// <summary>
        /// Sets the factor.
        /// </summary>
        /// <param name="factor">The factor.</param>
        private void SetFactor(double factor)
        {
            // Differences under 0.00009 count as no change, so writing back the same value rounded
            // to 4 decimal places does not restamp the material. For example 1.00004 over 1.0 is
            // ignored, while 1.0001 counts.
            var factorDiff = Math.Abs(factor - m_Corrections.LwtPipeWallCalibrationFactor.Value);
            var changed = factorDiff >= 0.00009;

            // The factor is always written, even when the difference is below the threshold.
            m_Corrections.LwtPipeWallCalibrationFactor.Value = factor;

            if (changed)
            {
                // A real change records the currently selected material as the one the calibration
                // was made with.
                m_Corrections.LwtPipeWallCalibrationMaterial.Value = m_MaterialProxy.DescriptorAndHash;
                PipeWallCalibrationMaterial.Value = GetMaterialName();
            }
        }
        /// <summary>
        /// Gets the material name.
        /// </summary>
        /// <returns>The material name.</returns>
        private string GetMaterialName()
        {
            var descriptorAndHash = m_Corrections.LwtPipeWallCalibrationMaterial.Value;
            // No recorded material is shown as the localized unknown material text.
            if (descriptorAndHash == null)
                return LordeNo.Localization.Setup.Setup.ChannelMaterialUnknown;

            var descriptor = descriptorAndHash.Descriptor;
            var hash = descriptorAndHash.Hash;
            var materialName = GetNameByDescriptorAndHash(descriptor, hash);
            return materialName;
        }

        /// <summary>
        /// Gets the name of the material with the given descriptor and hash value.
        /// </summary>
        /// <param name="descriptor">The descriptor.</param>
        /// <param name="hash">The hash.</param>
        /// <returns>The material name.</returns>
        private string GetNameByDescriptorAndHash(ushort descriptor, ushort hash)
        {
            // User defined materials are passed along so that custom materials can also be named,
            // not only built-in ones.
            var materialName = Helpers.GetMaterialName(descriptor, hash, m_MaterialProxy.UserMaterials);
            return materialName;
        }
    }
}
