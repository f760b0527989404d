/*
 * Builds the medium's descriptor-and-hash model once, from the incoming record after
 * DescriptorAndHash.MigrateDescriptor has processed it. Type and category are derived from that
 * model on each read.
 */
using System.ComponentModel;
using LordeNo.Contracts.Common;
using LordeNo.MediaLibraries;

namespace LordeNo.DataSource.Common
{
    internal class Medium : ModelBase, IMedium
    {

        /// <summary>
        /// Because the parameter is dynamic, the MigrateDescriptor call is bound at run time
        /// against the record's actual type.
        /// </summary>
        public Medium(dynamic descAndHashContainer, DataChangedHandler dataChangedHandler) 
            : base(dataChangedHandler)
        {
            DescriptorAndHash = new DescriptorAndHash(global::LordeNo.DataSource.Common.DescriptorAndHash.MigrateDescriptor(descAndHashContainer), dataChangedHandler);
        }

        [TypeConverter(typeof(ExpandableObjectConverter))]
        public IDescriptorAndHash DescriptorAndHash { get; private set; }

        public EMediumType Type => Constants.Descriptor.GetMediumType(DescriptorAndHash);

        public EMediumCategory Category => Constants.Descriptor.GetMediumCategory(DescriptorAndHash);
    }
}
