/*
 * Static file helpers that guard against missing files. Readers return an empty string or null for
 * a missing file, and copy, move, delete, rename and content replacement silently do nothing.
 * Writers, copy and move create the parent directory through PathUtils.DirectoryCreate before
 * touching the file. Copy and move delete any existing destination first, because the File.Copy
 * and File.Move overloads used here throw when the target already exists. FileRename is built on
 * FileMove, and DeleteUnityFile chains FileDelete over an asset and its .meta before removing the
 * folder if it has become empty.
 */
using com.bribevex.SDK;
using DataPacker;
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;

namespace com.bribevex.Common
{
    public static class FileUtils
    {
        #region 静态成员
        /// <summary>
        /// 块大小（一次性写入10240000字节到文件）
        /// </summary>
        private const long ChunkSize = 10240000;

        /// <summary>
        /// 动画文件_文件拓展名
        /// </summary>
        public const string AnimationFileExtension = "anim";
        /// <summary>
        /// AB文件_文件拓展名
        /// </summary>
        public const string ABFileExtension = "ab";
        /// <summary>
        /// 二进制文件_文件拓展名
        /// </summary>
        public const string BytesFileExtension = "bytes";
        /// <summary>
        /// FBX文件_文件拓展名
        /// </summary>
        public const string FBXFileExtension = "fbx";
        /// <summary>
        /// 材质文件_文件拓展名
        /// </summary>
        public const string MatFileExtension = "mat";
        /// <summary>
        /// MP3文件_文件拓展名
        /// </summary>
        public const string MP3FileExtension = "mp3";
        /// <summary>
        /// 补丁文件_文件拓展名
        /// </summary>
        public const string PatchFileExtension = "patch";
        /// <summary>
        /// 预设文件_文件拓展名
        /// </summary>
        public const string PrefabFileExtension = "prefab";
        /// <summary>
        /// Shader文件_文件拓展名
        /// </summary>
        public const string ShaderFileExtension = "shader";
        /// <summary>
        /// Unity场景文件_文件拓展名
        /// </summary>
        public const string UnityFileExtension = "unity";
        /// <summary>
        /// Unity资源文件_文件拓展名
        /// </summary>
        public const string AssetFileExtension = "asset";
        /// <summary>
        /// 图片文件_文件拓展名
        /// </summary>
        public const string PngFileExtension = "png";
        /// <summary>
        /// 光照图文件_文件拓展名
        /// </summary>
        public const string LightmapFileExtension = "exr";
        /// <summary>
        /// 托管库文件扩展名
        /// </summary>
        public const string ManagedLibraryFileExtension = "dll";
        /// <summary>
        /// 非托管库文件扩展名
        /// </summary>
        public const string UnmanagedLibraryExtensionName = ".so";
        /// <summary>
        /// JSON文件_文件拓展名
        /// </summary>
        public const string JsonFileExtension = "json";
        /// <summary>
        /// Texture_Packer_Sheet文件扩展名
        /// </summary>
        public const string TexturePackerSheetFileExtension = "tpsheet";
        /// <summary>
        /// Meta文件_文件拓展名
        /// </summary>
        public const string MetaFileExtension = "meta";
        /// <summary>
        /// 视频文件_文件拓展名
        /// </summary>
        public const string VideoFileExtension = "mp4";
        /// <summary>
        /// ShaderVariants文件_文件拓展名
        /// </summary>
        public const string ShaderVariantsExtension = "shadervariants";
        /// <summary>
        /// ttf字体_文件拓展名
        /// </summary>
        public const string TTFFontFileExtension = "ttf";
        /// <summary>
        /// 自定义字体_文件拓展名
        /// </summary>
        public const string CustomFontFileExtension = "fontsettings";
        /// <summary>
        /// Animation_Controller文件扩展名
        /// </summary>
        public const string AnimationControllerFileExtension = "controller";

        /// <summary>
        /// 资源文件拓展名_图片
        /// </summary>
        public static readonly string[] PicFileExtensions = { "jpg", "png", "tga" };

        /// <summary>
        /// 资源文件拓展名_文本
        /// </summary>
        public static readonly string[] TextFileExtensions = { "bytes", "conf", "tab", "txt", "dll" };
        #endregion
        #region 文件操作

        /// <summary>
        /// 读取文件（文本模式）
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string ReadAllText(string path)
        {
            // A missing file and an empty file both come back as string.Empty, so callers cannot
            // tell them apart; FileReplaceContent relies on this by stopping on empty content.
            return File.Exists(path) == true ? File.ReadAllText(path) : string.Empty;
        }

        /// <summary>
        /// 读取文件（行级模式）
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string[] ReadAllLines(string path)
        {
            // Unlike ReadAllText, a missing file gives null rather than an empty value, so callers
            // must null-check.
            return File.Exists(path) == true ? File.ReadAllLines(path) : null;
        }

        /// <summary>
        /// 读取文件（二进制模式）
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static byte[] ReadAllBytes(string path)
        {
            // A missing file gives null, not an empty array.
            return File.Exists(path) == true ? File.ReadAllBytes(path) : null;
        }

