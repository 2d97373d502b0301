/*
 * File-system and asset utilities built around a recursive directory walk. Pack visits every file
 * under a folder and hands each full path to a callback, and CopyFolder builds its copies on that
 * walk. CopyFile, RenameFile and ShearFolder layer copy-then-delete moves on CheckFolder and
 * CreatFolder. The remaining members read command-line key=value pairs, load and SHA-1-hash files,
 * convert sizes, and re-resolve material shaders by name in the editor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

namespace Framework.Helper
{
    public class InternalHelper
    {
        public static string TrimStart(string p)
        {
            // Strips every leading slash or backslash, so "//a/b" becomes "a/b".
            return p.TrimStart('\\', '/');
        }

        public static string AddFilePreamble(string p)
        {
            return "file:///" + p;
        }

        /// <summary>
        /// Depth-first walk: a subfolder is fully visited before later entries in the same folder,
        /// and call receives only file paths; with no callback nothing is read.
        /// </summary>
        public static void Pack(string source, VoidDelegate<string> call = null)
        {
            if (call == null)
                return;
            DirectoryInfo directoryInfo = new DirectoryInfo(source);
            FileSystemInfo[] fileSystemInfos = directoryInfo.GetFileSystemInfos();
            int length = fileSystemInfos.Length;
            for (int i = 0; i < length; i++)
            {
                if (fileSystemInfos[i] is DirectoryInfo)
                {
                    Pack(fileSystemInfos[i].FullName, call);
                }
                else
                {
                    call(fileSystemInfos[i].FullName);
                }
            }
        }
        /// <summary>
        /// del is asked only about directories; returning true skips that directory and everything
        /// inside it, while each file in a visited folder goes to call.
        /// </summary>
        public static void Pack(string source, VoidDelegate<FileSystemInfo> call, BoolDelegate<FileSystemInfo> del)
        {
            if (call == null)
                return;
            DirectoryInfo directoryInfo = new DirectoryInfo(source);
            FileSystemInfo[] fileSystemInfos = directoryInfo.GetFileSystemInfos();
            int length = fileSystemInfos.Length;
            for (int i = 0; i < length; i++)
            {
                if (fileSystemInfos[i] is DirectoryInfo)
                {
                    if (!del(fileSystemInfos[i]))
                        Pack(fileSystemInfos[i].FullName, call, del);
                }
                else
                {
                    call(fileSystemInfos[i]);
                }
            }
        }

        public static void CheckFolder(string des)
        {
            // Takes the parent folder of a file path, so the file itself is never created as a
            // folder.
            string dest = Path.GetDirectoryName(des);
            CreatFolder(dest);
        }

        public static void CreatFolder(string des)
        {
            string path = String.Empty;
            // Creates each prefix in turn: "a/b" checks "a/" and then "a/b/", so missing parents
            // are made first.
            string[] dirs = des.Replace('\\', '/').Split('/');
            for (int i = 0; i < dirs.Length; i++)
            {
                path = path + dirs[i] + "/";
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
            }
        }

        public static void CopyFolder(string des, string src)
        {
            // The destination is deleted first, so files already there but absent from src are
            // lost.
            DeleteFolder(des);
            CreatFolder(des);
            // cut is the source path length plus one separator: for source D:\res (6 chars) cut is
            // 7, and D:\res\a\b.txt maps to a\b.txt under des.
            int cut = new DirectoryInfo(src).FullName.TrimEnd('\\', '/').Length + 1;
            VoidDelegate<string> call = (str) => {
                string fileName = str.Substring(cut);
                fileName = Path.Combine(des, fileName);
                CopyFile(fileName, str);
            };
            Pack(src, call);
        }

        public static void CopyFolder(string des, string src, BoolDelegate<string> del)
        {
            DeleteFolder(des);
            CreatFolder(des);
            int cut = new DirectoryInfo(src).FullName.TrimEnd('\\', '/').Length + 1;
            VoidDelegate<string> call = (str) => {
                // Files for which del returns true are left out of the copy.
                if (del.Invoke(str))
                    return;
                string fileName = str.Substring(cut);
                fileName = Path.Combine(des, fileName);
                CopyFile(fileName, str);
            };
            Pack(src, call);
        }

        public static void CopyFile(string des, string src)
        {
            // Removing des first lets File.Copy succeed, since without an overwrite flag it
            // refuses to replace an existing file.
            DeleteFile(des);
            CheckFolder(des);
            File.Copy(src, des);
        }

        public static void RenameFile(string des, string src)
        {
            // A move done as copy then delete; if the copy throws, the source is kept.
            CopyFile(des, src);
            DeleteFile(src);
        }

        public static void ShearFolder(string des, string src)
        {
            // A missing source is a no-op; otherwise the whole tree is copied and then removed.
            if (!Directory.Exists(src))
                return;
            CopyFolder(des, src);
            DeleteFolder(src);
        }
        public static void DeleteFolder(string src)
        {
            if (Directory.Exists(src))
            {
                Directory.Delete(src, true);
            }
        }

        public static void DeleteFolderFiles(string src)
        {
            if (!Directory.Exists(src))
                return;
            // Empties src but keeps the folder itself: files are deleted and subfolders removed
            // recursively.
            string[] fileList = Directory.GetFileSystemEntries(src);
            foreach (string file in fileList)
            {
                if (File.Exists(file))
                {
                    FileInfo F = new FileInfo(file);
                    // File.Delete throws on read-only files, so that flag is cleared first;
                    // setting Normal also clears all other attributes.
                    if (F.Attributes.ToString().IndexOf("ReadOnly") != -1)
                    {
                        F.Attributes = FileAttributes.Normal;
                    }
                    File.Delete(file);
                }
                else
                {
                    DirectoryInfo d = new DirectoryInfo(file);
                    DeleteFolder(d.FullName);
                }
            }
        }
        public static void DeleteFile(string src)
        {
            if (File.Exists(src))
                File.Delete(src);
        }

        public static void CreatText(string des, string text)
        {
            // Never overwrites: an existing file keeps its text.
            if (!File.Exists(des))
                File.WriteAllText(des,text);
        }

        public static Dictionary<string, string> GetCommandLineArgs()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            var args = Environment.GetCommandLineArgs();
            foreach (var a in args)
            {
                // Only arguments with exactly one '=' count: "mode=dev" gives key "mode" and value
                // "dev", "a=b=c" is skipped, and a later duplicate key overwrites an earlier one.
                if (a.Contains("=") && a.Split('=').Length == 2)
                {
                    var key = a.Split('=')[0];
                    var val = a.Split('=')[1];
                    dict[key] = val;
                }
            }
            return dict;
        }

        /// <summary>
        /// One SHA-1 instance shared by every GenerateHash call.
        /// </summary>
        static SHA1Managed sHA1Managed = new SHA1Managed();
        public static byte[] LoadFile(string url)
        {
            if (File.Exists(url))
            {
                return File.ReadAllBytes(url);
            }
            // A missing file gives null rather than an exception.
            return null;
        }

        public static string GenerateHash(byte[] bytes)
        {
            byte[] hash = sHA1Managed.ComputeHash(bytes);
            // Returns 40 uppercase hex characters, the 20-byte digest with dashes removed.
            return BitConverter.ToString(hash).Replace("-", string.Empty);
        }

        public static float ByteToKb(float size)
        {
            // Decimal units: 2,500,000 bytes is 2500 KB and, through ByteToMb, 2.5 MB.
            return size / 1000;
        }

        public static float ByteToMb(float size)
        {
            return ByteToKb(size) / 1000;
        }

        /// <summary>
        /// Load shader resources
        /// 加载GameObject 下的 Material的Shader
        /// </summary>
        public static void LoadShader(GameObject go)
        {
            // Does nothing outside the editor, as reported by AppSetting.isEditor.
            if (!AppSetting.isEditor)
                return;
            Renderer[] renders = go.GetComponentsInChildren<Renderer>();

            if (renders == null) return;
            for (int i = 0; i < renders.Length; i++)
            {
                foreach (var m in renders[i].sharedMaterials)
                {
                    if (m == null)
                        continue;
                    // Replaces each shared material's shader with the one Shader.Find returns for
                    // the same name; empty material slots are skipped.
                    m.shader = Shader.Find(m.shader.name);
                }
            }
        }
        /// <summary>
        /// Load shader resources
        /// 加载AssetBundle 的Material的Shader
        /// </summary>
        public static void LoadShader(AssetBundle bundleEntry)
        {
            if (!AppSetting.isEditor)
                return;

            UnityEngine.Object[] assets = bundleEntry.LoadAllAssets();
            UnityEngine.Object[] materials = bundleEntry.LoadAllAssets(typeof(UnityEngine.Material));
            UnityEngine.Object[] renders = bundleEntry.LoadAllAssets(typeof(UnityEngine.MeshRenderer));

            // 根据assetbundle中包含的材质找到对应的shader
            foreach (UnityEngine.Material material in materials)
            {
                string shaderName = material.shader.name;
                UnityEngine.Shader shaderInPackage = UnityEngine.Shader.Find(shaderName);

                // Only a shader that Shader.Find resolves replaces the material's current one.
                if (shaderInPackage != null)
                {
                    material.shader = shaderInPackage;
                }
            }

            // Mesh renderers stored in the bundle get the same by-name lookup for each of their
            // materials.
            foreach (UnityEngine.MeshRenderer renderer in renders)
            {
                for(int i = 0;i< renderer.materials.Length;i ++)
                {
                    string shaderName = renderer.materials[i].shader.name;
                    UnityEngine.Shader shaderInPackage = UnityEngine.Shader.Find(shaderName);

                    if (shaderInPackage != null)
                    {
                        renderer.materials[i].shader = shaderInPackage;
                    }
                }
            }
        }
    }
}
