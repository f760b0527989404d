namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// Tab pages of the configuration view, as stored in GlobalConfig.SelectedConfigurationViewTab.
    /// </summary>
    public enum EConfigurationViewTabPages
    {
        TabFluxDevice
    }
}
