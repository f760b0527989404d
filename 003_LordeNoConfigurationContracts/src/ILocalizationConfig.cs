/*
 * Language choice: an auto-detect flag plus the selected language as a string.
 */
namespace LordeNo.Configuration.Contracts
{
    public interface ILocalizationConfig
    {
        bool AutoDetectLanguage { get; set; }
		string SelectedLanguage { get; set; }
        void Initialize(ILocalizationConfig master);
    }
}
