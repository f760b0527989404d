/*
 * Holds five boolean view flags, all false at construction, and moves them between XML and other
 * ISetupViewConfig instances. Reading goes through LoadFromInternal, which writes the fields
 * directly, while each public setter assigns one field and reports it through the base Changed
 * with the element name, old value and new value. Paired methods come in a Silent form that only
 * reads or copies, and a plain form that calls it and then the parameterless Changed once. SaveTo
 * writes under a SetupView element the same child names that LoadFromInternal reads back.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LordeNo.Configuration.Contracts;
using GardeVik.Tools.TraceLog;

namespace LordeNo.Configuration.Manager
{
  /// <summary>
  /// Configuration for SetupViewControl
  /// </summary>
  public class SetupViewConfig : ConfigurationBase, ISetupViewConfig
  {
    static private readonly Source s_Log = new Source("Configuration.Manager.SetupViewConfig");


    /// <summary>
    /// Builds one config for each SetupView child of parentNode, all sharing changedCallback; with
    /// no such children the returned list is empty. Loading calls LoadFromInternal directly, so no
    /// Changed call is made for the new instances.
    /// </summary>
    public static List<ISetupViewConfig> LoadListFrom(XmlNode parentNode, Action<ChangedArgs> changedCallback)
    {
      List<ISetupViewConfig> l_Ret = new List<ISetupViewConfig>();

      XmlNodeList i_Current_NL = XmlUtilities.GetSubnodes(parentNode, NODE_ROOT);
      foreach (XmlNode i_Current_N in i_Current_NL)
      {
        SetupViewConfig i_Cfg = new SetupViewConfig(changedCallback);
        i_Cfg.LoadFromInternal(i_Current_N);

        l_Ret.Add(i_Cfg);
      }

      return (l_Ret);
    }


    /// <summary>
    /// Name of the wrapper element; the other NODE_ constants name its children and are also the
    /// key each setter passes to Changed.
    /// </summary>
    private const string NODE_ROOT = "SetupView";


    private const string NODE_ISSELECTSERIESEXPANDED = "IsSelectSeriesExpanded";


    private const string NODE_ISDIFFERENCESEXPANDED = "IsDifferencesExpanded";


    private const string NODE_ISSETUPVIEWVISIBLE = "IsSetupViewVisible";


    private const string NODE_SHOWADVANCEDSETTINGS = "ShowAdvancedSettings";


    private const string NODE_SHOWDIFFERSFROMDEFAULTVALUE = "ShowDiffersFromDefaultValue";


    private bool m_IsSelectSeriesExpanded;


    private bool m_IsDifferencesExpanded;


    private bool m_IsSetupViewVisible;


    private bool m_ShowAdvancedSettings;


    private bool m_ShowDiffersFromDefaultValue;


    /// <summary>
    /// Every flag starts false; LoadListFrom and the copying constructor overwrite them right
    /// after.
    /// </summary>
    public SetupViewConfig(Action<ChangedArgs> changedCallback)
      : base(changedCallback)
    {
      m_IsSelectSeriesExpanded = false;
      m_IsDifferencesExpanded = false;
      m_IsSetupViewVisible = false;
      m_ShowAdvancedSettings = false;
      m_ShowDiffersFromDefaultValue = false;
    }


    /// <summary>
    /// InitializeSilent copies master's flags without any Changed call.
    /// </summary>
    public SetupViewConfig(ISetupViewConfig master, Action<ChangedArgs> changedCallback)
      : this(changedCallback)
    {
      InitializeSilent(master);
    }


    /// <summary>
    /// Same read as LoadFromSilent, followed by one parameterless Changed rather than one call per
    /// flag.
    /// </summary>
    public void LoadFrom(XmlNode parentNode)
    {
      LoadFromSilent(parentNode);

      Changed();
    }


    public void LoadFromSilent(XmlNode parentNode)
    {
      // Finds the SetupView child by name; the flags are then read from its subnodes.
      XmlNode i_Node = XmlUtilities.GetRequiredSubnode(parentNode, NODE_ROOT);
      LoadFromInternal(i_Node);
    }


    public void SaveTo(XmlNode parentNode)
    {
      // Values are written through the properties under a new SetupView element, using the child
      // names LoadFromInternal expects.
      XmlElement i_Node = XmlUtilities.AppendNode(parentNode, NODE_ROOT);

      XmlUtilities.AppendNode(i_Node, NODE_ISSELECTSERIESEXPANDED, IsSelectSeriesExpanded);
      XmlUtilities.AppendNode(i_Node, NODE_ISDIFFERENCESEXPANDED, IsDifferencesExpanded);
      XmlUtilities.AppendNode(i_Node, NODE_ISSETUPVIEWVISIBLE, IsSetupViewVisible);
      XmlUtilities.AppendNode(i_Node, NODE_SHOWADVANCEDSETTINGS, ShowAdvancedSettings);
      XmlUtilities.AppendNode(i_Node, NODE_SHOWDIFFERSFROMDEFAULTVALUE, ShowDiffersFromDefaultValue);
    }


    public bool IsSelectSeriesExpanded
    {
      get
      {
        return m_IsSelectSeriesExpanded;
      }

      set
      {
        // Assigning the current value returns early, so Changed only runs on a real transition
        // such as false to true.
        if (m_IsSelectSeriesExpanded == value) return;

        // The old value is captured before assignment so Changed receives both sides of the
        // transition.
        bool l_OldValue = m_IsSelectSeriesExpanded;
        m_IsSelectSeriesExpanded = value;

        Changed(NODE_ISSELECTSERIESEXPANDED, l_OldValue, value);
      }
    }


    public bool IsDifferencesExpanded
    {
      get
      {
        return m_IsDifferencesExpanded;
      }

      set
      {
        if (m_IsDifferencesExpanded == value) return;

        bool l_OldValue = m_IsDifferencesExpanded;
        m_IsDifferencesExpanded = value;

        Changed(NODE_ISDIFFERENCESEXPANDED, l_OldValue, value);
      }
    }


    public bool IsSetupViewVisible
    {
      get
      {
        return m_IsSetupViewVisible;
      }

      set
      {
        if (m_IsSetupViewVisible == value) return;

        bool l_OldValue = m_IsSetupViewVisible;
        m_IsSetupViewVisible = value;

        Changed(NODE_ISSETUPVIEWVISIBLE, l_OldValue, value);
      }
    }


    public bool ShowAdvancedSettings
    {
      get
      {
        return m_ShowAdvancedSettings;
      }

      set
      {
        if (m_ShowAdvancedSettings == value) return;

        bool l_OldValue = m_ShowAdvancedSettings;
        m_ShowAdvancedSettings = value;

        Changed(NODE_SHOWADVANCEDSETTINGS, l_OldValue, value);
      }
    }


    public bool ShowDiffersFromDefaultValue
    {
      get
      {
        return m_ShowDiffersFromDefaultValue;
      }

      set
      {
        if (m_ShowDiffersFromDefaultValue == value) return;

        bool l_OldValue = m_ShowDiffersFromDefaultValue;
        m_ShowDiffersFromDefaultValue = value;

        Changed(NODE_SHOWDIFFERSFROMDEFAULTVALUE, l_OldValue, value);
      }
    }


    /// <summary>
    /// Copies master silently, then raises a single parameterless Changed for the whole update.
    /// </summary>
    public void Initialize(ISetupViewConfig master)
    {
      InitializeSilent(master);

      Changed();
    }


    /// <summary>
    /// Assigns fields rather than properties, so no per-flag Changed is raised; a null master
    /// throws NullReferenceException at the first read.
    /// </summary>
    public void InitializeSilent(ISetupViewConfig master)
    {
      m_IsSelectSeriesExpanded = master.IsSelectSeriesExpanded;
      m_IsDifferencesExpanded = master.IsDifferencesExpanded;
      m_IsSetupViewVisible = master.IsSetupViewVisible;
      m_ShowAdvancedSettings = master.ShowAdvancedSettings;
      m_ShowDiffersFromDefaultValue = master.ShowDiffersFromDefaultValue;
    }


    /// <summary>
    /// Fills every flag from its like-named subnode through out parameters, bypassing the setters
    /// and their Changed calls.
    /// </summary>
    private void LoadFromInternal(XmlNode rootNode)
    {
      XmlUtilities.ReadSubnode(rootNode, NODE_ISSELECTSERIESEXPANDED, out m_IsSelectSeriesExpanded);
      XmlUtilities.ReadSubnode(rootNode, NODE_ISDIFFERENCESEXPANDED, out m_IsDifferencesExpanded);
      XmlUtilities.ReadSubnode(rootNode, NODE_ISSETUPVIEWVISIBLE, out m_IsSetupViewVisible);
      XmlUtilities.ReadSubnode(rootNode, NODE_SHOWADVANCEDSETTINGS, out m_ShowAdvancedSettings);
      XmlUtilities.ReadSubnode(rootNode, NODE_SHOWDIFFERSFROMDEFAULTVALUE, out m_ShowDiffersFromDefaultValue);
    }
  }
}
