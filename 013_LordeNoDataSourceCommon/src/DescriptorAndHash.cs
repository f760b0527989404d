/*
 * Exposes a stored descriptor and hash pair as 16-bit properties, and upgrades stored data that
 * kept the pair as a lone uint. MigrateDescriptor turns a dynamic container's Item into a
 * DescAndHash and writes it back. The property setters write through the base SetValue into the
 * DescAndHash object given to the constructor.
 */
using GardeVik.Tools.TraceLog;
using LordeNo.Contracts.Common;
using LordeNo.DataSource.Common.Generated;

namespace LordeNo.DataSource.Common
{
    internal class DescriptorAndHash : ModelBase, IDescriptorAndHash
    {
        private static readonly Source s_Log;

        static DescriptorAndHash()
        {
            s_Log = new Source("DataSource.Common.DescriptorAndHash");
        }

        /// <summary>
        /// Each path except the one that finds a DescAndHash already stored writes its result back
        /// into Item, so the container holds the migrated form afterwards. For example, Item 42u
        /// becomes Desc 42 and Hash 0. A null Item fails both type tests, so GetType throws, and
        /// the catch stores an empty DescAndHash.
        /// </summary>
        public static DescAndHash MigrateDescriptor(dynamic descAndHashContainer)
        {
            try
            {
                if (descAndHashContainer.Item is DescAndHash)
                {
                    return (DescAndHash)descAndHashContainer.Item;
                }
                if (descAndHashContainer.Item is uint)
                {
                    DescAndHash descAndHash = new DescAndHash();
                    descAndHash.Desc = (uint)descAndHashContainer.Item;
                    descAndHash.Hash = 0;

                    descAndHashContainer.Item = descAndHash;

                    return descAndHash;
                }
                {
                    s_Log.LogWarning("Migrate - Failed to migrate DescAndHash type " + descAndHashContainer.Item.GetType().ToString());

                    DescAndHash descAndHash = new DescAndHash();

                    descAndHashContainer.Item = descAndHash;

                    return descAndHash;
                }
            }
            catch (System.Exception e)
            {
                s_Log.LogWarning("Migrate - Failed unexpected with exception: " + e.ToString());

                DescAndHash descAndHash = new DescAndHash();

                descAndHashContainer.Item = descAndHash;

                return descAndHash;
            }
        }

        private readonly DescAndHash m_DescAndHash;

        public DescriptorAndHash(DescAndHash descAndHash, DataChangedHandler dataChangedHandler)
            : base(dataChangedHandler)
        {
            m_DescAndHash = descAndHash;
        }

        public ushort Descriptor
        {
            get { return (ushort)m_DescAndHash.Desc; }
            set { SetValue(ref m_DescAndHash.Desc, value); }
        }

        public ushort Hash
        {
            get { return (ushort)m_DescAndHash.Hash; }
            set { SetValue(ref m_DescAndHash.Hash, value); }
        }
    }
}
