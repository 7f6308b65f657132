using System.IO;

namespace DllGetPara
{
    /// <summary>
    /// The global debug switches. A caller turns the debug images on and chooses their folder
    /// by setting these fields; debugDir must end with a path separator.
    /// </summary>
    public class Para
    {
        public static string debugDir = getTempDir();
        public static bool showDebugGraph = false;
        public static bool showSingleThreadDebugGraph = false;

        public static string getTempDir()
        {
            return Path.GetTempPath();
        }
    }

    public class GetPara
    {
        public static bool getShowDebugGraph()
        {
            return Para.showDebugGraph;
        }

        public static string getDebugDir()
        {
            return Para.debugDir;
        }
    }
}
