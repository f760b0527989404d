/*
 * Settings holder for a folder browser dialog: DialogType reports FolderBrowserDialog, the
 * constructor turns ShowNewFolderButton on, and the string properties start null.
 */
using System;

namespace LordeNo.UI.Common
{
    public class FolderBrowserDialogViewModel : DialogViewModelBase
    {
        public FolderBrowserDialogViewModel()
        {
            ShowNewFolderButton = true;
        }


        public override DialogTypes DialogType
        {
            get
            {
                return DialogTypes.FolderBrowserDialog;
            }
        }

        public String Description { get; set; }
        public String RootFolder { get; set; }
        public String SelectedPath { get; set; }
        public bool ShowNewFolderButton { get; set; }


    }
}
