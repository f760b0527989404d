/*
 * Maps a generated material's parallel `Items` and `ItemsElementName` arrays onto longitudinal and
 * transverse sound-speed and attenuation containers. Unlike the fluid properties there are no
 * placeholders, so any curve the record lacks leaves its property null. Binary-stored materials
 * are logged and skipped in the same way, leaving all four properties null.
 */
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models.Setup.Common;

namespace LordeNo.DataSource.Common
{
    internal class MaterialProperties : ModelBase, IMaterialProperties
    {
        readonly Generated.Material m_Material;
        static readonly Source s_Log = new Source("DataSource.Common.MaterialProperties");

        public MaterialProperties(Generated.Material material, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_Material = material;

            if (m_Material.isDataAsBinarySpecified && m_Material.isDataAsBinary)
            {
                s_Log.LogError("Ctor - Binary stored Fluids are currently not supported!");
                return;
            }

            // Each index pairs an item with its element name. Attenuation entries fill the `Damp`
            // properties, a later duplicate replaces an earlier one, and unknown names, such as
            // roughness, are ignored here.
            for (int i = 0; i < material.Items.Length; i++)
            {
                var item = material.Items[i];
                var itemType = material.ItemsElementName[i];

                switch (itemType)
                {
                    case ItemsChoiceType1.SoundSpeedLong:
                        SoundSpeedLong = new CoefficientsContainer((CharacteristicCurves) item, dataChangedHandler);
                        break;
                    case ItemsChoiceType1.SoundSpeedTrans:
                        SoundSpeedTrans = new CoefficientsContainer((CharacteristicCurves) item, dataChangedHandler);
                        break;
                    case ItemsChoiceType1.AttenuationLong:
                        DampLong = new CoefficientsContainer((CharacteristicCurves) item, dataChangedHandler);
                        break;
                    case ItemsChoiceType1.AttenuationTrans:
                        DampTrans = new CoefficientsContainer((CharacteristicCurves) item, dataChangedHandler);
                        break;
                }
            }
        }

        public ICoefficientsContainer SoundSpeedLong { get; private set; }
        public ICoefficientsContainer SoundSpeedTrans { get; private set; }
        public ICoefficientsContainer DampLong { get; private set; }
        public ICoefficientsContainer DampTrans { get; private set; }
    }
}
