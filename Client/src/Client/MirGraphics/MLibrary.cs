/*
 * An image library: one file of numbered images that the controls draw from, read when first
 * used. The file is an int LibCrypto.Magic, the 16-byte salt LibCrypto.ReadKeys takes, an int
 * count, then per image a plain header (short width, height, x and y offset, int length) and its
 * PNG or bitmap bytes sealed with LibCrypto.Seal under the image's index and MainLayer. A missing
 * file, a missing image or one whose seal does not open stands as a blank placeholder of
 * PlaceholderSize that draws nothing, and its size reads as empty. Images are drawn with
 * System.Drawing into CMain's back buffer (CMain.Graphics).
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Client.MirGraphics
{
    public sealed class MLibrary
    {
        public const string Extension = ".Lib";
        public static readonly Size PlaceholderSize = new Size(32, 32);
        public static readonly Bitmap Placeholder = new Bitmap(PlaceholderSize.Width, PlaceholderSize.Height);

        private readonly string _fileName;
        private bool _initialized;
        private BinaryReader _reader;
        private LibCrypto.FileKeys _keys;
        private MImage[] _images = new MImage[0];

        private sealed class MImage
        {
            public short Width, Height, X, Y;
            public long Position;
            public int Length;
            public Bitmap Image;
        }

        /// <summary>filename is the library's path without its extension.</summary>
        public MLibrary(string filename)
        {
            _fileName = filename + Extension;
        }

        private void Initialize()
        {
            _initialized = true;
            if (!File.Exists(_fileName)) return;

            _reader = new BinaryReader(File.OpenRead(_fileName));
            if (_reader.ReadInt32() != LibCrypto.Magic) throw new InvalidDataException("Not a library file: " + _fileName);
            _keys = LibCrypto.ReadKeys(_reader);
            _images = new MImage[_reader.ReadInt32()];
            for (int i = 0; i < _images.Length; i++)
            {
                MImage image = new MImage { Width = _reader.ReadInt16(), Height = _reader.ReadInt16(), X = _reader.ReadInt16(), Y = _reader.ReadInt16(), Length = _reader.ReadInt32() };
                image.Position = _reader.BaseStream.Position;
                _reader.BaseStream.Seek(image.Length, SeekOrigin.Current);
                _images[i] = image;
            }
        }

        private MImage GetInfo(int index)
        {
            if (!_initialized) Initialize();
            return index >= 0 && index < _images.Length ? _images[index] : null;
        }

        /// <summary>The image at index opened from its seal, or null where there is none.</summary>
        private Bitmap GetImage(int index)
        {
            MImage info = GetInfo(index);
            if (info == null || info.Length == 0) return null;
            if (info.Image != null) return info.Image;

            _reader.BaseStream.Position = info.Position;
            byte[] plain = LibCrypto.Open(_keys, index, LibCrypto.MainLayer, _reader.ReadBytes(info.Length));
            if (plain == null) return null;
            using (MemoryStream stream = new MemoryStream(plain))
            using (Image image = Image.FromStream(stream))
                return info.Image = new Bitmap(image);
        }

        public Image DrawBitmap(int index)
        {
            return GetImage(index) ?? Placeholder;
        }

        /// <summary>The size the library's header gives the image; empty where the image is missing.</summary>
        public Size GetSize(int index)
        {
            MImage info = GetInfo(index);
            return info == null || info.Length == 0 ? Size.Empty : new Size(info.Width, info.Height);
        }

        /// <summary>The size of the image itself, once opened.</summary>
        public Size GetTrueSize(int index)
        {
            return DrawBitmap(index).Size;
        }

        private Point Offset(int index, Point location, bool offSet)
        {
            MImage info = offSet ? GetInfo(index) : null;
            return info == null ? location : new Point(location.X + info.X, location.Y + info.Y);
        }

        public void Draw(int index, int x, int y)
        {
            Draw(index, new Point(x, y), Color.White, false);
        }

        public void Draw(int index, Point location, Color colour, bool offSet)
        {
            Image image = DrawBitmap(index);
            DrawImage(image, new Rectangle(Offset(index, location, offSet), image.Size), new Rectangle(Point.Empty, image.Size), colour, 1F, false);
        }

        public void Draw(int index, Point location, Size size, Color colour)
        {
            Image image = DrawBitmap(index);
            DrawImage(image, new Rectangle(location, size), new Rectangle(Point.Empty, image.Size), colour, 1F, false);
        }

        public void Draw(int index, Rectangle section, Point location, Color colour, bool offSet)
        {
            Draw(index, section, Offset(index, location, offSet), colour, 1F);
        }

        public void Draw(int index, Rectangle section, Point location, Color colour, float opacity)
        {
            Image image = DrawBitmap(index);
            section.Intersect(new Rectangle(Point.Empty, image.Size));
            DrawImage(image, new Rectangle(location, section.Size), section, colour, opacity, false);
        }

        /// <summary>The whole image, as an image control draws it: faded by opacity, and in greys where grayScale.</summary>
        internal void Draw(int index, Point location, Color colour, bool offSet, float opacity, bool grayScale)
        {
            Image image = DrawBitmap(index);
            DrawImage(image, new Rectangle(Offset(index, location, offSet), image.Size), new Rectangle(Point.Empty, image.Size), colour, opacity, grayScale);
        }

        private static void DrawImage(Image image, Rectangle destination, Rectangle source, Color colour, float opacity, bool grayScale)
        {
            if (image == Placeholder || destination.Width <= 0 || destination.Height <= 0 || opacity <= 0F) return;

            float r = colour.R / 255F, g = colour.G / 255F, b = colour.B / 255F, a = colour.A / 255F * opacity;
            ColorMatrix matrix = grayScale
                ? new ColorMatrix(new[] { new[] { .3F, .3F, .3F, 0, 0 }, new[] { .59F, .59F, .59F, 0, 0 }, new[] { .11F, .11F, .11F, 0, 0 }, new[] { 0, 0, 0, a, 0 }, new[] { 0F, 0, 0, 0, 1 } })
                : new ColorMatrix { Matrix00 = r, Matrix11 = g, Matrix22 = b, Matrix33 = a };
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                CMain.Graphics.DrawImage(image, destination, source.X, source.Y, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
            }
        }
    }
}
