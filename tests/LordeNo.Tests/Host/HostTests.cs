// Host (001). WPF does not run here: App, the windows and every host view model need PresentationCore or
// PresentationFramework (AutoUpdateViewModel reaches the Logic only through CommonData.Initialize, whose connection
// view models do), so they cannot load under Mono. What the start needs from the assembly itself is checked here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using Xunit;

namespace LordeNo.Tests.Host
{
    public class HostTests
    {
        /// <summary>
        /// Start: App.InitializeComponent loads /LordeNo Reader;component/app.xaml, the windows their pages, the
        /// edition converter the Reader icon, the about box the texts of Properties/Resources.
        /// </summary>
        [Fact]
        public void Start_FindsAppXamlTheWindowsTheReaderIconAndTheAboutBoxTexts()
        {
            var host = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LordeNo Reader.exe"));
            List<string> names;
            using (var reader = new ResourceReader(host.GetManifestResourceStream("LordeNo Reader.g.resources")))
            {
                names = reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key).ToList();
            }

            Assert.Contains("app.baml", names);
            Assert.Contains("src/mainwindow.baml", names);
            Assert.Contains("src/aboutbox.baml", names);
            Assert.Contains("resources/telvetiaiconreader.ico", names);
            var texts = new ResourceManager("LordeNo.UI.Host.Properties.Resources", host);
            Assert.Contains("not in the source tree", texts.GetString("NPOI_License"));
            Assert.Contains("not in the source tree", texts.GetString("LordeNoChanges"));
        }
    }
}
