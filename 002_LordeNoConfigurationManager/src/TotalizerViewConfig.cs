/*
 * Configuration object that stores no values, but has the same load, save and copy methods as the
 * other view configurations. SaveTo writes an empty TotalizerView element. LoadFromSilent and
 * LoadListFrom still look that element up, but read nothing from it. Initialize and LoadFrom still
 * call the parameterless Changed, even though nothing is copied or read.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Configuration.Manager
{
  /// <summary>
  /// Configuration for TotalizerViewControl
  /// </summary>
  public class TotalizerViewConfig : ConfigurationBase, ITotalizerViewConfig
  {
    static private readonly Source s_Log = new Source("Configuration.Manager.TotalizerViewConfig");


    public static List<ITotalizerViewConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
    {
      List<ITotalizerViewConfig> l_Ret = new List<ITotalizerViewConfig>();

      XmlNodeList i_Current_NL = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);
      foreach (XmlNode i_Current_N in i_Current_NL)
      {
        TotalizerViewConfig i_Cfg = new TotalizerViewConfig(changedCallback);
        i_Cfg.LoadFromInternal(i_Current_N);

        l_Ret.Add(i_Cfg);
      }

      return (l_Ret);
    }


    private const string NODE_ROOT = "TotalizerView";


    /// <summary>
    /// No fields to initialize; only the base receives the callback.
    /// </summary>
    public TotalizerViewConfig(Action<ChangedArgs> changedCallback)
      : base(changedCallback)
    {
    }


    public TotalizerViewConfig(ITotalizerViewConfig master, Action<ChangedArgs> changedCallback)
      : this(changedCallback)
    {
      InitializeSilent(master);
    }


    public void LoadFrom(XmlNode parentNode)
    {
      LoadFromSilent(parentNode);

      Changed();
    }


    public void LoadFromSilent(XmlNode parentNode)
    {
      XmlNode i_Node = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
      LoadFromInternal(i_Node);
    }


    /// <summary>
    /// The element gets no children, but it is the node LoadFromSilent and LoadListFrom look for.
    /// </summary>
    public void SaveTo(XmlNode parentNode)
    {
      XmlUtilities.AppendNode(parentNode, NODE_ROOT);
    }


    public void Initialize(ITotalizerViewConfig master)
    {
      InitializeSilent(master);

      Changed();
    }


    /// <summary>
    /// Nothing to copy, yet Initialize still calls Changed after this returns.
    /// </summary>
    public void InitializeSilent(ITotalizerViewConfig master)
    {
    }


    /// <summary>
    /// Reads nothing, so LoadListFrom yields one blank config per TotalizerView element.
    /// </summary>
    private void LoadFromInternal(XmlNode rootNode)
    {
    }
  }
}
