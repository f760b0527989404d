/*
 * Parses text holding one or more signal snaps into ISignalSnap objects. The lines between a
 * %DUMP_SNAP[ marker and a %THIS_IS_THE_END_SNAP[ marker form one group each, and each group
 * becomes a SignalSnap. Each SignalSnap also gets a flag that IsArmFluxusSnap derives from version
 * numbers found anywhere in the text. All the work is done in static members.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LordeNo.Contracts.DataSource;
using GardeVik.Tools.TraceLog;

#endregion

namespace LordeNo.DataSource.Common
{
  internal class SnapReader
  {
    #region Constructors

    public SnapReader()
    {
    }

    #endregion

    #region Data

    private static readonly Source s_Log = new Source("DataSource.Common.SnapReader");

    #endregion

    #region Methods

    /// <summary>
    /// Null or empty input gives an empty list. A group whose SignalSnap constructor throws is
    /// logged with its one-based position and left out, so the result can be shorter than the
    /// number of groups.
    /// </summary>
    public static List<ISignalSnap> ReadSnaps(string snapData)
    {
      var snaps = new List<ISignalSnap>();

      if (string.IsNullOrEmpty(snapData))
      {
        return snaps;
      }

      List<List<string[]>> splittedSnaps = SplitSnaps(snapData);
      for (int i = 0; i < splittedSnaps.Count; i++)
      {
        try
        {
          var snap = new SignalSnap(splittedSnaps[i], IsArmFluxusSnap(snapData));
          snaps.Add(snap);
        }
        catch (Exception ex)
        {
          s_Log.LogError("ReadSnaps - Reading snap " + (i + 1) + " failed with exception: " + ex);
        }
      }

      return snaps;
    }

    /// <summary>
    /// Only the first match of each pattern counts, and a number above 6 in any of them gives true.
    /// For example, "Firmware: 7." gives true, while "Firmware version: 6," on its own gives false.
    /// </summary>
    private static bool IsArmFluxusSnap(string snapData)
    {
      var regex = new Regex("V (?<num>\\d+)=[,.]");
      Group group = regex.Match(snapData).Groups["num"];

      var regexFwVersion = new Regex("Firmware version: (?<num>\\d+)[,.]");
      Group groupFwVersion = regexFwVersion.Match(snapData).Groups["num"];

      var regexFw = new Regex("Firmware: (?<num>\\d+)[,.]");
      Group groupFw = regexFw.Match(snapData).Groups["num"];


      if (
        (group.Success && int.Parse(group.Value) > 6) ||
        (groupFwVersion.Success && int.Parse(groupFwVersion.Value) > 6) ||
        (groupFw.Success && int.Parse(groupFw.Value) > 6)
        )
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    private static List<List<string[]>> SplitSnaps(string snapData)
    {
      var splittedSnaps = new List<List<string[]>>();
      List<string[]> snap = null;

      string regexPattern = ";;;";
      var snapEntries = Regex.Split(snapData, "\n").ToList().Where(s => !string.IsNullOrEmpty(s));
      foreach (string snapLine1 in snapEntries)
      {
        //determine seperator
        if (regexPattern == ";;;")
        {
          // The separator is fixed by the first non-empty line that holds ';', '$' or a tab. The
          // later checks override the earlier ones, so a line with both ';' and a tab splits on
          // the tab. Until such a line appears, lines are split on the literal ";;;".
          if (snapLine1.Contains(";"))
          {
            regexPattern = ";";
          }
          if (snapLine1.Contains("$"))
          {
            regexPattern = "\\$";
          }
          if (snapLine1.Contains("\t"))
          {
            regexPattern = "\t";
          }
        }

        //split the line
        var snapLine = Regex.Split(snapLine1, regexPattern);

        for (int i = 0; i < snapLine.Length; i++)
        {
          // Double quotes are stripped from both ends of each field.
          snapLine[i] = snapLine[i].Trim('\"');
        }

        if (snapLine.Length > 0 && snapLine[0].Contains("%DUMP_SNAP["))
        {
          snap = new List<string[]>();
        }

        if (snap != null)
        {
          // Lines before a start marker are dropped. The end marker line is kept in its snap, and
          // a snap that never gets an end marker is not returned.
          snap.Add(snapLine);
        }

        if (snapLine.Length > 0 && snapLine[0].Contains("%THIS_IS_THE_END_SNAP["))
        {
          splittedSnaps.Add(snap);
          snap = null;
        }
      }

      return splittedSnaps;
    }

    #endregion
  }
}
