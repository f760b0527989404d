/*
 * Pairs a logic-level data set with the concrete DataSet it reads from, keeps active, marked and
 * live flags, and builds display names. Each flag is changed through its own setter or SetIsLive,
 * which returns early when the value is unchanged and otherwise stores it and raises the matching
 * change event. When the two data sets given to the constructor differ, the selection is a virtual
 * connection, and its names are prefixed with the real data set's device name.
 */
using System.Linq;

namespace LordeNo.Logic
{
  public class DataSetSelection : LordeNo.Contracts.Logic.ILogicDataSetSelection
  {
    private DataSet m_RealDataSet;
    private bool m_IsVirtualConnection;
    private bool m_IsActive;
    private bool m_IsMarked;

    public DataSetSelection(LordeNo.Contracts.Logic.ILogicDataSet dataSet, DataSet realDataSet)
    {
      DataSet = dataSet;

      // A virtual connection is recorded when the logic data set passed in differs from the real
      // one; GetName relies on this flag.
      m_IsVirtualConnection = dataSet != realDataSet;
      m_RealDataSet = realDataSet;

      m_IsActive = false;
      m_IsMarked = false;
      LiveState = LordeNo.Contracts.Logic.EDataSetLiveState.None;
    }

    public LordeNo.Contracts.Logic.ILogicDataSet DataSet
    {
      get;
      private set;
    }

    public event System.EventHandler AboutToBeActivated;

    public bool IsActive
    {
      get 
      {
        return m_IsActive;
      }
      set 
      {
        if (value == m_IsActive)
          return;

        // AboutToBeActivated fires only on a false-to-true change and before the field is updated,
        // so its handlers still see IsActive as false; IsActiveChanged follows with the new value.
        if (value)
        {
          if (AboutToBeActivated != null)
            AboutToBeActivated(this, System.EventArgs.Empty);
        }
        m_IsActive = value;

        if (IsActiveChanged != null)
          IsActiveChanged(this, new LordeNo.Contracts.Logic.LogicDataSetActiveChangedEventArgs(DataSet, m_IsActive));
      }
    }

    public bool IsMarked
    {
      get
      {
        return m_IsMarked;
      }
      set
      {
        if (value == m_IsMarked)
          return;

        m_IsMarked = value;

        if (IsMarkedChanged != null)
          IsMarkedChanged(this, new LordeNo.Contracts.Logic.LogicDataSetMarkedChangedEventArgs(DataSet, m_IsMarked));
      }
    }


    public LordeNo.Contracts.Logic.EDataSetLiveState LiveState
    {
      get;
      private set;
    }

    public void SetIsLive(LordeNo.Contracts.Logic.EDataSetLiveState liveState)
    {
      if (LiveState == liveState)
        return;

      LiveState = liveState;

      if (IsLiveChanged != null)
        IsLiveChanged(this, new LordeNo.Contracts.Logic.LogicDataSetLiveStateEventArgs(DataSet, LiveState)); 
    }

    public event System.EventHandler<LordeNo.Contracts.Logic.LogicDataSetActiveChangedEventArgs> IsActiveChanged;
    public event System.EventHandler<LordeNo.Contracts.Logic.LogicDataSetMarkedChangedEventArgs> IsMarkedChanged;
    public event System.EventHandler<LordeNo.Contracts.Logic.LogicDataSetLiveStateEventArgs> IsLiveChanged;

    /// <summary>
    /// Non-virtual selections get only the regular name. Virtual ones get the device name, cut to
    /// the enum's numeric value plus "..": a limit of 4 turns "Pressure" into "Pres..". It is then
    /// followed by a line break and the regular name, or by a space and the index or setup label.
    /// </summary>
    public string GetName(LordeNo.Contracts.Logic.SelectionNameLength length, bool insertNewLine)
    {
      if (!m_IsVirtualConnection)
        return GetRegularName();

      var realDataSetName = m_RealDataSet.DeviceData.Name;

      if (length != LordeNo.Contracts.Logic.SelectionNameLength.Full)
      {
        int theLength = (int)length;

        if (realDataSetName.Length > theLength)
          realDataSetName = string.Format("{0}..", realDataSetName.Substring(0, theLength));
      }
        
      if (insertNewLine)
        return string.Format("{0}{1}{2}", realDataSetName, System.Environment.NewLine, GetRegularName());
      
      return string.Format("{0} {1}", realDataSetName, GetVirtualIndexOrSetup()); 
    }

    private string GetRegularName()
    {
      var device = m_RealDataSet.DeviceData;

      if (m_RealDataSet == device.CurrentSetup)
        return LordeNo.Localization.UI.UI.DataSourceViewSetupCurrent;

      if (m_RealDataSet == device.FactorySetup)
        return LordeNo.Localization.UI.UI.DataSourceViewSetupFactory;

      // The 1-based position counts the entries before this data set, so the third entry gives 3;
      // a data set missing from the list gives the list count plus one.
      int number = device.DataSets.TakeWhile(set => set != m_RealDataSet).Count() + 1;

      string text = LordeNo.Localization.UI.UI.CommonSeriesNo; 
      // The localized text is formatted with the number when it holds a {0} placeholder; otherwise
      // the number is appended after a space.
      string result = text.Contains("{0}") ? string.Format(text, number) : string.Format("{0} {1}", text, number);
      return result;
    }

    private string GetVirtualIndexOrSetup()
    {
      var device = m_RealDataSet.DeviceData;

      // Current and factory setups both map to the same setup label here, unlike GetRegularName,
      // which tells them apart.
      if (m_RealDataSet == device.CurrentSetup)
        return LordeNo.Localization.UI.UI.DataSourceViewSetup;

      if (m_RealDataSet == device.FactorySetup)
        return LordeNo.Localization.UI.UI.DataSourceViewSetup;

      return (device.DataSets.TakeWhile(set => set != m_RealDataSet).Count() + 1).ToString();
    }
  }
};
