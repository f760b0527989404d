/*
 * A small fixed tool window with a search text box, Search up and Case sensitive check boxes and a
 * Find Next button, all laid out by hand in the constructor. Enter triggers Find Next through
 * AcceptButton. A close by the user is cancelled and turned into a hide, so the form instance and
 * its typed text survive between searches. FindWhat reads the current text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GardeVik.Tools.TraceLog
{
    /// <summary>
    /// The find window of DataGridViewSearch, which wires Find Next and F3. Closing it only hides
    /// it, so the text stays for the next search.
    /// </summary>
    class DataGridViewSearchForm : Form
    {
        /// <summary>
        /// Private; callers read its text only through FindWhat.
        /// </summary>
        private readonly TextBox tbFindWhat = new TextBox();
        /// <summary>
        /// Checked: search up.
        /// </summary>
        internal readonly CheckBox chkSearchUp = new CheckBox();
        internal readonly CheckBox chkCaseSensitive = new CheckBox();
        internal readonly Button btnFindNext = new Button();

        public DataGridViewSearchForm()
        {
            this.tbFindWhat.SetBounds(12, 12, 260, 20);
            this.chkSearchUp.SetBounds(12, 40, 120, 20);
            this.chkSearchUp.Text = "Search up";
            this.chkCaseSensitive.SetBounds(140, 40, 120, 20);
            this.chkCaseSensitive.Text = "Case sensitive";
            this.btnFindNext.SetBounds(282, 10, 80, 24);
            this.btnFindNext.Text = "Find Next";
            this.Controls.AddRange(new Control[] { this.tbFindWhat, this.chkSearchUp, this.chkCaseSensitive, this.btnFindNext });
            this.AcceptButton = this.btnFindNext;
            this.ClientSize = new Size(374, 70);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Find";
            this.FormClosing += (sender, e) =>
            {
                // Only user closes are cancelled; other close reasons, such as
                // ApplicationExitCall, still close the form.
                if (CloseReason.UserClosing == e.CloseReason)
                {
                    e.Cancel = true;
                    HideAndDontClear();
                }
            };
        }

        public string FindWhat
        {
            get { return this.tbFindWhat.Text; }
        }

        public void HideAndDontClear()
        {
            Hide();
        }
    }
}
