/*
 * User-defined fluid with an id, a name, translations, an optional binding to a Fluxus serial
 * number, coefficients, analytics and HPI settings.
 */
using System.Collections.Generic;

namespace LordeNo.Contracts.Common
{
    public interface IUserFluid : ILibraryFluid, IMedium
    {
        IUserFluidId UserFluidId { get; }

        string Name { get; }

        IEnumerable<IUserSubstanceTranslation> AlternativeTranslations { get; }

        bool IsBoundToFluxus { get; }

        string BoundFluxusSerialNumber { get; }

        IFluidProperties Properties { get; }

        IUserAnalytics Analytics { get; }

        IHpiFluidSettings HpiFluidSettings { get; }

        IHpiUserSettings HpiUserSettings { get; }
    }

    public enum UserFluidIdType
    {
        FlxId,
        DataId,
    }

    /// <summary>
    /// An id holds either an Flx id or a Data id, and Type tells which kind the string in Id is.
    /// </summary>
    public interface IUserFluidId
    {
        UserFluidIdType Type { get;  }
        string Id { get; }
    }
}
