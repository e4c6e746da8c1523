/*
 * Drives the client's controls through a bare scene and a window whose protected mouse handlers
 * are opened up, checking hit-testing, clicks, dragging, the hand-off of keyboard focus between
 * text boxes and the game window, the check box's order of update, image library files and item
 * cells. Each test sets the static MirScene.ActiveScene first, and the item cell test puts
 * MapObject.User back afterwards, since these statics are shared by every test.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Client;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirObjects;
using Client.MirScenes;
using Xunit;

public class ControlTests
{
    /// <summary>
    /// A scene whose Process does nothing, so only the controls' own handling runs.
    /// </summary>
    private class TestScene : MirScene
    {
        public override void Process() { }
    }

    /// <summary>
    /// Forwards made-up mouse events to CMain's protected handlers: Hover sends no button, while
    /// Down and Up send the left button with one click.
    /// </summary>
    private class TestWindow : CMain
    {
        public void Hover(int x, int y) => OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        public void Down(int x, int y) => OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        public void Up(int x, int y) => OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
    }

    /// <summary>
    /// Makes a square control of side size at (x, y) under parent; the first test expects a control
    /// added later to take the pointer over one added earlier.
    /// </summary>
    private static MirControl Box(MirControl parent, int x, int y, int size) =>
        new MirControl { Parent = parent, Location = new Point(x, y), Size = new Size(size, size) };

    [Fact]
    public void PointerGoesToTopmostVisibleControlAndDragsMovableOnes()
    {
        var scene = new TestScene();
        MirScene.ActiveScene = scene;
        // At (70,70) four controls overlap: bottom (0 to 100), top (50 to 150), hidden (60 to 160)
        // and the label (60 to 80); top must win because hidden is not visible and the label is
        // NotControl.
        MirControl bottom = Box(scene, 0, 0, 100), top = Box(scene, 50, 50, 100), hidden = Box(scene, 60, 60, 100);
        hidden.Visible = false;
        new MirLabel { Parent = scene, Location = new Point(60, 60), Size = new Size(20, 20), NotControl = true, Text = "over" };
        int bottomClicks = 0, topClicks = 0;
        bottom.Click += (o, e) => bottomClicks++;
        top.Click += (o, e) => topClicks++;

        using (var window = new TestWindow())
        {
            window.Hover(70, 70);
            Assert.Same(top, MirControl.MouseControl);
            window.Down(70, 70);
            window.Up(70, 70);
            // (10,10) lies only inside bottom, so after both presses each control has exactly one
            // click.
            window.Down(10, 10);
            window.Up(10, 10);
            Assert.Equal(1, topClicks);
            Assert.Equal(1, bottomClicks);

            window.Down(10, 10);
            window.Up(140, 10); // released off the control: no click
            Assert.Equal(1, bottomClicks);

            // Drag trace: the press at (60,60) and the move to (80,65) shift top by (20,5), taking
            // it from (50,50) to (70,55).
            top.Movable = true;
            window.Down(60, 60);
            window.Hover(80, 65);
            window.Up(80, 65);
            Assert.Equal(new Point(70, 55), top.Location);
            Assert.Equal(1, topClicks); // a drag is no click
            window.Down(80, 65);
            window.Up(80, 65);
            Assert.Equal(2, topClicks); // a press that moved nothing is
        }
    }

    [Fact]
    public void AClickOnTheGameTakesTheKeysFromASearchBoxButGivesNoneToATextBox()
    {
        MirScene.ActiveScene = new TestScene();
        MirTextBox search = new MirTextBox { CanLoseFocus = true }, chat = new MirTextBox();
        using (var window = new TestWindow())
        {
            // A WinForms TextBox can only take focus once it sits on a shown window and is
            // visible, hence the order of these steps.
            window.Controls.Add(chat.TextBox);
            window.Controls.Add(search.TextBox);
            window.Show();
            chat.TextBox.Visible = search.TextBox.Visible = true;
            search.TextBox.Focus();
            Assert.True(search.TextBox.Focused);
            // (500,500) hits no control, yet the search box, which may lose focus, must give it up
            // and the chat box must not take it.
            window.Down(500, 500);
            Assert.False(search.TextBox.Focused || chat.TextBox.Focused);
        }
    }

    [Fact]
    public void APopUpInputBoxTakesTheKeysWhenShownAndEnterInItsLinePressesOKAndGivesThemBack()
    {
        MirScene.ActiveScene = new TestScene();
        // The input box uses the static Client.Program.Form, so the test window is put there by
        // reflection and cleared again before the end so later tests don't see it.
        FieldInfo form = typeof(CMain).Assembly.GetType("Client.Program").GetField("Form");
        using (var window = new TestWindow())
        {
            form.SetValue(null, window);
            window.Show();
            var box = new MirInputBox("Name?");
            bool ok = false;
            box.OKButton.Click += (o, e) => ok = true;
            box.Show();
            Assert.True(box.InputTextBox.TextBox.Focused);
            // OnKeyPress is protected on Control, so it is invoked by reflection to type Enter
            // into the box's line.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box.InputTextBox.TextBox, new object[] { new KeyPressEventArgs((char)Keys.Enter) });
            form.SetValue(null, null);
            Assert.True(ok && window.Focused);
        }
    }

    [Fact]
    public void CheckBoxFlipsBeforeItsClick()
    {
        var box = new MirCheckBox { Size = new Size(16, 16) };
        bool? seen = null;
        // The handler records Checked as it is when Click runs; the test expects true there.
        box.Click += (o, e) => seen = box.Checked;
        box.OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        Assert.True(seen);
    }

    [Fact]
    public void SealedLibraryFileReadsBackAndTamperedImageIsBlank()
    {
        // Builds a library file by hand: magic, salt, an int count of 2, then per image four
        // shorts, the sealed blob's length and the blob itself.
        string path = Path.Combine(Path.GetTempPath(), "ControlTests" + Path.GetRandomFileName());
        byte[] salt = LibCrypto.NewSalt();
        LibCrypto.FileKeys keys = LibCrypto.DeriveKeys(salt);
        using (var writer = new BinaryWriter(File.Create(path + MLibrary.Extension)))
        {
            writer.Write(LibCrypto.Magic);
            writer.Write(salt);
            writer.Write(2);
            for (int i = 0; i < 2; i++)
                using (var image = new Bitmap(3, 2))
                using (var png = new MemoryStream())
                {
                    image.SetPixel(1, 1, Color.Red);
                    image.Save(png, ImageFormat.Png);
                    // Each PNG is sealed with the keys derived from this salt, its own image index
                    // and the main layer.
                    byte[] blob = LibCrypto.Seal(keys, i, LibCrypto.MainLayer, png.ToArray());
                    // Flipping one bit of image 1's sealed blob must leave that image unreadable,
                    // so its true size is the placeholder while image 0 still yields its 3 by 2
                    // PNG.
                    if (i == 1) blob[0] ^= 1;
                    writer.Write((short)3); writer.Write((short)2); writer.Write((short)4); writer.Write((short)5);
                    writer.Write(blob.Length);
                    writer.Write(blob);
                }
        }

        var library = new MLibrary(path);
        Assert.Equal(new Size(3, 2), library.GetSize(0));
        Assert.Equal(Color.Red.ToArgb(), ((Bitmap)library.DrawBitmap(0)).GetPixel(1, 1).ToArgb());
        Assert.Equal(MLibrary.PlaceholderSize, library.GetTrueSize(1));
        Assert.Equal(new Size(3, 2), new MirImageControl { Library = library, Index = 0 }.Size);
    }

    [Fact]
    public void MissingImageHasNoSizeAndItsControlSpansItsChildrenOnce()
    {
        // No file exists at this path: GetSize gives an empty size, yet DrawBitmap still returns a
        // placeholder bitmap, which a MirButton takes as its size; an image control given the
        // empty size outright keeps it.
        var library = new MLibrary(Path.Combine(Path.GetTempPath(), "NoSuchLibrary"));
        Assert.Equal(Size.Empty, library.GetSize(7));
        Assert.Equal(MLibrary.PlaceholderSize, library.DrawBitmap(7).Size);
        Assert.Equal(MLibrary.PlaceholderSize, new MirButton { Library = library, Index = 7 }.Size);
        Assert.Equal(Size.Empty, new MirImageControl { Library = library, Index = 7, Size = library.GetSize(7) }.Size);

        var window = new MirImageControl { Library = library, Index = 7 };
        // The child reaches 150+30 by 20+30, so the window spans 180 by 50; the NotControl overlay
        // at x 900 must not count.
        MirControl child = Box(window, 150, 20, 30);
        Box(window, 900, 0, 30).NotControl = true; // an overlay that lets the mouse through
        window.Parent = new TestScene();
        Assert.Equal(new Size(180, 50), window.Size);
        // Had the span been worked out again, 170+30 would widen the window to 200; the test
        // expects 180 by 50 to stay.
        child.Location = new Point(window.Size.Width - 10, 20); // placed from the parent's size, as some windows do each frame
        Assert.Equal(new Size(180, 50), window.Size);
    }

    [Fact]
    public void ItemCellShowsItsSlotOfItsGridOrItsOwnItem()
    {
        UserObject user = MapObject.User;
        // MapObject.User is static, so it is saved first and restored at the end.
        MapObject.User = new UserObject { Inventory = new UserItem[3] };
        var item = new UserItem(new ItemInfo());
        // An inventory cell writes through to the user's inventory slot, while a socket cell keeps
        // its own item and has none until one is set.
        new MirItemCell { GridType = MirGridType.Inventory, ItemSlot = 2 }.Item = item;
        Assert.Same(item, MapObject.User.Inventory[2]);
        Assert.Same(item, new MirItemCell { GridType = MirGridType.Inventory, ItemSlot = 2 }.Item);
        Assert.Same(item, new MirItemCell { GridType = MirGridType.ItemSockets, Item = item }.Item);
        Assert.Null(new MirItemCell { GridType = MirGridType.ItemSockets }.Item);
        MapObject.User = user;
    }
}
