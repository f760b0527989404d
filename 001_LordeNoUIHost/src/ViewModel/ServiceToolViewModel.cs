/*
 * Describes the external service tools offered to the user: name, description, icon, a version
 * read from the executable's file version, and a command that starts the executable with fixed
 * arguments. CreateDefaultViewModels builds the list lazily, locating bundled tools in a Tools
 * folder beside the running assembly. For BACnet it offers the installed tool found in the
 * registry's uninstall entries, or the bundled setup when none is found. IsEnabled reads global
 * configuration each time it is queried.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using LordeNo.UI.Common;
using LordeNo.UI.Common.Helper;
using LordeNo.UI.Host.Properties;
using Microsoft.Win32;

namespace LordeNo.UI.Host.ViewModel
{
   using UI = global::LordeNo.Localization.UI.UI;

   public class ServiceToolViewModel : ViewModelBase
   {
      public bool IsEnabled
      {
         get
         {
            // True only when both advanced features and expert settings are enabled.
            return CurrentConfig.GlobalConfig.EnableAdvancedFeatures && CurrentConfig.GlobalConfig.EnableExpertSettings;
         }
      }

      public string ApplicationName { get; private set; }

      public string Description { get; private set; }

      public string Version { get; private set; }

      public ImageSource Icon { get; private set; }

      public RelayCommand Command { get; private set; }

      private readonly string m_ExecutionPath;

      private readonly string m_Arguments;

      [Obsolete("For WPF Designer Use only")]
      public ServiceToolViewModel()
         : base(string.Empty)
      {
         // Placeholder values shown only in the WPF designer; no command or execution path is set.
         ApplicationName = "BogusApplication";
         Description = "Bogus Desciption";
         Icon = ImageAndGraphixx.CreateImageSource(Resources.iconServiceToolDefault.ToBitmap());
         Version = "Version 1.02.03.04";
      }

      public ServiceToolViewModel(string appName, string execPath, string description, System.Drawing.Icon icon, string arguments = "")
         : base(string.Empty)
      {
         // When the executable is missing, the constructor returns early, so every property,
         // including Command, stays null.
         if (File.Exists(execPath) == false)
         {
            return;
         }

         ApplicationName = appName;
         Description = description;
         Icon = ImageAndGraphixx.CreateImageSource(icon.ToBitmap());
         Command = new RelayCommand(StartServiceTool, Logic.ApplicationReportManager);
         m_ExecutionPath = execPath;
         m_Arguments = arguments;

         var versionInfo = FileVersionInfo.GetVersionInfo(m_ExecutionPath);
         if (versionInfo.FileVersion != null)
         {
            var version = new Version(versionInfo.FileVersion);
            Version = String.Format("({0} {1}.{2}.{3})",
                                    UI.AboutBoxServiceToolsVersion, version.Major,
                                    version.Minor, version.Build);
         }
      }

      private void StartServiceTool()
      {
         // Checks again at launch because the file may have been removed after this view model was
         // built.
         if (File.Exists(m_ExecutionPath))
         {
            // The using block only releases the process handle. It does not wait for the tool to
            // exit, and a null result from Process.Start is tolerated.
            using (var myProcess = Process.Start(m_ExecutionPath, m_Arguments))
            {
            }
         }
         else
         {
            MessageBoxHelper.ShowMessageBox(UI.AboutBoxServiceToolMsgNotFound, UI.CommonLordeNo, MessageBoxButton.OK,
                                            MessageBoxImage.Asterisk, MessageBoxStyle.CommonMessageBoxStyle,
                                            MessageBoxResult.None);
         }
      }

      /// <summary>
      /// An iterator, so each constructor and the registry lookup run only as the caller
      /// enumerates. A tool whose executable is missing is still yielded, with null properties.
      /// </summary>
      public static IEnumerable<ServiceToolViewModel> CreateDefaultViewModels()
      {
         // Modbus Service Tool
         yield return new ServiceToolViewModel(UI.AboutBoxServiceToolModbus,
                                               GetApplicationPath("Tools\\ModbusServiceTool.exe"),
                                               UI.AboutBoxServiceToolModbusDescription, 
                                               Resources.iconServiceToolDefault, 
                                               "-subset");

         // CRT Editor
         yield return new ServiceToolViewModel(UI.AboutBoxServiceToolCrtEditor,
                                               GetApplicationPath("Tools\\CRT_Editor.exe"),
                                               UI.AboutBoxServiceToolCrtEditorDescription,
                                               Resources.iconServiceToolDefault);

         // BACNet Service Tool
         // Check if the Service Tool is installed on this PC and get the installation path from the registry.
         string path;
         // When the lookup succeeds, path points at BACnetServiceTool.exe inside the registered
         // install location.
         if (TryGetBacNetInstallationPath(out path))
         {
            yield return new ServiceToolViewModel(UI.AboutBoxServiceToolBacNetStart,
                                                  path,
                                                  UI.AboutBoxServiceToolBacNetStartDescription, 
                                                  Resources.iconServiceToolDefault);
         }
         else
         {
            // if the tool is not installed yet, let the user download the setup
            yield return new ServiceToolViewModel(UI.AboutBoxServiceToolBacNetInstaller,
                                                  GetApplicationPath("Tools\\BACnetServiceToolSetup.exe"),
                                                  UI.AboutBoxServiceToolBacNetInstallerDescription,
                                                  Resources.InstallerIcon);
         }
      }

      private static string GetApplicationPath(string relativePath)
      {
         // CodeBase is a file URI; taking its path and unescaping it turns sequences such as %20
         // back into spaces before the directory is taken.
         var codeBase = Assembly.GetExecutingAssembly().CodeBase;
         var builder = new UriBuilder(codeBase);
         var execPath = Uri.UnescapeDataString(builder.Path);
         execPath = Path.GetDirectoryName(execPath);
         // GetDirectoryName returns null for a root path, so this guards the Path.Combine below.
         if (execPath == null)
         {
            throw new InvalidOperationException("Path of LordeNo Installation could not been retrieved");
         }

         return Path.Combine(execPath, relativePath);
      }

      private static bool TryGetBacNetInstallationPath(out string path)
      {
         path = string.Empty;
         // Opens the machine-wide uninstall key read-only. A null result means the key could not
         // be opened, and the method reports that nothing was found.
         var baseKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
         if (baseKey == null)
         {
            return false;
         }

         // Select is lazy, so each subkey is opened only when the loop reaches it.
         var subKeys = baseKey.GetSubKeyNames().Select(entry => baseKey.OpenSubKey(entry));
         foreach (var entry in subKeys)
         {
            // The first entry whose DisplayName contains the text wins. Entries without a
            // DisplayName value are skipped rather than read.
            if (entry != null && entry.GetValueNames().Contains("DisplayName") &&
                entry.GetValue("DisplayName").ToString().Contains("BACnetServiceTool"))
            {
               path = Path.Combine(entry.GetValue("InstallLocation").ToString(), "BACnetServiceTool.exe");
               return true;
            }
         }

         // The out path stays empty when no matching entry exists.
         return false;
      }
   }
}
