/*
 * Loads a user substance library of fluids, materials and concentration analytics and returns it
 * as IUserSubstances. The source is the embedded default library, a .flxlib blob file, or the user
 * substances of a full device data file.
 */
#region Namespaces

using System;
using System.IO;
using System.Linq;
using System.Threading;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataSource;
using LordeNo.DataSource.ArmFluxus;
using LordeNo.DataSource.Common;
using LordeNo.DataSource.Common.Generated;
using LordeNo.DataSource.Common.Resources;

#endregion

// ReSharper disable once CheckNamespace

namespace LordeNo.DataSource.Common
{
  public class UserSubstanceLoader : IUserSubstanceLoader
  {
    #region IUserSubstanceLoader Members

    public IUserSubstances LoadDefaultFile()
    {
      return LoadFromFlxLibBuffer(Resource.DefaultSubstances);
    }

    public IUserSubstances LoadFromFile(FileInfo file)
    {
      // The extension match ignores case, so ".FLXLIB" is accepted. Any other extension throws
      // ArgumentException.
      switch (file.Extension.ToLower())
      {
        case ".flxlib":
          byte[] buffer = File.ReadAllBytes(file.FullName);
          return LoadFromFlxLibBuffer(buffer);
        case ".flx":
        case ".fluxus":
          DeviceDataFactory factory = new DeviceDataFactory();
          IDeviceData data = factory.Create();
          data.IsDeviceDataForRestore = true;
          bool rdy = false;
          // LoadAsync signals completion through the callback. The loop polls every 50 ms,
          // blocking the calling thread until the callback has run.
          data.LoadAsync(file.FullName, _ => rdy = true);
          while (!rdy)
          {
            Thread.Sleep(50);
          }
          return data.CurrentSetup.UserSubstances;
        default:
          throw new ArgumentException("The File extension is not supported");
      }
    }

    private static IUserSubstances LoadFromFlxLibBuffer(byte[] buffer)
    {
      Blob[] blobs = ArmSerializer.BlobsFromBuffer(buffer);
      // Only the first blob of each type is used, and a missing fluids, concentrations or
      // materials blob becomes an empty array. The comments blob, which may be null, is passed to
      // both the fluid and the material conversion.
      var comments = blobs.OfType<UserLibraryCommentsBlob>().FirstOrDefault();
      var fluids = blobs.OfType<UserFluidsBlob>().FirstOrDefault();
      var cons = blobs.OfType<UserConcentrationsBlob>().FirstOrDefault();
      var mats = blobs.OfType<UserMaterialsBlob>().FirstOrDefault();

      SetupUserSubstances userSubstances = new SetupUserSubstances
      {
        Comment = null,
        UserAnalytics = cons == null ? new Analytics[0] : cons.GetData(),
        UserFluids = fluids == null ? new Generated.Fluid[0] : fluids.GetFluids(comments),
        UserMaterials = mats == null ? new Generated.Material[0] : mats.GetData(comments),
      };

      return new UserSubstances(userSubstances, null);
    }

    #endregion
  }
}
