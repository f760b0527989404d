/*
 * Builds a test configuration manager whose update settings hold the given user data and
 * internal-release flag, for the updater and report-manager tests.
 */
using LordeNo.Configuration.Contracts;
using LordeNo.Tests.Logic;

namespace LordeNo.Tests.AutoUpdate
{
    internal static class TestConfiguration
    {
        /// <summary>The default configuration, not loaded from or saved to the user's file.</summary>
        internal static IConfigurationManager Create(string firstName, string lastName, string eMail, string company, bool internalReleases)
        {
            var manager = new TestConfigurationManager();
            // These are the update settings that the updater and the report manager are handed
            // through the returned manager.
            var update = manager.CurrentConfiguration.GlobalConfig.UpdateConfig;
            update.FirstName = firstName;
            update.LastName = lastName;
            update.EMail = eMail;
            update.Company = company;
            update.CheckForInternalReleases = internalReleases;
            return manager;
        }
    }
}
