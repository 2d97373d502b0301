using System;
using System.IO;
using System.Text;
using SevenZip;

namespace Framework.Helper
{
    /// <summary>
    /// Packs every file under a folder into one upk archive, the layout UPKDecoder reads: an int32
    /// entry count; per entry its id, start offset, size and path byte length (int32) and the UTF-8
    /// path relative to the folder with '/'; then the file data at the start offsets.
    /// </summary>
    public class UPKEncoder
    {
        public static void Encode(string src, string des, ICodeProgress progress)
        {
            string root = Path.GetFullPath(src).TrimEnd('/', '\\');
            string[] files = Directory.GetFiles(root, "*", SearchOption.AllDirectories);
            Array.Sort(files, StringComparer.Ordinal);
            byte[][] paths = new byte[files.Length][];
            long pos = 4, total = 0, done = 0;
            for (int i = 0; i < files.Length; i++)
            {
                paths[i] = Encoding.UTF8.GetBytes(files[i].Substring(root.Length + 1).Replace('\\', '/'));
                pos += 16 + paths[i].Length;
                total += new FileInfo(files[i]).Length;
            }
            using (BinaryWriter w = new BinaryWriter(File.Create(des)))
            {
                w.Write(files.Length);
                for (int i = 0; i < files.Length; i++)
                {
                    int size = (int)new FileInfo(files[i]).Length;
                    w.Write(i);
                    w.Write((int)pos);
                    w.Write(size);
                    w.Write(paths[i].Length);
                    w.Write(paths[i]);
                    pos += size;
                }
                foreach (string file in files)
                {
                    byte[] data = File.ReadAllBytes(file);
                    w.Write(data);
                    done += data.Length;
                    if (progress != null)
                    {
                        progress.SetProgress(total, done);
                    }
                }
            }
        }
    }
}
