/*
 * Fills a 640 by 400 window with a read-only, scrollable, non-wrapping text box. The box shows one
 * labelled line per event field, a blank line, and then the message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GardeVik.Tools.TraceLog
{
    /// <summary>
    /// Shows all fields of one event and its whole message, read-only; Escape closes it.
    /// </summary>
    class MessageDetailsForm : Form
    {
        public MessageDetailsForm(TraceEvent traceEvent)
        {
            TextBox textBox = new TextBox();
            textBox.Dock = DockStyle.Fill;
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.WordWrap = false;
            // Line breaks are first reduced to \n and then each is turned into
            // Environment.NewLine, because a multiline TextBox breaks lines only on CRLF. For
            // example, "a\r\nb\nc" shows as a, b and c on three lines.
            textBox.Text = "Number:  " + traceEvent.EventNumber + Environment.NewLine
                         + "Time:    " + traceEvent.Time.ToString("yyyy-MM-dd HH:mm:ss.fff") + Environment.NewLine
                         + "Source:  " + traceEvent.Source + Environment.NewLine
                         + "Process: " + traceEvent.Process + Environment.NewLine
                         + "Thread:  " + traceEvent.Thread + Environment.NewLine
                         + "Type:    " + traceEvent.Type + Environment.NewLine
                         + "Id:      " + traceEvent.Id + Environment.NewLine
                         + Environment.NewLine
                         + traceEvent.Message.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            this.Controls.Add(textBox);
            this.ClientSize = new Size(640, 400);
            // KeyPreview lets the form see Escape before the focused text box handles it.
            this.KeyPreview = true;
            this.KeyDown += (sender, e) =>
            {
                if (Keys.Escape == e.KeyCode)
                {
                    Close();
                }
            };
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Message Details";
        }
    }
}
