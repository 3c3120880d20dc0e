/*
 * Provides a modal find dialog over a C1TrueDBGrid that the caller passes in, together with the
 * last row and column indexes to scan. The constructor opens the dialog itself, so the button
 * handlers run before it returns. OK scans from the top, row by row, makes the first cell
 * containing the typed text current, and styles it bold white on blue. Find Next resumes after the
 * match position kept in static fields. When a search ends without a match, the current-cell style
 * may be set back to regular black on lavender blush, depending on each handler's flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpreedSheet
{
    public class frmsearch : Form
    {
        #region member variables
        /// <summary>
        /// Replaced by the caller's grid in the three-argument constructor; the default constructor
        /// searches this empty grid.
        /// </summary>
        private C1.Win.C1TrueDBGrid.C1TrueDBGrid dgSheet = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
        
        /// <summary>
        /// These three fields are static, so the search text and last match position carry over to
        /// every later instance of the dialog.
        /// </summary>
        public static string searchString1;
        public static int foundRow;
        public static int foundCol;
        /// <summary>
        /// Inclusive upper bounds for the scans: rows run from 0 to mxRow and columns from 1 to
        /// mxCol.
        /// </summary>
        int mxRow, mxCol;
        /// <summary>
        /// Stays true until OK highlights a match; while it is true, OK with no match and Cancel
        /// restore the plain style.
        /// </summary>
        bool isOriginalColor = true;
        public C1.Win.C1TrueDBGrid.Style HighLightRowStyle;
        #endregion

        #region windows form designer generated code
        System.ComponentModel.IContainer components;

        Label srch;
        TextBox srchStringBox;
        Button OKbtn;
        Button cancelbtn;
        Button fndNxt;

        /// <summary>
        /// Builds only the controls, so mxRow and mxCol stay 0.
        /// </summary>
        public frmsearch()
        {
            InitializeComponent();
        }

        public frmsearch(int maxRow, int maxCol, C1.Win.C1TrueDBGrid.C1TrueDBGrid dg)
        {
            InitializeComponent();
            dgSheet = dg;
            mxRow = maxRow;
            mxCol = maxCol;
            // Blocks until the dialog closes; all searching happens inside this call.
            ShowDialog();
            dg = dgSheet;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmsearch));
            this.srch = new System.Windows.Forms.Label();
            this.srchStringBox = new System.Windows.Forms.TextBox();
            this.OKbtn = new System.Windows.Forms.Button();
            this.cancelbtn = new System.Windows.Forms.Button();
            this.fndNxt = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // srch
            // 
            this.srch.AutoSize = true;
            this.srch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.srch.Location = new System.Drawing.Point(4, 33);
            this.srch.Name = "srch";
            this.srch.Size = new System.Drawing.Size(77, 16);
            this.srch.TabIndex = 0;
            this.srch.Text = "Find What";
            // 
            // srchStringBox
            // 
            this.srchStringBox.BackColor = System.Drawing.Color.LavenderBlush;
            this.srchStringBox.Location = new System.Drawing.Point(118, 33);
            this.srchStringBox.Name = "srchStringBox";
            this.srchStringBox.Size = new System.Drawing.Size(147, 20);
            this.srchStringBox.TabIndex = 1;
            // 
            // OKbtn
            // 
            this.OKbtn.BackColor = System.Drawing.Color.LavenderBlush;
            this.OKbtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OKbtn.Location = new System.Drawing.Point(-1, 101);
            this.OKbtn.Name = "OKbtn";
            this.OKbtn.Size = new System.Drawing.Size(82, 23);
            this.OKbtn.TabIndex = 2;
            this.OKbtn.Text = "OK";
            this.OKbtn.UseVisualStyleBackColor = false;
            this.OKbtn.Click += new System.EventHandler(this.OKbtn_Click);
            // 
            // cancelbtn
            // 
            this.cancelbtn.BackColor = System.Drawing.Color.LavenderBlush;
            this.cancelbtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelbtn.Location = new System.Drawing.Point(211, 101);
            this.cancelbtn.Name = "cancelbtn";
            this.cancelbtn.Size = new System.Drawing.Size(82, 23);
            this.cancelbtn.TabIndex = 3;
            this.cancelbtn.Text = "CANCEL";
            this.cancelbtn.UseVisualStyleBackColor = false;
            this.cancelbtn.Click += new System.EventHandler(this.cancelbtn_Click);
            // 
            // fndNxt
            // 
            this.fndNxt.BackColor = System.Drawing.Color.LavenderBlush;
            this.fndNxt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fndNxt.Location = new System.Drawing.Point(106, 101);
            this.fndNxt.Name = "fndNxt";
            this.fndNxt.Size = new System.Drawing.Size(82, 23);
            this.fndNxt.TabIndex = 4;
            this.fndNxt.Text = "FIND NEXT";
            this.fndNxt.UseVisualStyleBackColor = false;
            this.fndNxt.Click += new System.EventHandler(this.fndNxt_Click_1);
            // 
            // frmsearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(292, 161);
            this.Controls.Add(this.fndNxt);
            this.Controls.Add(this.cancelbtn);
            this.Controls.Add(this.OKbtn);
            this.Controls.Add(this.srchStringBox);
            this.Controls.Add(this.srch);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmsearch";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Search String";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void OKbtn_Click(object sender, EventArgs e)
        {
            searchString1 = srchStringBox.Text;

            // Row-major order, so with mxCol = 3 the cells are tried as (0,1), (0,2), (0,3), (1,1)
            // and so on, and the first hit wins.
            for (int i = 0; i <= mxRow; i++)
            {
                for (int j = 1; j <= mxCol; j++)
                {
                    if (dgSheet.Columns[j].CellText(i).ToString() != null)
                    {
                        // Case-sensitive substring test; an empty search text matches the first
                        // cell tried.
                        if (dgSheet.Columns[j].CellText(i).IndexOf(searchString1) != -1)
                        {
                            foundRow = i;
                            foundCol = j;
                            dgSheet.Row = i;
                            dgSheet.Col = j;
                            C1.Win.C1TrueDBGrid.Style s = new C1.Win.C1TrueDBGrid.Style();
                            s.Font = new Font(s.Font, FontStyle.Bold);
                            s.ForeColor = Color.White;
                            s.BackColor = Color.Blue;
                            dgSheet.AddCellStyle(C1.Win.C1TrueDBGrid.CellStyleFlag.CurrentCell, s);
                            // From here on, an OK that finds nothing leaves the last highlight
                            // style in place.
                            isOriginalColor = false;
                            return;
                        }
                    }
                }

            }
            if (isOriginalColor)
            {
                C1.Win.C1TrueDBGrid.Style s = new C1.Win.C1TrueDBGrid.Style();
                s.Font = new Font(s.Font, FontStyle.Regular);
                s.ForeColor = Color.Black;
                s.BackColor = Color.LavenderBlush;
                dgSheet.AddCellStyle(C1.Win.C1TrueDBGrid.CellStyleFlag.CurrentCell, s);
            }
        }

        /// <summary>
        /// Closes without searching, restoring the plain style only if OK has never highlighted a
        /// match.
        /// </summary>
        private void cancelbtn_Click(object sender, EventArgs e)
        {
            if (isOriginalColor)
            {
                C1.Win.C1TrueDBGrid.Style s = new C1.Win.C1TrueDBGrid.Style();
                s.Font = new Font(s.Font, FontStyle.Regular);
                s.ForeColor = Color.Black;
                s.BackColor = Color.LavenderBlush;
                dgSheet.AddCellStyle(C1.Win.C1TrueDBGrid.CellStyleFlag.CurrentCell, s);
            }
            this.Close();
        }

        private void fndNxt_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Searches the rest of the current row after foundCol, then later rows from column 1.
        /// There is no wrap to the top, so past the last match the style is reset. It uses
        /// searchString1 as set by OK, or the typed text while no OK has set it.
        /// </summary>
        private void fndNxt_Click_1(object sender, EventArgs e)
        {
            int i, j;
            bool isNotFound = true;

            // Only a null value is replaced, so text stored by an earlier OK or by another
            // instance is reused, even if the box now holds something else.
            if (searchString1 == null)
            {
                searchString1 = srchStringBox.Text;
            }

            // When the last match was in the final column, the row remainder is skipped. For
            // example, with mxCol = 3 and the last match at (2,1), cells (2,2) and (2,3) are tried
            // first.
            if (foundCol != mxCol)
            {
                i = foundRow;
                for (j = foundCol + 1; j <= mxCol; j++)
                {
                    if (dgSheet.Columns[j].CellText(i).ToString() != null)
                    {
                        if (dgSheet.Columns[j].CellText(i).IndexOf(searchString1) != -1)
                        {
                            foundRow = i;
                            foundCol = j;
                            dgSheet.Row = i;
                            dgSheet.Col = j;
                            C1.Win.C1TrueDBGrid.Style s = new C1.Win.C1TrueDBGrid.Style();
                            s.Font = new Font(s.Font, FontStyle.Bold);
                            s.ForeColor = Color.White;
                            s.BackColor = Color.Blue;
                            dgSheet.AddCellStyle(C1.Win.C1TrueDBGrid.CellStyleFlag.CurrentCell, s);
                            isNotFound = false;
                            return;
                        }
                    }
                }
            }

            // Later rows are searched from column 1, so the row containing the last match is never
            // searched again.
            for (i = foundRow + 1; i <= mxRow; i++)
            {
                for (j = 1; j <= mxCol; j++)
                {
                    if (dgSheet.Columns[j].CellText(i).IndexOf(searchString1) != -1)
                    {
                        foundRow = i;
                        foundCol = j;
                        dgSheet.Row = i;
                        dgSheet.Col = j;
                        C1.Win.C1TrueDBGrid.Style s = new C1.Win.C1TrueDBGrid.Style();
                        s.Font = new Font(s.Font, FontStyle.Bold);
                        s.ForeColor = Color.White;
                        s.BackColor = Color.Blue;
                        dgSheet.AddCellStyle(C1.Win.C1TrueDBGrid.CellStyleFlag.CurrentCell, s);
                        isNotFound = false;
                        return;
                    }

                }
            }

            // Always true when reached, because every match returns early.
            if (isNotFound)
            {
                C1.Win.C1TrueDBGrid.Style s = new C1.Win.C1TrueDBGrid.Style();
                s.Font = new Font(s.Font, FontStyle.Regular);
                s.ForeColor = Color.Black;
                s.BackColor = Color.LavenderBlush;
                dgSheet.AddCellStyle(C1.Win.C1TrueDBGrid.CellStyleFlag.CurrentCell, s);
            }
        }
    }
}
