/*
 * Backs one transducer row in the setup table, wrapping its type, serial number, cable length,
 * sound path count and distance in transmitter value view models. It also drives a three-level
 * model code picker whose selections cascade: part 1 picks valid part 2s, and part 2 picks valid
 * part 3s. Once all three parts are set, the model builder creates a model whose code may be
 * written into the serial number. A committed serial number change reseeds the picker. A command
 * saves pending setup changes and then calculates the optimal transducer distance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.MediaLibraries;
using LordeNo.UI.Common;
using GardeVik.Tools.TraceLog;

namespace LordeNo.UI.SetupView
{
  public class TransducerViewModel : TableViewModelBase
  {
    private readonly ILogicTransducer m_Transducer;
    private readonly ITransducerModelBuilder m_ModelBuilder;
    /// <summary>
    /// Captured once in the constructor, so later changes to the setup's read-only state do not
    /// affect the command.
    /// </summary>
    private readonly bool m_IsSetupReadonly;
    private readonly ILogicSetup m_Setup;

    /// <summary>
    /// Current selection per model code level; the valid list for each level depends on the
    /// selections at the levels before it.
    /// </summary>
    private ITransducerModelCodePart1 m_SelectedCodePart1;
    private ITransducerModelCodePart2 m_SelectedCodePart2;
    private ITransducerModelCodePart3 m_SelectedCodePart3;

    private IEnumerable<ITransducerModelCodePart1> m_ValidParts1;
    private IEnumerable<ITransducerModelCodePart2> m_ValidParts2;
    private IEnumerable<ITransducerModelCodePart3> m_ValidParts3;

    public TransducerViewModel(ILogicTransducer transducer, bool isFirst, ITransducerDefinitions definitions, ILogicSetup setup)
      : base(transducer, isFirst, transducer.Name)
    {
      m_Transducer = transducer;
      m_ModelBuilder = transducer.ModelBuilder;
      m_IsSetupReadonly = setup.IsReadOnly;
      m_Setup = setup;
      Type = new TransmitterValueTransducerEnumViewModel(transducer, definitions);
      SerialNumber = new TransmitterValueStringViewModel(transducer.SerialNumber);
      CableLength = new TransmitterValueGppViewModel(transducer.CableLength);
      SoundPaths = new TransmitterValueUnsignedIntegerViewModel(transducer.SoundPathNumber);
      Distance = new TransmitterValueGppViewModel(transducer.TransducerDistance);
      // This runs after SerialNumber is created, because it reads SerialNumber.Value to decode the
      // three code parts.
      InitializeModelBuilderParts();
      // The command can execute only while IsCalculateSensorDistanceSupported is true.
      CalculateSensorDistanceCommand = new RelayCommand(OnCalculateSensorDistanceExecuted, () => IsCalculateSensorDistanceSupported, Logic.ApplicationReportManager);

      // Each handler is removed before being added, so this instance attaches at most one copy of
      // each.
      Type.PropertyChanged -= OnTypeChanged;
      transducer.SerialNumber.IsChangedChanged -= OnSerialNumberChanged;
      Type.PropertyChanged += OnTypeChanged;
      transducer.SerialNumber.IsChangedChanged += OnSerialNumberChanged;
    }

    public TransmitterValueTransducerEnumViewModel Type { get; private set; }

    public TransmitterValueStringViewModel SerialNumber { get; private set; }

    public TransmitterValueGppViewModel CableLength { get; private set; }

    public TransmitterValueUnsignedIntegerViewModel SoundPaths { get; private set; }

    public TransmitterValueGppViewModel Distance { get; private set; }

    public bool IsSerialNumberReadOnly
    {
      get
      {
        // With no type selected, the serial number is read-only.
        if (Type.SelectedValue == null)
        {
          return true;
        }
        // The serial number is editable only for the OtherTransducer type, and only when its own
        // value is not read-only.
        return Type.SelectedValue.Type != ETransducerSensorToUse.OtherTransducer || SerialNumber.IsReadOnly;
      }
    }

    #region Handling valid transducer parts

    /// <summary>
    /// These getters return cached sequences, which only the part setters and
    /// InitializeModelBuilderParts recompute.
    /// </summary>
    public IEnumerable<ITransducerModelCodePart1> ValidParts1
    {
      get
      {
        return m_ValidParts1;
      }
    }

    public IEnumerable<ITransducerModelCodePart2> ValidParts2
    {
      get
      {
        return m_ValidParts2;
      }
    }

    public IEnumerable<ITransducerModelCodePart3> ValidParts3
    {
      get
      {
        return m_ValidParts3;
      }
    }

    public ITransducerModelCodePart1 SelectedCodePart1
    {
      get
      {
        return m_SelectedCodePart1;
      }
      set
      {
        m_SelectedCodePart1 = value;
        m_ValidParts2 = GetValidParts2();
        OnPropertyChanged(() => ValidParts2);
        // This is a reference comparison with the cached empty sequence that GetValidParts2
        // returns when no part 1 is selected; any other sequence goes to First().
        if (Enumerable.Empty<ITransducerModelCodePart2>() != m_ValidParts2)
        {
          // re-evaluate CodePart2 based on new list of valid parts
          SelectedCodePart2 = m_ValidParts2.First();
        }
        else
        {
          // Assigning null still runs the part 2 setter, which then empties the part 3 list and
          // clears part 3.
          SelectedCodePart2 = null;
        }

        OnPropertyChanged(() => SelectedCodePart2);
      }
    }

    public ITransducerModelCodePart2 SelectedCodePart2
    {
      get
      {
        return m_SelectedCodePart2;
      }
      set
      {
        m_SelectedCodePart2 = value;
        m_ValidParts3 = GetValidParts3();
        OnPropertyChanged(() => ValidParts3);
        if (Enumerable.Empty<ITransducerModelCodePart3>() != m_ValidParts3)
        {
          // re-evaluate CodePart3 based on new list of valid parts
          SelectedCodePart3 = m_ValidParts3.First();
          OnPropertyChanged(() => SelectedCodePart3);
        }
        else
        {
          // The field is set directly because the SelectedCodePart3 setter ignores null.
          m_SelectedCodePart3 = null;
          OnPropertyChanged(() => SelectedCodePart3);
          // With part 3 null, FoundTransducer returns without touching the serial number.
          FoundTransducer();
        }
      }
    }

    public ITransducerModelCodePart3 SelectedCodePart3
    {
      get
      {
        return m_SelectedCodePart3;
      }
      set
      {
        // A null value leaves the current part 3 and the serial number as they are.
        if (value == null)
        {
          return;
        }

        m_SelectedCodePart3 = value;
        // With all three parts set, this may overwrite the serial number with the built model
        // code.
        FoundTransducer();
      }
    }
    #endregion

    public bool IsSetupChanged
    {
      get { return m_Setup.IsChanged; }
    }

    /// <summary>
    /// Receives errors raised while the model builder creates a transducer model.
    /// </summary>
    private static readonly Source s_Log = new Source("UI.SetupView.TransducerViewModel");

    #region Handling 'Calculate Sensor Distance'

    public bool IsCalculateSensorDistanceSupported
    {
      get
      {
        // The read-only flag was captured at construction, so a read-only setup keeps the command
        // disabled for the life of this view model.
        if (m_IsSetupReadonly)
          return false;
        return true;
      }
    }

    public ICommand CalculateSensorDistanceCommand { get; private set; }

    #endregion //Handling 'Calculate Sensor Distance'

    /// <summary>
    /// Releases the five wrapped transmitter value view models first, then the base.
    /// </summary>
    public override void UnsubscribeEvents()
    {
      Type.UnsubscribeEvents();
      SerialNumber.UnsubscribeEvents();
      CableLength.UnsubscribeEvents();
      SoundPaths.UnsubscribeEvents();
      Distance.UnsubscribeEvents();
      base.UnsubscribeEvents();
    }

    #region Handling 'Calculate Sensor Distance'

    private void OnCalculateSensorDistanceExecuted()
    {
      // Preparation runs before the setup changes are handled; if they are not saved, the
      // calculation is skipped and no message is shown.
      m_Transducer.PrepareCalculateOptimalTransducerDistance();
      
      bool isSetupChangesSaved = ActiveDeviceData.HandleSetupChanges();
      if (!isSetupChangesSaved)
        return;

      // Only a failed calculation reaches the error box, which uses the button's tooltip text as
      // its caption.
      bool isCalculationSuccessful = m_Transducer.CalculateOptimalTransducerDistance();
      if (isCalculationSuccessful)
        return;

      string caption = LordeNo.Localization.UI.UI.SetupViewButtonCalculateSensorDistanceToolTip;
      string message = LordeNo.Localization.UI.UI.SetupViewCalculateSensorDistanceErrorMessage;
      MessageBoxHelper.ShowMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxStyle.CommonMessageBoxStyle, MessageBoxResult.None);
    }

    #endregion

    private void OnTypeChanged(object sender, PropertyChangedEventArgs e)
    {
      // Read-only state depends on the selected type, so every Type property change re-announces
      // it.
      OnPropertyChanged(() => IsSerialNumberReadOnly);
    }

    private void OnSerialNumberChanged(object sender, EventArgs e)
    {
      // Senders other than string transmitter values are ignored.
      var transmitterValue = sender as ITransmitterValue<string>;
      if (transmitterValue == null)
      {
        return;
      }

      if (transmitterValue.IsChanged)
      {
        // do not handle changes, wait for save/discard
        return;
      }

      // The field-level reseed bypasses the setters' cascade, so every list and selection is
      // announced explicitly afterwards.
      InitializeModelBuilderParts();
      OnPropertyChanged(() => ValidParts1);
      OnPropertyChanged(() => ValidParts2);
      OnPropertyChanged(() => ValidParts3);
      OnPropertyChanged(() => SelectedCodePart1);
      OnPropertyChanged(() => SelectedCodePart2);
      OnPropertyChanged(() => SelectedCodePart3);
    }

    /// <summary>
    /// Seeds each level in order, decoding the selections from the serial number. Each valid list
    /// needs the selections of the levels before it. Setting the fields directly keeps the decoded
    /// parts 2 and 3; going through the setters would replace them with the first valid entries.
    /// </summary>
    private void InitializeModelBuilderParts()
    {
      m_ValidParts1 = GetValidParts1();
      m_SelectedCodePart1 = m_ModelBuilder.GetPart1(SerialNumber.Value);

      m_ValidParts2 = GetValidParts2();
      m_SelectedCodePart2 = m_ModelBuilder.GetPart2(SerialNumber.Value);

      m_ValidParts3 = GetValidParts3();
      m_SelectedCodePart3 = m_ModelBuilder.GetPart3(SerialNumber.Value);
      // If all three decoded parts exist, this can replace the serial number with the built model
      // code.
      FoundTransducer();
    }

    private IEnumerable<ITransducerModelCodePart1> GetValidParts1()
    {
      return m_ModelBuilder.GetValidParts();
    }

    private IEnumerable<ITransducerModelCodePart2> GetValidParts2()
    {
      if (SelectedCodePart1 == null)
      {
        // The setters compare against this same cached instance to detect the case where no part 1
        // is selected.
        return Enumerable.Empty<ITransducerModelCodePart2>();
      }

      return m_ModelBuilder.GetValidParts(SelectedCodePart1);
    }

    private IEnumerable<ITransducerModelCodePart3> GetValidParts3()
    {
      if (SelectedCodePart1 == null || SelectedCodePart2 == null)
      {
        // Either missing prerequisite yields the cached empty sequence that the part 2 setter
        // checks for.
        return Enumerable.Empty<ITransducerModelCodePart3>();
      }

      return m_ModelBuilder.GetValidParts(SelectedCodePart1, SelectedCodePart2);
    }

    private void FoundTransducer()
    {
      // With any part unset, no model is built and the serial number stays unchanged.
      if (SelectedCodePart1 == null || SelectedCodePart2 == null || SelectedCodePart3 == null)
      {
        return;
      }

      ITransducerModel foundTransducer = null;
      try
      {
        foundTransducer = m_ModelBuilder.Create(SelectedCodePart1, SelectedCodePart2, SelectedCodePart3);
      }
      catch (Exception ex)
      {
        var message = string.Format("ITransducerModelBuilder.Create for code part 1 = {0}, code part 2 = {1} and code part 3 = {2} failed with exception: {3}", m_SelectedCodePart1, m_SelectedCodePart2, m_SelectedCodePart3, ex);
        s_Log.LogError(message);
      }

      if (foundTransducer == null)
      {
        return;
      }

      // The value is replaced only when it does not already contain the model code. For example,
      // with model code "X1", serial "X1-0042" stays as it is, while "Y2-0042" becomes "X1".
      if (!SerialNumber.Value.Contains(foundTransducer.ModelCode))
      {
        SerialNumber.Value = foundTransducer.ModelCode;
      }
    }
  }
}
