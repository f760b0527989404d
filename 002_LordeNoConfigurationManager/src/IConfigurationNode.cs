using System.Xml;

namespace LordeNo.Configuration.Manager
{
    /// <summary>
    /// The members beside its contract through which the object that holds a configuration saves,
    /// loads and copies it (used by the generic bases of the recently used lists).
    /// </summary>
    public interface IConfigurationNode<TMaster>
    {
        void LoadFromSilent(XmlNode parentNode);

        void SaveTo(XmlNode parentNode);

        void InitializeSilent(TMaster master);
    }
}
