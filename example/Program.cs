/*
 * Builds a four-row fruit table, binds it to a grid that fills the window, and adds a Find button
 * above it that opens the search dialog over the grid.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace SpreedSheet
{
    /// <summary>
    /// Opens the search dialog over a small grid: type a word and press OK, then FIND NEXT.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            DataTable table = new DataTable();
            table.Columns.Add("No", typeof(int));
            table.Columns.Add("Fruit");
            table.Columns.Add("Colour");
            table.Columns.Add("Note");
            table.Rows.Add(1, "apple", "red", "sweet");
            table.Rows.Add(2, "lemon", "yellow", "sour apple taste");
            table.Rows.Add(3, "plum", "purple", "sweet");
            table.Rows.Add(4, "lime", "green", "sour");

            C1.Win.C1TrueDBGrid.C1TrueDBGrid grid = new C1.Win.C1TrueDBGrid.C1TrueDBGrid();
            grid.Dock = DockStyle.Fill;
            grid.DataSource = table;

            Button find = new Button();
            find.Text = "Find";
            find.Dock = DockStyle.Top;
            find.Click += delegate
            {
                // Both arguments are 3 here, the highest row and column index of the table.
                new frmsearch(table.Rows.Count - 1, table.Columns.Count - 1, grid);
            };

            Form form = new Form();
            form.Text = "SpreedSheet";
            form.Width = 480;
            // Adding the grid first puts it behind the button in docking order, so the button
            // takes the top and the Fill grid takes the space below it.
            form.Controls.Add(grid);
            form.Controls.Add(find);
            Application.Run(form);
        }
    }
}
