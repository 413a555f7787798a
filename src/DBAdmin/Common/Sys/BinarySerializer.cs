/*
 * Saves and loads a whole object collection to one file with BinaryFormatter. Each direction has a
 * path overload and an Assembly overload, and the Assembly overload builds a path from the
 * assembly's folder and passes it to the path overload. A null or empty path falls back to a name
 * built from the application startup folder.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace Quest.DBAdmin.Common.Sys
{
    public class BinarySerializer
    {
        public static void SerializeObjects (string sFullFilename , IEnumerable ienumerable)
        {
            // ChangeExtension on a path ending in a backslash appends ".bin", e.g. C:\App\ becomes
            // C:\App\.bin, a file named .bin in that folder.
            if (sFullFilename == null || sFullFilename == String.Empty)
                sFullFilename = Path.ChangeExtension(Application.StartupPath + @"\", "bin");
    
            IFormatter formatter = new BinaryFormatter();
            // Create replaces any existing file, and FileShare.None blocks other opens while
            // writing.
            Stream stream = new FileStream(sFullFilename, FileMode.Create, FileAccess.Write, FileShare.None);
            formatter.Serialize(stream, ienumerable);
            stream.Close();

        }
        public static void SerializeObjects(System.Reflection.Assembly assembly, IEnumerable ienumerable)
        {
            string sPath = string.Empty;

            // A null assembly falls back to the folder of the assembly that contains this code.
            if (assembly == null)
                sPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            else
                sPath = Path.GetDirectoryName(assembly.Location);

            SerializeObjects(Path.ChangeExtension(sPath + @"\", "bin"), ienumerable);

        }

        public static IEnumerable DeserializeObjects(string sFullFilename)
        {
            if (sFullFilename == null || sFullFilename == String.Empty)
                sFullFilename = Path.ChangeExtension(Application.StartupPath + @"\", "bin");

            IFormatter formatter = new BinaryFormatter();
            Stream stream = new FileStream(sFullFilename, FileMode.Open, FileAccess.Read, FileShare.Read);
            // "as" yields null when the stored graph is not IEnumerable, so callers can get null
            // rather than an exception.
            IEnumerable ienumerable = (formatter.Deserialize(stream) as IEnumerable);
            stream.Close();
            return ienumerable;

        }

        public static IEnumerable DeserializeObjects(System.Reflection.Assembly assembly)
        {
            string sPath = string.Empty;

            if (assembly == null)
                sPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            else
                sPath = Path.GetDirectoryName(assembly.Location);

            // Builds the same "<folder>\.bin" path as the matching Serialize overload, so both
            // overloads address the same file for a given assembly.
            return DeserializeObjects(Path.ChangeExtension(sPath + @"\", "bin"));
        }


    }
}
