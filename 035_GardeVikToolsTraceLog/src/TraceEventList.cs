/*
 * Buffers incoming trace events and moves them on a 100 ms timer into both the full list and the
 * filtered list, so Add only touches the receive queue under its own lock. Each moved event gets a
 * rising event number, and unless it was loaded from a file it is also queued for saving. A second
 * timer either appends that save queue to a dated file or trims the queue when auto-save is off.
 * Changing the source or process settings rebuilds the filtered list, and the instance itself is
 * the lock held around changes to both lists.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;

namespace GardeVik.Tools.TraceLog
{
  class TraceEventList
  {
    /// <summary>
    /// Caps the save queue when auto-save is off, and caps the number of events kept in
    /// m_AllEvents.
    /// </summary>
    private const int MaxSaveQueueLength = 10000;

    private readonly Queue<TraceEvent> m_ReceiveQueue;
    private readonly EventList m_AllEvents;
    private readonly FilteredEventList m_FilteredEvents;
    private readonly System.Threading.Timer m_DequeueEventsTimer;
    private readonly Settings m_Settings;

    private readonly Queue<TraceEvent> m_SaveQueue;
    private readonly System.Threading.Timer m_SaveEventsTimer;

    private int m_CurrentEventNumber;

    public TraceEventList(Settings settings)
    {
      m_CurrentEventNumber = 0;

      m_ReceiveQueue = new Queue<TraceEvent>();
      m_AllEvents = new EventList();
      m_FilteredEvents = new FilteredEventList();
      m_DequeueEventsTimer = new System.Threading.Timer(DequeueNewEventsOnTimer);
      m_DequeueEventsTimer.Change(100, 100);

      m_SaveQueue = new Queue<TraceEvent>();
      m_SaveEventsTimer = new System.Threading.Timer(SaveNewEventsOnTimer);
      // The save timer first runs after one second, then every two seconds.
      m_SaveEventsTimer.Change(1000, 2000);

      m_Settings = settings;
      m_Settings.Sources.AfterModified += new ModifiedEventHandler(Filter_AfterModified);
      m_Settings.Processes.AfterModified += new ModifiedEventHandler(Filter_AfterModified);

      m_FilteredEvents.Filter = m_Settings.ShouldTrace;
    }

    public EventList AllEvents { get { return m_AllEvents; } }
    public FilteredEventList FilteredEvents { get { return m_FilteredEvents; } }
    public Settings Settings { get { return m_Settings; } }

    /// <summary>
    /// Only enqueues the event; it reaches the lists on a later dequeue tick.
    /// </summary>
    public void Add(TraceEvent item)
    {
      lock (m_ReceiveQueue)
      {
        m_ReceiveQueue.Enqueue(item);
      }
    }

    public void Clear()
    {
      lock (this)
      {
        m_AllEvents.Clear();
        m_FilteredEvents.Clear();
      }
    }

    /// <summary>
    /// Returns an empty string on success, or an error message instead of throwing. The file name
    /// is prefixed with the local date in yyyy-MM-dd- form, so each day appends to its own file.
    /// </summary>
    string SaveUnsavedMessages()
    {
      string saveFilePath = m_Settings.Storage.Folder;
      string fileName = DateTime.Now.ToString("yyyy-MM-dd-") + m_Settings.Storage.File;

      // A relative folder is resolved against the application home directory, not the working
      // directory.
      if (!Path.IsPathRooted(saveFilePath))
      {
        string appDir = TraceLogViewerHelpers.GetApplicationHomeDirectory();
        saveFilePath = Path.Combine(appDir, saveFilePath);
      }

      // make sure the folder exists. create it if it doesn't
      try
      {
        if (!Directory.Exists(saveFilePath))
          Directory.CreateDirectory(saveFilePath);
      }
      catch (Exception ex)
      {
        return "Failed to access folder '" + saveFilePath + "'.\nAdditional info: " + ex.Message;
      }

      string fileFullPath = Path.Combine(saveFilePath, fileName);

      // append to the save file
      try
      {
        using (StreamWriter w = File.AppendText(fileFullPath))
        {
          // The loop runs until the queue is empty, so events queued while writing are written in
          // the same pass. If a write fails, the events not yet dequeued stay queued for a later
          // tick.
          while (m_SaveQueue.Count > 0)
          {
            TraceEvent entryToSave;
            lock (m_SaveQueue)
            {
              entryToSave = m_SaveQueue.Dequeue();
            }
            w.WriteLine(entryToSave.ToXmlEntry());
          }
        }
      }
      catch (Exception ex)
      {
        return "Failed to append text to file '" + fileFullPath + "'.\nAdditional info: " + ex.Message;
      }

      return "";
    }

    string TrimUnsavedMessages()
    {
      try
      {
        // Drops the oldest entries until at most MaxSaveQueueLength remain. If auto-save is
        // switched on later, only the newest 10000 events get written.
        while (m_SaveQueue.Count > MaxSaveQueueLength)
        {
          lock (m_SaveQueue)
          {
            m_SaveQueue.Dequeue();
          }
        }
      }
      catch (Exception ex)
      {
        return "Failed to trim save queue. Additional info: " + ex.Message;
      }

      return string.Empty;
    }

    private void SaveNewEventsOnTimer(Object state)
    {
      StopSaveEventTimer();

      string result;

      if (m_Settings.Storage.AutoSave)
      {
        result = SaveUnsavedMessages();
      }
      else
      {
        result = TrimUnsavedMessages();
      }

      StartSaveEventTimer();
    }

    private void StopSaveEventTimer()
    {
      // A period of -1 (Timeout.Infinite) leaves one callback due in one second with no repeat.
      // StartSaveEventTimer restores the two-second period.
      m_SaveEventsTimer.Change(1000, -1);
    }

    private void StartSaveEventTimer()
    {
      m_SaveEventsTimer.Change(1000, 2000);
    }

    public string LoadMessagesFromFile(string filePath)
    {
      Stream stream;
      System.IO.StreamReader reader = null;
      string messages = "";

      try
      {
        stream = File.OpenRead(filePath);
      }
      catch (Exception ex)
      {
        return "Failed to open file '" + filePath + "'.\nAdditional info: " + ex.Message;
      }

      try
      {
        reader = new StreamReader(stream);

        String line;
        TraceEvent traceEvent;

        // Notifications are held back while many processes and sources are registered, and resumed
        // after the loop.
        m_Settings.Sources.SuspendNotifications();
        m_Settings.Processes.SuspendNotifications();

        while ((line = reader.ReadLine()) != null)
        {
          if (!String.IsNullOrEmpty(line))
          {
            traceEvent = TraceEvent.TryReadFromXmlEntry(line);

            if (traceEvent == null)
            {
              traceEvent = TraceEvent.TryParseLogMonitorString(line);
            }

            if (traceEvent == null)
            {
              // A line that parses in neither format is kept as a Critical event dated
              // DateTime.MinValue, with placeholder fields and the raw line as its message.
              traceEvent = new TraceEvent(DateTime.MinValue, "?", "?", "?", System.Diagnostics.TraceEventType.Critical, "?", line);
            }

            m_Settings.Processes.Register(traceEvent.Process);
            m_Settings.Sources.Register(traceEvent.Source);

            lock (this)
            {
              // Passing true numbers and lists the event, but does not queue it for saving or drop
              // old events.
              InternalAddEvent(traceEvent, true);
            }
          }
        }

        m_Settings.Sources.ResumeNotifications();
        m_Settings.Processes.ResumeNotifications();
      }
      catch (Exception ex)
      {
        messages = "Failed to read from file '" + filePath + "'.\nAdditional info: " + ex.Message;
      }
      finally
      {
        if (null != reader)
        {
          reader.Close();
        }
      }

      return messages;
    }

    private void DequeueNewEventsOnTimer(Object data)
    {
      // Skips this tick rather than blocking while a load, clear or refilter holds the lock;
      // queued events wait for a later tick.
      if (!Monitor.TryEnter(this))
      {
        return;
      }

      try
      {
        // Only the events present now are moved, which bounds each pass. Events added during the
        // loop wait for the next tick.
        int count = m_ReceiveQueue.Count;
        if (count == 0)
          return;

        m_Settings.Sources.SuspendNotifications();
        m_Settings.Processes.SuspendNotifications();
        // Notifications are suppressed for the whole batch and resumed once, so listeners see one
        // update per tick rather than one per event.
        m_AllEvents.SuppressNotification();
        m_FilteredEvents.SuppressNotification();

        while (count > 0)
        {
          count--;
          TraceEvent traceEvent;
          lock (m_ReceiveQueue)
          {
            traceEvent = m_ReceiveQueue.Dequeue();
          }
          InternalAddEvent(traceEvent, false);
        }

        m_AllEvents.ResumeNotification(true);
        m_FilteredEvents.ResumeNotification(true); ;
        m_Settings.Sources.ResumeNotifications();
        m_Settings.Processes.ResumeNotifications();
      }
      finally
      {
        Monitor.Exit(this);
      }
    }

    private void InternalAddEvent(TraceEvent traceEvent, bool isFromFile)
    {
      // Numbers start at 1 and keep rising across Clear and file loads, because the counter is
      // never reset.
      m_CurrentEventNumber++;
      traceEvent.EventNumber = m_CurrentEventNumber;

      m_AllEvents.AddLast(traceEvent);
      m_FilteredEvents.AddLast(traceEvent);

      if (isFromFile)
        return;

      lock (m_SaveQueue)
      {
        m_SaveQueue.Enqueue(traceEvent);
      }

      // Keeps at most MaxSaveQueueLength events by dropping the oldest. That event is removed from
      // the filtered list only when it is the same object at that list's head.
      if (m_AllEvents.Count > MaxSaveQueueLength)
      {
        TraceEvent removed = m_AllEvents.RemoveFirst();
        if (object.ReferenceEquals(m_FilteredEvents.First, removed))
        {
          m_FilteredEvents.RemoveFirst();
        }
      }
    }

    private void Filter_AfterModified(ModificationManager sender)
    {
      RefilterEvents();
    }

    private void RefilterEvents()
    {
      m_FilteredEvents.SuppressNotification();

      // Holding the lock keeps a dequeue batch from adding events while the filtered list is being
      // rebuilt from all events.
      lock (this)
      {
        m_FilteredEvents.Clear();
        foreach (TraceEvent traceEvent in m_AllEvents)
        {
          m_FilteredEvents.AddLast(traceEvent);
        }
      }

      m_FilteredEvents.ResumeNotification(true);
    }

  }
}
