/*
 * Reads and writes the sound speed and damping fields of the Coat record held here, and routes
 * every write through SetValue with the handler passed in at construction.
 */
using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    internal class MaterialFallbackValues : ModelBase, IMaterialFallbackValues
    {
        private readonly Generated.Coat m_Coat;

        public MaterialFallbackValues(Generated.Coat coat, DataChangedHandler dataChangedHandler) : base(dataChangedHandler) {
            m_Coat = coat;
        }

        public double SoundSpeed
        {
            get { return m_Coat.Soundspeed; }
            set { SetValue(ref m_Coat.Soundspeed, value); }
        }
        public double Damping
        {
            get { return m_Coat.Damping; }
            set { SetValue(ref m_Coat.Damping, value); }
        }
    }
}
