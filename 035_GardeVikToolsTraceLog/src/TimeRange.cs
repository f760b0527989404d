/*
 * Defines the bucket widths used to split events into time slots: one hour, several minute widths
 * and several second widths, each exposed as a shared static instance. Each subclass supplies
 * Next, which moves a time forward by one width, and Bare, which truncates a time down to the
 * start of its bucket. GetEnd combines the two to find the boundary after a given time. The format
 * properties return standard .NET DateTime format strings that callers can use to label slots.
 */
using System;

namespace GardeVik.Tools.TraceLog
{
  public abstract class TimeRange
  {

    /// <summary>
    /// one hour
    /// </summary>
    public static readonly TimeRange OneHour = new MyHour();

    /// <summary>
    /// 20 minutes
    /// </summary>
    public static readonly TimeRange TwentyMinutes = new MyMinutes(20);

    /// <summary>
    /// 10 minutes
    /// </summary>
    public static readonly TimeRange TenMinutes = new MyMinutes(10);

    /// <summary>
    /// 5 minutes
    /// </summary>
    public static readonly TimeRange FiveMinutes = new MyMinutes(5);

    /// <summary>
    /// 1 minute
    /// </summary>
    public static readonly TimeRange OneMinute = new MyMinutes(1);

    /// <summary>
    /// 20 seconds
    /// </summary>
    public static readonly TimeRange TwentySeconds = new MySeconds(20);

    /// <summary>
    /// 10 seconds
    /// </summary>
    public static readonly TimeRange TenSeconds = new MySeconds(10);

    /// <summary>
    /// 5 seconds
    /// </summary>
    public static readonly TimeRange FiveSeconds = new MySeconds(5);

    /// <summary>
    /// 1 second
    /// </summary>
    public static readonly TimeRange OneSecond = new MySeconds(1);

    private class MyHour : TimeRange
    {
      public override DateTime Next(DateTime timeInRange)
      {
        return timeInRange.AddHours(1.0);
      }
      public override DateTime Bare(DateTime time)
      {
        // Truncates to the top of the hour. The constructor drops minutes, seconds and
        // milliseconds, and the result has DateTimeKind.Unspecified.
        return new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0);
      }
      public override string DisplayName
      {
        get { return "1 hour"; }
      }
      public override string ShortFormat
      {
        get { return "t"; }
      }
      public override string ChangingPartFormat
      {
        get { return "mm"; }
      }
      public override string DateFormat
      {
        get { return "yyyy-MM-dd"; }
      }

    }

    private class MyMinutes : TimeRange
    {
      /// <summary>
      /// The number of minutes in one bucket. The static instances use 20, 10, 5 and 1, which all
      /// divide 60 evenly.
      /// </summary>
      private int factor;

      public MyMinutes(int factor)
      {
        this.factor = factor;
      }

      public override DateTime Next(DateTime timeInRange)
      {
        return timeInRange.AddMinutes(factor);
      }
      public override DateTime Bare(DateTime time)
      {
        // Integer division floors the minute to a multiple of factor. With factor 20, minute 47
        // gives 47 / 20 * 20 = 40, and seconds and milliseconds are dropped.
        return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute / factor * factor, 0);
      }
      public override string DisplayName
      {
        get
        {
          if (1 == factor)
          {
            return "1 minute";
          }
          else
          {
            return factor + " minutes";
          }
        }
      }
      public override string ShortFormat
      {
        get { return "T"; }
      }
      public override string ChangingPartFormat
      {
        get
        {
          // One-minute buckets differ only in their seconds, so only "ss" is returned; wider
          // buckets also need the minutes.
          if (1 == factor)
            return "ss";
          else
            return "mm:ss";
        }
      }
      public override string DateFormat
      {
        get { return "yyyy-MM-dd"; }
      }
    }

    private class MySeconds : TimeRange
    {
      private int factor;

      public MySeconds(int factor)
      {
        this.factor = factor;
      }

      public override DateTime Next(DateTime timeInRange)
      {
        return timeInRange.AddSeconds(factor);
      }
      public override DateTime Bare(DateTime time)
      {
        // The second is floored the same way. With factor 20, second 59 becomes 40, so 10:00:59
        // becomes 10:00:40.
        return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second / factor * factor);
      }
      public override string DisplayName
      {
        get
        {
          if (1 == factor)
          {
            return "1 second";
          }
          else
          {
            return factor + " seconds";
          }
        }
      }
      public override string ShortFormat
      {
        get { return "T"; }
      }
      public override string ChangingPartFormat
      {
        get { return "ss"; }
      }
      public override string DateFormat
      {
        get { return "yyyy-MM-dd"; }
      }
    }

    /// <summary>
    /// Moving forward one width and then truncating gives the first boundary strictly after the
    /// time. With FiveSeconds, 10:00:03 becomes 10:00:08 and then 10:00:05. A time already on a
    /// boundary, such as 10:00:05, gives 10:00:10.
    /// </summary>
    public DateTime GetEnd(DateTime timeInRange)
    {
      return this.Bare(Next(timeInRange));
    }

    public abstract string DisplayName { get; }
    public abstract string ShortFormat { get; }
    public abstract string ChangingPartFormat { get; }
    public abstract string DateFormat { get; }
    /// <summary>
    /// Must return the start of the bucket that contains the given time; GetEnd relies on this.
    /// </summary>
    public abstract DateTime Bare(DateTime timeInRange);
    public abstract DateTime Next(DateTime timeInThisRange);
  }
}
