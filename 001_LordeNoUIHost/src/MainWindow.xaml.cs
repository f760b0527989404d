/*
 * Hosts the main window. It binds a view model whose RequestOpenDialog event is turned into real
 * windows or the standard open, save and folder pickers, with user choices written back to the
 * dialog view model. It also restores the saved window placement, shows the about box, and sends
 * files dropped on the data-source tab to the shared open-file logic. Bind must be called before
 * the window is shown, or placement restore and dialog handling never happen.
 */
using LordeNo.UI.Common;
using LordeNo.UI.Host.View;
using System;
using System.Windows;
using System.Windows.Input;

namespace LordeNo.UI.Host
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  public partial class MainWindow : Window
  {
    private MainWindowViewModel m_MainViewModel = null;
    public MainWindow()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Keeps the view model in two places: as DataContext for XAML bindings and in a field for
    /// code-behind use. Calling it twice adds a second event subscription, so one request would
    /// then open the dialog twice.
    /// </summary>
    public void Bind(MainWindowViewModel viewModel)
    {
      this.DataContext = viewModel;
      this.m_MainViewModel = viewModel;

      m_MainViewModel.RequestOpenDialog +=
          MainViewModel_RequestOpenDialog;
    }

    /// <summary>
    /// Placement is applied here because the native window handle exists by this point but the
    /// window is not yet visible. It is skipped when Bind was not called first.
    /// </summary>
    protected override void OnSourceInitialized(EventArgs e)
    {
      base.OnSourceInitialized(e);

      if (this.m_MainViewModel == null)
      {
        return;
      }

      WindowPlacement.SetPlacement(
          this,
          ViewModelBase.CurrentConfig.GlobalConfig.WindowPlacementConfig);
    }

    /// <summary>
    /// Turns a dialog request into a visible dialog. Requests with no model, or whose model is
    /// already closed, are ignored. The six custom windows return straight after ShowDialog and
    /// leave IsClosed to their own view models. The picker branches set IsClosed only when the user
    /// confirms, so a cancel leaves it false.
    /// </summary>
    private void MainViewModel_RequestOpenDialog(
        object sender,
        RequestOpenDialogEventArgs e)
    {
      if (e.DialogModel == null)
      {
        return;
      }

      if (e.DialogModel.IsClosed)
      {
        return;
      }

      Window dialog = null;

      bool isModeless = false;

      switch (e.DialogModel.DialogType)
      {
        // These windows get no Owner, unlike the shared path below.
        case DialogViewModelBase.DialogTypes.RestoreDialog:
          {
            var dialog1 = new RestoreWindow();
            dialog1.DataContext = e.DialogModel;
            dialog1.ShowDialog();
          }

          return;

        case DialogViewModelBase.DialogTypes.RestoreConflictDialog:
          {
            var dialog1 = new RestoreConflictWindow();
            dialog1.DataContext = e.DialogModel;
            dialog1.ShowDialog();
          }

          return;

        case DialogViewModelBase.DialogTypes.ThreeChoicesConflictDialog:
          {
            var dialog1 = new ThreeChoicesWindow();
            dialog1.DataContext = e.DialogModel;
            dialog1.ShowDialog();
          }

          return;

        case DialogViewModelBase.DialogTypes.ImportUserFluidsDialog:
          {
            var dialog1 = new ImportUserFluidsWindow();
            dialog1.DataContext = e.DialogModel;
            dialog1.ShowDialog();
          }

          return;

        case DialogViewModelBase.DialogTypes.ImportUserMaterialsDialog:
          {
            var dialog1 = new ImportUserMaterialsWindow();
            dialog1.DataContext = e.DialogModel;
            dialog1.ShowDialog();
          }

          return;

        case DialogViewModelBase.DialogTypes.SetUserFluidDeviceBindingDialog:
          {
            var dialog1 = new SetUserFluidDeviceBindingWindow();
            dialog1.DataContext = e.DialogModel;
            dialog1.ShowDialog();
          }

          return;

        case DialogViewModelBase.DialogTypes.OpenFileDialog:
          {
            // The cast assumes DialogType matches the concrete view model class; a mismatch throws
            // InvalidCastException.
            var openTemplateFileDailog = (FileOpenDialogViewModel)e.DialogModel;

            var fileDialog = new Microsoft.Win32.OpenFileDialog()
            {
              AddExtension = openTemplateFileDailog.AddExtension,
              CheckFileExists = openTemplateFileDailog.CheckFileExists,
              CheckPathExists = openTemplateFileDailog.CheckPathExists,
              CustomPlaces = openTemplateFileDailog.CustomPlaces,
              DefaultExt = openTemplateFileDailog.DefaultExt,
              DereferenceLinks = openTemplateFileDailog.DereferenceLinks,
              Filter = openTemplateFileDailog.Filter,
              FilterIndex = openTemplateFileDailog.FilterIndex,
              InitialDirectory = openTemplateFileDailog.InitialDirectory,
              Multiselect = openTemplateFileDailog.Multiselect,
              ReadOnlyChecked = openTemplateFileDailog.ReadOnlyChecked,
              ShowReadOnly = openTemplateFileDailog.ShowReadOnly,
              Title = openTemplateFileDailog.Title,
              ValidateNames = openTemplateFileDailog.ValidateNames,
            };

            // A missing folder is replaced with an empty string, which falls back to the dialog's
            // own default location. An empty value also fails Directory.Exists and is reset to
            // empty again, with no effect.
            if (!System.IO.Directory.Exists(fileDialog.InitialDirectory))
            {
              fileDialog.InitialDirectory = string.Empty;
            }

            if (fileDialog.ShowDialog() == true)
            {
              // Both the single and plural result properties are copied, so callers can read
              // either form, whatever Multiselect was set to.
              openTemplateFileDailog.SafeFileName = fileDialog.SafeFileName;
              openTemplateFileDailog.SafeFileNames = fileDialog.SafeFileNames;
              openTemplateFileDailog.FileName = fileDialog.FileName;
              openTemplateFileDailog.FileNames = fileDialog.FileNames;

              openTemplateFileDailog.IsClosed = true;
            }
          }

          break;

        case DialogViewModelBase.DialogTypes.SaveFileDialog:
          {
            var saveTemplateFileDailog = (FileSaveDialogViewModel)e.DialogModel;

            var fileDialog = new Microsoft.Win32.SaveFileDialog()
            {
              CreatePrompt = saveTemplateFileDailog.CreatePrompt,
              DefaultExt = saveTemplateFileDailog.DefaultExt,
              Filter = saveTemplateFileDailog.Filter,
              FilterIndex = saveTemplateFileDailog.FilterIndex,
              OverwritePrompt = saveTemplateFileDailog.OverwritePrompt,
              Title = saveTemplateFileDailog.Title,
              InitialDirectory = saveTemplateFileDailog.InitialDirectory,
              FileName = saveTemplateFileDailog.FileName,
            };

            if (!System.IO.Directory.Exists(fileDialog.InitialDirectory))
            {
              fileDialog.InitialDirectory = string.Empty;
            }

            if (fileDialog.ShowDialog() == true)
            {
              saveTemplateFileDailog.FileName = fileDialog.FileName;

              saveTemplateFileDailog.IsClosed = true;
            }
          }

          break;

        // This is the only type that reaches the shared code after the switch. Any unlisted
        // DialogType also leaves dialog null and returns there.
        case DialogViewModelBase.DialogTypes.WaitingDialog:
          dialog = new WaitingDialogWindow();

          isModeless = true;
          break;

        case DialogViewModelBase.DialogTypes.FolderBrowserDialog:
          {
            var dialogViewModel = (FolderBrowserDialogViewModel)e.DialogModel;

            // A WinForms dialog is used for folders. Only OK counts as a choice, and any other
            // result leaves SelectedPath and IsClosed unchanged.
            var dialog1 = new System.Windows.Forms.FolderBrowserDialog()
            {
              Description = dialogViewModel.Description,
              ShowNewFolderButton = dialogViewModel.ShowNewFolderButton,
            };

            var result = dialog1.ShowDialog();

            if (System.Windows.Forms.DialogResult.OK == result)
            {
              dialogViewModel.SelectedPath = dialog1.SelectedPath;
              dialogViewModel.IsClosed = true;
            }
          }
          break;
      }

      if (dialog == null)
      {
        return;
      }

      dialog.Owner = this;
      dialog.DataContext = e.DialogModel;

      // For a modeless dialog, Show returns at once, so the result is forced to true. The model is
      // then marked closed as soon as the waiting window appears, not when it goes away.
      var result2 = default(bool?);

      if (!isModeless)
      {
        result2 = dialog.ShowDialog();
      }
      else
      {
        dialog.Show();

        result2 = true;
      }

      if (result2 == true)
      {
        e.DialogModel.IsClosed = true;
      }
    }

    /// <summary>
    /// The about view model is reinitialized on every click, so its values are refreshed before
    /// each showing. The window itself is passed to the AboutBox constructor.
    /// </summary>
    private void Image_MouseLeftButtonDown(
        object sender,
        MouseButtonEventArgs e)
    {
      var aboutViewModel = m_MainViewModel.GetAboutBoxViewModel();
      aboutViewModel.Reinitialize();

      var aboutBox = new LordeNo.UI.Host.AboutBox(this);

      aboutBox.DataContext = aboutViewModel;
      aboutBox.ShowDialog();
    }

    private void Window_Drop(object sender, DragEventArgs e)
    {
      if (this.m_MainViewModel == null)
      {
        return;
      }

      // SelectedTabViewModel is read without a null check. The drop is handled only when the
      // data-source tab is the active one.
      if (this.m_MainViewModel.SelectedTabViewModel.TabTyp != TabTypes.DataSource)
      {
        //仅在选择文件标签页时处理拖放文件事件
        return;
      }

      if (!e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        return;
      }

      //(0)Called when file(s) are dropped, can occur only when ‘AllowDrop’ prop is true.

      this.Focus();

      // FileDrop data is an array of full paths, and the whole array is passed to OpenFiles in a
      // single call.
      string[] filePaths = (string[])e.Data.GetData(DataFormats.FileDrop);

      ViewModelBase.CommonData.OpenFiles(filePaths);
    }
  }
}
