/*
 * Holds the settings and results of an open-file dialog as plain properties with the same names as
 * those on the Microsoft.Win32 file dialogs, and reports OpenFileDialog as its DialogType.
 */
using LordeNo.Contracts;
using LordeNo.Contracts.Logic;
using Microsoft.Win32;
using System.Collections.Generic;

namespace LordeNo.UI.Common
{
    public class FileOpenDialogViewModel : DialogViewModelBase
    {
        public bool AddExtension { get; set; }

        public bool CheckFileExists { get; set; }

        public bool CheckPathExists { get; set; }

        public IList<FileDialogCustomPlace> CustomPlaces { get; set; }

        public string DefaultExt { get; set; }

        public bool DereferenceLinks { get; set; }

        public string FileName { get; set; }

        public string[] FileNames { get; set; }

        public string Filter { get; set; }

        public int FilterIndex { get; set; }

        public string InitialDirectory { get; set; }

        public bool Multiselect { get; set; }

        /// <summary>
        /// The setter is private and nothing here assigns it, so the value stays 0.
        /// </summary>
        protected int Options { get; private set; }

        public bool ReadOnlyChecked { get; set; }

        public bool RestoreDirectory { get; set; }

        public bool ShowReadOnly { get; set; }

        public string SafeFileName { get; set; }

        public string[] SafeFileNames { get; set; }

        public string Title { get; set; }

        public bool ValidateNames { get; set; }

        /// <summary>
        /// Defaults to a single selection, follows shortcuts, and requires an existing file and
        /// path. Every other flag stays false.
        /// </summary>
        public FileOpenDialogViewModel()
        {
            Multiselect = false;
            DereferenceLinks = true;
            CheckFileExists = true;
            CheckPathExists = true;
        }

        public override DialogTypes DialogType
        {
            get { return DialogTypes.OpenFileDialog; }
        }
    }
}
