/*
 * Resizes, re-encodes and draws images with GDI+: it maps file extensions to image formats, scales
 * a bitmap to fit a width and height box, builds text images with random noise, gradients and an
 * optional border, and stamps a watermark image onto a bitmap. The file-based ConvertImg resolves
 * its paths through FileSys, loads the source and calls the bitmap overload, which in turn uses
 * GetImgFormat and an encoder lookup. CreateImg and the saving and byte-array AddWaterMark
 * overloads all go through the core AddWaterMark, which swaps the caller's bitmap reference for a
 * new bitmap. The class holds no fields, so calls share no state.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;


namespace BelreraSystem.Common
{
    /// <summary>
    /// 图片操作扩展类
    /// </summary>
    public class ImageExtend
    {
        /// <summary>
        /// 图像格式转换
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public ImageFormat GetImgFormat(string strFileName)
        {
            // JPEG is the fallback when the extension is missing or unlisted. Lowercasing makes
            // the match case-insensitive, so "cat.PNG" gives Png, while "cat.tif" is not listed
            // (only ".tiff" is) and falls back to Jpeg.
            ImageFormat imgFormat = ImageFormat.Jpeg;
            string strExtName = Path.GetExtension(strFileName).ToLower();
            switch (strExtName)
            {
                case ".bmp":
                    imgFormat = ImageFormat.Bmp;
                    break;
                case ".emf":
                    imgFormat = ImageFormat.Emf;
                    break;
                case ".exif":
                    imgFormat = ImageFormat.Exif;
                    break;
                case ".gif":
                    imgFormat = ImageFormat.Gif;
                    break;
                case ".icon":
                    imgFormat = ImageFormat.Icon;
                    break;
                case ".jpg":
                case ".jpeg":
                    imgFormat = ImageFormat.Jpeg;
                    break;
                case ".png":
                    imgFormat = ImageFormat.Png;
                    break;
                case ".tiff":
                    imgFormat = ImageFormat.Tiff;
                    break;
                case ".wmf":
                    imgFormat = ImageFormat.Wmf;
                    break;
            }
            return imgFormat;
        }

        /// <summary>
        /// 按比例，固定宽度转换图片（高度自动计算）
        /// </summary>
        /// <param name="picSrc">原图</param>
        /// <param name="strExtName">转换后的图片格式</param>
        /// <param name="iFitWidth">宽度</param>
        /// <param name="iFitHeight">高度</param>
        /// <param name="iQuality">质量（1～100）</param>
        /// <returns></returns>
        public Bitmap ConvertImg(Bitmap picSrc, string strExtName, int iFitWidth, int iFitHeight, int iQuality)
        {
            Bitmap picCopy = new Bitmap(1, 1);
            try
            {
                Stream ms = new MemoryStream();
                int oldWidth = picSrc.Width;
                int oldheight = picSrc.Height;

                //固定转换图片的宽度计算图片高度
                int fitWidth = iFitWidth;
                // Scales by width first, then checks height, so the result always fits inside the
                // box and keeps the aspect ratio. Example: a 800x600 source with box 200x100 gives
                // height 200*600/800 = 150, which is over 100. Height becomes 100 and width
                // 100*800/600 = 133, since integer division truncates. A zero or negative target
                // makes the Bitmap constructor throw, and that surfaces as the ArgumentException
                // from the catch.
                int fitheight = iFitWidth * oldheight / oldWidth;
                if (fitheight > iFitHeight)
                {
                    fitheight = iFitHeight;
                    fitWidth = iFitHeight * oldWidth / oldheight;
                }

                picCopy = new Bitmap(fitWidth, fitheight);
                // strExtName is already an extension such as ".png", and Path.GetExtension returns
                // it unchanged, so GetImgFormat works on it as on a file name.
                ImageFormat imgFormat = GetImgFormat(strExtName);

                //转换图片
                Graphics g = Graphics.FromImage(picCopy);
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.InterpolationMode = InterpolationMode.High;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.SmoothingMode = SmoothingMode.HighQuality;
                Rectangle dr = new Rectangle(0, 0, fitWidth, fitheight);
                // Draws the whole source rectangle scaled into the target size, using the
                // high-quality settings set just above.
                g.DrawImage(picSrc, dr, 0, 0, oldWidth, oldheight, GraphicsUnit.Pixel);
                g.Dispose();
                // The caller's bitmap is disposed here, so picSrc must not be used after this
                // method returns.
                picSrc.Dispose();

                //导出图片文件
                if (".emf;.exif;.icon;.wmf".IndexOf(strExtName.ToLower()) >= 0)
                {
                    //没有 Encoder 不能设",压缩"参数
                    picCopy.Save(ms, imgFormat);
                }
                else
                {
                    //图片主格式
                    ImageCodecInfo thisInfo = null;
                    //图片的编码信息的集合
                    ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
                    //循环遍历得到要使用的信息
                    foreach (ImageCodecInfo enc in encoders)
                    {
                        // Only extensions outside the ".emf;.exif;.icon;.wmf" test reach this
                        // branch. That test is a substring search, so an empty extension (IndexOf
                        // of "" is 0) takes the plain Save path as JPEG. Here each encoder's
                        // FilenameExtension pattern list is searched for the extension, and the
                        // first encoder that lists it is used, e.g. ".jpg" finds the JPEG encoder.
                        if (enc.FilenameExtension.ToLower().IndexOf(strExtName.ToLower()) >= 0)
                        {
                            thisInfo = enc;
                            break;
                        }
                    }
                    // 没有该扩展名的编码器时，用 GetImgFormat 所得格式（默认 JPEG）的编码器
                    if (thisInfo == null)
                    {
                        thisInfo = Array.Find(encoders, enc => enc.FormatID == imgFormat.Guid);
                    }
                    //设置参数
                    EncoderParameters ep = new EncoderParameters(1);
                    // The quality level goes to the encoder through the Int64 overload of
                    // EncoderParameter, with the value taken as given.
                    long q = Convert.ToInt64(iQuality);
                    EncoderParameter eParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, q);
                    ep.Param[0] = eParam;
                    //保存
                    picCopy.Save(ms, thisInfo, ep);
                }
                // Reload from the encoded stream so the returned bitmap carries the compression
                // just applied, read from the start of the stream. GDI+ needs the stream to stay
                // open while this bitmap is in use.
                ms.Seek(0, SeekOrigin.Begin);
                Bitmap picEncoded = new Bitmap(ms);
                // The unencoded drawing surface is no longer needed; from here on picCopy refers
                // to the bitmap read back from the stream.
                picCopy.Dispose();
                picCopy = picEncoded;
            }
            catch (Exception ex)
            {
                // Every failure, including bad sizes and GDI+ errors, leaves as ArgumentException
                // carrying only the original message.
                throw new ArgumentException(ex.Message);
            }

            return picCopy;
        }

        /// <summary>
        /// 按比例，固定宽度转换图片（高度自动计算）
        /// </summary>
        /// <param name="strSrcImgFullPath">原图文件</param>
        /// <param name="strSaveFolder">保存文件夹－不写用原文件目录</param>
        /// <param name="strSaveFileName">保存文件名－不写用“原文件名_copy.原扩展名”</param>
        /// <param name="iFitWidth">宽度</param>
        /// <param name="iFitHeight">高度</param>
        /// <param name="iQuality">质量（1～100）</param>
        public void ConvertImg(string strSrcImgFullPath, string strSaveFolder,
            string strSaveFileName, int iFitWidth, int iFitHeight, int iQuality)
        {
            try
            {
                FileSys fs = new FileSys();
                //原文件参数
                strSrcImgFullPath = fs.GetAbsPath(strSrcImgFullPath);
                // A missing or blank source path returns quietly: nothing is written and no
                // exception is raised.
                if (strSrcImgFullPath.Trim().Length == 0 || !File.Exists(strSrcImgFullPath))
                {
                    return;
                }

                strSaveFolder = fs.GetAbsPath(strSaveFolder);
                // GetAbsPath ends a folder with "\", so this checks the folder itself. When it does
                // not exist, or the folder is blank, the source file's folder is used.
                if (strSaveFolder.Trim().Length == 0 || !Directory.Exists(Path.GetDirectoryName(strSaveFolder)))
                {
                    strSaveFolder = Path.GetDirectoryName(strSrcImgFullPath);
                }
                Bitmap picSrc = new Bitmap(strSrcImgFullPath);
                //保存文件名
                if (strSaveFileName.Trim().Length == 0)
                {
                    // With no save name the source name gets "_copy", e.g. "cat.png" becomes
                    // "cat_copy.png" in the save folder.
                    strSaveFileName = Path.GetFileNameWithoutExtension(strSrcImgFullPath) + "_copy" + Path.GetExtension(strSrcImgFullPath);
                }

                //保存路径及文件名
                string strSaveFullPath = strSaveFolder.TrimEnd('\\') + "\\" + strSaveFileName;
                // The output format follows the save name, not the source, so saving "cat.png" as
                // "cat.jpg" re-encodes it to JPEG.
                string strExtName = Path.GetExtension(strSaveFileName);

                //转换图片
                Bitmap picCopy = ConvertImg(picSrc, strExtName, iFitWidth, iFitHeight, iQuality);
                // Save without a format writes in the image's raw format, which here is the one
                // just encoded, because ConvertImg reloads its result from the encoded stream.
                picCopy.Save(strSaveFullPath);
                picSrc.Dispose();
                picCopy.Dispose();
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }
        }

        /// <summary>
        /// 生成随机验证码图片
        /// </summary>
        /// <param name="strShowTxt">生成的文本</param>
        /// <param name="iTxtPosition">文本位置 值见：ENUM_ImgPosition</param>
        /// <param name="strMaskTxt">大半透明文本（如版权/版本信息)</param>
        /// <param name="strMaskImgPath">遮罩图片路径（水印功能）: iImgPosition/iOpacity 参数在此生效</param>
        /// <param name="iImgPosition">遮罩图片位置 值见：ENUM_ImgPosition</param>
        /// <param name="iOpacity">遮罩图片透明度（ 1～8，值越小图片透明度越大）</param>
        /// <param name="bNoiseBg">是否对背景增加噪音</param>
        /// <param name="bNoiseFg">是否对生成文本增加噪音</param>
        /// <param name="bBorder">是否增加边框</param>
        /// <param name="strBgImgPath">背景图片路径(生成的长宽取图片的长宽) - 为空时，生成文本</param>
        /// <returns></returns>
        public Bitmap CreateImg(string strShowTxt, int iTxtPosition, string strMaskTxt, string strMaskImgPath, int iImgPosition, float iOpacity, bool bNoiseBg, bool bNoiseFg, bool bBorder, string strBgImgPath)
        {
            //决定文本图片长度
            int iMaxDrawStringWidth = Convert.ToInt32(RegExp.RegMatch(@"([\0-ÿ]+)", strShowTxt, "$1", true).Length * 12.6
                + RegExp.RegMatch(@"([^\0-ÿ]+)", strShowTxt, "$1", true).Length * 20);
            // The width is estimated from the RegMatch results at 12.6 px per character in the
            // \0-ÿ range and 20 px per character outside it. If those hold 4 and 2 characters,
            // width is Convert.ToInt32(50.4 + 40) = 90. Height is a fixed 20 px estimate on a 22
            // px canvas.
            int iMaxDrawStringHeight = 20;

            // A string with no characters gives a zero width, which Bitmap rejects, so the canvas is
            // at least 1 pixel wide; a background image replaces it below.
            Bitmap bitMap = new Bitmap(Math.Max(iMaxDrawStringWidth, 1), 22);
            Graphics g = Graphics.FromImage(bitMap);
            // White fills only the generated canvas; a background image, loaded just below, keeps
            // its own pixels and its own size.
            g.Clear(Color.White);
            //是否已背景图生成
            if (strBgImgPath.Trim().Length > 0 && File.Exists(strBgImgPath))
            {
                // The blank canvas and its Graphics are dropped, and from here on every position
                // uses the background image's width and height.
                g.Dispose();
                bitMap.Dispose();
                bitMap = new Bitmap(strBgImgPath);
                g = Graphics.FromImage(bitMap);
            }
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.InterpolationMode = InterpolationMode.High;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            //随机字体、颜色
            Random rand = new Random();
            int i, x1, x2, y1, y2;

            //在图片中加入噪音
            if (bNoiseBg)
            {
                // Draws Width + Height random lines, e.g. 112 on a 90x22 image. Channels of 180 to
                // 255 (Next's upper bound is exclusive) keep the lines lighter than the text,
                // which uses channels of 0 to 127.
                for (i = 0; i < bitMap.Width + bitMap.Height; i++)
                {
                    x1 = rand.Next(bitMap.Width);
                    x2 = rand.Next(bitMap.Width);
                    y1 = rand.Next(bitMap.Height);
                    y2 = rand.Next(bitMap.Height);
                    using (Pen pen = new Pen(Color.FromArgb(rand.Next(180, 256), rand.Next(180, 256), rand.Next(180, 256))))
                    {
                        g.DrawLine(pen, x1, y1, x2, y2);
                    }
                }
            }

            //画验证码文字
            if (strShowTxt.Length > 0)
            {
                // The defaults 2,2 place the text top-left, which also covers ipTopLeft and any
                // unlisted value. Example with ipCenter on a 200x100 background and a 90-px text
                // estimate: x = 55, y = 40.
                int x = 2;
                int y = 2;
                //验证文字摆放位置
                switch (iTxtPosition)
                {
                    case (int)ENUM_ImgPosition.ipTop:
                        x = (bitMap.Width - iMaxDrawStringWidth) / 2;
                        break;
                    case (int)ENUM_ImgPosition.ipTopRight:
                        x = bitMap.Width - iMaxDrawStringWidth - 2;
                        break;
                    case (int)ENUM_ImgPosition.ipLeft:
                        y = (bitMap.Height - iMaxDrawStringHeight) / 2;
                        break;
                    case (int)ENUM_ImgPosition.ipCenter:
                        x = (bitMap.Width - iMaxDrawStringWidth) / 2;
                        y = (bitMap.Height - iMaxDrawStringHeight) / 2;
                        break;
                    case (int)ENUM_ImgPosition.ipRight:
                        x = bitMap.Width - iMaxDrawStringWidth - 2;
                        y = (bitMap.Height - iMaxDrawStringHeight) / 2;
                        break;
                    case (int)ENUM_ImgPosition.ipBottomLeft:
                        y = bitMap.Height - iMaxDrawStringHeight - 2;
                        break;
                    case (int)ENUM_ImgPosition.ipBottom:
                        x = (bitMap.Width - iMaxDrawStringWidth) / 2;
                        y = bitMap.Height - iMaxDrawStringHeight - 2;
                        break;
                    case (int)ENUM_ImgPosition.ipBottomRight:
                        x = bitMap.Width - iMaxDrawStringWidth - 2;
                        x = Math.Abs(x);//横坐标取绝对值，避免为负
                        y = bitMap.Height - iMaxDrawStringHeight - 2;
                        break;
                }
                Font font = new Font("Arial", 12, (FontStyle.Bold | FontStyle.Italic));

                // The gradient rectangle is sized to the estimated text at the origin. Both end
                // colours are random dark shades and the angle is random from 0 to 359 degrees.
                LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(0, 0, iMaxDrawStringWidth,
                    iMaxDrawStringHeight), Color.FromArgb(rand.Next(0, 128), rand.Next(0, 128), rand.Next(0, 128)),
                    Color.FromArgb(rand.Next(0, 128), rand.Next(0, 128), rand.Next(0, 128)), rand.Next(360), true);

                g.DrawString(strShowTxt, font, brush, x, y);
            }
            //加大半透明的文本
            if (strMaskTxt.Length > 0)
            {
                // The mask text is drawn at the top-left in pale colours of 128 to 255 per
                // channel, with a fixed 5.2-degree gradient, over whatever was drawn before.
                Font tFont = new Font("Arial", 12, FontStyle.Italic);
                LinearGradientBrush tbrush = new LinearGradientBrush(new Rectangle(0, 0, iMaxDrawStringWidth,
                    iMaxDrawStringHeight), Color.FromArgb(rand.Next(128, 256), rand.Next(128, 256), rand.Next(128, 256)),
                    Color.FromArgb(rand.Next(128, 256), rand.Next(128, 256), rand.Next(128, 256)), 5.2f, true);
                g.DrawString(strMaskTxt, tFont, tbrush, 2, 2);
            }
            //加遮罩图片
            if (strMaskImgPath.Trim().Length > 0 && File.Exists(strMaskImgPath))
            {
                // The watermark is added after the text, so it sits on top of it. AddWaterMark can
                // replace bitMap with a new bitmap.
                AddWaterMark(strMaskImgPath, iImgPosition, iOpacity, ref bitMap);
            }

            //在图片中加入噪音
            if (bNoiseFg)
            {
                // Sets (Width + Height) / 2 random pixels to random colours, e.g. 56 on a 90x22
                // image. This runs after the watermark, so the speckles also cover it.
                for (i = 0; i < (bitMap.Width + bitMap.Height) / 2; i++)
                {
                    x1 = rand.Next(bitMap.Width);
                    y1 = rand.Next(bitMap.Height);
                    bitMap.SetPixel(x1, y1, Color.FromArgb(rand.Next(256), rand.Next(256), rand.Next(256)));
                }
            }
            //加边框
            if (bBorder)
            {
                // A new Graphics is taken because bitMap may now be the bitmap AddWaterMark
                // returned, and g would still draw on the earlier one.
                g = Graphics.FromImage(bitMap);
                // Width - 1 and Height - 1 keep the 1-px border's right and bottom edges inside
                // the image.
                g.DrawRectangle(new Pen(Color.Black, 1), 0, 0, bitMap.Width - 1, bitMap.Height - 1);
            }
            g.Dispose();

            // The caller owns the returned bitmap and disposes it.
            return bitMap;
        }

        /// <summary>
        /// 给图片添加水印
        /// </summary>
        /// <param name="strWaterMarkPath">水印文件所在全路径</param>
        /// <param name="iImgPosition">位置 值见：ENUM_ImgPosition</param>
        /// <param name="iOpacity">透明度（ 1～8，值越小图片透明度越大）</param>
        /// <param name="bitmapImg">生成的图像</param>
        public void AddWaterMark(string strWaterMarkPath, int iImgPosition, float iOpacity, ref Bitmap bitmapImg)
        {
            //水印文件参数
            FileSys fileSys = new FileSys();
            // The path is resolved through FileSys first. If the file is missing, bitmapImg is
            // left exactly as passed in.
            strWaterMarkPath = fileSys.GetAbsPath(strWaterMarkPath);
            if (strWaterMarkPath.Trim().Length == 0 || !File.Exists(strWaterMarkPath))
            {
                return;
            }

            #region 生成含水印的图片
            int imgWidth = bitmapImg.Width;
            int imgHeight = bitmapImg.Height;
            // The image is copied into a 24-bit RGB bitmap with the same resolution, so any alpha
            // in the source is flattened onto the new canvas.
            Bitmap bmp = new Bitmap(imgWidth, imgHeight, PixelFormat.Format24bppRgb);
            bmp.SetResolution(bitmapImg.HorizontalResolution, bitmapImg.VerticalResolution);
            Graphics gImg = Graphics.FromImage(bmp);
            Image imgMask = new Bitmap(strWaterMarkPath);
            int maskWidth = imgMask.Width;
            int maskHeight = imgMask.Height;
            gImg.SmoothingMode = SmoothingMode.AntiAlias;
            gImg.DrawImage(bitmapImg, new Rectangle(0, 0, imgWidth, imgHeight), 0, 0, imgWidth, imgHeight, GraphicsUnit.Pixel);

            // bmp can be disposed at the end because the watermark is drawn on bitmapNew, a
            // separate bitmap built from it.
            Bitmap bitmapNew = new Bitmap(bmp);
            bitmapNew.SetResolution(bitmapImg.HorizontalResolution, bitmapImg.VerticalResolution);
            Graphics g = Graphics.FromImage(bitmapNew);
            ImageAttributes imgAttributes = new ImageAttributes();
            ColorMap cmTop = new ColorMap();
            //将绿色设置为透明
            cmTop.OldColor = Color.FromArgb(255, 0, 255, 0);
            cmTop.NewColor = Color.FromArgb(0, 0, 0, 0);
            ColorMap[] remapTable = { cmTop };

            imgAttributes.SetRemapTable(remapTable, ColorAdjustType.Bitmap);
            // Red and green pass through, blue is scaled by 1.8, and alpha is multiplied by
            // iOpacity. For example, 0.5 turns a fully opaque mask pixel half transparent.
            float[][] colorMatrixElements = {
													new float[] {1, 0, 0, 0, 0},			//通道R 比例
													new float[] {0, 1, 0, 0, 0}, 			//通道G 比例
													new float[] {0, 0, 1.8f, 0, 0}, 	    //通道B 比例
													new float[] {0, 0, 0, iOpacity, 0}, 	//通道alpha 比例
													new float[] {0, 0, 0, 0, 1}  };
            ColorMatrix colorMatrix = new ColorMatrix(colorMatrixElements);
            imgAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            // The default, for any value not matched below, is top-right with a 10-px margin,
            // while ipTopRight uses 2 px. Example: a 200x100 image with a 50x20 mask gives x =
            // 140, y = 10 by default, and x = 75, y = 40 for ipCenter. A mask larger than the
            // image gives negative offsets, which draw it partly off the canvas.
            int x = imgWidth - maskWidth - 10;
            int y = 10;
            switch (iImgPosition)
            {
                case (int)ENUM_ImgPosition.ipTopLeft:
                    x = 2;
                    break;
                case (int)ENUM_ImgPosition.ipTop:
                    x = (imgWidth - maskWidth) / 2;
                    break;
                case (int)ENUM_ImgPosition.ipTopRight:
                    x = imgWidth - maskWidth - 2;
                    break;
                case (int)ENUM_ImgPosition.ipLeft:
                    x = 2;
                    y = (imgHeight - maskHeight) / 2;
                    break;
                case (int)ENUM_ImgPosition.ipCenter:
                    x = (imgWidth - maskWidth) / 2;
                    y = (imgHeight - maskHeight) / 2;
                    break;
                case (int)ENUM_ImgPosition.ipRight:
                    x = imgWidth - maskWidth - 2;
                    y = (imgHeight - maskHeight) / 2;
                    break;
                case (int)ENUM_ImgPosition.ipBottomLeft:
                    x = 2;
                    y = imgHeight - maskHeight - 2;
                    break;
                case (int)ENUM_ImgPosition.ipBottom:
                    x = (imgWidth - maskWidth) / 2;
                    y = imgHeight - maskHeight - 2;
                    break;
                case (int)ENUM_ImgPosition.ipBottomRight:
                    x = imgWidth - maskWidth - 2;
                    x = Math.Abs(x);//横坐标取绝对值，避免为负
                    y = imgHeight - maskHeight - 2;
                    break;
            }
            // The mask is drawn at its natural size, with the green key and colour matrix applied.
            g.DrawImage(imgMask, new Rectangle(x, y, maskWidth, maskHeight), 0, 0, maskWidth, maskHeight, GraphicsUnit.Pixel, imgAttributes);
            // The ref parameter now points to the new bitmap; the bitmap first passed in is not
            // disposed here and stays the caller's to release.
            bitmapImg = bitmapNew;

            gImg.Dispose();
            g.Dispose();
            imgMask.Dispose();
            bmp.Dispose();

            #endregion
        }

        /// <summary>
        /// 给图片添加水印
        /// </summary>
        /// <param name="strWaterMarkPath">水印文件所在全路径</param>
        /// <param name="iImgPosition">位置 值见：ENUM_ImgPosition</param>
        /// <param name="iOpacity">透明度（ 1～8，值越小图片透明度越大）</param>
        /// <param name="bitmapImg">生成的图像</param>
        /// <param name="streamImg">生成文件流</param>
        public void AddWaterMark(string strWaterMarkPath, int iImgPosition, float iOpacity, ref Bitmap bitmapImg, Stream streamImg)
        {
            // The result is always written as JPEG. When the watermark file is missing, the
            // unchanged bitmap is written.
            AddWaterMark(strWaterMarkPath, iImgPosition, iOpacity, ref bitmapImg);
            bitmapImg.Save(streamImg, ImageFormat.Jpeg);
        }

        /// <summary>
        /// 给图片添加水印
        /// </summary>
        /// <param name="strWaterMarkPath">水印文件所在全路径</param>
        /// <param name="iImgPosition">位置 值见：ENUM_ImgPosition</param>
        /// <param name="iOpacity">透明度（ 1～8，值越小图片透明度越大）</param>
        /// <param name="bitmapImg">生成的图像</param>
        /// <param name="strSavePath">生成文件保存路径</param>
        public void AddWaterMark(string strWaterMarkPath, int iImgPosition, float iOpacity, ref Bitmap bitmapImg, string strSavePath)
        {
            // The file is written as JPEG whatever extension strSavePath has.
            AddWaterMark(strWaterMarkPath, iImgPosition, iOpacity, ref bitmapImg);
            bitmapImg.Save(strSavePath, ImageFormat.Jpeg);
        }

        /// <summary>
        /// 加水印
        /// </summary>
        /// <param name="strWaterMarkPath"></param>
        /// <param name="iImgPosition"></param>
        /// <param name="iOpacity"></param>
        /// <param name="byteImgData"></param>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public byte[] AddWaterMark(string strWaterMarkPath, int iImgPosition, float iOpacity, byte[] byteImgData, string strFileName)
        {
            // An empty array is returned as the same instance, untouched.
            byte[] byteAddWater = byteImgData;
            if (byteImgData.Length > 0)
            {
                using (Bitmap bmpSrc = new Bitmap(new MemoryStream(byteImgData)))
                {
                    // bmpAddWater starts as an alias of bmpSrc. After the call it is either a new
                    // watermarked bitmap or still bmpSrc when the watermark file is missing.
                    Bitmap bmpAddWater = bmpSrc;
                    AddWaterMark(strWaterMarkPath, iImgPosition, iOpacity, ref bmpAddWater);
                    MemoryStream stm = new MemoryStream();
                    // The output format comes from strFileName's extension, with JPEG when it is
                    // unrecognised, so the bytes may differ in format from the input.
                    bmpAddWater.Save(stm, GetImgFormat(strFileName));
                    byteAddWater = stm.ToArray();
                    bmpAddWater.Dispose();
                }
            }
            return byteAddWater;
        }
    }

}
