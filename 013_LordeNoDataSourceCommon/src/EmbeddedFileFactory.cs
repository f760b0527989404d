/*
 * Wraps generated EmbeddedFile records in IEmbeddedFile objects. CreateNew builds an inactive
 * record with empty strings, zero codes and empty byte arrays, and CreateValidMQTTFile starts from
 * that blank file and sets only the fields that make it an active text file of kind SystemMQTT
 * with id "MQTT".
 */
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Models.Setup.GlobalSetup;
using System.Text;

namespace LordeNo.DataSource.Common
{
    public class EmbeddedFileFactory : IEmbeddedFileFactory
    {
        public IEmbeddedFile CreateNew()
        {
            return new global::LordeNo.DataSource.Common.Models.Setup.GlobalSetup.EmbeddedFile(
                new global::LordeNo.DataSource.Common.Generated.EmbeddedFile
                {
                    Activated = false,
                    Content = new byte[] { },
                    DataType = 0,
                    Description = string.Empty,
                    ID = string.Empty,
                    InfoOptBits = 0,
                    Kind = 0,
                    Name = string.Empty,
                    Reserved = new byte[] { },
                }, null);
        }

        public IEmbeddedFile CreateValidMQTTFile(string content)
        {
            // Starting from CreateNew means every field not set below keeps its blank default,
            // such as the empty Name and Description.
            var newFile = CreateNew();
            ((IFluxusProperty<EEmbeddedFileType>)newFile.Type).Value = EEmbeddedFileType.Text;
            newFile.Activated.Value = true;
            // Encoding.ASCII turns each character outside 0 to 127 into '?', so non-ASCII content
            // is stored changed.
            newFile.Content.Value = Encoding.ASCII.GetBytes(content);
            ((IFluxusProperty<EEmbeddedFileKind>)newFile.Kind).Value = EEmbeddedFileKind.SystemMQTT;
            ((IFluxusProperty<string>)newFile.Id).Value = "MQTT";
            return newFile;
        }
    }
}
