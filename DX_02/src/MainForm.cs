/*
 * The map editor's main window: shows the open map's cells in a grid and opens CellDetail for the
 * cell clicked. CellDetail's edits come back through the updateCellDetail_* methods, which write into
 * that cell; the back and front image edits keep the cell's wall flags. Opening a map hides CellDetail
 * until a cell of that map is clicked. File > Save writes the map back. A map file is plain text: the
 * width and height, then each cell (row by row) as its sixteen values in the order of
 * CellDetail.updateCellDetails' parameters.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DX_02
{
    public class MainForm : System.Windows.Forms.Form
    {
        public CellDetail Detail;
        private DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, ColumnHeadersVisible = false };
        private int[,][] cells;
        private int[] selected;
        private string mapPath;

        public MainForm(string path)
        {
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("File");
            file.DropDownItems.Add("Open...", null, (sender, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        OpenMap(dialog.FileName);
            });
            file.DropDownItems.Add("Save", null, (sender, e) => SaveMap(mapPath));
            menu.Items.Add(file);
            grid.RowTemplate.Height = 24;
            grid.CellClick += (sender, e) => SelectCell(e.ColumnIndex, e.RowIndex);
            Controls.Add(grid);
            Controls.Add(menu);
            MainMenuStrip = menu;
            ClientSize = new System.Drawing.Size(640, 480);
            OpenMap(path);
        }

        public void OpenMap(string path)
        {
            int[] values = File.ReadAllText(path).Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            cells = new int[values[0], values[1]][];
            for (int y = 0, i = 2; y < values[1]; y++)
                for (int x = 0; x < values[0]; x++, i += 16)
                {
                    cells[x, y] = new int[16];
                    Array.Copy(values, i, cells[x, y], 0, 16);
                }
            grid.RowCount = 0;
            grid.ColumnCount = values[0];
            foreach (DataGridViewColumn column in grid.Columns)
                column.Width = 24;
            grid.RowCount = values[1];
            Detail?.Hide();
            mapPath = path;
            Text = "DX_02 - " + Path.GetFileName(path);
        }

        public void SaveMap(string path)
        {
            File.WriteAllLines(path, new[] { cells.GetLength(0) + " " + cells.GetLength(1) }.Concat(
                from y in Enumerable.Range(0, cells.GetLength(1)) from x in Enumerable.Range(0, cells.GetLength(0)) select string.Join(" ", cells[x, y])));
        }

        public void SelectCell(int x, int y)
        {
            int[] c = selected = cells[x, y];
            if (Detail == null || Detail.IsDisposed)
                Detail = new CellDetail();
            Detail.Show(this);
            Detail.updateCellDetails(c[0], c[1], c[2], c[3], c[4], c[5], c[6], c[7], c[8], c[9], c[10], c[11], c[12], c[13], c[14], c[15]);
        }

        public void updateCellDetail_BackIndex(short value) => selected[0] = value;
        public void updateCellDetail_BackImage(int value) => selected[1] = selected[1] & 0x20000000 | value;
        public void updateCellDetail_MiddleIndex(short value) => selected[2] = value;
        public void updateCellDetail_MiddleImage(short value) => selected[3] = value;
        public void updateCellDetail_FrontIndex(short value) => selected[4] = value;
        public void updateCellDetail_FrontImage(short value) => selected[5] = selected[5] & 0x8000 | (ushort)value;
        public void updateCellDetail_DoorIndex(byte value) => selected[6] = value;
        public void updateCellDetail_DoorOffset(byte value) => selected[7] = value;
    }
}
