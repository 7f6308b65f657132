/*
 * Static wrappers over System.IO that make a folder and write or read a whole text file; writeNew
 * replaces any existing file of that name.
 */
using System.IO;

namespace DllFile
{
    public class DllFile
    {
        public static void mkDir(string dir)
        {
            Directory.CreateDirectory(dir);
        }

        public static void writeNew(string text, string fileName)
        {
            File.WriteAllText(fileName, text);
        }

        public static string loadText(string fileName)
        {
            return File.ReadAllText(fileName);
        }
    }
}
