/*
 * Exposes the four byte fields of a generated IP4 record as four bounded byte properties. Each
 * property reads its field directly and writes through the base class's SetValue with a reference
 * to that field, with the full byte range as limits and zero as default.
 */
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models;

namespace LordeNo.DataSource.Common
{
    internal class IP4 : ModelBase, Contracts.DataSource.IIP4
    {
        /// <summary>
        /// The record whose fields _0_ to _3_ back Byte0 to Byte3, in that order.
        /// </summary>
        private readonly Generated.IP4 m_IP4;

        public IP4(Generated.IP4 iP4, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_IP4 = iP4;
            // Passing the field by reference lets SetValue write into the held record itself
            // rather than into a local value.
            Byte0 = new BoundedFluxusProperty<byte>(
                "Byte0",
                v => SetValue(ref m_IP4._0_, v),
                () => m_IP4._0_,
                ArmFluxusDefaults.MinMax.User.Byte, ArmFluxusDefaults.Values.User.ByteZero);

            Byte1 = new BoundedFluxusProperty<byte>(
                "Byte1",
                v => SetValue(ref m_IP4._1_, v),
                () => m_IP4._1_,
                ArmFluxusDefaults.MinMax.User.Byte, ArmFluxusDefaults.Values.User.ByteZero);

            Byte2 = new BoundedFluxusProperty<byte>(
                "Byte2",
                v => SetValue(ref m_IP4._2_, v),
                () => m_IP4._2_,
                ArmFluxusDefaults.MinMax.User.Byte, ArmFluxusDefaults.Values.User.ByteZero);

            Byte3 = new BoundedFluxusProperty<byte>(
                "Byte3",
                v => SetValue(ref m_IP4._3_, v),
                () => m_IP4._3_,
                ArmFluxusDefaults.MinMax.User.Byte, ArmFluxusDefaults.Values.User.ByteZero);
        }

        /// <summary>
        /// Each is assigned once in the constructor; the private setter keeps callers from swapping
        /// the property object.
        /// </summary>
        public Contracts.Common.IBoundedFluxusProperty<byte> Byte0 { get; private set; }
        public Contracts.Common.IBoundedFluxusProperty<byte> Byte1 { get; private set; }
        public Contracts.Common.IBoundedFluxusProperty<byte> Byte2 { get; private set; }
        public Contracts.Common.IBoundedFluxusProperty<byte> Byte3 { get; private set; }
    }
}
