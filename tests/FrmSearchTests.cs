/*
 * Runs the search dialog over a shown three-row grid and checks which cell ends up current and
 * what background it has: blue for a highlighted match, lavender blush once the highlight is
 * painted back. RunDialog's timer works the dialog's controls while the dialog's constructor is
 * still blocking. The found position and the search text are static on the dialog, so tests that
 * rely on them either set them or first run the searches that produce them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1TrueDBGrid;
using SpreedSheet;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the real dialog over a shown grid. The dialog's search state is static, so all its
    /// tests stay in this one class, which xunit runs one test at a time.
    /// </summary>
    public class FrmSearchTests : IDisposable
    {
        /// <summary>
        /// xunit constructs a new instance for each test, so every test gets a fresh form and grid,
        /// and Dispose frees the form afterwards.
        /// </summary>
        Form form = new Form();
        C1TrueDBGrid grid = new C1TrueDBGrid();

        public FrmSearchTests()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Key");
            table.Columns.Add("A");
            table.Columns.Add("B");
            table.Columns.Add("C");
            // Apple matches at row 0 columns 1 and 3, at row 1 column 2 inside apple pie, and at
            // row 2 column 3.
            table.Rows.Add("kiwi", "apple", "pear", "apple");
            table.Rows.Add("r1", "fig", "apple pie", "kiwi");
            table.Rows.Add("r2", "lime", "melon", "apple");
            grid.DataSource = table;
            grid.Dock = DockStyle.Fill;
            form.Size = new Size(500, 200);
            form.Controls.Add(grid);
            form.Show();
            // Lets the form handle its pending messages so the grid is laid out before the tests
            // search or draw it.
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Opens the dialog over the grid, and once it shows, runs the steps on its controls and
        /// closes it if it is still open. Returns whether it was still open after the steps.
        /// </summary>
        bool RunDialog(Action<Control.ControlCollection> steps)
        {
            bool shown = false;
            bool openAfterSteps = false;
            // A Windows Forms timer ticks through this thread's message loop, so its handler runs
            // while the constructor below is still blocking.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms["frmsearch"];
                if (dialog == null)
                {
                    return;
                }
                timer.Stop();
                shown = dialog.Visible;
                steps(dialog.Controls);
                // False here means a step such as Cancel has already closed the dialog.
                openAfterSteps = dialog.Visible;
                dialog.Close();
            };
            timer.Start();
            new frmsearch(2, 3, grid);
            timer.Dispose();
            Assert.True(shown);
            return openAfterSteps;
        }

        static Action<Control.ControlCollection> Press(params string[] buttons)
        {
            return delegate(Control.ControlCollection controls)
            {
                foreach (string button in buttons)
                {
                    ((Button)controls[button]).PerformClick();
                }
            };
        }

        static Action<Control.ControlCollection> Search(string text, params string[] buttons)
        {
            return delegate(Control.ControlCollection controls)
            {
                controls["srchStringBox"].Text = text;
                Press(buttons)(controls);
            };
        }

        /// <summary>
        /// Asserts which cell is current and the background painted in it.
        /// </summary>
        void AssertCurrentCell(int row, int col, Color back)
        {
            Assert.Equal(row, grid.Row);
            Assert.Equal(col, grid.Col);
            using (Bitmap bitmap = new Bitmap(grid.Width, grid.Height))
            {
                grid.DrawToBitmap(bitmap, new Rectangle(0, 0, grid.Width, grid.Height));
                Rectangle cell = grid.GetCellDisplayRectangle(col, row, false);
                // The sampled point sits just inside the cell's top right corner, clear of its
                // border.
                Assert.Equal(back.ToArgb(), bitmap.GetPixel(cell.Right - 4, cell.Top + 3).ToArgb());
            }
        }

        [Fact]
        public void OpenShowsTheDialogAndReturnsWhenItCloses()
        {
            Assert.True(RunDialog(delegate { }));
            Assert.Null(Application.OpenForms["frmsearch"]);
        }

        [Fact]
        public void OkHighlightsTheFirstMatch()
        {
            RunDialog(Search("apple", "OKbtn"));
            AssertCurrentCell(0, 1, Color.Blue);
        }

        [Fact]
        public void FindNextMovesToTheNextMatchAndPaintsBackPastTheLast()
        {
            // As in a new session, where no OK has set the search text yet.
            frmsearch.searchString1 = null;
            frmsearch.foundRow = 0;
            frmsearch.foundCol = 0;
            // Find next with no earlier OK still searches for the typed text and stops at the
            // first apple, at row 0 column 1.
            RunDialog(Search("apple", "fndNxt"));
            AssertCurrentCell(0, 1, Color.Blue);

            // OK lands on row 0 column 1, then find next moves on to row 0 column 3.
            RunDialog(Search("apple", "OKbtn", "fndNxt"));
            AssertCurrentCell(0, 3, Color.Blue);

            // From the last cell nothing is left to find, so the current cell stays on the earlier
            // match and is painted back.
            frmsearch.foundRow = 2;
            frmsearch.foundCol = 3;
            RunDialog(Press("fndNxt"));
            AssertCurrentCell(0, 3, Color.LavenderBlush);
        }

        [Fact]
        public void CancelPaintsBackAndCloses()
        {
            Assert.False(RunDialog(Press("cancelbtn")));
            AssertCurrentCell(0, 0, Color.LavenderBlush);
        }

        [Fact]
        public void OkSkipsColumnZeroAndKeepsTheHighlightWhenALaterSearchFails()
        {
            RunDialog(delegate(Control.ControlCollection controls)
            {
                // Column 0 of row 0 holds kiwi, but the match is at row 1 column 3, and the failed
                // second search leaves that highlight in place.
                Search("kiwi", "OKbtn")(controls);
                Search("nothing", "OKbtn")(controls);
            });
            AssertCurrentCell(1, 3, Color.Blue);
        }

        [Fact]
        public void FindNextInANewDialogContinuesFromThePreviousMatch()
        {
            // Leaves the static found position at row 0 column 3, so find next in the new dialog
            // reaches apple pie at row 1 column 2.
            RunDialog(Search("apple", "OKbtn", "fndNxt"));
            RunDialog(Press("fndNxt"));
            AssertCurrentCell(1, 2, Color.Blue);
        }
    }
}
