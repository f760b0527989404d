/*
 * A date range tagged with the kind of gap it marks, fixed at construction.
 */
using System;

namespace LordeNo.UI.Common
{
  public class GapOverlayViewModel : DateTimeSpan
  {
    public GapType Type { get; private set; }

    public GapOverlayViewModel(GapType type, DateTime startDate, DateTime endDate)
      : base(startDate, endDate)
    {
      Type = type;
    }
  }
}
