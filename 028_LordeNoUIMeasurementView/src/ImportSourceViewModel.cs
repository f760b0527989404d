/*
 * Holds one import source's description: a measurement tab configuration, a display name and
 * whether the import goes through a file. All three values are set only by the internal
 * constructor.
 */
using LordeNo.Configuration.Contracts;
using LordeNo.UI.Common;

namespace LordeNo.UI.MeasurementView
{
    public class ImportSourceViewModel : ViewModelBase
    {
        internal ImportSourceViewModel(ISingleMeasurementTabConfig config, string name, bool importByFile)
            : base("")
        {
            TabConfig = config;
            Name = name;
            ImportByFile = importByFile;
        }

        public ISingleMeasurementTabConfig TabConfig { get; private set; }

        public string Name { get; private set; }

        public bool ImportByFile { get; private set; }
    }
}
