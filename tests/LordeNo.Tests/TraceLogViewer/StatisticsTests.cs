/*
 * Tests that Statistics.Build counts events per source, per event type and per time slot. It also
 * chooses a slot width (TimeRange) for the span the events cover, with empty slots counted too. In
 * both tests, one-second slots would exceed the 25 slots named in the second test, and five-second
 * slots are chosen.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GardeVik.Tools.TraceLog;
using Xunit;

namespace LordeNo.Tests.TraceLogViewer
{
    public class StatisticsTests
    {
        [Fact]
        public void CountsPerSourceAndPerTimeSlot()
        {
            DateTime start = new DateTime(2024, 5, 1, 10, 0, 0);
            TraceEvent[] events =
            {
                new TraceEvent(start.AddSeconds(1), "A", "1", "1", TraceEventType.Information, "", ""),
                new TraceEvent(start.AddSeconds(2), "A", "1", "1", TraceEventType.Information, "", ""),
                new TraceEvent(start.AddSeconds(4), "B", "1", "1", TraceEventType.Warning, "", ""),
                new TraceEvent(start.AddSeconds(30), "A", "1", "1", TraceEventType.Error, "", "")
            };
            // Gives the events numbers 1 to 4 in the order Build receives them.
            for (int i = 0; i < events.Length; i++)
            {
                events[i].EventNumber = i + 1;
            }
            Statistics statistics = new Statistics();

            statistics.Build(events);
            List<StatisticsPerTimeSlot> slots = statistics.GetTimeSlotStatistics().ToList();

            // Of the four events, source A has three, one of them an error, and source B has the
            // single warning.
            Assert.Equal(4, statistics.GetCount());
            Assert.Equal(3, statistics.GetForSource("A").GetCount());
            Assert.Equal(1, statistics.GetForSource("A").GetCountForType(TraceEventType.Error));
            Assert.Equal(1, statistics.GetForSource("B").GetCountForType(TraceEventType.Warning));
            // A source with no events gives null, not empty statistics.
            Assert.Null(statistics.GetForSource("C"));
            // One-second slots would need 29 with the empty ones; five-second slots need 7: the
            // slot from 10:00:01, five empty ones (10:00:05 to 10:00:25) and 10:00:30.
            Assert.Same(TimeRange.FiveSeconds, statistics.TimeRange);
            // The first slot holds the events at seconds 1, 2 and 4, and the seventh holds the
            // error at second 30.
            Assert.Equal(new[] { 3, 0, 0, 0, 0, 0, 1 }, slots.Select(s => s.GetCount()));
            Assert.Equal(2, slots[0].GetCountForSource("A"));
            Assert.Equal(1, slots[0].GetCountForSource("B"));
            Assert.Equal(1, slots[6].GetCountForType(TraceEventType.Error));
        }

        [Fact]
        public void AOneMinuteGapStillFitsIn25TimeSlots()
        {
            DateTime start = new DateTime(2024, 5, 1, 10, 0, 0);
            TraceEvent[] events =
            {
                new TraceEvent(start, "A", "1", "1", TraceEventType.Information, "", ""),
                new TraceEvent(start.AddMinutes(1), "A", "1", "1", TraceEventType.Information, "", "")
            };
            events[0].EventNumber = 1;
            events[1].EventNumber = 2;
            Statistics statistics = new Statistics();

            statistics.Build(events);

            // One-second slots would need 61 with the empty ones; five-second slots need 13.
            Assert.Same(TimeRange.FiveSeconds, statistics.TimeRange);
            // Events at 10:00:00 and 10:01:00 land in the first and the thirteenth slot, 60 / 5 +
            // 1 = 13.
            Assert.Equal(13, statistics.GetTimeSlotStatistics().Count);
        }
    }
}
