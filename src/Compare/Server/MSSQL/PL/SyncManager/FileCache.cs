/*
 * Caches script files as collections of lines, loading them either from resources embedded in this
 * assembly or from files under a root directory. The static UseResource flag picks the source and
 * also the key form: a lowercased file name for resources, a lowercased full path for disk.
 * Changing the source, or setting a different root path, empties the cache so entries from one
 * source are not returned for the other. OpenFile loads and stores entries; FileExists and
 * IsInCache look in the cache first.
 */
using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Collections;
using System.Collections.Specialized;
using Quest.Compare.Server.MSSQL.PL.Components;
using Quest.Compare.Server.MSSQL.PL.Interfaces;

namespace Quest.Compare.Server.MSSQL.PL.SyncManager
{
	/// <summary>
	/// Cache of scripts.
	/// </summary>
	public abstract class FileCache
	{
        private static Hashtable m_cache;
        private static string m_rootPath;
        private static bool m_useResource;
        static FileCache()
        {
            m_cache = null;
            m_rootPath = string.Empty;
            m_useResource = true;
            m_rootPath = Path.Combine(Settings.ApplicationDataRoot, @"Scripts");
            m_cache = new Hashtable();
        }
		/// <summary>
		/// Path to directory with scripts.
		/// </summary>
		public static string RootPath
		{
			get { return m_rootPath; }
			set 
			{ 
				// Setting the same path again keeps the cached entries.
				if(m_rootPath != value)
				{
					m_rootPath = value;
					m_cache.Clear();
				}
			}
		}

		/// <summary>
		/// Load cache from resource.
		/// </summary>
		public static bool UseResource
		{
			get { return m_useResource; }
			set 
			{ 
				m_useResource = value; 
				// Clears even when the value is unchanged, because the two modes build keys in
				// different forms.
				m_cache.Clear();
			}
		}

		/// <summary>
		/// Test script is in cache.
		/// </summary>
		/// <param name="fileName">File name for search.</param>
		/// <returns>True - file is in cache.</returns>
        public static bool IsInCache(string fileName)
        {
            if (UseResource)
            {
                string key = fileName.ToLower();
                return m_cache.ContainsKey(key);
            }
            else
            {
                // For example, root "C:\Data\Scripts" and "Table.Create.ts" give the key
                // "c:\data\scripts\table.create.ts".
                string key = Path.Combine(m_rootPath, fileName).ToLower();
                return m_cache.ContainsKey(key);
            }
        }

		/// <summary>
		/// Test sql script file.
		/// </summary>
		/// <param name="fileName">File name for test.</param>
		/// <returns>Return True if file found in cache, resources or on disk.</returns>
        public static bool FileExists(string fileName)
        {
            if (UseResource)
            {
                string key = fileName.ToLower();
                if (m_cache.ContainsKey(key))
                    return true;
                
                // The resource name keeps the caller's casing, while the cache key is lowercased.
                string resourceFile = Settings.RootNamespace + ".Scripts." + fileName;
                using (Stream resource = typeof(FileCache).Assembly.GetManifestResourceStream(resourceFile))
                    return resource != null;
            }
            else
            {
                string key = Path.Combine(m_rootPath, fileName).ToLower();
                if (m_cache.ContainsKey(key))
                    return true;

                return File.Exists(key);
            }
        }

		/// <summary>
		/// Open the script file and file is uploaded to cache.
		/// </summary>
		/// <param name="fileName">Name of file.</param>
		public static StringCollection OpenFile(string fileName)
        {
            if (UseResource)
            {
                string key = fileName.ToLower();
                if (m_cache.ContainsKey(key))
                    return (StringCollection)m_cache[key];

                // If the resource is missing, this empty collection is still cached and returned,
                // so resource mode never returns null, unlike disk mode.
                var lines = new StringCollection();
                string resourceFile = Settings.RootNamespace + ".Scripts." + fileName;
                using (Stream resource = typeof(FileCache).Assembly.GetManifestResourceStream(resourceFile))
                {
                    if (resource != null)
                    {
                        var buffer = new byte[resource.Length];
                        resource.Read(buffer, 0, (int)resource.Length);

                        // Byte order mark detection is on, so a leading BOM is dropped; otherwise
                        // the bytes are read as UTF-8.
                        string text = new StreamReader(new MemoryStream(buffer), Encoding.UTF8, true).ReadToEnd();
                        // Carriage returns are removed before splitting on line feeds, so
                        // "a\r\nb\r\n" gives "a", "b" and a final empty line.
                        lines.AddRange(text.Replace("\r", "").Split('\n'));
                    }
                }
                m_cache[key] = lines;
                return lines;
            }
            else
            {
                string key = Path.Combine(m_rootPath, fileName).ToLower();
                if (m_cache.ContainsKey(key))
                    return (StringCollection)m_cache[key];

                // A missing file is not cached, so a later call checks the disk again.
                if (!File.Exists(key))
                    return null;

                var lines = new StringCollection();
                using (TextReader reader = File.OpenText(key))
                {
                    while (true)
                    {
                        // ReadLine drops line endings and adds no empty entry for a trailing
                        // newline.
                        var line = reader.ReadLine();
                        if (line == null)
                            break;
                        lines.Add(line);
                    }
                    m_cache[key] = lines;
                }
                return lines;
            } 
		}

		/// <summary>
		/// Clear all records in cache.
		/// </summary>
		public static void Clear()
		{ m_cache.Clear(); }

		public static void Clear(string fileName)
		{
			// The key is built the same way as in the other methods for the current mode; removing
			// a key that is not present has no effect.
			string name;
			if(UseResource)
				name = fileName.ToLower();
			else
				name = Path.Combine(m_rootPath, fileName).ToLower();
			m_cache.Remove(name);
		}
	}
}
