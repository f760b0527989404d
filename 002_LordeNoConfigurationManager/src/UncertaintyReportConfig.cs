/*
 * Holds the settings for an uncertainty report: an enabled flag, three path strings and a minimum
 * and maximum flow velocity. It moves these between XML and other IUncertaintyReportConfig
 * instances. Reading and copying assign fields directly. Each property setter reports a single
 * change to the base Changed with the element name, old value and new value. LoadFrom and
 * Initialize add one parameterless Changed after their Silent counterparts. SaveTo and
 * LoadFromInternal use the same child names, under an element named UncertaintyConfig.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Configuration.Manager
{
  /// <summary>
  /// Configuration for UncertaintyReport
  /// </summary>
  public class UncertaintyReportConfig : ConfigurationBase, IUncertaintyReportConfig
  {
    static private readonly Source s_Log = new Source("Configuration.Manager.UncertaintyReportConfig");


    /// <summary>
    /// Returns one config for each UncertaintyConfig child, all sharing changedCallback; no
    /// children gives an empty list, and loading raises no Changed.
    /// </summary>
    public static List<IUncertaintyReportConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
    {
      List<IUncertaintyReportConfig> l_Ret = new List<IUncertaintyReportConfig>();

      XmlNodeList i_Current_NL = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);
      foreach (XmlNode i_Current_N in i_Current_NL)
      {
        UncertaintyReportConfig i_Cfg = new UncertaintyReportConfig(changedCallback);
        i_Cfg.LoadFromInternal(i_Current_N);

        l_Ret.Add(i_Cfg);
      }

      return (l_Ret);
    }


    /// <summary>
    /// The wrapper element is named UncertaintyConfig, not after the class, and both SaveTo and the
    /// loaders use this name.
    /// </summary>
    private const string NODE_ROOT = "UncertaintyConfig";


    /// <summary>
    /// Child element name for the enabled flag, also the key passed to Changed.
    /// </summary>
    private const string NODE_ENABLED = "Enabled";


    /// <summary>
    /// Measurement point path in conditions chart
    /// </summary>
    private const string NODE_MEASUREMENTPOINT = "MeasurementPoint";


    /// <summary>
    /// Wall thickness (of pipe) measurement path in conditions chart
    /// </summary>
    private const string NODE_WALLTHICKNESSMEASUREMENT = "WallThicknessMeasurement";


    /// <summary>
    /// Outer diameter (of pipe) measurement path in conditions chart
    /// </summary>
    private const string NODE_OUTERDIAMETERMEASUREMENT = "OuterDiameterMeasurement";


    /// <summary>
    /// Minimum measured flow velocity in [m/s]
    /// </summary>
    private const string NODE_FLOWVELOCITYMINMETERSPERSECOND = "FlowVelocityMinMetersPerSecond";


    /// <summary>
    /// Maximum measured flow velocity in [m/s]
    /// </summary>
    private const string NODE_FLOWVELOCITYMAXMETERSPERSECOND = "FlowVelocityMaxMetersPerSecond";


    private bool m_Enabled;


    private string m_MeasurementPoint;


    private string m_WallThicknessMeasurement;


    private string m_OuterDiameterMeasurement;


    private double m_FlowVelocityMinMetersPerSecond;


    private double m_FlowVelocityMaxMetersPerSecond;


    /// <summary>
    /// Strings start empty rather than null, and both velocities start as NaN rather than zero.
    /// </summary>
    public UncertaintyReportConfig(Action<ChangedArgs> changedCallback)
      : base(changedCallback)
    {
      m_Enabled = false;
      m_MeasurementPoint = string.Empty;
      m_WallThicknessMeasurement = string.Empty;
      m_OuterDiameterMeasurement = string.Empty;
      m_FlowVelocityMinMetersPerSecond = double.NaN;
      m_FlowVelocityMaxMetersPerSecond = double.NaN;
    }


    /// <summary>
    /// Defaults are set by the chained constructor, then replaced from master without notifying.
    /// </summary>
    public UncertaintyReportConfig(IUncertaintyReportConfig master, Action<ChangedArgs> changedCallback)
      : this(changedCallback)
    {
      InitializeSilent(master);
    }


    /// <summary>
    /// Reads silently, then calls the parameterless Changed once.
    /// </summary>
    public void LoadFrom(XmlNode parentNode)
    {
      LoadFromSilent(parentNode);

      Changed();
    }


    public void LoadFromSilent(XmlNode parentNode)
    {
      // Finds the UncertaintyConfig child by name before reading its values.
      XmlNode i_Node = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
      LoadFromInternal(i_Node);
    }


    public void SaveTo(XmlNode parentNode)
    {
      // All six values are read through their properties and written as children of a new
      // UncertaintyConfig element.
      XmlElement i_Node = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

      XmlUtilities.AppendNode(i_Node, NODE_ENABLED, Enabled);
      XmlUtilities.AppendNode(i_Node, NODE_MEASUREMENTPOINT, MeasurementPoint);
      XmlUtilities.AppendNode(i_Node, NODE_WALLTHICKNESSMEASUREMENT, WallThicknessMeasurement);
      XmlUtilities.AppendNode(i_Node, NODE_OUTERDIAMETERMEASUREMENT, OuterDiameterMeasurement);
      XmlUtilities.AppendNode(i_Node, NODE_FLOWVELOCITYMINMETERSPERSECOND, FlowVelocityMinMetersPerSecond);
      XmlUtilities.AppendNode(i_Node, NODE_FLOWVELOCITYMAXMETERSPERSECOND, FlowVelocityMaxMetersPerSecond);
    }


    public bool Enabled
    {
      get
      {
        return m_Enabled;
      }

      set
      {
        // Assigning the current value returns early without calling Changed.
        if (m_Enabled == value) return;

        bool l_OldValue = m_Enabled;
        m_Enabled = value;

        Changed(NODE_ENABLED, l_OldValue, value);
      }
    }


    public string MeasurementPoint
    {
      get
      {
        return m_MeasurementPoint;
      }

      set
      {
        // String == compares contents, so an equal string with another reference returns early;
        // null and empty count as different and do call Changed.
        if (m_MeasurementPoint == value) return;

        // Old text is kept so Changed can report both values.
        string l_OldValue = m_MeasurementPoint;
        m_MeasurementPoint = value;

        Changed(NODE_MEASUREMENTPOINT, l_OldValue, value);
      }
    }


    public string WallThicknessMeasurement
    {
      get
      {
        return m_WallThicknessMeasurement;
      }

      set
      {
        if (m_WallThicknessMeasurement == value) return;

        string l_OldValue = m_WallThicknessMeasurement;
        m_WallThicknessMeasurement = value;

        Changed(NODE_WALLTHICKNESSMEASUREMENT, l_OldValue, value);
      }
    }


    public string OuterDiameterMeasurement
    {
      get
      {
        return m_OuterDiameterMeasurement;
      }

      set
      {
        if (m_OuterDiameterMeasurement == value) return;

        string l_OldValue = m_OuterDiameterMeasurement;
        m_OuterDiameterMeasurement = value;

        Changed(NODE_OUTERDIAMETERMEASUREMENT, l_OldValue, value);
      }
    }


    public double FlowVelocityMinMetersPerSecond
    {
      get
      {
        return m_FlowVelocityMinMetersPerSecond;
      }

      set
      {
        // For doubles, NaN == NaN is false: assigning NaN while the field already holds NaN passes
        // this check and calls Changed with NaN as both old and new value. An equal non-NaN value,
        // for example 2.5 over 2.5, returns early.
        if (m_FlowVelocityMinMetersPerSecond == value) return;

        double l_OldValue = m_FlowVelocityMinMetersPerSecond;
        m_FlowVelocityMinMetersPerSecond = value;

        Changed(NODE_FLOWVELOCITYMINMETERSPERSECOND, l_OldValue, value);
      }
    }


    public double FlowVelocityMaxMetersPerSecond
    {
      get
      {
        return m_FlowVelocityMaxMetersPerSecond;
      }

      set
      {
        // Same comparison as the minimum, including the NaN case; no ordering between minimum and
        // maximum is checked here.
        if (m_FlowVelocityMaxMetersPerSecond == value) return;

        double l_OldValue = m_FlowVelocityMaxMetersPerSecond;
        m_FlowVelocityMaxMetersPerSecond = value;

        Changed(NODE_FLOWVELOCITYMAXMETERSPERSECOND, l_OldValue, value);
      }
    }


    /// <summary>
    /// Copies master silently and then calls Changed once for the whole update.
    /// </summary>
    public void Initialize(IUncertaintyReportConfig master)
    {
      InitializeSilent(master);

      Changed();
    }


    /// <summary>
    /// Copies fields directly, so no per-property Changed is raised; a null master throws
    /// NullReferenceException at the first read.
    /// </summary>
    public void InitializeSilent(IUncertaintyReportConfig master)
    {
      m_Enabled = master.Enabled;
      m_MeasurementPoint = master.MeasurementPoint;
      m_WallThicknessMeasurement = master.WallThicknessMeasurement;
      m_OuterDiameterMeasurement = master.OuterDiameterMeasurement;
      m_FlowVelocityMinMetersPerSecond = master.FlowVelocityMinMetersPerSecond;
      m_FlowVelocityMaxMetersPerSecond = master.FlowVelocityMaxMetersPerSecond;
    }


    /// <summary>
    /// Fills the flag, the three strings and the two doubles from like-named children through out
    /// parameters, bypassing the setters and their Changed calls.
    /// </summary>
    private void LoadFromInternal(XmlNode rootNode)
    {
      XmlUtilities.ReadSubnode(rootNode, NODE_ENABLED, out m_Enabled);
      XmlUtilities.ReadSubnode(rootNode, NODE_MEASUREMENTPOINT, out m_MeasurementPoint);
      XmlUtilities.ReadSubnode(rootNode, NODE_WALLTHICKNESSMEASUREMENT, out m_WallThicknessMeasurement);
      XmlUtilities.ReadSubnode(rootNode, NODE_OUTERDIAMETERMEASUREMENT, out m_OuterDiameterMeasurement);
      XmlUtilities.ReadSubnode(rootNode, NODE_FLOWVELOCITYMINMETERSPERSECOND, out m_FlowVelocityMinMetersPerSecond);
      XmlUtilities.ReadSubnode(rootNode, NODE_FLOWVELOCITYMAXMETERSPERSECOND, out m_FlowVelocityMaxMetersPerSecond);
    }
  }
}
