/*
 * Tests the viewer's event storage and filtering. Settings.ShouldTrace is installed as the
 * predicate of a FilteredEventList and is checked against process, source, event type and text
 * filters. EventList is checked for how it batches change notifications and counts removals.
 * Source and process filters are also written through SettingsXml to a stream and read back into
 * fresh lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using GardeVik.Tools.TraceLog;
using Xunit;

namespace LordeNo.Tests.TraceLogViewer
{
    public class FilteredEventListTests
    {
        /// <summary>
        /// Each event has the current time, thread "1" and an empty id; only the source, process,
        /// type and message vary.
        /// </summary>
        private static TraceEvent Event(string source, string process, TraceEventType type, string message)
        {
            return new TraceEvent(DateTime.Now, source, process, "1", type, "", message);
        }

        /// <summary>
        /// The filter is set before any event is added, so each event is judged as it arrives; the
        /// result lists the kept messages in the order they were added.
        /// </summary>
        private static List<string> Kept(Settings settings, params TraceEvent[] events)
        {
            FilteredEventList list = new FilteredEventList();
            list.Filter = settings.ShouldTrace;
            foreach (TraceEvent traceEvent in events)
            {
                list.AddLast(traceEvent);
            }
            return list.Select(e => e.Message).ToList();
        }

        [Fact]
        public void KeepsExactlyWhatProcessSourceTypeAndTextFiltersAllow()
        {
            Settings settings = new Settings();
            settings.Processes.Register("2");
            settings.Processes["2"].Enabled = false;
            settings.Sources.Register("Off");
            settings.Sources["Off"].Enabled = false;
            settings.Sources.Register("NoVerbose");
            settings.Sources["NoVerbose"].EventTypes[TraceEventType.Verbose] = false;
            settings.Sources.Register("White");
            settings.Sources["White"].Whitelist.Enabled = true;
            settings.Sources["White"].Whitelist.Register("keep");
            settings.Sources.Register("Black");
            settings.Sources["Black"].Blacklist.Enabled = true;
            settings.Sources["Black"].Blacklist.Register("drop");

            // Tracing each event: "process off" falls to the disabled process 2, "source off" to
            // the disabled source, and "verbose" to NoVerbose's type switch. "not listed" fails
            // White's whitelist and "drop this" hits Black's blacklist. The unregistered source
            // "Any" passes.
            List<string> kept = Kept(settings,
                Event("Any", "1", TraceEventType.Information, "any"),
                Event("Any", "2", TraceEventType.Information, "process off"),
                Event("Off", "1", TraceEventType.Error, "source off"),
                Event("NoVerbose", "1", TraceEventType.Verbose, "verbose"),
                Event("NoVerbose", "1", TraceEventType.Warning, "warning"),
                Event("White", "1", TraceEventType.Error, "keep this"),
                Event("White", "1", TraceEventType.Error, "not listed"),
                Event("Black", "1", TraceEventType.Error, "drop this"),
                Event("Black", "1", TraceEventType.Error, "kept"));

            Assert.Equal(new[] { "any", "warning", "keep this", "kept" }, kept);
        }

        [Fact]
        public void AnySourceEntriesRestrictAndAllowAcrossSources()
        {
            Settings settings = new Settings();
            settings.Sources.Register("Off");
            settings.Sources["Off"].Enabled = false;
            // AllowOnly limits every source by type, here without Verbose, while AllowAlso lets
            // the types it enables through even from a disabled source.
            settings.Sources.AnySourceAllowOnly.Enabled = true;
            settings.Sources.AnySourceAllowOnly.EventTypes[TraceEventType.Verbose] = false;
            settings.Sources.AnySourceAllowAlso.Enabled = true;
            // Only Critical is enabled in AllowAlso, so it only rescues critical events.
            foreach (TraceEventType type in Enum.GetValues(typeof(TraceEventType)))
            {
                settings.Sources.AnySourceAllowAlso.EventTypes[type] = TraceEventType.Critical == type;
            }

            // "verbose" fails AllowOnly, "error" from the unregistered source passes, "off error"
            // stays blocked by the disabled source, and "off critical" is let through by
            // AllowAlso.
            List<string> kept = Kept(settings,
                Event("On", "1", TraceEventType.Verbose, "verbose"),
                Event("On", "1", TraceEventType.Error, "error"),
                Event("Off", "1", TraceEventType.Error, "off error"),
                Event("Off", "1", TraceEventType.Critical, "off critical"));

            Assert.Equal(new[] { "error", "off critical" }, kept);
        }

        [Fact]
        public void SuppressedChangesGiveOneReload()
        {
            EventList list = new EventList();
            int added = 0, reloaded = 0;
            list.LastEventAdded += e => added++;
            list.Reloaded += e => reloaded++;

            // While notification is suppressed, the two AddLast calls raise no LastEventAdded;
            // ResumeNotification(true) raises one Reloaded instead.
            list.SuppressNotification();
            list.AddLast(Event("A", "1", TraceEventType.Error, "1"));
            list.AddLast(Event("A", "1", TraceEventType.Error, "2"));
            list.ResumeNotification(true);
            // RemoveFirst returns the oldest event and counts it in RemovedCount; with one event
            // left, index 1 yields null rather than throwing.
            TraceEvent removed = list.RemoveFirst();

            Assert.Equal(new[] { 0, 1 }, new[] { added, reloaded });
            Assert.Equal("1", removed.Message);
            Assert.Equal(1, list.RemovedCount);
            Assert.Null(list[1]);
        }

        [Fact]
        public void SourceAndProcessFiltersSurviveTheSettingsFile()
        {
            TraceEventSourceList sources = new TraceEventSourceList();
            sources.Register("A");
            sources["A"].Enabled = false;
            sources.Register("B");
            sources["B"].EventTypes[TraceEventType.Warning] = false;
            sources["B"].Whitelist.Enabled = true;
            // Register returns the new filter entry, so its Enabled flag can be set directly.
            sources["B"].Whitelist.Register("x").Enabled = false;
            sources.AnySourceAllowOnly.Enabled = true;
            TraceEventProcessList processes = new TraceEventProcessList();
            processes.Register("9");
            processes["9"].Enabled = false;
            MemoryStream stream = new MemoryStream();
            // Clones of both lists go into SettingsXml. The stream must be rewound before Create
            // reads it back.
            new SettingsXml { TraceEventSources = sources.CreateClone(), TraceEventProcesses = processes.CreateClone() }.Serialize(stream);
            stream.Position = 0;
            SettingsXml read = SettingsXml.Create(stream);

            TraceEventSourceList restoredSources = new TraceEventSourceList();
            // CloneFrom fills fresh lists, so every asserted flag must have passed through the
            // stream, including the untouched Error type that must stay true.
            restoredSources.CloneFrom(read.TraceEventSources);
            TraceEventProcessList restoredProcesses = new TraceEventProcessList();
            restoredProcesses.CloneFrom(read.TraceEventProcesses);

            // The names are sorted, so the check does not depend on the order the read list
            // returns them in.
            Assert.Equal(new[] { "A", "B" }, restoredSources.Select(s => s.Name).OrderBy(n => n));
            Assert.False(restoredSources["A"].Enabled);
            Assert.False(restoredSources["B"].EventTypes[TraceEventType.Warning]);
            Assert.True(restoredSources["B"].EventTypes[TraceEventType.Error]);
            Assert.True(restoredSources["B"].Whitelist.Enabled);
            Assert.False(restoredSources["B"].Whitelist.Single(f => f.Text == "x").Enabled);
            Assert.True(restoredSources.AnySourceAllowOnly.Enabled);
            Assert.False(restoredProcesses["9"].Enabled);
        }
    }
}
