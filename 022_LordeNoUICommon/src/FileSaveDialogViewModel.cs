/*
 * Carries the settings and file name of a save-file dialog. By default it asks before overwriting
 * an existing file but not before creating a new one.
 */
namespace LordeNo.UI.Common
{
    public class FileSaveDialogViewModel : DialogViewModelBase
    {
        public FileSaveDialogViewModel()
        {
            this.CreatePrompt = false;
            this.OverwritePrompt = true;
        }

        public override DialogTypes DialogType
        {
            get { return DialogTypes.SaveFileDialog; }
        }

        public bool CreatePrompt { get; set; }

        public string DefaultExt { get; set; }

        /// <summary>
        /// DataExportViewModel sets this to the proposed name and reads it back after the dialog as
        /// the export path.
        /// </summary>
        public string FileName { get; set; }

        public string Filter { get; set; }

        public int FilterIndex { get; set; }

        public bool OverwritePrompt { get; set; }

        public string Title { get; set; }

        public string InitialDirectory { get; set; }
    }
}
