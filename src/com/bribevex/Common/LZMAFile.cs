/*
 * Compresses a file to .lzma as a coroutine, writing the encoder properties and the 8-byte source
 * length before the compressed stream and yielding after each 64 KB chunk.
 */
using System;
using System.Collections;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace com.bribevex.Common
{
    /// <summary>
    /// LZMA文件压缩：输出.lzma格式（5字节属性、8字节原长度、压缩数据）
    /// </summary>
    public static class LZMAFile
    {
        private const int BufferSize = 64 * 1024;

        public static IEnumerator CompressAsync(string sourceFile, string targetFile, ProgressDelegate progress)
        {
            using (var input = File.OpenRead(sourceFile))
            using (var output = File.Create(targetFile))
            {
                using (var lzma = new LzmaStream(new LzmaEncoderProperties(), false, output))
                {
                    output.Write(lzma.Properties, 0, lzma.Properties.Length);
                    output.Write(BitConverter.GetBytes(input.Length), 0, 8);

                    var buffer = new byte[BufferSize];
                    long processed = 0;
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        lzma.Write(buffer, 0, read);
                        processed += read;
                        if (null != progress)
                        {
                            // progress receives the total source length and the number of bytes
                            // read so far.
                            progress(input.Length, processed);
                        }
                        // Yielding once per chunk spreads a large file over many frames; a 1 MB
                        // file takes 16 frames.
                        yield return null;
                    }
                }
            }
        }
    }
}
