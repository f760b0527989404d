/*
 * Holds seven boolean chart and panel flags, all false at construction, and moves them between XML
 * and other ISignalViewConfig instances. XML reading in LoadFromInternal and copying in
 * InitializeSilent both assign fields directly. Each property setter instead reports a single
 * change to the base Changed with the element name, old value and new value. LoadFrom and
 * Initialize wrap their Silent counterparts and add one parameterless Changed at the end. SaveTo
 * writes under a SignalView element the same child names that LoadFromInternal reads, so a saved
 * node can be loaded back by LoadFromSilent or LoadListFrom.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Configuration.Manager
{
  /// <summary>
  /// Configuration for SignalViewControl
  /// </summary>
  public class SignalViewConfig : ConfigurationBase, ISignalViewConfig
  {
    static private readonly Source s_Log = new Source("Configuration.Manager.SignalViewConfig");


    /// <summary>
    /// Creates one config for each SignalView child of parentNode, each given the same
    /// changedCallback. A parent without such children yields an empty list. The instances are
    /// filled through LoadFromInternal, so none of them calls Changed while loading.
    /// </summary>
    public static List<ISignalViewConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
    {
      List<ISignalViewConfig> l_Ret = new List<ISignalViewConfig>();

      XmlNodeList i_Current_NL = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);
      foreach (XmlNode i_Current_N in i_Current_NL)
      {
        SignalViewConfig i_Cfg = new SignalViewConfig(changedCallback);
        i_Cfg.LoadFromInternal(i_Current_N);

        l_Ret.Add(i_Cfg);
      }

      return (l_Ret);
    }


    /// <summary>
    /// Wrapper element name; each child constant below serves both as XML element name and as the
    /// key given to Changed by its setter.
    /// </summary>
    private const string NODE_ROOT = "SignalView";


    private const string NODE_SHOWCHARTINSPECTION = "ShowChartInspection";


    private const string NODE_SHOWCHARTMARKERS = "ShowChartMarkers";


    private const string NODE_SHOWMEASUREDTRANSITTIME = "ShowMeasuredTransitTime";


    private const string NODE_ENABLETIMEDELTAMEASUREMENT = "EnableTimeDeltaMeasurement";



    private const string NODE_KEEPTIMEAXISBOUNDS = "KeepTimeAxisBounds";


    private const string NODE_ISSNAPSHOTSEXPANDED = "IsSnapShotsExpanded";


    private const string NODE_ISPARAMETERSEXPANDED = "IsParametersExpanded";


    private bool m_ShowChartInspection;


    private bool m_ShowChartMarkers;


    private bool m_ShowMeasuredTransitTime;


    private bool m_EnableTimeDeltaMeasurement;

    
    private bool m_KeepTimeAxisBounds;


    private bool m_IsSnapShotsExpanded;


    private bool m_IsParametersExpanded;


    /// <summary>
    /// All seven flags default to false until LoadListFrom, a master copy or a setter changes them.
    /// </summary>
    public SignalViewConfig(Action<ChangedArgs> changedCallback)
      : base(changedCallback)
    {
      m_ShowChartInspection = false;
      m_ShowChartMarkers = false;
      m_ShowMeasuredTransitTime = false;
      m_EnableTimeDeltaMeasurement = false;
      m_KeepTimeAxisBounds = false;
      m_IsSnapShotsExpanded = false;
      m_IsParametersExpanded = false;
    }


    /// <summary>
    /// Chains to the plain constructor first, so the defaults are set, then overwrites them from
    /// master without notifying.
    /// </summary>
    public SignalViewConfig(ISignalViewConfig master, Action<ChangedArgs> changedCallback)
      : this(changedCallback)
    {
      InitializeSilent(master);
    }


    /// <summary>
    /// One notification for the whole load instead of seven per-property ones.
    /// </summary>
    public void LoadFrom(XmlNode parentNode)
    {
      LoadFromSilent(parentNode);

      Changed();
    }


    public void LoadFromSilent(XmlNode parentNode)
    {
      // The SignalView child is looked up by name before its flags are read.
      XmlNode i_Node = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
      LoadFromInternal(i_Node);
    }


    public void SaveTo(XmlNode parentNode)
    {
      // Children are appended in the order of the constants, one per flag, each read from its
      // property.
      XmlElement i_Node = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

      XmlUtilities.AppendNode(i_Node, NODE_SHOWCHARTINSPECTION, ShowChartInspection);
      XmlUtilities.AppendNode(i_Node, NODE_SHOWCHARTMARKERS, ShowChartMarkers);
      XmlUtilities.AppendNode(i_Node, NODE_SHOWMEASUREDTRANSITTIME, ShowMeasuredTransitTime);
      XmlUtilities.AppendNode(i_Node, NODE_ENABLETIMEDELTAMEASUREMENT, EnableTimeDeltaMeasurement);
      XmlUtilities.AppendNode(i_Node, NODE_KEEPTIMEAXISBOUNDS, KeepTimeAxisBounds);
      XmlUtilities.AppendNode(i_Node, NODE_ISSNAPSHOTSEXPANDED, IsSnapShotsExpanded);
      XmlUtilities.AppendNode(i_Node, NODE_ISPARAMETERSEXPANDED, IsParametersExpanded);
    }


    public bool ShowChartInspection
    {
      get
      {
        return m_ShowChartInspection;
      }

      set
      {
        // Equal value returns before anything changes, so Changed is only called when the flag
        // flips.
        if (m_ShowChartInspection == value) return;

        // Keeping the previous value lets Changed report both old and new state, for example true
        // to false.
        bool l_OldValue = m_ShowChartInspection;
        m_ShowChartInspection = value;

        Changed(NODE_SHOWCHARTINSPECTION, l_OldValue, value);
      }
    }


    public bool ShowChartMarkers
    {
      get
      {
        return m_ShowChartMarkers;
      }

      set
      {
        // Same early return as the other setters: no Changed call for a repeated value.
        if (m_ShowChartMarkers == value) return;

        bool l_OldValue = m_ShowChartMarkers;
        m_ShowChartMarkers = value;

        Changed(NODE_SHOWCHARTMARKERS, l_OldValue, value);
      }
    }

    
    public bool ShowMeasuredTransitTime
    {
      get
      {
        return m_ShowMeasuredTransitTime;
      }

      set
      {
        if (m_ShowMeasuredTransitTime == value) return;

        bool l_OldValue = m_ShowMeasuredTransitTime;
        m_ShowMeasuredTransitTime = value;

        Changed(NODE_SHOWMEASUREDTRANSITTIME, l_OldValue, value);
      }
    }


    public bool EnableTimeDeltaMeasurement
    {
      get
      {
        return m_EnableTimeDeltaMeasurement;
      }

      set
      {
        if (m_EnableTimeDeltaMeasurement == value) return;

        bool l_OldValue = m_EnableTimeDeltaMeasurement;
        m_EnableTimeDeltaMeasurement = value;

        Changed(NODE_ENABLETIMEDELTAMEASUREMENT, l_OldValue, value);
      }
    }


    public bool KeepTimeAxisBounds
    {
      get
      {
        return m_KeepTimeAxisBounds;
      }

      set
      {
        // Guard and capture follow the same pattern as every flag in this class; Changed gets the
        // KeepTimeAxisBounds key.
        if (m_KeepTimeAxisBounds == value) return;

        bool l_OldValue = m_KeepTimeAxisBounds;
        m_KeepTimeAxisBounds = value;

        Changed(NODE_KEEPTIMEAXISBOUNDS, l_OldValue, value);
      }
    }


    public bool IsSnapShotsExpanded
    {
      get
      {
        return m_IsSnapShotsExpanded;
      }

      set
      {
        if (m_IsSnapShotsExpanded == value) return;

        bool l_OldValue = m_IsSnapShotsExpanded;
        m_IsSnapShotsExpanded = value;

        Changed(NODE_ISSNAPSHOTSEXPANDED, l_OldValue, value);
      }
    }


    public bool IsParametersExpanded
    {
      get
      {
        return m_IsParametersExpanded;
      }

      set
      {
        // Unchanged values return early; otherwise the old value is captured and passed to Changed
        // with the new one.
        if (m_IsParametersExpanded == value) return;

        bool l_OldValue = m_IsParametersExpanded;
        m_IsParametersExpanded = value;

        Changed(NODE_ISPARAMETERSEXPANDED, l_OldValue, value);
      }
    }


    /// <summary>
    /// Copies master silently and then signals one overall change.
    /// </summary>
    public void Initialize(ISignalViewConfig master)
    {
      InitializeSilent(master);

      Changed();
    }


    /// <summary>
    /// Field assignments skip the setters, so copying all seven flags raises no per-flag Changed; a
    /// null master throws NullReferenceException on the first access.
    /// </summary>
    public void InitializeSilent(ISignalViewConfig master)
    {
      m_ShowChartInspection = master.ShowChartInspection;
      m_ShowChartMarkers = master.ShowChartMarkers;
      m_ShowMeasuredTransitTime = master.ShowMeasuredTransitTime;
      m_EnableTimeDeltaMeasurement = master.EnableTimeDeltaMeasurement;
      m_KeepTimeAxisBounds = master.KeepTimeAxisBounds;
      m_IsSnapShotsExpanded = master.IsSnapShotsExpanded;
      m_IsParametersExpanded = master.IsParametersExpanded;
    }


    /// <summary>
    /// Each flag is read from its like-named child through an out parameter, writing the field
    /// directly and bypassing setter notifications.
    /// </summary>
    private void LoadFromInternal(XmlNode rootNode)
    {
      XmlUtilities.ReadSubnode(rootNode, NODE_SHOWCHARTINSPECTION, out m_ShowChartInspection);
      XmlUtilities.ReadSubnode(rootNode, NODE_SHOWCHARTMARKERS, out m_ShowChartMarkers);
      XmlUtilities.ReadSubnode(rootNode, NODE_SHOWMEASUREDTRANSITTIME, out m_ShowMeasuredTransitTime);
      XmlUtilities.ReadSubnode(rootNode, NODE_ENABLETIMEDELTAMEASUREMENT, out m_EnableTimeDeltaMeasurement);
      XmlUtilities.ReadSubnode(rootNode, NODE_KEEPTIMEAXISBOUNDS, out m_KeepTimeAxisBounds);
      XmlUtilities.ReadSubnode(rootNode, NODE_ISSNAPSHOTSEXPANDED, out m_IsSnapShotsExpanded);
      XmlUtilities.ReadSubnode(rootNode, NODE_ISPARAMETERSEXPANDED, out m_IsParametersExpanded);
    }
  }
}