        /// <summary>
        /// 写入文件（行级模式）
        /// </summary>
        /// <param name="path"></param>
        /// <param name="lines"></param>
        public static void WriteAllLines(string path, string[] lines)
        {
            // The lines are joined into one string with "\n" by StringUtils.LinkTextWithEndString
            // and written in a single call. This overload of File.WriteAllText is not given
            // Global.UTF8, unlike WriteAllText below.
            var text = StringUtils.LinkTextWithEndString("\n", lines);

            // File.WriteAllText throws when the target folder does not exist, so the directory is
            // created first.
            PathUtils.DirectoryCreate(Path.GetDirectoryName(path), true);
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// 写入文件（文本模式）
        /// </summary>
        /// <param name="path"></param>
        /// <param name="text"></param>
        public static void WriteAllText(string path, string text)
        {
            PathUtils.DirectoryCreate(Path.GetDirectoryName(path), true);
            // The text is written with the Global.UTF8 encoding, and any existing file is
            // overwritten.
            File.WriteAllText(path, text, Global.UTF8);
        }

        /// <summary>
        /// 写入文件（二进制模式）
        /// </summary>
        /// <param name="path"></param>
        /// <param name="bytes"></param>
        public static void WriteAllBytes(string path, byte[] bytes)
        {
            PathUtils.DirectoryCreate(Path.GetDirectoryName(path), true);
            // Any existing file at the path is replaced by the given bytes.
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// 从一个文件IO流拷贝到另一个文件IO流
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <param name="bufferSize"></param>
        private static void InternalCopyTo(Stream source, Stream destination, long bufferSize)
        {
            // A single buffer of bufferSize bytes is reused for every read.
            var buffer = new byte[bufferSize];
            int bytes;
            // The loop runs until Read returns 0 at end of stream. Only the count actually read is
            // written, since the final read may fill just part of the buffer. Neither stream is
            // rewound or disposed here.
            while ((bytes = source.Read(buffer, 0, buffer.Length)) != 0)
            {
                destination.Write(buffer, 0, bytes);
            }
        }

        /// <summary>
        /// 获取临时文件夹下一个不重复的文件名
        /// </summary>
        public static string GetTempFileName()
        {
            // Path.GetRandomFileName only produces a random name; no file is created by this call.
            return PathUtils.CombinePath(Application.temporaryCachePath, Path.GetRandomFileName());
        }

        /// <summary>
        /// 拷贝文件
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="destFileName"></param>
        public static void FileCopy(string sourceFileName, string destFileName)
        {
            // A missing source makes the copy a silent no-op.
            if (!File.Exists(sourceFileName))
            {
                return;
            }
            PathUtils.DirectoryCreate(Path.GetDirectoryName(destFileName), true);
            // File.Copy without its overwrite flag throws if the destination exists, so any
            // existing destination is removed first.
            FileDelete(destFileName);
            File.Copy(sourceFileName, destFileName);
        }

        /// <summary>
        /// 移动文件
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="destFileName"></param>
        public static void FileMove(string sourceFileName, string destFileName)
        {
            if (!File.Exists(sourceFileName))
            {
                return;
            }
            var dirName = Path.GetDirectoryName(destFileName);
            // A destination with no directory part makes Path.GetDirectoryName return null or
            // empty, and the move is then abandoned silently.
            if (string.IsNullOrEmpty(dirName))
            {
                return;
            }
            PathUtils.DirectoryCreate(dirName, true);
            // File.Move throws when the target exists, so it is deleted beforehand.
            FileDelete(destFileName);
            File.Move(sourceFileName, destFileName);
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="filePath"></param>
        public static void FileDelete(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return;
            }
            File.Delete(filePath);
        }

        /// <summary>
        /// 重命名文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="newFileName"></param>
        public static void FileRename(string filePath, string newFileName)
        {
            if (!File.Exists(filePath))
            {
                return;
            }
            var oldFileName = Path.GetFileName(filePath);
            // The comparison ignores case, so renaming "A.txt" to "a.txt" counts as no change and
            // does nothing.
            if (string.IsNullOrEmpty(oldFileName) || string.Compare(oldFileName, newFileName, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return;
            }
            // The new path is built by string replacement of the old name inside the full path.
            // FileMove then creates the directory and clears any existing target.
            FileMove(filePath, filePath.Replace(oldFileName, newFileName));
        }

        /// <summary>
        /// 替换文件内容
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="oldContent"></param>
        /// <param name="newContent"></param>
        public static void FileReplaceContent(string filePath, string oldContent, string newContent)
        {
            // The empty-oldContent guard matters because string.Replace throws ArgumentException
            // on an empty oldValue.
            if (!File.Exists(filePath) || string.IsNullOrEmpty(oldContent))
            {
                return;
            }
            var content = ReadAllText(filePath);
            // This also stops for a missing file, since ReadAllText returns an empty string in
            // that case.
            if (string.IsNullOrEmpty(content))
            {
                return;
            }
            // Every occurrence is replaced, and a null newContent removes the matches.
            content = content.Replace(oldContent, newContent);
            // The file is rewritten through WriteAllText, so it is saved with Global.UTF8.
            WriteAllText(filePath, content);
        }
        
        /// <summary>
        /// 删除Unity文件
        /// </summary>
        /// <param name="filePath"></param>
        public static void DeleteUnityFile(string filePath)
        {
            FileDelete(filePath);
            // Unity keeps a sibling .meta next to each asset, so "Assets/x.png" also removes
            // "Assets/x.png.meta".
            FileDelete(filePath + "." + MetaFileExtension);
            var dirName = Path.GetDirectoryName(filePath);
            // The folder is checked only after both files are gone; if it is now empty, it is
            // handed to PathUtils.DeleteUnityDirectory.
            if (!PathUtils.IsEmptyDirectory(dirName))
            {
                return;
            }
            PathUtils.DeleteUnityDirectory(dirName);
        }

        /// <summary>
        /// 获取文件的MD5摘要
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static string GetFileMD5(string filePath)
        {
            // Unlike the other helpers here, there is no existence check, so File.OpenRead throws
            // for a missing file. The hash is computed over the open stream, and the provider and
            // stream are both disposed by the using blocks.
            using (var provider = new MD5CryptoServiceProvider())
            using (var file = File.OpenRead(filePath))
            {
                return StringUtils.GetMD5FromHash(provider.ComputeHash(file));
            }
        }

        #endregion
    }
}
