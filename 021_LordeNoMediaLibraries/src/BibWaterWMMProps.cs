/*
 * Settable holder pairing a medium descriptor and hash with enthalpy and density coefficient
 * containers.
 */
using LordeNo.Contracts.Common;

namespace LordeNo.MediaLibraries
{
    internal class BibWaterWMMProps : IBibWaterWmmProps
    {
        public IDescriptorAndHash DescriptorAndHash { get; set; }
        public CoefficientsContainer Enthalpy       { get; set; }
        public CoefficientsContainer Density        { get; set; }
    }
}
