/*
 * Reads and writes three kinds of binary blobs that hold user library data: concentration
 * (analytics) records, fluid records, and comments keyed by descriptor and hash. Each FromBuffer
 * first checks that the header's used size fits in the buffer. It then parses a fixed prefix
 * followed by fixed-size records or length-prefixed comments, and ToBuffer writes the same layout
 * back and returns the header's blob size. The record blobs also convert between raw structures
 * and the generated Analytics and Fluid objects, keeping each record's raw bytes in BinaryData so
 * the Update methods can rebuild the arrays and header sizes from them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LordeNo.Common;
using LordeNo.DataSource.ArmFluxus.Raw;
using LordeNo.DataSource.Common;
using LordeNo.DataSource.Common.Generated;
using LordeNo.MediaLibraries;
using Analytics = LordeNo.DataSource.Common.Generated.Analytics;
using Fluid = LordeNo.DataSource.Common.Generated.Fluid;

namespace LordeNo.DataSource.ArmFluxus
{
  /// <summary>
  /// Holds the user concentration records, each a 4096-byte structure, along with the reserved
  /// prefix bytes so they are written back as they were read.
  /// </summary>
  internal class UserConcentrationsBlob : Blob
  {
    private readonly byte m_ReservedByte;
    private readonly byte[] m_Reserved;
    private tBI_UBibKNZData[] m_UserConcentrations;

    private UserConcentrationsBlob(BlobHeader header, tBI_UBibKNZData[] userConcentrations, byte reservedByte, byte[] reserved)
      : base(header)
    {
      m_UserConcentrations = userConcentrations;
      m_ReservedByte = reservedByte;
      m_Reserved = reserved;
    }

    public static Blob FromBuffer(BlobHeader header, byte[] buffer, int offset)
    {
      // A header whose used size would run past the end of the buffer is rejected, and the caller
      // gets null instead of a blob.
      if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
      {
        return null;
      }

      // The data prefix is 36 bytes: 32 reserved, a one-byte record count, a two-byte record size
      // and one more reserved byte; the records follow directly after it.
      var dataOffset = offset + BlobHeader.DataOffset;
      var reserved = ReadBytes(buffer, ref dataOffset, 32);
      var trueCount = ReadByte(buffer, ref dataOffset);
      var itemSize = ReadUint16(buffer, ref dataOffset);
      var reservedByte = ReadByte(buffer, ref dataOffset);

      // Only 4096-byte records are read as tBI_UBibKNZData; any other size is logged and handed to
      // UnknownBlob instead.
      if (itemSize != 4096)
      {
        s_Log.LogWarning($"Received concentration Data with {itemSize} bytes each. Known Size is {4096}. Data will be ignored.");
        return UnknownBlob.FromBuffer(header, buffer, offset, false);
      }

      var userConcentrations = ReadStructureArray<tBI_UBibKNZData>(buffer, dataOffset, trueCount, itemSize);
      return new UserConcentrationsBlob(header, userConcentrations, reservedByte, reserved);
    }

    public static UserConcentrationsBlob CreateEmpty()
    {
      // An empty blob is just the 36-byte prefix with no records, so used size 36 and blob size
      // 68, the same figure UpdateAnalytics computes for zero records.
      var header = new BlobHeader(BlobType.UBKR, 68, 36, 1);
      var tBi = new tBI_UBibKNZData[0];
      return new UserConcentrationsBlob(header, tBi, 0, new byte[32]);
    }

    /// <summary>
    /// Writes the layout FromBuffer reads, with the record size fixed at 4096 and the count taken
    /// from the current array, so it stays in step after UpdateAnalytics; the returned BlobSize is
    /// how far the caller should advance.
    /// </summary>
    public override int ToBuffer(byte[] buffer, int offset)
    {
      Header.ToBuffer(buffer, ref offset);
      WriteBytes(m_Reserved, buffer, ref offset);
      WriteByte((byte) m_UserConcentrations.Length, buffer, ref offset);
      WriteUInt16(4096, buffer, ref offset);
      WriteByte(m_ReservedByte, buffer, ref offset);
      WriteStructureArray(m_UserConcentrations, 4096, buffer, offset);
      return Header.BlobSize;
    }

    public void UpdateAnalytics(Analytics[] userSubstancesUserAnalytics)
    {
      // Replaces all records with structures decoded from the analytics' BinaryData; entries whose
      // BinaryData is null are dropped, so the new count can be smaller than the input.
      m_UserConcentrations = userSubstancesUserAnalytics
        .Where(a => a.BinaryData != null)
        .Select(a =>
        {
          var raw = new tBI_UBibKNZData();
          Marshalling.ReadStructure(a.BinaryData, 0, ref raw);
          return raw;
        })
        .ToArray();

      // Sizes follow the record count: two records give a blob size of 68 + 2 * 4096 = 8260, and
      // the used size is that minus the header's DataOffset, while type and version are kept.
      var blobSize = 68 + 4096 * m_UserConcentrations.Length;
      Header = new BlobHeader(Header.Type, blobSize, blobSize - BlobHeader.DataOffset, Header.Version);
    }

    /// <summary>
    /// Builds one Analytics per record, in record order, which the caller can edit and pass back to
    /// UpdateAnalytics.
    /// </summary>
    public Analytics[] GetData()
    {
      return m_UserConcentrations
        .Select(GetAnalytics)
        .ToArray();
    }

    private Analytics GetAnalytics(tBI_UBibKNZData userConcentration)
    {
      // BinaryData receives a full 4096-byte copy of the structure, which is what UpdateAnalytics
      // decodes later; the descriptor and outputs are readable views of the same record.
      var analytics = new Analytics
                      {
                        FluidDescriptor = new DescAndHash
                                          {
                                            Desc = userConcentration.FluidDescAndHash.Desc,
                                            Hash = userConcentration.FluidDescAndHash.Hash
                                          },
                        BinaryData = new byte[4096],
                        Outputs = GetOutputs(userConcentration)
                      };
      Marshalling.WriteStructure(userConcentration, analytics.BinaryData, 0);
      return analytics;
    }

    private static AnalyticsOutput[] GetOutputs(tBI_UBibKNZData userConcentration)
    {
      // Each output pad gives one AnalyticsOutput, whose name, unit and precision come from
      // whichever source its ThisIs value selects.
      var outputs = userConcentration.OutputPads.Pads.Select(p =>
      {
        var output = new AnalyticsOutput {AnalyticResult = (byte) p.ThisIs};
        switch (p.ThisIs)
        {
          case tKnzResultIs.tKnzRes_UserValue:
            output.UserName = ArrayToString(userConcentration.ResultMixer.UsrName);
            output.UserUnit = ArrayToString(userConcentration.ResultMixer.UsrUnit);
            // A digit count that is not above zero falls back to a precision of 2; UsrDigits 0
            // gives 2, UsrDigits 3 gives 3.
            output.UserPrecision = (uint) (userConcentration.ResultMixer.UsrDigits > 0 ? userConcentration.ResultMixer.UsrDigits : 2);
            output.UserPrecisionSpecified = true;
            break;
          case tKnzResultIs.tKnzRes_MainDirect:
            output.UserName = ArrayToString(userConcentration.CellMAIN.ResName);
            output.UserUnit = ArrayToString(userConcentration.CellMAIN.ResUnit);
            output.UserPrecision = (uint) (userConcentration.CellMAIN.ResDigits > 0 ? userConcentration.CellMAIN.ResDigits : 2);
            output.UserPrecisionSpecified = true;
            break;
          case tKnzResultIs.tKnzRes_AuxDirect:
            output.UserName = ArrayToString(userConcentration.CellAUX.ResName);
            output.UserUnit = ArrayToString(userConcentration.CellAUX.ResUnit);
            output.UserPrecision = (uint) (userConcentration.CellAUX.ResDigits > 0 ? userConcentration.CellAUX.ResDigits : 2);
            output.UserPrecisionSpecified = true;
            break;
          // Any other result kind carries no name or unit, and its precision is marked as not
          // specified.
          default:
            output.UserName = string.Empty;
            output.UserUnit = string.Empty;
            output.UserPrecision = 0;
            output.UserPrecisionSpecified = false;
            break;
        }
        return output;
      });
      return outputs.ToArray();
    }

    public int Count => m_UserConcentrations.Length;
  }

  /// <summary>
  /// Uses the same prefix layout as the concentration blob, but with 2304-byte tBI_UBibFluidData
  /// records.
  /// </summary>
  internal class UserFluidsBlob : Blob
  {
    private tBI_UBibFluidData[] m_UserFluids;
    private readonly byte m_ReservedByte;
    private readonly byte[] m_ReservedBytes;

    private UserFluidsBlob(BlobHeader header, tBI_UBibFluidData[] userFluids, byte reservedByte, byte[] reservedBytes)
      : base(header)
    {
      m_UserFluids = userFluids;
      m_ReservedByte = reservedByte;
      m_ReservedBytes = reservedBytes;
    }

    public static UserFluidsBlob CreateEmpty()
    {
      var variableBlob = new BlobHeader(BlobType.UBFL, 68, 36, 1);
      var userFluids = new tBI_UBibFluidData[0];
      return new UserFluidsBlob(variableBlob, userFluids, 0, new byte[32]);
    }

    public static Blob FromBuffer(BlobHeader header, byte[] buffer, int offset)
    {
      if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
      {
        return null;
      }
      var dataOffset = offset + BlobHeader.DataOffset;
      var reserved = ReadBytes(buffer, ref dataOffset, 32);
      var trueCount = ReadByte(buffer, ref dataOffset);
      var itemSize = ReadUint16(buffer, ref dataOffset);
      var reservedByte = ReadByte(buffer, ref dataOffset);

      // Records are parsed only when the item size is 2304; otherwise a warning is logged and the
      // bytes go to UnknownBlob.
      if (itemSize == 2304)
      {
        var userFluids = ReadStructureArray<tBI_UBibFluidData>(buffer, dataOffset, trueCount, itemSize);
        return new UserFluidsBlob(header, userFluids, reservedByte, reserved);
      }
      
      s_Log.LogWarning($"FromBuffer - Unknown fluid item data size of {itemSize}. User fluids could not be read!");
      return UnknownBlob.FromBuffer(header, buffer, offset, false);
    }

    public override int ToBuffer(byte[] buffer, int offset)
    {
      Header.ToBuffer(buffer, ref offset);
      WriteBytes(m_ReservedBytes, buffer, ref offset);
      WriteByte((byte) m_UserFluids.Length, buffer, ref offset);
      WriteUInt16(2304, buffer, ref offset);
      WriteByte(m_ReservedByte, buffer, ref offset);
      WriteStructureArray(m_UserFluids, 2304, buffer, offset);
      return Header.BlobSize;
    }

    public int Count => m_UserFluids.Length;

    public void UpdateFluids(Fluid[] fluids)
    {
      // Rebuilds the records from the fluids' BinaryData, skipping fluids without it, then
      // recomputes the header sizes the same way as UpdateAnalytics but with 2304-byte records.
      m_UserFluids = fluids
        .Where(f => f.BinaryData != null)
        .Select(f =>
        {
          var raw = new tBI_UBibFluidData();
          Marshalling.ReadStructure(f.BinaryData, 0, ref raw);
          return raw;
        })
        .ToArray();

      var blobSize = 68 + 2304 * m_UserFluids.Length;
      Header = new BlobHeader(Header.Type, blobSize, blobSize - BlobHeader.DataOffset, Header.Version);

      // The array must be rebuilt before this loop, since UpdateFluid writes into it. index
      // advances only for fluids with BinaryData, so it tracks each fluid's slot in m_UserFluids:
      // for fluids A, B without data, and C, A maps to 0 and C to 1.
      for (int i = 0, index = 0; i < fluids.Length; i++)
      {
        if (fluids[i].BinaryData != null)
        {
          UpdateFluid(fluids[i], index++);
        }
      }
    }

    /// <summary>
    /// Decodes the fluid's BinaryData and lets ArmFluxChecker set the binding; on success it writes
    /// the structure back into the same BinaryData array and refreshes BoundToSerialNumber from it.
    /// When SetBinding returns false, BinaryData is left unchanged. No blob is touched here; the
    /// change reaches the records when the fluid is later passed to UpdateFluids.
    /// </summary>
    internal static bool UpdateBinding(Fluid fluid, string serialNumber, string credentials)
    {
      // Only fluids whose Item is a DescAndHash are accepted; anything else throws.
      var descAndHash = fluid.Item as DescAndHash;
      if (descAndHash == null)
      {
        throw new InvalidOperationException($"Provided Fluid does not have valid descriptors {fluid.Item}");
      }

      var raw = new tBI_UBibFluidData();
      Marshalling.ReadStructure(fluid.BinaryData, 0, ref raw);

      if (!ArmFluxChecker.SetBinding(ref raw, serialNumber, credentials))
      {
        return false;
      }
      Marshalling.WriteStructure(raw, fluid.BinaryData, 0);
      fluid.BoundToSerialNumber = ArmFluxChecker.GetBinding(raw);

      return true;
    }

    /// <summary>
    /// Applies user settings only to fluids whose PropertyBits mark them as HPI, and expects
    /// HpiUserSettings to be set for those, as GetFluid does. The three Active flags set or clear
    /// bits in InfoOptBits, and the four values overwrite the user adjustments; other fluids keep
    /// what was decoded from BinaryData.
    /// </summary>
    private void UpdateFluid(Fluid fluid, int index)
    {
      if (Constants.Fluid.IsHpi(fluid.PropertyBits))
      {
        SetBit(ref m_UserFluids[index].UserAdjusts.InfoOptBits, (ushort) tKnzBrotherInfoOptBITS.BIT_ANALYTIC_IN_USE, fluid.HpiUserSettings.UserAnalyticsWorkingPointActive);
        SetBit(ref m_UserFluids[index].UserAdjusts.InfoOptBits, (ushort) tKnzBrotherInfoOptBITS.BIT_DENSITY_AT_BC_IN_USE, fluid.HpiUserSettings.UserDensityAtBCActive);
        SetBit(ref m_UserFluids[index].UserAdjusts.InfoOptBits, (ushort) tKnzBrotherInfoOptBITS.BIT_CALIBRATION_FACTOR_IN_USE, fluid.HpiUserSettings.UserFlowCalibrationFactorActive);

        m_UserFluids[index].UserAdjusts.DensityAtBC = fluid.HpiUserSettings.DensityAtBC;
        m_UserFluids[index].UserAdjusts.FlowCaliFactor = fluid.HpiUserSettings.FlowCalibrationFactor;
        m_UserFluids[index].UserAdjusts.AnalyticDefaultVal = fluid.HpiUserSettings.AnalyticsWorkingPoint;
        m_UserFluids[index].UserAdjusts.AnalyticSelector = (tKnzResultIs) fluid.HpiUserSettings.AnalyticsWorkingPointIs;
      }

    }

    /// <summary>
    /// Returns one Fluid per record; when commentsBlob is null, no comments are filled in.
    /// </summary>
    public Fluid[] GetFluids(UserLibraryCommentsBlob commentsBlob)
    {
      var fluids = new Fluid[Count];
      for (var i = 0; i < Count; i++)
      {
        fluids[i] = GetFluid(ref m_UserFluids[i]);

        if (commentsBlob != null)
        {
          var descHash = (DescAndHash)fluids[i].Item;
          // Comments are matched by the fluid's descriptor and hash, and a fluid with no matching
          // comment gets an empty string.
          fluids[i].Comment = commentsBlob.GetComment(descHash.Desc, descHash.Hash);
        }
      }
      return fluids;
    }

    private static Fluid GetFluid(ref tBI_UBibFluidData raw)
    {
      var fluid = new Fluid();

      // Keeps a full 2304-byte copy of the record so that UpdateFluids and UpdateBinding can
      // decode it again.
      fluid.BinaryData = new byte[2304];
      Marshalling.WriteStructure(raw, fluid.BinaryData, 0);

      fluid.InfoOptBits = raw.InfoOptBits;
      fluid.Item = GetDescAndHash(ref raw.Props.DescAndHash);
      fluid.Name = ArrayToString(raw.Name);
      fluid.BoundToSerialNumber = ArmFluxChecker.GetBinding(raw);
      fluid.BibInfoOptBits = raw.Props.InfoBits;
      fluid.PropertyBits = raw.Props.PropertyBits;
      fluid.IdAndProtect = new IdAndProtect();
      fluid.IdAndProtect.Created = raw.BibInfoData.CreatedDMY;
      fluid.IdAndProtect.Modified = raw.BibInfoData.LastModifiedDMY;

      fluid.isDataAsBinary = false;
      fluid.isDataAsBinarySpecified = false;

      // ItemsElementName and Items are parallel arrays: the name at each index says which property
      // the item at that index holds, so both lists must be added to together and in the same
      // order.
      var itemsElementName = new List<ItemsChoiceType>();
      var items = new List<object>();

      var curve = GetCharacteristicCurves(ref raw.Props.SoundSpeed);
      itemsElementName.Add(ItemsChoiceType.SoundSpeed);
      items.Add(curve);

      curve = GetCharacteristicCurves(ref raw.Props.Density);
      itemsElementName.Add(ItemsChoiceType.Density);
      items.Add(curve);

      curve = GetCharacteristicCurves(ref raw.Props.KinViscosity);
      itemsElementName.Add(ItemsChoiceType.KinematicViscosity);
      items.Add(curve);

      curve = GetCharacteristicCurves(ref raw.Props.RealGasFactorZn);
      itemsElementName.Add(ItemsChoiceType.CompressibilityFactorZn);
      items.Add(curve);

      curve = GetCharacteristicCurves(ref raw.Props.GasCompFactor);
      itemsElementName.Add(ItemsChoiceType.GasComponentFactor);
      items.Add(curve);

      curve = GetCharacteristicCurves(ref raw.Props.Enthalpy);
      itemsElementName.Add(ItemsChoiceType.Enthalpy);
      items.Add(curve);

      var steamCoeffs = GetFluidSteamCoeffs(ref raw.Props.SteamCoeffs);
      itemsElementName.Add(ItemsChoiceType.SteamCoefficients);
      items.Add(steamCoeffs);

      curve = GetCharacteristicCurves(ref raw.Props.EquilibriumPressure);
      itemsElementName.Add(ItemsChoiceType.EquilibriumPressure);
      items.Add(curve);

      fluid.ItemsElementName = itemsElementName.ToArray();
      fluid.Items = items.ToArray();

      // Only HPI fluids get HpiSettings and HpiUserSettings; for other fluids both stay unset.
      var isHpi = Constants.Fluid.IsHpi(raw.Props.PropertyBits);

      if (isHpi)
      {
        // The stored density and calibration factor are decoded from the raw coefficient bytes as
        // an sHPIFluidBI_t, while the working point comes straight from the record.
        var temp = raw.HPIAddCoeffs.uCoeffs;
        var hpi = new sHPIFluidBI_t();
        Marshalling.ReadStructure(temp, 0, ref hpi);

        fluid.HpiSettings = new FluidHpiSettings
                            {
                              DensityAtBC = hpi.HPIFluid.DensityAtBC,
                              FlowCalibrationFactor = hpi.HPIFluid.CaliFactor,
                              AnalyticsWorkingPoint = raw.AnalyticDefaultVal,
                              AnalyticsWorkingPointIs = (byte)raw.AnalyticDefaultValIs
                            };

        // The three Active flags are read from the same InfoOptBits bits that UpdateFluid writes,
        // so the settings round-trip through UpdateFluids.
        fluid.HpiUserSettings = new FluidHpiUserSettings
                                {
                                  AnalyticsWorkingPoint = raw.UserAdjusts.AnalyticDefaultVal,
                                  AnalyticsWorkingPointIs = (byte) raw.UserAdjusts.AnalyticSelector,
                                  AnalyticsWorkingPointMin = raw.UserAdjusts.AnalyticDefaultVal_MIN,
                                  AnalyticsWorkingPointMax = raw.UserAdjusts.AnalyticDefaultVal_MAX,
                                  DensityAtBC = raw.UserAdjusts.DensityAtBC,
                                  FlowCalibrationFactor = raw.UserAdjusts.FlowCaliFactor,
                                  UserAnalyticsWorkingPointActive = GetBit(raw.UserAdjusts.InfoOptBits, (ushort) tKnzBrotherInfoOptBITS.BIT_ANALYTIC_IN_USE),
                                  UserDensityAtBCActive = GetBit(raw.UserAdjusts.InfoOptBits, (ushort) tKnzBrotherInfoOptBITS.BIT_DENSITY_AT_BC_IN_USE),
                                  UserFlowCalibrationFactorActive = GetBit(raw.UserAdjusts.InfoOptBits, (ushort) tKnzBrotherInfoOptBITS.BIT_CALIBRATION_FACTOR_IN_USE)
                                };

      }

      // There are always eight entries; a slot whose LangID is 0 stays an empty FluidLocalizedName
      // with no id or name.
      fluid.localizedName = new FluidLocalizedName[8];
      for (int i = 0; i < 8; i++)
      {
        fluid.localizedName[i] = new FluidLocalizedName();

        if (raw.LocalizedNames.Language[i].LangID != 0)
        {
          fluid.localizedName[i].languageId = raw.LocalizedNames.Language[i].LangID;
          fluid.localizedName[i].name = ArrayToString(raw.LocalizedNames.Language[i].Name);
        }
      }

      return fluid;
    }

    /// <summary>
    /// Each of the three steam curves is converted the same way as the fluid's other curves, and
    /// BoilingRange is copied as is.
    /// </summary>
    private static FluidSteamCoeffs GetFluidSteamCoeffs(ref tBI_BibSteamCoeffs raw)
    {
      var steamCoeffs = new FluidSteamCoeffs
                        {
                          BoilingRange = raw.BoilingRange,
                          BoilingTemp = GetCharacteristicCurves(ref raw.BoilingTemp),
                          VaporizationHeat = GetCharacteristicCurves(ref raw.VaporizationHeat),
                          EnthalpyCorr = GetCharacteristicCurves(ref raw.EnthalpyCorr)
                        };
      return steamCoeffs;
    }
  }

  /// <summary>
  /// Holds comments as pairs of a key, built from descriptor and hash, and the text, plus the
  /// encoding flag and reserved bytes read from the blob.
  /// </summary>
  internal class UserLibraryCommentsBlob : Blob
  {
    private readonly Tuple<uint, string>[] m_UserComments;
    private readonly bool m_IsUtf8;
    private readonly byte[] m_Reserved;

    private UserLibraryCommentsBlob(BlobHeader header, bool isUtf8, Tuple<uint, string>[] userComments, byte[] reserved)
      : base(header)
    {
      m_UserComments = userComments;
      m_Reserved = reserved;
      m_IsUtf8 = isUtf8;
    }

    public static UserLibraryCommentsBlob FromBuffer(BlobHeader header, byte[] buffer, int offset)
    {
      if (offset + BlobHeader.DataOffset + header.UsedSize > buffer.Length)
      {
        return null;
      }
      offset += BlobHeader.DataOffset;

      // The stream is limited to the header's used size, so reads cannot run into data beyond this
      // blob.
      using (var stream = new MemoryStream(buffer, offset, header.UsedSize))
      {
        using (var reader = new BinaryReader(stream))
        {
          // Any nonzero first byte selects UTF-8 and zero selects UTF-16 (Encoding.Unicode);
          // ToBuffer writes the flag back as 1 or 0.
          var isUtf8 = !(reader.ReadByte() == 0);
          var reserved = reader.ReadBytes(31);
          var numMessages = reader.ReadUInt32();

          // Every comment holds at least its descriptor and its length field.
          if (numMessages > (stream.Length - stream.Position) / (2 * sizeof(uint)))
          {
            // With a used size of 40, only 4 bytes remain after the 36-byte prefix, so 4 / 8 = 0
            // and any nonzero count makes this return null.
            return null;
          }

          var comments = new Tuple<uint, string>[numMessages];
          for (int i = 0; i < numMessages; i++)
          {
            comments[i] = ReadComment(reader, isUtf8 ? Encoding.UTF8 : Encoding.Unicode);
          }
          return new UserLibraryCommentsBlob(header, isUtf8, comments, reserved);
        }
      }
    }

    public override int ToBuffer(byte[] buffer, int offset)
    {
      // This overload takes offset by value, so the data offset is added by hand afterwards.
      Header.ToBuffer(buffer, offset);

      offset += BlobHeader.DataOffset;

      var encoding = m_IsUtf8 ? Encoding.UTF8 : Encoding.Unicode;
      // A MemoryStream over an existing array cannot grow, so the comments must fit within the
      // header's UsedSize; writing past it throws NotSupportedException.
      using (var stream = new MemoryStream(buffer, offset, Header.UsedSize))
      {
        using (var writer = new BinaryWriter(stream, encoding))
        {
          writer.Write((byte) (m_IsUtf8 ? 1 : 0));
          writer.Write(m_Reserved);
          writer.Write((uint) m_UserComments.Length);
          foreach (var comment in m_UserComments)
          {
            WriteComment(writer, comment, m_IsUtf8 ? Encoding.UTF8 : Encoding.Unicode);
          }
        }
      }
      return Header.BlobSize;
    }

    public int Count => m_UserComments.Length;

    public string GetComment(uint descriptor, uint hash)
    {
      // The key adds the hash shifted left by 16 bits to the descriptor: descriptor 5 and hash 3
      // give 5 + 196608 = 196613.
      var checkFor = descriptor + (hash << 16);
      // An unknown key yields an empty string, and with duplicate keys the first match wins.
      if (m_UserComments.All(oneElem => oneElem.Item1 != checkFor))
      {
        return string.Empty;
      }

      var comment = m_UserComments.First(oneElem => oneElem.Item1 == checkFor).Item2;
      return comment;
    }

    private static Tuple<uint, string> ReadComment(BinaryReader reader, Encoding encoding)
    {
      var descriptor = reader.ReadUInt32();

      // The length field counts bytes for UTF-8 but two-byte units for UTF-16, so it is doubled
      // for UTF-16: a length of 10 means 20 bytes.
      long messageLength = reader.ReadUInt32();
      if (!encoding.Equals(Encoding.UTF8))
      {
        messageLength *= 2;
      }
      // The read is clamped to the bytes left in the stream, which keeps the count within int
      // range and makes an oversized length yield a shorter message.
      var remaining = reader.BaseStream.Length - reader.BaseStream.Position;
      var messageBytes = reader.ReadBytes((int) Math.Min(messageLength, remaining));
      var message = encoding.GetString(messageBytes);
      return Tuple.Create(descriptor, message);
    }

    private static void WriteComment(BinaryWriter writer, Tuple<uint, string> comment, Encoding encoding)
    {
      writer.Write(comment.Item1);

      var message = comment.Item2;
      // The length written mirrors ReadComment: bytes for UTF-8 and half the byte count for
      // UTF-16, so "abc" is written with length 3 in either encoding.
      var wideByteCount = encoding.GetByteCount(message);
      if (!encoding.Equals(Encoding.UTF8))
      {
        wideByteCount /= 2;
      }
      
      writer.Write(wideByteCount);
      // Writing a char array adds no length prefix, unlike BinaryWriter.Write(string); the chars
      // are encoded with the writer's own encoding, which ToBuffer sets to the same one passed
      // here.
      writer.Write(message.ToCharArray());
    }
  }
}
