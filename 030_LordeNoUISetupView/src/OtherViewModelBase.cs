/*
 * Abstract table view model that adds a settable list of measurement point names and two localized
 * header strings, passing its constructor arguments unchanged to the table base.
 */
using System.Collections.ObjectModel;
using LordeNo.Contracts.Logic;
using LordeNo.Localization;

namespace LordeNo.UI.SetupView
{
   public abstract class OtherViewModelBase : TableViewModelBase
   {
      protected OtherViewModelBase(IEditState editState, bool isFirst, string name) : base(editState, isFirst, name)
      {
      }

      /// <summary>
      /// Null until a caller assigns it, since nothing here initializes it.
      /// </summary>
      public ObservableCollection<string> MeasurementPointNames { get; set; }

      /// <summary>
      /// Looked up on every read, so it follows the current localization.
      /// </summary>
      public string MeasurementPointsHeader
      {
         get { return Localizator.GetText(ECategory.Dialog, "SetupViewTreeViewMeasurementPoint"); }
      }

      public string ChannelsHeader
      {
         get { return Localizator.GetText(ECategory.Common, "CommonChannel"); }
      }
   }
}
