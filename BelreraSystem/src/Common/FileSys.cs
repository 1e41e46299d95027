/*
 * Resolves relative paths against the application root and builds common file jobs on top of that:
 * copying folders, reading and writing text with a detected encoding, storing uploads, sending
 * bytes to the HTTP response, and rendering DataSet or DataTable contents as HTML tables. Most
 * methods that take a path first pass it through GetAbsPath. Its rule that a last segment without
 * a dot names a folder decides how CopyDirectory and UploadFile build target names. Text reads and
 * writes call the GetEncoding overloads, which check for a byte order mark and can fall back to
 * UTF8_Probability scoring. Every download helper ends in the byte-array DownloadOrOpenByteFile,
 * and many failures are rethrown as ArgumentException carrying only the inner message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using BelreraSystem.Common;

namespace BelreraSystem.Common
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls, and its methods call each
    /// other through that same instance.
    /// </summary>
    public class FileSys
    {
        /// <summary>
        /// 去除URL文件名中的扩展名
        /// </summary>
        /// <param name="strName">待处理URL</param>
        /// <returns>处理后URL</returns>
        public string RemoveExtName(string strName)
        {
            // Only names that contain a dot reach the regex. The greedy first group keeps
            // everything up to the last dot, so "a/b.c.txt" becomes "a/b.c".
            if (strName.IndexOf(".") >= 0)
            {
                // When the only dot is the first character, as in ".txt", the pattern cannot
                // match, and RegMatch then returns an empty string.
                strName = RegExp.RegMatch(@"(.+)(\..+)", strName, "$1", true);

            }
            return strName;
        }

        /// <summary>
        /// 复制目录
        /// </summary>
        /// <param name="strSourceFolder">源目录</param>
        /// <param name="strDestinationFolder">目标目录</param>
        /// <param name="bOverWrite">是否覆盖已有文件</param>
        public void CopyDirectory(string strSourceFolder, string strDestinationFolder, bool bOverWrite)
        {
            try
            {
                // Both ends are resolved first, so relative folders are taken from the application
                // root. A missing source returns without creating anything at the destination.
                strSourceFolder = GetAbsPath(strSourceFolder);
                strDestinationFolder = GetAbsPath(strDestinationFolder);
                if (!System.IO.Directory.Exists(strSourceFolder))
                {
                    return;
                }
                // GetAbsPath adds a trailing separator only when the last segment has no dot, so a
                // folder such as "backup.old" arrives without one. The separator is needed because
                // child names are appended below by plain concatenation.
                if (strDestinationFolder[strDestinationFolder.Length - 1] != System.IO.Path.DirectorySeparatorChar)
                {
                    strDestinationFolder = strDestinationFolder + System.IO.Path.DirectorySeparatorChar;
                }
                if (!System.IO.Directory.Exists(strDestinationFolder))
                {
                    System.IO.Directory.CreateDirectory(strDestinationFolder);
                }
                // Entries come back as full paths of both files and subfolders. Each one is tested
                // as a folder and as a file, so it takes exactly one of the two branches.
                string[] strFileNames = System.IO.Directory.GetFileSystemEntries(strSourceFolder);
                foreach (string strElement in strFileNames)
                {
                    if (System.IO.Directory.Exists(strElement))
                    {
                        // The recursive call repeats path resolution and the trailing-separator
                        // step for the child, and creates the child folder before copying its
                        // contents.
                        this.CopyDirectory(strElement, strDestinationFolder + System.IO.Path.GetFileName(strElement), bOverWrite);
                    }
                    if (System.IO.File.Exists(strElement))
                    {
                        // With bOverWrite false, an existing target makes File.Copy throw. That
                        // stops the whole copy at that point, and files copied earlier stay in
                        // place.
                        System.IO.File.Copy(strElement, strDestinationFolder + System.IO.Path.GetFileName(strElement), bOverWrite);
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message survives; the original exception type is replaced. Each nested
                // level of recursion rewraps the same message again.
                throw new System.ArgumentException(e.Message);
            }
        }

        /// <summary>
        /// 通过一个相对路径返回一个完整的虚拟的物理路径。
        /// 适合各种构架。Windows or ASP.NET
        /// 目录以"\"结尾。
        /// </summary>
        /// <param name="strPath">返回路径</param>
        /// <returns></returns>
        public string GetAbsPath(string strPath)
        {
            // Blank or whitespace input returns an empty string, which WriteTxtFile checks for
            // before writing.
            if (strPath.Trim().Length == 0)
            {
                return "";
            }
            string strPathReturn = strPath;
            try
            {
                // Forward slashes become backslashes, so web-style relative paths and the
                // drive-marker test below both work on the same form.
                strPath = strPath.Replace("/", @"\");

                // A path without ":\" is treated as relative. It is joined to
                // HttpRuntime.AppDomainAppPath when an ASP.NET app domain id is present, and
                // otherwise to the Windows Forms startup folder plus a backslash.
                if (strPath.IndexOf(@":\") == -1)
                {
                    if (System.Web.HttpRuntime.AppDomainId != null)
                    {
                        strPathReturn = System.Web.HttpRuntime.AppDomainAppPath + strPath;
                    }
                    else
                    {
                        strPathReturn = System.Windows.Forms.Application.StartupPath + @"\" + strPath;
                    }
                }
                else
                {
                    strPathReturn = strPath;
                }
                // GetFullPath folds "." and ".." segments, so "..\data" relative to "C:\app\bin"
                // becomes "C:\app\data".
                strPathReturn = System.IO.Path.GetFullPath(strPathReturn);
                if (System.IO.Path.GetFileName(strPathReturn).IndexOf(".") < 0)
                {
                    strPathReturn = StringExtend.TrimRight(strPathReturn, @"\") + @"\";
                }
                // Collapses every run of backslashes into one, removing doubles left by joining a
                // root that already ends with a separator.
                strPathReturn = RegExp.RegReplace(@"[\\]+", strPathReturn, @"\");
            }
            catch (Exception e)
            {
                throw new System.ArgumentException(e.Message);
            }
            return strPathReturn;
        }

        /// <summary>
        /// 解决中文乱码问题 获取文件编码
        /// </summary>
        /// <param name="fileName">要判断编码的文件路径</param>
        /// <returns></returns>
        public Encoding GetEncoding(string fileName)
        {
            // Passing Encoding.Default as the fallback is what enables the UTF-8 scoring pass in
            // the stream overload.
            return this.GetEncoding(fileName, System.Text.Encoding.Default);
        }
        /// <summary>
        /// 解决中文乱码问题 获取文件编码
        /// </summary> 
        /// <param name="fileName">要判断编码的文件路径</param>
        /// <param name="defaultEncoding">返回默认编码类型</param>
        /// <returns></returns>
        public Encoding GetEncoding(string fileName, Encoding defaultEncoding)
        {
            //首先以文件方式读入，只读并允许他人读写；using 释放文件
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // The stream is disposed as soon as detection returns, so the file is closed again
                // before any reader reopens it.
                return GetEncoding(fs, defaultEncoding);
            }
        }
        /// <summary>
        /// 解决中文乱码问题 获取文件编码
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public Encoding GetEncoding(FileStream stream)
        {
            return GetEncoding(stream, Encoding.Default);
        }
        /// <summary>
        /// 解决中文乱码问题 获取文件编码
        /// </summary>
        /// <returns></returns>
        public Encoding GetEncoding(FileStream stream, Encoding defaultEncoding)
        {
            // This fallback is returned unchanged when the stream is null, shorter than two bytes,
            // or matches none of the rules below.
            Encoding targetEncoding = defaultEncoding;
            if (stream != null && stream.Length >= 2)
            {
                //保存文件流的前4个字节 
                byte byte1 = 0;
                byte byte2 = 0;
                byte byte3 = 0;
                byte byte4 = 0;
                //保存当前Seek位置
                long origPos = stream.Seek(0, SeekOrigin.Current);
                // Detection reads from offset zero. The caller's position, saved just above, is
                // restored at the end, so a stream can be checked and then read from where it was.
                stream.Seek(0, SeekOrigin.Begin);

                // The length checks keep ReadByte from returning -1 at end of stream, which
                // Convert.ToByte would reject. Slots that are not read stay zero.
                byte1 = Convert.ToByte(stream.ReadByte());
                byte2 = Convert.ToByte(stream.ReadByte());
                if (stream.Length >= 3)
                {
                    byte3 = Convert.ToByte(stream.ReadByte());
                }
                if (stream.Length >= 4)
                {
                    byte4 = Convert.ToByte(stream.ReadByte());
                }
                //根据文件流的前4个字节判断Encoding 
                //Unicode {0xFF, 0xFE}; 
                //BE-Unicode {0xFE, 0xFF}; 
                //UTF8 = {0xEF, 0xBB, 0xBF}; 
                if (byte1 == 0xFE && byte2 == 0xFF)//UnicodeBe
                {
                    targetEncoding = Encoding.BigEndianUnicode;
                }
                else if (byte1 == 0xFF && byte2 == 0xFE && byte3 != 0xFF)//Unicode
                {
                    targetEncoding = Encoding.Unicode;
                }
                else if (byte1 == 0xEF && byte2 == 0xBB && byte3 == 0xBF)//UTF8
                {
                    targetEncoding = Encoding.UTF8;
                }
                else if (defaultEncoding == System.Text.Encoding.Default)
                {
                    // Scoring runs only when the caller passed the Encoding.Default instance
                    // itself; any other fallback is returned as is for files without a mark. For
                    // scoring, the whole stream is loaded into memory one byte at a time.
                    stream.Seek(0, SeekOrigin.Begin);
                    byte[] rawtext = new byte[stream.Length];
                    for (int iByte = 0; iByte < stream.Length; iByte++)
                    {
                        byte b = Convert.ToByte(stream.ReadByte());
                        rawtext[iByte] = b;
                    }

                    int UTF8_Probab = UTF8_Probability(rawtext);
                    // UTF8_Probability returns either 0 or a score above 95, so this test passes
                    // for any nonzero score.
                    if (UTF8_Probab > 80)
                    {
                        targetEncoding = Encoding.UTF8;
                    }
                }

                //恢复Seek位置        
                stream.Seek(origPos, SeekOrigin.Begin);
            }
            return targetEncoding;
        }

        /// <summary>
        /// Rates how likely the bytes are UTF-8 by the share of non-ASCII bytes that form
        /// well-formed two- or three-byte sequences. Lead bytes 192–223 need one continuation byte,
        /// and 224–239 need two, with continuation bytes in 128–191; other high bytes, including
        /// four-byte leads, earn nothing. For example, six bytes forming two valid three-byte
        /// sequences score 100.
        /// </summary>
        public int UTF8_Probability(byte[] rawtext)
        {
            int score = 0;
            int i, rawtextlen = 0;
            int goodbytes = 0, asciibytes = 0;
            rawtextlen = rawtext.Length;
            try
            {

                for (i = 0; i < rawtextlen; i++)
                {
                    // A byte with its high bit clear is ASCII and is left out of the ratio
                    // entirely.
                    if ((rawtext[i] & 0x7F) == rawtext[i])
                    { /* One byte */
                        asciibytes++;
                        continue;
                    }
                    else
                    {
                        int mybyte = Convert.ToInt16(rawtext[i]);
                        int mybyte2 = 0;
                        if (i + 1 < rawtext.Length)
                        {
                            mybyte2 = Convert.ToInt16(rawtext[i + 1]);
                        }

                        int mybyte3 = 0;
                        if (i + 2 < rawtext.Length)
                        {
                            mybyte3 = Convert.ToInt16(rawtext[i + 2]);
                        }
                        /* First byte */
                        if ((192 <= mybyte) && (mybyte <= 223) && (i + 1 < rawtextlen))
                        { /* Two bytes */

                            if ((128 <= mybyte2) && (mybyte2 <= 191))
                            {
                                // On a match the continuation bytes are skipped. On a mismatch the
                                // loop advances by only one byte, so each following byte is judged
                                // on its own.
                                goodbytes += 2; i++;
                            }
                        }
                        else if ((224 <= mybyte) && (mybyte <= 239) && ((i + 2) < rawtextlen))
                        {  /* Three bytes */

                            if ((128 <= mybyte2) && (mybyte2 <= 191) && (128 <= mybyte3) && (mybyte3 <= 191))
                            {
                                goodbytes += 3; i += 2;
                            }
                        }
                    }//else
                }
                // All-ASCII input, including an empty array, returns 0 here. This also keeps the
                // division below from having a zero denominator.
                if (asciibytes == rawtextlen)
                {
                    return 0;
                }
                // The score is the truncated percentage of non-ASCII bytes that sit in valid
                // sequences. For example, a valid three-byte sequence plus one stray high byte
                // gives 3 of 4, which is 75.
                score = (int)(100 * ((float)goodbytes / (rawtextlen - asciibytes)));
            }
            catch
            {
            }
            // Scores above 98 are accepted outright, and 96 to 98 also need more than 30 good
            // bytes. So 39 good bytes of 40 returns 97, while 75 or 90 become 0.
            if (score > 98)
            {
                return score;
            }
            else if (score > 95 && goodbytes > 30)
            {
                return score;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// 从文件中获取文本
        /// </summary>
        /// <param name="strFilePath">文件路径</param>
        /// <returns>文本数据</returns>
        public string ReadTxtFile(string strFilePath, string strCode)
        {
            // A missing file gives an empty string rather than an exception.
            string strText = "";
            strFilePath = this.GetAbsPath(strFilePath);
            if (System.IO.File.Exists(strFilePath))
            {
                Encoding encode = Encoding.Default;
                // An explicit encoding name wins and is resolved outside the try block, so an
                // unknown name throws its own exception. An empty name switches to detection
                // instead.
                if (strCode.Length > 0)
                {
                    encode = Encoding.GetEncoding(strCode);
                }
                else
                {
                    encode = this.GetEncoding(strFilePath);
                }

                if (strFilePath.Length > 0)
                {
                    try
                    {
                        // The chosen encoding acts as a fallback: StreamReader built this way
                        // still follows a byte order mark it finds in the file.
                        using (StreamReader sr = new StreamReader(strFilePath, encode))
                        {
                            strText = sr.ReadToEnd();
                        }
                    }
                    catch (Exception e)
                    {
                        throw new System.ArgumentException(e.Message);
                    }
                }
            }
            return strText;
        }

        /// <summary>
        /// 向文本文件写入内容
        /// </summary>
        /// <param name="strFilePath">文件路径</param>
        /// <param name="strData">写入的数据</param>
        public bool WriteTxtFile(string strFilePath, string strData, string strCode, bool bOverWrite)
        {
            // Returns false when the resolved path is empty, or when an existing file is left
            // alone because bOverWrite is false.
            bool bSucceed = false;
            strFilePath = this.GetAbsPath(strFilePath);
            bool bFileExist = System.IO.File.Exists(strFilePath);

            // Encoding preference is the named encoding, then the existing file's detected
            // encoding so a rewrite keeps its form, and finally Encoding.Default for a new file.
            Encoding encode = Encoding.Default;
            if (strCode.Length > 0)
            {
                encode = Encoding.GetEncoding(strCode);
            }
            else if (bFileExist)
            {
                encode = this.GetEncoding(strFilePath);
            }

            if (strFilePath != "")
            {
                try
                {
                    if ((bFileExist && bOverWrite != false) || !bFileExist)
                    {
                        // append is false, so an existing file is truncated and replaced
                        // completely rather than extended.
                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilePath, false, encode))
                        {
                            sw.Write(strData);
                            bSucceed = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new System.ArgumentException(e.Message);
                }
            }
            return bSucceed;
        }

        /// <summary>
        /// 上载文件到指定路径下
        /// </summary>
        /// <param name="strSrcPath">上载文件的原始路径</param>
        /// <param name="bMustUpload">上载文件是否必须上传</param>
        /// <param name="strSavePath">存续保存路径(如果包含扩展名则按该文件名保存)</param>
        /// <param name="strAllowExt">允许上传文件的扩展名</param>
        /// <param name="iMaxSize">允许上传文件的大小</param>
        /// <param name="bAutoCreateFolder">没有目录时自动建立目录</param>
        /// <returns>上传是否成功</returns>
        public bool UploadFile(string strSrcPath, bool bMustUpload, string strSavePath, string strAllowExt, int iMaxSize, bool bAutoCreateFolder)
        {
            // Delegates with watermarking turned off, so the source is always copied unchanged.
            return UploadFile(strSrcPath, bMustUpload, strSavePath, strAllowExt, iMaxSize, bAutoCreateFolder, false, "", 0);
        }

        public bool UploadFile(string strSrcPath, bool bMustUpload, string strSavePath, string strAllowExt, int iMaxSize, bool bAutoCreateFolder, bool bIsImg, string strWaterMarkPath, int iWaterMarkPositionType)
        {
            bool bSucceed = false;
            // The trimmed name is used only for the saved file name and the extension. The
            // existence check and the size read use the untrimmed path.
            string strSrcFileName = strSrcPath.Trim();
            // A missing source counts as no upload: it throws only when bMustUpload is set, and
            // otherwise returns false.
            if (System.IO.File.Exists(strSrcPath))
            {
                strSavePath = this.GetAbsPath(strSavePath);
                // 保存路径是目录（GetAbsPath 使其以"\"结尾）时按上载文件名保存
                if (strSavePath.EndsWith(@"\"))
                {
                    strSavePath = System.IO.Path.Combine(strSavePath.TrimEnd('\\'), System.IO.Path.GetFileName(strSrcFileName));
                }

                // This runs before the extension and size checks, so the folder can be created
                // even when the file is then rejected.
                if (bAutoCreateFolder && !System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(strSavePath)))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(strSavePath));
                }
                string strFileExt = System.IO.Path.GetExtension(strSrcFileName).ToLower();
                // Extensions keep their dot and are compared in lower case between semicolons. For
                // example, ".JPG" checked against ".jpg;.png" becomes a search for ";.jpg;" in
                // ";.jpg;.png;". Entries written without a dot, such as "jpg", never match.
                strAllowExt = ";" + StringExtend.TrimLeftRight(strAllowExt.ToLower(), ";") + ";";
                if (strAllowExt.IndexOf(";" + strFileExt + ";") < 0)
                {
                    throw new System.ArgumentException("不允许上载该类型文件：" + strFileExt);
                }
                // iMaxSize is in kilobytes and is compared with the source file's length, so a
                // value of 500 allows up to 512000 bytes.
                System.IO.FileInfo objFilerel = new System.IO.FileInfo(strSrcPath);
                //文件超过指定大小
                if (objFilerel.Length > iMaxSize * 1024)
                {
                    throw new System.ArgumentException("上载文件超过指定大小：" + iMaxSize.ToString());
                }
                try
                {
                    // Watermarking needs both bIsImg and a non-blank watermark path. Otherwise the
                    // file is copied byte for byte, always overwriting an existing target.
                    if (bIsImg && strWaterMarkPath.Trim().Length > 0)
                    {
                        using (System.IO.FileStream streamSrc = objFilerel.Open(System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                        using (System.Drawing.Bitmap bmpSrc = new System.Drawing.Bitmap(streamSrc))
                        {
                            System.Drawing.Bitmap imgSrc = bmpSrc;
                            ImageExtend objImgExt = new ImageExtend();
                            // imgSrc is passed by ref, so afterwards it may hold a different
                            // bitmap. The inner using disposes whatever it then holds, and the
                            // outer using disposes the decoded original.
                            objImgExt.AddWaterMark(strWaterMarkPath, iWaterMarkPositionType, 0.5f, ref imgSrc);
                            using (imgSrc)
                            {
                                // The image is written through Bitmap.Save in the format
                                // ImageExtend picks from the save path, rather than by copying the
                                // source bytes.
                                imgSrc.Save(strSavePath, objImgExt.GetImgFormat(strSavePath));
                            }
                        }
                    }
                    else
                    {
                        objFilerel.CopyTo(strSavePath, true);
                    }
                    bSucceed = true;
                }
                catch (Exception e)
                {
                    throw new System.ArgumentException(e.Message);
                }
            }
            else if (bMustUpload)
            {
                throw new System.ArgumentException("上载文件不能为空");
            }
            return bSucceed;
        }

        /// <summary>
        /// 上载文件到指定路径下
        /// </summary>
        /// <param name="fileUpload">上载文件</param>
        /// <param name="bMustUpload">上载文件是否必须上传</param>
        /// <param name="strSavePath">存续保存路径(如果包含扩展名则按该文件名保存)</param>
        /// <param name="strAllowExt">允许上传文件的扩展名</param>
        /// <param name="iMaxSize">允许上传文件的大小(kb)</param>
        /// <param name="bAutoCreateFolder">没有目录时自动建立目录</param>
        /// <returns></returns>
        public bool UploadFile(System.Web.UI.WebControls.FileUpload fileUpload, bool bMustUpload, string strSavePath, string strAllowExt, int iMaxSize, bool bAutoCreateFolder)
        {
            return UploadFile(fileUpload, bMustUpload, strSavePath, strAllowExt, iMaxSize, bAutoCreateFolder, false, "", 0);
        }

        /// <summary>
        /// 上载文件到指定路径下(ASP.NET)
        /// </summary>
        /// <param name="fileUpload">上载文件</param>
        /// <param name="bMustUpload">上载文件是否必须上传</param>
        /// <param name="strSavePath">存续保存路径(如果包含扩展名则按该文件名保存)</param>
        /// <param name="strAllowExt">允许上传文件的扩展名</param>
        /// <param name="iMaxSize">允许上传文件的大小(kb)</param>
        /// <param name="bAutoCreateFolder">没有目录时自动建立目录</param>
        /// <param name="bIsImg">是否图片文件(如果是图片且添加水印时进行水印操作)</param>
        /// <param name="strWaterMarkPath">水印路径(绝对或相对站点路径)</param>
        /// <param name="iWaterMarkPositionType">水印位置("1左上,2上中,3右上,4右中,5右下,6下中,7左下,8左中,9居中")</param>
        /// <returns></returns>
        public bool UploadFile(System.Web.UI.WebControls.FileUpload fileUpload, bool bMustUpload, string strSavePath, string strAllowExt,
            int iMaxSize, bool bAutoCreateFolder, bool bIsImg, string strWaterMarkPath, int iWaterMarkPositionType)
        {
            bool bSucceed = false;
            // The posted file name decides whether anything was uploaded; an empty name is handled
            // like a missing source in the path overload.
            string strSrcFileName = fileUpload.FileName.Trim();
            if (strSrcFileName.Length > 0)
            {
                strSavePath = this.GetAbsPath(strSavePath);
                // 保存路径是目录（GetAbsPath 使其以"\"结尾）时按上载文件名保存
                if (strSavePath.EndsWith(@"\"))
                {
                    strSavePath = System.IO.Path.Combine(strSavePath.TrimEnd('\\'), System.IO.Path.GetFileName(strSrcFileName));
                }
                if (bAutoCreateFolder && !System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(strSavePath)))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(strSavePath));
                }
                // The extension and size rules match the path overload, except that the size comes
                // from PostedFile.ContentLength.
                string strFileExt = System.IO.Path.GetExtension(strSrcFileName).ToLower();
                strAllowExt = ";" + StringExtend.TrimLeftRight(strAllowExt.ToLower(), ";") + ";";
                if (strAllowExt.IndexOf(";" + strFileExt + ";") < 0)
                {
                    throw new System.ArgumentException("不允许上载该类型文件：" + strFileExt);
                }
                //文件超过指定大小
                if (fileUpload.PostedFile.ContentLength > iMaxSize * 1024)
                {
                    throw new System.ArgumentException("上载文件超过指定大小：" + iMaxSize.ToString());
                }
                try
                {
                    if (bIsImg && strWaterMarkPath.Trim().Length > 0)
                    {
                        // The bitmap is decoded straight from the posted input stream, which this
                        // method does not dispose.
                        using (System.Drawing.Bitmap bmpSrc = new System.Drawing.Bitmap(fileUpload.PostedFile.InputStream))
                        {
                            System.Drawing.Bitmap imgSrc = bmpSrc;
                            ImageExtend objImgExt = new ImageExtend();
                            objImgExt.AddWaterMark(strWaterMarkPath, iWaterMarkPositionType, 0.5f, ref imgSrc);
                            using (imgSrc)
                            {
                                imgSrc.Save(strSavePath, objImgExt.GetImgFormat(strSavePath));
                            }
                        }
                    }
                    else
                    {
                        // SaveAs writes to the absolute target built above, whether that is a
                        // folder plus the upload name or an explicit file name.
                        fileUpload.SaveAs(strSavePath);
                    }
                    bSucceed = true;
                }
                catch (Exception e)
                {
                    throw new System.ArgumentException(e.Message);
                }
            }
            else if (bMustUpload)
            {
                throw new System.ArgumentException("上载文件不能为空");
            }
            return bSucceed;
        }

        /// <summary>
        /// 从文件中获取流
        /// </summary>
        /// <param name="strFilePath">文件路径</param>
        /// <returns>获取到的流</returns>
        public Stream GetFileStream(string strFilePath)
        {
            // Copies the whole file into a MemoryStream and closes the file, so the returned
            // stream holds no file handle. The path is used as given, without GetAbsPath.
            System.IO.FileStream fileFrom = new System.IO.FileStream(strFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            byte[] data = new byte[fileFrom.Length];

            fileFrom.Read(data, 0, data.Length);

            fileFrom.Close();
            fileFrom.Dispose();

            System.IO.Stream streamFrom = new System.IO.MemoryStream(data);
            return streamFrom;
        }

        /// <summary>
        /// 从流中获取byte[]
        /// </summary>
        /// <param name="fileStream">流</param>
        /// <returns>获取到的byte[]</returns>
        public byte[] GetByteFromStream(Stream fileStream)
        {
            // Needs a stream that reports Length. The stream passed in is closed and disposed
            // here, so callers must not use it afterwards.
            byte[] byteFrom = new byte[fileStream.Length];
            fileStream.Read(byteFrom, 0, byteFrom.Length);

            fileStream.Close();
            fileStream.Dispose();
            return byteFrom;
        }

        /// <summary>
        /// 下载磁盘文件到客户端
        /// </summary>
        /// <param name="strFileName">文件名</param>
        /// <param name="strFilePath">文件路径</param>
        public void DownloadFileInDisk(string strFileName, string strFilePath)
        {
            // The FileStream opened here is closed by GetByteFromStream on its way to the
            // response.
            strFilePath = this.GetAbsPath(strFilePath);
            System.IO.FileStream fileFrom = new System.IO.FileStream(strFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            DownloadFileInStream(strFileName, fileFrom);
        }

        /// <summary>
        /// 输出流里的数据
        /// </summary>
        /// <param name="strFileName">文件名</param>
        /// <param name="fileStream">流</param>
        public void OpenFileInStream(string strFileName, System.IO.Stream fileStream)
        {
            byte[] byteFile = GetByteFromStream(fileStream);
            DownloadOrOpenByteFile(strFileName, byteFile, false);
        }

        /// <summary>
        /// 下载流里的数据
        /// </summary>
        /// <param name="strFileName">文件名</param>
        /// <param name="fileStream">流</param>
        public void DownloadFileInStream(string strFileName, System.IO.Stream fileStream)
        {
            byte[] byteFile = GetByteFromStream(fileStream);
            DownloadOrOpenByteFile(strFileName, byteFile, true);
        }

        /// <summary>
        /// 打开DB是文件流的数据
        /// </summary>
        /// <param name="strFileName">文件名</param>
        /// <param name="byteFile">文件流</param>
        public void OpenFileInDB(string strFileName, byte[] byteFile)
        {
            DownloadOrOpenByteFile(strFileName, byteFile, false);
        }

        /// <summary>
        /// 下载DB是文件流的数据
        /// </summary>
        /// <param name="strFileName">文件名</param>
        /// <param name="byteFile">文件流</param>
        public void DownloadFileInDB(string strFileName, byte[] byteFile)
        {
            DownloadOrOpenByteFile(strFileName, byteFile, true);
        }

        /// <summary>
        /// 下载或打开字节数组数据
        /// </summary>
        /// <param name="strFileName">文件名</param>
        /// <param name="byteFile">文件流</param>
        public void DownloadOrOpenByteFile(string strFileName, byte[] byteFile, bool bDowloadOrOpen)
        {
            // An empty array writes nothing and leaves the current response untouched.
            if (byteFile.Length > 0)
            {
                // Clearing first drops any page output already buffered, so only the file bytes
                // are sent.
                System.Web.HttpContext.Current.Response.Clear();
                System.Web.HttpContext.Current.Response.Buffer = true;
                System.Web.HttpContext.Current.Response.Charset = "GB2312";
                System.Web.HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.GetEncoding("UTF-8");
                System.Web.HttpContext.Current.Response.AddHeader("Content-Length", byteFile.Length.ToString());
                // true sends an attachment header, and false marks the content for inline display.
                if (bDowloadOrOpen)
                {
                    // The filename is not encoded or quoted.
                    System.Web.HttpContext.Current.Response.AddHeader("Content-Disposition", "Attachment;filename=" + strFileName);
                }
                else
                {
                    System.Web.HttpContext.Current.Response.AddHeader("Content-Disposition", "inline;filename=" + strFileName);
                }
                System.Web.HttpContext.Current.Response.BinaryWrite(byteFile);
                // Response.End stops processing of the request, so code after a call to this
                // method does not run for that request.
                System.Web.HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// 下载任何字符串数据
        /// </summary>
        /// <param name="strFileName">文件名</param>
        /// <param name="strData">要下载的字符串</param>
        public void DownloadOrOpenByteFile(string strFileName, string strData, bool bDowloadOrOpen)
        {
            // The text is encoded as UTF-8 bytes. An empty string gives an empty array and
            // therefore no output at all.
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(strData);
            DownloadOrOpenByteFile(strFileName, buffer, bDowloadOrOpen);
        }

        /// <summary>
        /// 输出HTML格式表格数据
        /// </summary>
        /// <param name="strData"></param>
        /// <returns></returns>
        private string GetHtmlTableFullCodeAddHeader(string strData)
        {
            StringBuilder sb = new StringBuilder();
            // Declares the Excel namespace that the x:str attribute on every cell written by
            // GetHtmlTableCode relies on.
            sb.Append("<html xmlns:x=\"urn:schemas-microsoft-com:office:excel\"><head><title></title><meta http-equiv=\"Content-Type\" content=\"text/html; charset=GB2312\"></head><body>");
            sb.Append(strData);
            sb.Append("</body></html>");
            return sb.ToString();
        }
        /// <summary>
        /// 将数据集输出为表格
        /// </summary>
        /// <param name="dataSet">待输出数据</param>
        /// <returns>完整表格代码</returns>
        public string GetHtmlTableFullCode(System.Data.DataSet dataSet)
        {
            return GetHtmlTableFullCodeAddHeader(GetHtmlTableCode(dataSet));
        }

        /// <summary>
        /// 将数据集(DataSet)输出为HTML格式表格
        /// </summary>
        /// <param name="dataSet">待输出数据</param>
        /// <returns>HTML格式表格</returns>
        public string GetHtmlTableCode(System.Data.DataSet dataSet)
        {
            StringBuilder sb = new StringBuilder();
            // Tables are appended back to back as separate table elements, so an empty DataSet
            // gives an empty string.
            foreach (System.Data.DataTable dt in dataSet.Tables)
            {
                sb.Append(GetHtmlTableCode(dt));
            }
            return sb.ToString();
        }
        /// <summary>
        /// 将数据表输出为表格
        /// </summary>
        /// <param name="dataTable">待输出数据</param>
        /// <returns>完整表格代码</returns>
        public string GetHtmlTableFullCode(System.Data.DataTable dataTable)
        {
            return GetHtmlTableFullCodeAddHeader(GetHtmlTableCode(dataTable));
        }
        /// <summary>
        /// 将数据表(DataTable)输出为HTML格式表格
        /// </summary>
        /// <param name="dataTable">待输出数据</param>
        /// <returns>HTML格式表格</returns>
        public string GetHtmlTableCode(System.Data.DataTable dataTable)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("<table border=\"1\" bordercolor=\"#000000\" cellspacing=\"0\" cellpadding=\"3\" style=\"width:100%; border:1px solid #000000; border-collapse: collapse;\">");
            //取出列标题
            sb.Append("<tr style=\"font-weight:bold; white-space:nowrap;\">");
            foreach (System.Data.DataColumn dc in dataTable.Columns)
            {
                // Column names and values are HTML-encoded, so markup in the data appears as
                // literal text.
                sb.Append("<td x:str>" + System.Web.HttpUtility.HtmlEncode(dc.ColumnName) + "</td>");
            }
            sb.Append("</tr>");
            //取出记录行
            foreach (System.Data.DataRow dr in dataTable.Rows)
            {
                sb.Append("<tr>");
                foreach (System.Data.DataColumn dc in dataTable.Columns)
                {
                    // Convert.ToString turns DBNull into an empty string, so null cells render as
                    // empty.
                    sb.Append("<td x:str>" + System.Web.HttpUtility.HtmlEncode(Convert.ToString(dr[dc])) + "</td>");
                }
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }

    }
}
