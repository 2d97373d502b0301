/*
 * Compresses and decompresses single files as LZMA, and unpacks a flat "upk" archive into files
 * under an output folder. The LZMA layout is 5 property bytes, then the original length as 8 bytes
 * in host order (BitConverter), then the coded data. Compress writes this layout and both
 * Decompress overloads read it back in the same order. UPKDecoder reads an entry table into a
 * static dictionary, which each Decode clears first. It then copies each entry's byte range to
 * disk in 1024-byte chunks and reports progress after every chunk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SevenZip;
using SevenZip.Compression.LZMA;
using UnityEngine;

namespace Framework.Helper
{
	public class LZMAHelper
	{
		//压缩文件
		public static void Compress(string src, string des, ICodeProgress progress)
		{
			SevenZip.Compression.LZMA.Encoder encoder = new SevenZip.Compression.LZMA.Encoder();
			using (FileStream inFile = new FileStream(src, FileMode.Open))
			using (FileStream outFile = new FileStream(des, FileMode.Create))
			{
				// The header order here (properties, then length) must match the order the
				// Decompress methods read it in.
				encoder.WriteCoderProperties(outFile);
				// Uses host byte order, and this works only because Decompress reads it back with
				// BitConverter on the same kind of host.
				outFile.Write(BitConverter.GetBytes(inFile.Length), 0, 8);
				encoder.Code(inFile, outFile, inFile.Length, -1, progress);
				outFile.Flush();
				outFile.Close();
				inFile.Close();
			}
		}
        //解压文件
        public static void Decompress(string src, string des, ICodeProgress progress)
        {
            SevenZip.Compression.LZMA.Decoder decoder = new SevenZip.Compression.LZMA.Decoder();
            using (FileStream inFile = new FileStream(src, FileMode.Open))
            using (FileStream outFile = new FileStream(des, FileMode.Create))
            {
                byte[] properties = new byte[5];
                inFile.Read(properties, 0, 5);
                byte[] fileLengthBytes = new byte[8];
                inFile.Read(fileLengthBytes, 0, 8);
                long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);
                decoder.SetDecoderProperties(properties);
                // The decoder stops after fileLength output bytes, and that length is taken from
                // the header rather than from the input size.
                decoder.Code(inFile, outFile, inFile.Length, fileLength, progress);
                outFile.Flush();
                outFile.Close();
                inFile.Close();
            }

        }
        public static void Decompress(System.IO.FileStream inStream, System.IO.MemoryStream outStream, CodeProgress progress)
        {
            SevenZip.Compression.LZMA.Decoder decoder = new SevenZip.Compression.LZMA.Decoder();
            // The using block disposes the caller's input stream. The output MemoryStream stays
            // open, with its position at the end of the decoded data, so the caller must rewind it
            // before reading.
            using (inStream)
            {
                // Rewinds so the header is read from byte 0 even if the caller has already read
                // from the stream.
                inStream.Seek(0, System.IO.SeekOrigin.Begin);

                int propertiesSize = 5;
                byte[] properties = new byte[propertiesSize];
                inStream.Read(properties, 0, properties.Length);
                byte[] fileLengthBytes = new byte[8];
                inStream.Read(fileLengthBytes, 0, 8);
                long outSize = System.BitConverter.ToInt64(fileLengthBytes, 0);
                Debug.LogError(outSize);
                decoder.SetDecoderProperties(properties);
                decoder.Code(inStream, outStream, inStream.Length, outSize, progress);
                inStream.Flush();
                inStream.Close();
            }
        }

		//压缩文件
		public static void UPKEncode(string src, string des,ICodeProgress progress)
		{
			UPKEncoder.Encode(src,des,progress);
		}

		//解压文件
		public static void UPKDecode(string src, string des,ICodeProgress progress)
		{
			UPKDecoder.Decode(src,des,progress);
		}

        public static void UPKDecode(MemoryStream upkStream, string des, ICodeProgress progress)
        {
            UPKDecoder.Decode(upkStream, des, progress);
        }
	}

	/// <summary>
	/// 文件信息
	/// </summary>
	public class OneFileInfor
	{
		/// <summary>
		/// Entry id, used as the dictionary key. m_StartPos is an absolute offset of the entry's
		/// data in the archive, and m_Size is its byte count.
		/// </summary>
		public int m_id;
		public int m_StartPos;
		public int m_Size;
		/// <summary>
		/// 名字长度
		/// </summary>
		public int m_PathLength;
		/// <summary>
		/// 名字
		/// </summary>
		public string m_Path = String.Empty;
		public byte[] m_data;
	}

	/// <summary>
	/// 提取upk包工具类
	/// </summary>
	public class UPKDecoder
	{
		/// <summary>
		/// 文件信息集合
		/// </summary>
		static Dictionary<int,OneFileInfor> m_allFileInfoDic = new Dictionary<int, OneFileInfor>();
		/// <summary>
		/// 处理字符串
		/// </summary>
		static UTF8Encoding m_UTF8Encoding = new UTF8Encoding();
		/// <summary>
		/// 解压upk
		/// </summary>
		/// <param name="src">upk路径</param>
		/// <param name="des">存放路径</param>
		public static void Decode(string src,string des ,ICodeProgress progress)
		{
			// The table layout is: an int32 entry count, then for each entry an int32 id, start
			// offset, size and path length, followed by the UTF-8 path bytes.
			m_allFileInfoDic.Clear ();
			// This is the sum of every entry's size, including entries skipped later, and it is
			// used as the total for progress.
			Int32 totalsize = 0;
			FileStream fs = new FileStream (src,FileMode.Open);
			fs.Seek (0, SeekOrigin.Begin);
			int fileInfoIndex = 0;
			byte[] fileNumByte = new byte[4];
			//文件内所有数量
			fs.Read (fileNumByte, 0, 4);
			int fileNum = BitConverter.ToInt32 (fileNumByte, 0);
			fileInfoIndex += 4;
			for (int i = 0; i < fileNum; i++) {
				//ID
				byte[] fileIDByte = new byte[4];
				fs.Seek (fileInfoIndex, SeekOrigin.Begin);
				fs.Read (fileIDByte, 0, 4);
				int fileID = BitConverter.ToInt32 (fileIDByte, 0);
				fileInfoIndex += 4;

				//起始位置
				byte[] pos = new byte[4];
				fs.Seek (fileInfoIndex, SeekOrigin.Begin);
				fs.Read (pos, 0, 4);
				int posStart = BitConverter.ToInt32 (pos, 0);
				fileInfoIndex += 4;

				//文件大小
				byte[] fileSizeByte = new byte[4];
				fs.Seek (fileInfoIndex, SeekOrigin.Begin);
				fs.Read (fileSizeByte, 0, 4);
				int fileSize = BitConverter.ToInt32 (fileSizeByte, 0);
				fileInfoIndex += 4;

				//文件路径长度
				byte[] filePathLengthByte = new byte[4];
				fs.Seek (fileInfoIndex, SeekOrigin.Begin);
				fs.Read (filePathLengthByte, 0, 4);
				int filePathLength = BitConverter.ToInt32 (filePathLengthByte, 0);
				fileInfoIndex += 4;

				//文件路径
				byte[] filePathByte = new byte[filePathLength];
				fs.Seek (fileInfoIndex, SeekOrigin.Begin);
				fs.Read (filePathByte, 0, filePathLength);
				string fileName = m_UTF8Encoding.GetString (filePathByte);
				fileInfoIndex += filePathLength;

				OneFileInfor ofi = new OneFileInfor ();
				ofi.m_id = fileID;
				ofi.m_Size = fileSize;
				ofi.m_PathLength = filePathLength;
				ofi.m_Path = fileName;
				ofi.m_StartPos = posStart;
                // Dictionary.Add throws if two entries share an id, which stops the decode.
                m_allFileInfoDic.Add (fileID,ofi);
				totalsize += fileSize;

			}
			int totalprocesssize = 0;
			foreach (var entry in m_allFileInfoDic) {
				OneFileInfor curinfo = entry.Value ;
				//起始位置
				int startPos = curinfo.m_StartPos;
				//文件大小
				int fileSize = curinfo.m_Size;
				//成路径
				string path = curinfo.m_Path ;
				// Entries with a ".." path segment are skipped without being written.
				if (!IsEntryPathInsideOutput (path)) {
					continue;
				}
				int titleIndex = path.LastIndexOf ('/');
				string fileCreatePath = des;
				// Only a slash after the first character adds a folder. For example, with des
				// "out/" and path "a/b.txt" the folder is "out/a" and the file is "out/a/b.txt".
				if (titleIndex > 0) {
					fileCreatePath += path.Substring (0, path.LastIndexOf ('/'));
				}
				// This plain concatenation needs des to end with a separator.
				string outFileName = des + path;
				//文件路径不存在则创建之
				if (!Directory.Exists (fileCreatePath)) {
					Directory.CreateDirectory (fileCreatePath);
				}
				//文件存在则删除
				if (File.Exists (outFileName)) {
					File.Delete (outFileName);
				}
				//创建文件
				FileStream file = new FileStream (outFileName, FileMode.Create);
				//文件内容
				byte[] fileContent;
				int length = 0;
				// Copies in chunks of at most 1024 bytes. A 2500-byte entry goes as 1024, 1024,
				// then 452.
				while (length < fileSize) {
					//一次decode一部分，避免内存耗时过多
					if (fileSize - length < 1024 ) {
						fileContent = new byte[fileSize - length];
					} else {
						fileContent = new byte[1024];
					}
					// Seeks on every chunk because the offsets are absolute and entries need not
					// be stored in order.
					fs.Seek (startPos + length, SeekOrigin.Begin);
					fs.Read (fileContent, 0, fileContent.Length);
					file.Write (fileContent, 0, fileContent.Length);
					length += fileContent.Length;
					totalprocesssize = totalprocesssize + fileContent.Length;
					progress.SetProgress(totalsize, totalprocesssize);
				}
				file.Flush ();
				file.Close ();
			}
			fs.Close ();
		}
       /// <summary>
       /// Does the same as the file-path Decode, but it reads from a MemoryStream it rewinds first.
       /// Any entry whose path contains "verision." is held back and written after all the others,
       /// and the stream is closed at the end.
       /// </summary>
       public static void Decode(System.IO.MemoryStream upkStream, string des, ICodeProgress progress)
        {
            int totalsize = 0;
            upkStream.Seek(0, SeekOrigin.Begin);
            m_allFileInfoDic.Clear();
            int fileInfoIndex = 0;
            byte[] fileNumByte = new byte[4];
            //文件内所有数量
            upkStream.Read(fileNumByte, 0, 4);
            int fileNum = BitConverter.ToInt32(fileNumByte, 0);
            fileInfoIndex += 4;
            for (int i = 0; i < fileNum; i++)
            {
                //ID
                byte[] fileIDByte = new byte[4];
                upkStream.Seek(fileInfoIndex, SeekOrigin.Begin);
                upkStream.Read(fileIDByte, 0, 4);
                int fileID = BitConverter.ToInt32(fileIDByte, 0);
                fileInfoIndex += 4;

                //起始位置
                byte[] pos = new byte[4];
                upkStream.Seek(fileInfoIndex, SeekOrigin.Begin);
                upkStream.Read(pos, 0, 4);
                int posStart = BitConverter.ToInt32(pos, 0);
                fileInfoIndex += 4;

                //文件大小
                byte[] fileSizeByte = new byte[4];
                upkStream.Seek(fileInfoIndex, SeekOrigin.Begin);
                upkStream.Read(fileSizeByte, 0, 4);
                int fileSize = BitConverter.ToInt32(fileSizeByte, 0);
                fileInfoIndex += 4;

                //文件路径长度
                byte[] filePathLengthByte = new byte[4];
                upkStream.Seek(fileInfoIndex, SeekOrigin.Begin);
                upkStream.Read(filePathLengthByte, 0, 4);
                int filePathLength = BitConverter.ToInt32(filePathLengthByte, 0);
                fileInfoIndex += 4;

                //文件路径
                byte[] filePathByte = new byte[filePathLength];
                upkStream.Seek(fileInfoIndex, SeekOrigin.Begin);
                upkStream.Read(filePathByte, 0, filePathLength);
                string fileName = m_UTF8Encoding.GetString(filePathByte);
                fileInfoIndex += filePathLength;

                OneFileInfor ofi = new OneFileInfor();
                ofi.m_id = fileID;
                ofi.m_Size = fileSize;
                ofi.m_PathLength = filePathLength;
                ofi.m_Path = fileName;
                ofi.m_StartPos = posStart;
                m_allFileInfoDic.Add(fileID, ofi);
                totalsize += fileSize;
            }
            int totalprocesssize = 0;

            // Holds the last entry whose path matched, so it can be extracted after every other
            // entry.
            OneFileInfor verisionOfi = null;
            foreach (var entry in m_allFileInfoDic)
            {
                OneFileInfor curinfo = entry.Value;
                if (curinfo.m_Path.Contains("verision."))
                {
                    verisionOfi = curinfo;
                    continue;
                }else
	                ExtractFile(curinfo,des,upkStream,ref  totalprocesssize,totalsize,progress);

            }
            // This is null when the archive has no version entry, and ExtractFile then does nothing.
            ExtractFile(verisionOfi, des, upkStream, ref  totalprocesssize, totalsize, progress);
            upkStream.Close();
        }

       /// <summary>
       /// Shared by the MemoryStream Decode for each entry. totalprocesssize is passed by ref so
       /// the running byte count carries over between calls.
       /// </summary>
       public static void ExtractFile(OneFileInfor info, string outputpath,MemoryStream upkFilestream, ref int totalprocesssize,
           long totalsize, ICodeProgress progress)
       {
           if (info == null)
           {
               return;
           }
           //起始位置
            int startPos = info.m_StartPos;
           //文件大小
            int fileSize = info.m_Size;
            //成路径
            string path = info.m_Path;
            if (!IsEntryPathInsideOutput(path))
            {
                return;
            }
            int titleIndex = path.LastIndexOf('/');
            string fileCreatePath = outputpath;
            if (titleIndex > 0)
            {
                fileCreatePath += path.Substring(0, path.LastIndexOf('/'));
            }
            string outFileName = outputpath + path;
            //文件路径不存在则创建之
            if (!Directory.Exists(fileCreatePath))
            {
                Directory.CreateDirectory(fileCreatePath);
            }
            //文件存在则删除
            if (File.Exists(outFileName))
            {
                File.Delete(outFileName);
            }
            //创建文件
            FileStream file = new FileStream(outFileName, FileMode.Create);
            //文件内容
            byte[] fileContent;
            int length = 0;
            while (length < fileSize)
            {
                //一次decode一部分，避免内存耗时过多
                if (fileSize - length < 1024)
                {
                    fileContent = new byte[fileSize - length];
                }
                else
                {
                    fileContent = new byte[1024];
                }
                // Offsets are absolute within the archive, so each chunk seeks to startPos plus
                // the bytes already copied.
                upkFilestream.Seek(startPos + length, SeekOrigin.Begin);
                upkFilestream.Read(fileContent, 0, fileContent.Length);
                file.Write(fileContent, 0, fileContent.Length);
                length += fileContent.Length;
                totalprocesssize = totalprocesssize + fileContent.Length;
                progress.SetProgress(totalsize, totalprocesssize);
            }
            //判断是否为版本文件
            if (outFileName.Contains("verision."))
            {
                //将版本文件写完整
                file.Seek(0, SeekOrigin.Begin);
                //用于存储输出来的文件byte流
                byte[] sOut = new byte[file.Length];
                //读入内容
                file.Read(sOut, 0, (int)file.Length);
            }
            file.Flush();
            file.Close();
       }

       /// <summary>
       /// Splits on both slash kinds, so "a\\..\\b" and "a/../b" are both rejected. A path with no
       /// ".." segment passes.
       /// </summary>
       private static bool IsEntryPathInsideOutput(string path)
       {
           foreach (string part in path.Split('/', '\\'))
           {
               if (part == "..")
               {
                   return false;
               }
           }
           return true;
       }
	}
}
