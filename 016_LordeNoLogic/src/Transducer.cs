/*
 * Manages one channel's transducer selection: the sensor is taken as found by the device, from the
 * device library, or from a user-defined other transducer kept in TransducerDefinitions. Its
 * values are exposed through a TransducerFacade child built in the constructor. The facade's
 * fallback fields are the handoff point. Picking an other transducer copies its six values into
 * those fields, and value-change subscriptions keep them copied while it is edited. On
 * synchronization the selection is rebuilt the other way, by matching the facade's fallback values
 * against the defined other transducers. Each change of selection ends by raising
 * SelectedTransducerChanged.
 */
using System;
using System.Linq;
using LordeNo.Contracts.Common;
using LordeNo.Contracts.DataProvider;
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Contracts.MediaLibraries;
using LordeNo.DataSource.Common;
using LordeNo.Definitions;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
  public class Transducer : TransmitterItemContainerBase, ILogicTransducer
  {
    #region Members

    private readonly ITransducerModelBuilder m_TransducerModelBuilder;
    private readonly TransducerDefinitions m_TransducerDefinitions;
    private readonly IFallbackValuesCalculation m_FallbackValuesCalculation;
    private readonly TransducerProxy m_TransducerProxy;
    /// <summary>
    /// Created once by Initialize during construction and never replaced; every property and
    /// fallback read goes through it.
    /// </summary>
    private TransducerFacade m_TransducerFacade;
    /// <summary>
    /// Set by the other-transducer paths and cleared by the two device-based selections; the
    /// registered ValueChanged handlers hang on the instance held here.
    /// </summary>
    private ILogicOtherTransducer m_SelectedOtherTransducer;

    #endregion

    #region Constructor

    /// <summary>
    /// The collaborators are stored before Initialize runs, because the facade built there receives
    /// m_TransducerProxy.
    /// </summary>
    public Transducer(ITransmitterItemContainer container, 
                      LocalizationInfo nameLocalizationInfo, 
                      ITransducerModelBuilder modelBuilder,
                      TransducerProxy proxy,
                      TransducerDefinitions transducerDefinitions,
                      IFallbackValuesCalculation fallbackValuesCalculation)
      : base(container, nameLocalizationInfo, true)
    {
      m_TransducerProxy = proxy;
      m_TransducerModelBuilder = modelBuilder;
      m_TransducerDefinitions = transducerDefinitions;
      m_FallbackValuesCalculation = fallbackValuesCalculation;

      Initialize();
    }

    #endregion

    #region ILogicTransducer implementations

    /// <summary>
    /// Returns the facade's channel id, so it can only be read after Initialize has created the
    /// facade.
    /// </summary>
    public string Name
    {
      get { return m_TransducerFacade.ChannelId; }
    }

    public ITransmitterValue<ETransducerSensorToUse> TransducerType
    {
      get { return m_TransducerFacade.TransducerType; }
    }
    
    public ITransmitterValue<string> SerialNumber
    {
      get { return m_TransducerFacade.SerialNumber; }
    }

    public ITransmitterValue<uint> SoundPathNumber
    {
      get { return m_TransducerFacade.SoundPathNumber; }
    }
    
    public ITransmitterValue CableLength
    {
      get { return m_TransducerFacade.CableLength; }
    }

    public ITransmitterValue TransducerDistance
    {
      get { return m_TransducerFacade.TransducerDistance; }
    }

    public ITransducerModelBuilder ModelBuilder
    {
      get { return m_TransducerModelBuilder; }
    }

    public ILogicOtherTransducer SelectedOtherTransducer
    {
      get { return m_SelectedOtherTransducer; }
      // Order matters: the field is assigned first so OtherTransducerSelected copies the new
      // transducer's values into the facade fallbacks and subscribes to it, and only then are
      // listeners notified, seeing type, selection and fallbacks in a consistent state.
      set
      {
        m_SelectedOtherTransducer = value;
        TransducerType.Value = ETransducerSensorToUse.OtherTransducer;
        OtherTransducerSelected();
        SignalSelectedTransducerChanged();
      }
    }

    /// <summary>
    /// Clears the other-transducer selection; the facade fallbacks keep whatever values were last
    /// copied in, and the value-change handler ignores events while the selection is null.
    /// </summary>
    public void SetTransducerAsFoundByDevice()
    {
      m_SelectedOtherTransducer = null;
      TransducerType.Value = ETransducerSensorToUse.AsFoundByDevice;
      SignalSelectedTransducerChanged();
    }

    public void SetTransducerFromDeviceLibrary()
    {
      m_SelectedOtherTransducer = null;
      TransducerType.Value = ETransducerSensorToUse.FromDeviceLibrary;
      SignalSelectedTransducerChanged();
    }

    /// <summary>
    /// Creates a new defined other transducer and selects it. In OtherTransducer mode the new entry
    /// copies the six default-unit values of the current selection; otherwise it is seeded from the
    /// facade's current fallback values. Either way the entry lands in the definitions' unapplied
    /// list, so undoing the definitions removes it again.
    /// </summary>
    public void CreateAndSetNewOtherTransducer()
    {
      OtherTransducer newOtherTransducer;

      if (TransducerType.Value == ETransducerSensorToUse.OtherTransducer)
      { //we are in edit mode so a copy of m_SelectedOtherTransducer is already created.
        newOtherTransducer = m_TransducerDefinitions.Add(SelectedOtherTransducer);
      }
      else
      { //adding a new other
        // Seeds the new entry with the values currently held in the facade's fallback fields.
        double piezoAngle = m_TransducerFacade.FallbackPiezoAngle.Value;
        double soundPathLength = m_TransducerFacade.FallbackSoundPathLength.Value;
        double soundspeedMin = m_TransducerFacade.FallbackSoundspeedMin.Value;
        double soundspeedMax = m_TransducerFacade.FallbackSoundspeedMax.Value;
        double edgeOffset = m_TransducerFacade.FallbackEdgeOffset.Value;
        double tolerance = m_TransducerFacade.FallbackTolerance.Value;

        newOtherTransducer = m_TransducerDefinitions.Add(piezoAngle,
                                                         soundPathLength,
                                                         soundspeedMin,
                                                         soundspeedMax,
                                                         edgeOffset,
                                                         tolerance);
      }

      newOtherTransducer.SetIsChanged();

      m_SelectedOtherTransducer = newOtherTransducer;
      TransducerType.Value = ETransducerSensorToUse.OtherTransducer;
      OtherTransducerSelected();
      SignalSelectedTransducerChanged();
    }

    /// <summary>
    /// Only an edited distance is rolled back; an unchanged one is left untouched.
    /// </summary>
    public void PrepareCalculateOptimalTransducerDistance()
    {
      if (!m_TransducerProxy.TransducerDistance.IsChanged)
      { //if value was not changed, nothing to do
        return;
      }

      //we undo tranducer distance before our calculation so the new value from Fluxus can be set when calculation was successfull
      //besides undo it is also necessary for optimal calculation
      m_TransducerProxy.TransducerDistance.Undo();
    }

    /// <summary>
    /// Delegates to the proxy and returns its result unchanged.
    /// </summary>
    public bool CalculateOptimalTransducerDistance()
    {
      return m_TransducerProxy.CalculateOptimalTransducerDistance();
    }

    /// <summary>
    /// Fills fallbackValues according to the current TransducerType and returns whether they can be
    /// used. AsFoundByDevice takes the calculated record but overwrites its six physical values
    /// with the facade fallbacks. FromDeviceLibrary returns the calculated record as is, and it can
    /// come back non-null together with false when FallbackvaluesValid is not set. OtherTransducer
    /// and any other type yield null and false.
    /// </summary>
    public bool GetFallbackValues(out IExtendedTransducerFallbackValues fallbackValues)
    {
      switch (TransducerType.Value)
      {
        case ETransducerSensorToUse.AsFoundByDevice:
          {
            var isvalid = m_FallbackValuesCalculation.GetFallbackValuesForTransducer(SerialNumber.Value, out fallbackValues);
            if (!isvalid) 
            { //no serial number from device: no fallback values available for FoundByDevice
              return false;
            }
            fallbackValues.PiezoAngle_deg = m_TransducerFacade.FallbackPiezoAngle.Value;
            fallbackValues.SoundPathLength = m_TransducerFacade.FallbackSoundPathLength.Value;
            fallbackValues.SoundSpeedMin = m_TransducerFacade.FallbackSoundspeedMin.Value;
            fallbackValues.SoundSpeedMax = m_TransducerFacade.FallbackSoundspeedMax.Value;
            fallbackValues.EdgeOffset = m_TransducerFacade.FallbackEdgeOffset.Value;
            // The cast to uint drops the fractional part, so 12.9 becomes 12.
            fallbackValues.Tolerance_ns = (uint)m_TransducerFacade.FallbackTolerance.Value;
            
            return true;
          }
        case ETransducerSensorToUse.FromDeviceLibrary:
          {
            var isvalid = m_FallbackValuesCalculation.GetFallbackValuesForTransducer(SerialNumber.Value, out fallbackValues);
            //no serial number from device or no LibraryTransducer for the device serial number
            return isvalid && fallbackValues.FallbackvaluesValid;
          }
        case ETransducerSensorToUse.OtherTransducer:
          //fallback values will be set when OtherTransducer is selected
          break;
      }

      fallbackValues = null;
      return false;
    }

    public event EventHandler SelectedTransducerChanged;

    /// <summary>
    /// The selection is rebuilt before base.Synchronized runs, so the selection and its change
    /// event are in place when the base finishes.
    /// </summary>
    public override void Synchronized()
    {
      //m_SelectedOtherTransducer needs to be initialized AFTER synchronization of other transducers
      InitializeSelectedTransducer();

      base.Synchronized();
    }

    /// <summary>
    /// Detaches the six value-change handlers from the selected other transducer before the base
    /// destroys the child items.
    /// </summary>
    public override void DestroyItems()
    {
      UnregisterSelectedOtherTransducerChanges();
      base.DestroyItems();
    }

    #endregion

    #region Implementation

    /// <summary>
    /// A change to any of the six watched values recopies all six into the facade fallbacks, not
    /// just the one that changed.
    /// </summary>
    private void SelectedOtherTransducerValueChanged(object sender, EventArgs e)
    {
      //fallback values are only valid if a OtherTransducer is selected
      if (m_SelectedOtherTransducer == null)
        return;

      SetOtherTransducerFallbackValues();
    }

    private void Initialize()
    {
      // Built with a fixed localized name and the proxy, then registered as this container's child
      // item.
      m_TransducerFacade = new TransducerFacade(this, new LocalizationInfo(() => Setup.ChannelTransducer), m_TransducerProxy);
      AddItem(m_TransducerFacade);
    }

    /// <summary>
    /// Rebuilds m_SelectedOtherTransducer from the facade's current type and fallback values. For
    /// OtherTransducer it picks the first defined entry whose six default-unit values all compare
    /// exactly equal, with no tolerance. For example, fallbacks of angle 38 and path 100 skip an
    /// entry with angle 38 and path 101, even though the angle matches. With no match a new entry
    /// is added from the fallbacks, so the selection is never null in that mode.
    /// </summary>
    private void InitializeSelectedTransducer()
    {
      var type = m_TransducerFacade.TransducerType.Value;
      var piezoAngle = m_TransducerFacade.FallbackPiezoAngle.Value;
      var soundPathLength = m_TransducerFacade.FallbackSoundPathLength.Value;
      var soundspeedMin = m_TransducerFacade.FallbackSoundspeedMin.Value;
      var soundspeedMax = m_TransducerFacade.FallbackSoundspeedMax.Value;
      var edgeOffset = m_TransducerFacade.FallbackEdgeOffset.Value;
      var tolerance = m_TransducerFacade.FallbackTolerance.Value;

      ILogicOtherTransducer newOtherTransducer;

      switch (type)
      {
        case ETransducerSensorToUse.AsFoundByDevice:
        case ETransducerSensorToUse.FromDeviceLibrary:
          m_SelectedOtherTransducer = null;
          break;
        case ETransducerSensorToUse.OtherTransducer:
          m_SelectedOtherTransducer = null;

          foreach (var otherTransducer in m_TransducerDefinitions.OtherTransducers)
          {
            var oPiezoAngle = otherTransducer.PiezoAngle.ValueInDefaultUnit;
            // CompareTo treats NaN as equal to NaN, unlike ==, so entries whose values are NaN can
            // still match.
            if (oPiezoAngle.CompareTo(piezoAngle) != 0)
              continue;
            var oSoundPathLength = otherTransducer.SoundPathLength.ValueInDefaultUnit;
            if (oSoundPathLength.CompareTo(soundPathLength) != 0)
              continue;
            var oSoundspeedMin = otherTransducer.SoundspeedMin.ValueInDefaultUnit;
            if (oSoundspeedMin.CompareTo(soundspeedMin) != 0)
              continue;
            var oSoundspeedMax = otherTransducer.SoundspeedMax.ValueInDefaultUnit;
            if (oSoundspeedMax.CompareTo(soundspeedMax) != 0)
              continue;
            var oEdgeOffset = otherTransducer.EdgeOffset.ValueInDefaultUnit;
            if (oEdgeOffset.CompareTo(edgeOffset) != 0)
              continue;
            var oTolerance = otherTransducer.Tolerance.ValueInDefaultUnit;
            if (oTolerance.CompareTo(tolerance) != 0)
              continue;

            m_SelectedOtherTransducer = otherTransducer;
            break;
          }

          if (m_SelectedOtherTransducer == null)
          { //the other transducer was not found (equal values) a new will be added
            newOtherTransducer = m_TransducerDefinitions.Add(
                    piezoAngle, soundPathLength, soundspeedMin, soundspeedMax, edgeOffset, tolerance);
            m_SelectedOtherTransducer = newOtherTransducer;
          }

          break;
      }

      // No fallback copy is needed here, because a matched or newly added entry already holds the
      // facade's fallback values. Device-based types leave no handlers attached.
      if (m_SelectedOtherTransducer != null)
        RegisterSelectedOtherTransducerChanges();

      SignalSelectedTransducerChanged();
    }

    /// <summary>
    /// Unregistering first keeps the handler attached at most once when the same transducer is
    /// selected again, since += would otherwise add a second subscription.
    /// </summary>
    private void OtherTransducerSelected()
    {
      UnregisterSelectedOtherTransducerChanges();
      SetOtherTransducerFallbackValues();
      RegisterSelectedOtherTransducerChanges();
    }

    /// <summary>
    /// Must watch the same six values as UnregisterSelectedOtherTransducerChanges so every += has a
    /// matching -=.
    /// </summary>
    private void RegisterSelectedOtherTransducerChanges()
    {
      if (m_SelectedOtherTransducer == null)
      {
        return;
      }

      m_SelectedOtherTransducer.PiezoAngle.ValueChanged += SelectedOtherTransducerValueChanged;
      m_SelectedOtherTransducer.SoundPathLength.ValueChanged += SelectedOtherTransducerValueChanged;
      m_SelectedOtherTransducer.SoundspeedMin.ValueChanged += SelectedOtherTransducerValueChanged;
      m_SelectedOtherTransducer.SoundspeedMax.ValueChanged += SelectedOtherTransducerValueChanged;
      m_SelectedOtherTransducer.EdgeOffset.ValueChanged += SelectedOtherTransducerValueChanged;
      m_SelectedOtherTransducer.Tolerance.ValueChanged += SelectedOtherTransducerValueChanged;
    }

    private void UnregisterSelectedOtherTransducerChanges()
    {
      if (m_SelectedOtherTransducer == null)
        return;

      m_SelectedOtherTransducer.PiezoAngle.ValueChanged -= SelectedOtherTransducerValueChanged;
      m_SelectedOtherTransducer.SoundPathLength.ValueChanged -= SelectedOtherTransducerValueChanged;
      m_SelectedOtherTransducer.SoundspeedMin.ValueChanged -= SelectedOtherTransducerValueChanged;
      m_SelectedOtherTransducer.SoundspeedMax.ValueChanged -= SelectedOtherTransducerValueChanged;
      m_SelectedOtherTransducer.EdgeOffset.ValueChanged -= SelectedOtherTransducerValueChanged;
      m_SelectedOtherTransducer.Tolerance.ValueChanged -= SelectedOtherTransducerValueChanged;
    }

    /// <summary>
    /// Dereferences m_SelectedOtherTransducer without a null check, so it must only run while one
    /// is selected. Values are read in default units, so the facade fallbacks do not depend on the
    /// display unit.
    /// </summary>
    private void SetOtherTransducerFallbackValues()
    {
      m_TransducerFacade.FallbackPiezoAngle.Value = m_SelectedOtherTransducer.PiezoAngle.ValueInDefaultUnit;
      m_TransducerFacade.FallbackSoundPathLength.Value = m_SelectedOtherTransducer.SoundPathLength.ValueInDefaultUnit;
      m_TransducerFacade.FallbackSoundspeedMin.Value = m_SelectedOtherTransducer.SoundspeedMin.ValueInDefaultUnit;
      m_TransducerFacade.FallbackSoundspeedMax.Value = m_SelectedOtherTransducer.SoundspeedMax.ValueInDefaultUnit;
      m_TransducerFacade.FallbackEdgeOffset.Value = m_SelectedOtherTransducer.EdgeOffset.ValueInDefaultUnit;
      m_TransducerFacade.FallbackTolerance.Value = m_SelectedOtherTransducer.Tolerance.ValueInDefaultUnit;
    }

    /// <summary>
    /// Returns early when nobody has subscribed, since invoking a null delegate would throw.
    /// </summary>
    private void SignalSelectedTransducerChanged()
    {
      if (SelectedTransducerChanged == null)
        return;

      SelectedTransducerChanged(this, EventArgs.Empty);
    }

    #endregion
  }
}
