/*
 * Holds a theme event payload of three strings, plus path helpers that resolve a path against an
 * assembly's folder and empty a directory of its files.
 */
using System;
using System.IO;
using System.Reflection;

namespace Quest.DBAdmin.Common.Sys
{
    public class ThemeEventArgs : System.EventArgs
    {
        private string m_Theme= null;
        private string m_Color= null;
        private string m_size;

        public ThemeEventArgs()
        {

        }

        public string Theme
        {
            get { return m_Theme; }
            set { m_Theme = value; }
        }
        public string Color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
        public string Size
        {
            get { return m_size; }
            set { m_size = value; }
        }
    }

    public class PathHelper
    {
        /// <summary>
        /// With a null assembly, the entry assembly's folder is used; if there is no entry
        /// assembly, the relative path comes back unchanged. A rooted sRelativePath is returned as
        /// is by Path.Combine.
        /// </summary>
        public static string Combine(Assembly assembly, string sRelativePath)
        {
            string path = string.Empty;
            if (assembly == null)
            {
                Assembly entryAssembly = Assembly.GetEntryAssembly();
                if (entryAssembly != null)
                {
                    path = Path.GetDirectoryName(entryAssembly.Location);
                }
            }
            else
            {
                path = Path.GetDirectoryName(assembly.Location);
            }

            path = Path.Combine(path, sRelativePath);
            return path;
        }
        /// <summary>
        /// Deletes only the files directly inside path and leaves subfolders alone. Each failed
        /// delete is skipped, and a missing directory or invalid path makes the whole call do
        /// nothing.
        /// </summary>
        public static void ClearDirectory(string path)
        {
            try
            {
                path = Combine(null, path);
                string[] files = Directory.GetFiles(path);
                for (int i = 0; i < files.Length; i++)
                {
                    try
                    {
                        // GetFiles already returns full paths, so this Combine returns files[i]
                        // unchanged.
                        File.Delete(Path.Combine(path, files[i]));
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
    }
}
