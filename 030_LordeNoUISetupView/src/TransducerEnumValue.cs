/*
 * Builds one entry for a list of transducer sources. It holds the source kind and, optionally, a
 * concrete other transducer. The constructor computes a localized display label from them once.
 */
using LordeNo.Contracts.DataSource;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;
using LordeNo.UI.Common;

namespace LordeNo.UI.SetupView
{
  public class TransducerEnumValue : ViewModelBase
  {
    #region Constructors

    public TransducerEnumValue(ETransducerSensorToUse type, ILogicOtherTransducer other)
      : base("") // empty string. We don't want 'DefaultPropaganda' as the sensor number
    {
      Type = type;
      OtherTransducer = other;
      if (other != null)
      {
        // An existing other transducer is labelled with the localized caption followed by the
        // value of Id + 1, so that it takes precedence over the type.
        Item = string.Format("{0} {1}", Localization.Localizator.GetText(ECategory.SetupViewLabels, "OtherTransducer"), other.Id + 1);
      }
      else
      {
        switch (type)
        {
          case ETransducerSensorToUse.AsFoundByDevice:
          case ETransducerSensorToUse.FromDeviceLibrary:
            {
              // For these two kinds the enum member name is used as the localization key; any type
              // not handled in the switch leaves Item null.
              var strType = System.Enum.GetName(typeof(ETransducerSensorToUse), type);
              Item = Localization.Localizator.GetText(ECategory.SetupViewLabels, strType);
              break;
            }
          case ETransducerSensorToUse.OtherTransducer:
            Item = Localization.Localizator.GetText(ECategory.SetupViewMaintextes, "SetupViewNewOtherTransducer");
            break;
        }
      }
    }

    #endregion Constructors

    #region Properties
    public string Item { get; set; }
    public ETransducerSensorToUse Type { get; set; }
    public ILogicOtherTransducer OtherTransducer { get; private set; }
    #endregion
  }

}
