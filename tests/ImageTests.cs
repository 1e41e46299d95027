/*
 * Checks the common library's image helper in four areas: picking an encoder from a file
 * extension, scaling into a box, drawing a captcha from text, and stamping a watermark file onto a
 * bitmap or onto encoded bytes. Each test builds its images in memory or in its own temporary
 * folder. It passes the mark file by a path relative to the program, then finds the stamped pixels
 * with MarkBounds and compares them with expected rectangles.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using BelreraSystem.Common;
using Xunit;

namespace ElviLin.Tests
{
    public class ImageTests : IDisposable
    {
        /// <summary>
        /// xunit creates a new instance for each test, so each test gets its own folder, and
        /// Dispose removes it.
        /// </summary>
        readonly TestEnv env = new TestEnv();

        public void Dispose()
        {
            env.Dispose();
        }

        internal static void SaveBitmap(string strPath, int iWidth, int iHeight, Color color)
        {
            using (Bitmap bmp = NewBitmap(iWidth, iHeight, color))
            {
                bmp.Save(strPath, ImageFormat.Png);
            }
        }

        /// <summary>a bitmap with a resolution, as a decoded image has one</summary>
        internal static Bitmap NewBitmap(int iWidth, int iHeight, Color color)
        {
            Bitmap bmp = new Bitmap(iWidth, iHeight);
            bmp.SetResolution(96, 96);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(color);
            }
            // The caller owns and disposes the returned bitmap; only the Graphics used to fill it
            // is released here.
            return bmp;
        }

        /// <summary>the bounds of the pixels that are not white</summary>
        static Rectangle MarkBounds(Bitmap bmp)
        {
            // Starting from an inverted box means an image with no mark gives FromLTRB(Width,
            // Height, 0, 0), a negative size that matches no expected rectangle.
            int left = bmp.Width, top = bmp.Height, right = -1, bottom = -1;
            for (int x = 0; x < bmp.Width; x++)
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    // Only the green channel is tested: red (G 0) and white (G 255) fall on either
                    // side of 200, and a red mark at half opacity over white blends to about 128,
                    // which still counts.
                    if (bmp.GetPixel(x, y).G < 200)
                    {
                        left = Math.Min(left, x); right = Math.Max(right, x);
                        top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                    }
                }
            }
            // Right and bottom hold inclusive pixel indices, hence the +1: a mark covering pixels
            // 45 to 54 gives Rectangle(45, 45, 10, 10).
            return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }

        [Fact]
        public void GetImgFormat_FollowsTheExtension()
        {
            ImageExtend ie = new ImageExtend();
            // The extension is matched whatever its case and whatever path precedes it, and an
            // extension not covered, such as .tif, is expected to fall back to JPEG.
            Assert.Equal(ImageFormat.Png, ie.GetImgFormat("a/b.PNG"));
            Assert.Equal(ImageFormat.Gif, ie.GetImgFormat(".gif"));
            Assert.Equal(ImageFormat.Jpeg, ie.GetImgFormat("x.tif"));
        }

        [Fact]
        public void ConvertImg_KeepsTheRatioInsideTheBox()
        {
            ImageExtend ie = new ImageExtend();
            Bitmap bmpWide = ie.ConvertImg(new Bitmap(800, 600), ".jpg", 400, 400, 80);
            // The expected sizes follow from one factor for both sides: 800x600 into a 400x400 box
            // uses the smaller of 400/800 and 400/600, that is 0.5, giving 400x300; the tall case
            // mirrors it.
            Assert.Equal(new Size(400, 300), bmpWide.Size);
            Bitmap bmpTall = ie.ConvertImg(new Bitmap(600, 800), ".png", 400, 400, 80);
            Assert.Equal(new Size(300, 400), bmpTall.Size);
            // A zero-sized box is expected to be refused with ArgumentException rather than
            // produce an empty bitmap.
            Assert.Throws<ArgumentException>(() => ie.ConvertImg(new Bitmap(1, 1), ".png", 0, 0, 80));
        }

        [Fact]
        public void CreateImg_SizesTheCaptchaByItsText()
        {
            ImageExtend ie = new ImageExtend();
            Bitmap bmp = ie.CreateImg("AB12", (int)ENUM_ImgPosition.ipCenter, "", "", 0, 0.5f, true, true, true, "");
            // The size is expected to follow from the text: four characters give 50x22 and two
            // wide characters a width of 40, with the top-left pixel black.
            Assert.Equal(new Size(50, 22), bmp.Size);
            Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
            Bitmap bmpWide = ie.CreateImg("中文", 1, "", "", 0, 0.5f, false, false, false, "");
            Assert.Equal(40, bmpWide.Width);
        }

        [Fact]
        public void AddWaterMark_PlacesTheMarkAtEachPosition()
        {
            SaveBitmap(env.File("mark.png"), 10, 10, Color.Red);
            ImageExtend ie = new ImageExtend();
            // Each row is position, expected left, expected top for a 10x10 mark on a 100x100
            // image. Positions 1 to 3 run along the top, 4 and 5 down the right, 6 and 7 back
            // along the bottom, 8 sits at the left middle, 9 in the centre at (100-10)/2 = 45, and
            // 0 at (80, 10). Left, right and bottom edges sit 2 pixels in (88 = 100-10-2), while
            // the top row sits at y 10.
            int[,] expected = { { 1, 2, 10 }, { 2, 45, 10 }, { 3, 88, 10 }, { 4, 88, 45 }, { 5, 88, 88 },
                                { 6, 45, 88 }, { 7, 2, 88 }, { 8, 2, 45 }, { 9, 45, 45 }, { 0, 80, 10 } };
            for (int i = 0; i < expected.GetLength(0); i++)
            {
                // A fresh white image for each position, so a mark from an earlier pass cannot
                // widen the bounds.
                Bitmap bmp = NewBitmap(100, 100, Color.White);
                ie.AddWaterMark(env.Rel("mark.png"), expected[i, 0], 0.5f, ref bmp);
                Assert.Equal(new Rectangle(expected[i, 1], expected[i, 2], 10, 10), MarkBounds(bmp));
            }

            // When the mark file does not exist, the bitmap passed by ref is expected to come back
            // as the very same object.
            Bitmap bmpNoMark = new Bitmap(5, 5);
            Bitmap bmpSame = bmpNoMark;
            ie.AddWaterMark(env.Rel("missing.png"), 1, 0.5f, ref bmpSame);
            Assert.Same(bmpNoMark, bmpSame);
        }

        [Fact]
        public void AddWaterMark_BytesUseTheGivenPositionAndNoPadding()
        {
            SaveBitmap(env.File("mark.png"), 10, 10, Color.Red);
            SaveBitmap(env.File("photo.png"), 100, 100, Color.White);
            ImageExtend ie = new ImageExtend();
            // Position 9 centres the mark; the bytes and the file name go in, and encoded bytes
            // come out.
            byte[] byteOut = ie.AddWaterMark(env.Rel("mark.png"), 9, 0.5f, File.ReadAllBytes(env.File("photo.png")), "photo.png");
            using (MemoryStream ms = new MemoryStream(byteOut))
            using (Bitmap bmp = new Bitmap(ms))
            {
                Assert.Equal(new Rectangle(45, 45, 10, 10), MarkBounds(bmp));
            }
            // The last eight bytes must be exactly this trailer, so nothing is appended after the
            // encoded image.
            Assert.Equal(new byte[] { 0x49, 0x45, 0x4E, 0x44, 0xAE, 0x42, 0x60, 0x82 }, byteOut.Skip(byteOut.Length - 8));
            // Empty input bytes are expected to give empty output rather than an exception.
            Assert.Empty(ie.AddWaterMark(env.Rel("mark.png"), 9, 0.5f, new byte[0], "x.png"));

            MemoryStream stm = new MemoryStream();
            Bitmap bmpJpeg = NewBitmap(20, 20, Color.White);
            // The stream overload writes its result into the stream, which is expected to hold
            // JPEG data.
            ie.AddWaterMark(env.Rel("mark.png"), 9, 0.5f, ref bmpJpeg, stm);
            Assert.Equal(ImageFormat.Jpeg, Image.FromStream(stm).RawFormat);
        }
    }
}
