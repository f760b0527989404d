/*
 * Keeps the viewer's window placement and the visibility of eleven list columns, and reports each
 * real change through HandleModification, inherited from ModificationManager. Every setter and
 * both Set methods compare before writing, so repeating the current value triggers nothing.
 * CreateClone copies all fields into a GeneralSettingsXml, the type that carries the XML
 * serialization. CloneFrom copies one back with notifications suspended.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GardeVik.Tools.TraceLog
{
        /// <summary>
        /// Window state, location and size have getters only, so they change only through
        /// SetWindowState and SetPosition, which both check for a difference first.
        /// </summary>
        internal class GeneralSettings : ModificationManager
   {
      private FormWindowState m_WindowState;

      private Point m_Location;

      private Size m_Size;

      private bool m_NumberColumnVisible;

      private bool m_DateColumnVisible;

      private bool m_TimeColumnVisible;

      private bool m_DeltaColumnVisible;

      private bool m_RelativeColumnVisible;

      private bool m_SourceColumnVisible;

      private bool m_ProcessColumnVisible;

      private bool m_ThreadColumnVisible;

      private bool m_TypeColumnVisible;

      private bool m_IdColumnVisible;

      private bool m_MessageColumnVisible;

      /// <summary>
      /// Starts as a normal window at the origin with zero size and every column shown, until
      /// CloneFrom or SetPosition writes other values.
      /// </summary>
      public GeneralSettings()
      {
         m_WindowState = FormWindowState.Normal;
         m_Location = new Point(0, 0);
         m_Size = new Size(0, 0);

         m_NumberColumnVisible = true;
         m_DateColumnVisible = true;
         m_TimeColumnVisible = true;
         m_DeltaColumnVisible = true;
         m_RelativeColumnVisible = true;
         m_SourceColumnVisible = true;
         m_ProcessColumnVisible = true;
         m_ThreadColumnVisible = true;
         m_TypeColumnVisible = true;
         m_IdColumnVisible = true;
         m_MessageColumnVisible = true;
      }

      public FormWindowState WindowState
      {
         get
         {
            return m_WindowState;
         }
      }

      public Point Location
      {
         get
         {
            return m_Location;
         }
      }

      public Size Size
      {
         get
         {
            return m_Size;
         }
      }

      /// <summary>
      /// Every field is a value type (enum, Point, Size, bool), so the returned object shares no
      /// state with this one, and later changes on either side leave the other untouched.
      /// </summary>
      internal GeneralSettingsXml CreateClone()
      {
         return new GeneralSettingsXml
         {
            WindowState = m_WindowState,
            Location = m_Location,
            Size = m_Size,
            NumberColumnVisible = m_NumberColumnVisible,
            DateColumnVisible = m_DateColumnVisible,
            TimeColumnVisible = m_TimeColumnVisible,
            DeltaColumnVisible = m_DeltaColumnVisible,
            RelativeColumnVisible = m_RelativeColumnVisible,
            SourceColumnVisible = m_SourceColumnVisible,
            ProcessColumnVisible = m_ProcessColumnVisible,
            ThreadColumnVisible = m_ThreadColumnVisible,
            TypeColumnVisible = m_TypeColumnVisible,
            IdColumnVisible = m_IdColumnVisible,
            MessageColumnVisible = m_MessageColumnVisible
         };
      }

      /// <summary>
      /// Writes the fields directly rather than through the setters, so no per-field
      /// HandleModification call is made, and the assignments sit between SuspendNotifications and
      /// ResumeNotifications. The clone must not be null, because reading its first member would
      /// throw NullReferenceException.
      /// </summary>
      internal void CloneFrom(GeneralSettingsXml clone)
      {
         SuspendNotifications();

         m_WindowState = clone.WindowState;
         m_Location = clone.Location;
         m_Size = clone.Size;
         m_NumberColumnVisible = clone.NumberColumnVisible;
         m_DateColumnVisible = clone.DateColumnVisible;
         m_TimeColumnVisible = clone.TimeColumnVisible;
         m_DeltaColumnVisible = clone.DeltaColumnVisible;
         m_RelativeColumnVisible = clone.RelativeColumnVisible;
         m_SourceColumnVisible = clone.SourceColumnVisible;
         m_ProcessColumnVisible = clone.ProcessColumnVisible;
         m_ThreadColumnVisible = clone.ThreadColumnVisible;
         m_TypeColumnVisible = clone.TypeColumnVisible;
         m_IdColumnVisible = clone.IdColumnVisible;
         m_MessageColumnVisible = clone.MessageColumnVisible;

         ResumeNotifications();
      }

      /// <summary>
      /// Calls HandleModification only on a real change. For example, Normal to Maximized notifies
      /// once, and setting Maximized again does nothing.
      /// </summary>
      public void SetWindowState(FormWindowState windowState)
      {
         if (m_WindowState != windowState)
         {
            m_WindowState = windowState;
            HandleModification();
         }
      }

      /// <summary>
      /// Folds up to three changes into a single HandleModification call. For example, going from
      /// (0,0) 0x0 to (100,50) 800x600 with the same state marks location and size as modified but
      /// notifies once, while an identical rectangle and state notifies nothing. Location and size
      /// come from restoreRect whatever windowState is.
      /// </summary>
      public void SetPosition(FormWindowState windowState, Rectangle restoreRect)
      {
         bool modified = false;

         if (m_Location != restoreRect.Location)
         {
            modified = true;
            m_Location = restoreRect.Location;
         }
         if (m_Size != restoreRect.Size)
         {
            modified = true;
            m_Size = restoreRect.Size;
         }
         if (m_WindowState != windowState)
         {
            modified = true;
            m_WindowState = windowState;
         }

         if (modified)
         {
            HandleModification();
         }
      }

      /// <summary>
      /// Each column flag follows the same pattern: the setter writes and calls HandleModification
      /// only when the value differs, so setting true twice in a row notifies once.
      /// </summary>
      public bool NumberColumnVisible
      {
         get
         {
            return m_NumberColumnVisible;
         }
         set
         {
            if (value != m_NumberColumnVisible)
            {
               m_NumberColumnVisible = value;
               HandleModification();
            }
         }
      }

      public bool DateColumnVisible
      {
         get
         {
            return m_DateColumnVisible;
         }
         set
         {
            if (value != m_DateColumnVisible)
            {
               m_DateColumnVisible = value;
               HandleModification();
            }
         }
      }

      public bool TimeColumnVisible
      {
         get
         {
            return m_TimeColumnVisible;
         }
         set
         {
            if (value != m_TimeColumnVisible)
            {
               m_TimeColumnVisible = value;
               HandleModification();
            }
         }
      }

      public bool DeltaColumnVisible
      {
         get
         {
            return m_DeltaColumnVisible;
         }
         set
         {
            if (value != m_DeltaColumnVisible)
            {
               m_DeltaColumnVisible = value;
               HandleModification();
            }
         }
      }

      public bool RelativeColumnVisible
      {
         get
         {
            return m_RelativeColumnVisible;
         }
         set
         {
            if (value != m_RelativeColumnVisible)
            {
               m_RelativeColumnVisible = value;
               HandleModification();
            }
         }
      }

      public bool SourceColumnVisible
      {
         get
         {
            return m_SourceColumnVisible;
         }
         set
         {
            if (value != m_SourceColumnVisible)
            {
               m_SourceColumnVisible = value;
               HandleModification();
            }
         }
      }

      public bool ProcessColumnVisible
      {
         get
         {
            return m_ProcessColumnVisible;
         }
         set
         {
            if (value != m_ProcessColumnVisible)
            {
               m_ProcessColumnVisible = value;
               HandleModification();
            }
         }
      }

      public bool ThreadColumnVisible
      {
         get
         {
            return m_ThreadColumnVisible;
         }
         set
         {
            if (value != m_ThreadColumnVisible)
            {
               m_ThreadColumnVisible = value;
               HandleModification();
            }
         }
      }

      public bool TypeColumnVisible
      {
         get
         {
            return m_TypeColumnVisible;
         }
         set
         {
            if (value != m_TypeColumnVisible)
            {
               m_TypeColumnVisible = value;
               HandleModification();
            }
         }
      }

      public bool IdColumnVisible
      {
         get
         {
            return m_IdColumnVisible;
         }
         set
         {
            if (value != m_IdColumnVisible)
            {
               m_IdColumnVisible = value;
               HandleModification();
            }
         }
      }

      /// <summary>
      /// This is the last column flag. A new column needs a field, a constructor default, a
      /// property like this one, and matching lines in CreateClone, CloneFrom and
      /// GeneralSettingsXml.
      /// </summary>
      public bool MessageColumnVisible
      {
         get
         {
            return m_MessageColumnVisible;
         }
         set
         {
            if (value != m_MessageColumnVisible)
            {
               m_MessageColumnVisible = value;
               HandleModification();
            }
         }
      }
   }
}
