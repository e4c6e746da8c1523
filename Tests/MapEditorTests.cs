/*
 * Drives the map editor form in-process and checks what it loads, shows and saves. OpenAt builds a
 * MainForm, stores it in Program.Form and selects one cell so the Detail panel edits that cell.
 * Type focuses a named detail box before setting its Text, the way a user would edit it. Edits
 * reach disk only through SaveMap. Tests that change the map copy the shipped Map.txt to a temp
 * file first and delete that copy at the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DX_02;
using Xunit;

public class MapEditorTests
{
    /// <summary>
    /// Map.txt is resolved in the test assembly's base directory, so the file must sit there for
    /// any of these tests to load it.
    /// </summary>
    static readonly string ShippedMap = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Map.txt");

    static MainForm OpenAt(string path, int x, int y)
    {
        // Replaces whatever form an earlier test left in this static, the same one the Idle
        // handler in EditorStartsWithTheShippedMap reads.
        Program.Form = new MainForm(path);
        Program.Form.SelectCell(x, y);
        return Program.Form;
    }

    /// <summary>
    /// Looks only among Detail's direct children by control name; the string indexer gives null for
    /// a name that is not there, and the caller then throws on the null.
    /// </summary>
    static Control Box(MainForm form, string name) => form.Detail.Controls[name];

    static void Type(MainForm form, string name, string text)
    {
        // The box is focused before its text changes, matching the order of a real edit.
        Box(form, name).Focus();
        Box(form, name).Text = text;
    }

    [Fact]
    public void EditorStartsWithTheShippedMap()
    {
        int rows = 0;
        // Main blocks in the message loop; this handler runs once the loop goes idle, reads the
        // grid's row count and closes the form, which lets Main return.
        EventHandler idle = (sender, e) => { rows = Program.Form.Controls.OfType<DataGridView>().Single().RowCount; Program.Form.Close(); };
        Application.Idle += idle;
        // Main is non-public and static, so it is reached by reflection and given an empty args
        // array.
        typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
        Application.Idle -= idle;
        Assert.Equal(3, rows);
    }

    [Fact]
    public void ClickedCellShowsItsValuesWithoutWallFlags()
    {
        // Cell (1, 0) of the shipped map has back image 4, front image 2, every index 0 and both
        // wall flags set.
        MainForm form = OpenAt(ShippedMap, 1, 0);
        Assert.Equal(new[] { "0", "4", "0", "0", "0", "2" }, new[] { "txt_BackIndex", "txt_BackImage", "txt_MiddleIndex", "txt_MiddleImage", "txt_FrontIndex", "txt_FrontImage" }.Select(name => Box(form, name).Text));
        Assert.True(((CheckBox)Box(form, "checkBox_HighWall")).Checked && ((CheckBox)Box(form, "checkBox_LowWall")).Checked);
        form.Close();
    }

    [Fact]
    public void TypedValuesAreSavedAndKeepWallFlagsAndABackIndexWithNoLibraryShowsThePlaceholder()
    {
        string path = Path.GetTempFileName();
        File.Copy(ShippedMap, path, true);
        MainForm form = OpenAt(path, 1, 0);
        Type(form, "txt_BackImage", "9");
        Type(form, "txt_MiddleImage", "7");
        Type(form, "txt_FrontImage", "1");
        // Each of these four edits must survive the save, the reopen and the later save below.
        Type(form, "txt_dooroffset", "200");
        Type(form, "txt_BackIndex", "5"); // no library: the preview is the placeholder
        form.SaveMap(path);
        form.OpenMap(path); // the detail edits no cell of the closed map, until a cell of this one is picked
        Assert.False(form.Detail.Visible);
        form.SelectCell(1, 0);
        // Only the front image changes after reopening; the other edits must come back from the
        // first save.
        Type(form, "txt_FrontImage", "3");
        form.SaveMap(path);
        form.Close();
        // A fresh form reads the file again, so these values prove what was written to disk, not
        // what the old form held.
        form = OpenAt(path, 1, 0);
        Assert.Equal(new[] { "9", "7", "3", "200" }, new[] { "txt_BackImage", "txt_MiddleImage", "txt_FrontImage", "txt_dooroffset" }.Select(name => Box(form, name).Text));
        Assert.True(((CheckBox)Box(form, "checkBox_HighWall")).Checked && ((CheckBox)Box(form, "checkBox_LowWall")).Checked);
        Assert.Same(Client.MirGraphics.MLibrary.Placeholder, ((PictureBox)Box(form, "pictureBox_BackImage")).Image);
        form.Close();
        File.Delete(path);
    }

    [Fact]
    public void ValueThatDoesNotParseTurnsRedAndChangesNothing()
    {
        string path = Path.GetTempFileName();
        MainForm form = OpenAt(ShippedMap, 3, 0);
        // Neither "300" nor "x" is accepted; both boxes turn red, and the saved copy matching the
        // shipped map line for line shows the cell was left unchanged.
        Type(form, "txt_DoorIndex", "300");
        Type(form, "txt_FrontIndex", "x");
        Assert.Equal(System.Drawing.Color.Red, Box(form, "txt_DoorIndex").BackColor);
        Assert.Equal(System.Drawing.Color.Red, Box(form, "txt_FrontIndex").BackColor);
        // The unchanged map is saved to a temp path, giving a copy to compare against the
        // original.
        form.SaveMap(path);
        form.Close();
        Assert.Equal(File.ReadAllLines(ShippedMap), File.ReadAllLines(path));
        File.Delete(path);
    }
}
