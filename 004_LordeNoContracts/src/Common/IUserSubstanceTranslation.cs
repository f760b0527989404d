/*
 * One display-language name for a user substance.
 */
namespace LordeNo.Contracts.Common
{
    public interface IUserSubstanceTranslation
    {
        EDisplayLanguage LanguageId { get; }

        string Translation { get; }
    }
}
