/*
 * Names a device's single-letter channels and how they group: A to D are physical, Y and Z are
 * calculation channels, and the device list is both together. Path-difference channel S maps to
 * its source channels, which are the four physical ones.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LordeNo.Definitions
{
    public static class Channels
    {
        public static IList<string> DeviceChannels
        {
            get { return m_DeviceChannels; }
        }

        public static IList<string> PhysicalChannels
        {
            get { return m_PhysicalChannels; }
        }

        public static IList<string> CalculationChannels
        {
            get { return m_CalculationChannels; }
        }

        public static IList<string> PathDiffChannels
        {
            get { return m_PathDiffChannels; }
        }

        /// <summary>
        /// Keyed by path-difference channel, so PathDiffSourceChannels["S"] yields A, B, C, D.
        /// Unlike the lists above, neither the dictionary nor its lists are wrapped read-only, so
        /// changes reach every caller.
        /// </summary>
        public static Dictionary<string, List<string>> PathDiffSourceChannels
        {
            get { return m_PathDiffSourceChannels; }
        }

        /// <summary>
        /// P is not part of DeviceChannels or any other list here.
        /// </summary>
        public static string ParameterChannel
        {
            get { return "P"; }
        }

        private static readonly IList<string> m_DeviceChannels = new ReadOnlyCollection<string>(new[] { "A", "B", "C", "D", "Y", "Z" });
        private static readonly IList<string> m_PhysicalChannels = new ReadOnlyCollection<string>(new[] { "A", "B", "C", "D" });
        private static readonly IList<string> m_CalculationChannels = new ReadOnlyCollection<string>(new[] { "Y", "Z" });
        private static readonly IList<string> m_PathDiffChannels = new ReadOnlyCollection<string>(new[] { "S" });
        private static readonly Dictionary<string, List<string>> m_PathDiffSourceChannels = new Dictionary<string, List<string>>
        { 
            { "S", new List<string> { "A", "B", "C", "D" } } 
        };
    }
}
