/*
 * Keeps the list of user-defined other transducers and tracks which of them were added since the
 * last Apply. Every Add path ends in the six-value overload, which creates the entry, registers it
 * as a child item, records it as unapplied and raises OtherTransducersChanged. Apply forgets the
 * unapplied set, which makes the additions permanent. Undo removes each unapplied entry again
 * before the base undo runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.Localization.Setup;
using LordeNo.Logic.Contracts;

namespace LordeNo.Logic
{
  public class TransducerDefinitions : TransmitterItemContainerBase, ITransducerDefinitions
  {
    #region Members

    private readonly TransmitterUnitSelector m_UnitSelector;
    /// <summary>
    /// All defined entries in creation order, exposed read-only through OtherTransducers.
    /// </summary>
    private readonly List<ILogicOtherTransducer> m_OtherTransducers;
    /// <summary>
    /// Entries added since the last Apply; each is also present in m_OtherTransducers, and Undo
    /// removes exactly these.
    /// </summary>
    private readonly List<ILogicOtherTransducer> m_UnappliedOtherTransducers;

    #endregion


    #region Constructor

    public TransducerDefinitions(ITransmitterItemContainer container, 
                                 LocalizationInfo nameLocalizationInfo,
                                 TransmitterUnitSelector unitSelector)
      : base(container, nameLocalizationInfo, true)
    {
      m_UnitSelector = unitSelector;
      m_OtherTransducers = new List<ILogicOtherTransducer>();
      m_UnappliedOtherTransducers = new List<ILogicOtherTransducer>();
    }

    #endregion


    #region ITransducerDefinitions implementations

    /// <summary>
    /// newIndex is one-based and used for the localized name, while the constructor receives the
    /// zero-based count. With two entries present, the new one is named with 3 and gets index 2.
    /// After an Undo removes entries the count shrinks, so later additions reuse those numbers.
    /// </summary>
    public OtherTransducer Add(double piezoAngle, double soundPathLength, double soundspeedMin, double soundspeedMax, double edgeOffset, double tolerance)
    {
      int newIndex = m_OtherTransducers.Count + 1;

      var info = new LocalizationInfo(() => Setup.OtherTransducerContainer, newIndex.ToString());
      var newOtherTransducer = new OtherTransducer(this,
                                                   info,
                                                   m_UnitSelector,
                                                   m_OtherTransducers.Count,
                                                   piezoAngle,
                                                   soundPathLength,
                                                   soundspeedMin,
                                                   soundspeedMax,
                                                   edgeOffset,
                                                   tolerance);
      m_UnappliedOtherTransducers.Add(newOtherTransducer);
      m_OtherTransducers.Add(newOtherTransducer);

      AddItem(newOtherTransducer);
      SignalOtherTransducersChanged();

      return newOtherTransducer;
    }

    /// <summary>
    /// Copies the master's six default-unit values into a newly created entry, which goes through
    /// the same unapplied tracking as any other addition.
    /// </summary>
    public OtherTransducer Add(ILogicOtherTransducer master)
    {
      return Add(master.PiezoAngle.ValueInDefaultUnit,
                 master.SoundPathLength.ValueInDefaultUnit,
                 master.SoundspeedMin.ValueInDefaultUnit,
                 master.SoundspeedMax.ValueInDefaultUnit,
                 master.EdgeOffset.ValueInDefaultUnit,
                 master.Tolerance.ValueInDefaultUnit);
    }

    public void Add(IEnumerable<ILogicOtherTransducer> transducers)
    {
      foreach (var newTransducer in transducers)
      {
        Add(newTransducer);
      }
    }

    /// <summary>
    /// AsReadOnly wraps the live list, so callers see later additions and removals but cannot
    /// modify the list through it.
    /// </summary>
    public IList<ILogicOtherTransducer> OtherTransducers
    {
      get { return m_OtherTransducers.AsReadOnly(); }
    }

    public event EventHandler OtherTransducersChanged;

    #endregion


    #region Overloads from TransmitterItemContainerBase

    public override void Apply()
    {
      m_UnappliedOtherTransducers.Clear();
      base.Apply();
    }

    /// <summary>
    /// Removes every unapplied entry from both lists and from the container.
    /// OtherTransducersChanged is raised once, and only when something was removed; then the base
    /// undoes the remaining items.
    /// </summary>
    public override void Undo()
    {
      bool changed = m_UnappliedOtherTransducers.Any();
      while (m_UnappliedOtherTransducers.Any())
      {
        var otherTransducer = m_UnappliedOtherTransducers.First() as OtherTransducer;
        m_UnappliedOtherTransducers.Remove(otherTransducer);
        m_OtherTransducers.Remove(otherTransducer);
        RemoveItem(otherTransducer);
      }
      if (changed)
        SignalOtherTransducersChanged();

      base.Undo();
    }

    #endregion


    private void SignalOtherTransducersChanged()
    {
      if (OtherTransducersChanged == null)
        return;

      OtherTransducersChanged(this, EventArgs.Empty);
    }
  }
}
