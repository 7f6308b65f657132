using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DllBasicStruct;
using DllDebugHelper;
using DllGetPara;
using DllImageLoad;

namespace Example
{
    /// <summary>
    /// Usage: example IMAGE DEBUGDIR. Marks two rectangles, two points and a line on IMAGE and
    /// prints the paths of the debug images written to DEBUGDIR.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string image = args[0];
            Para.debugDir = Path.GetFullPath(args[1]) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Para.debugDir);
            Para.showDebugGraph = true;

            List<Rectangle> rects = new List<Rectangle> { new Rectangle(10, 10, 40, 30), new Rectangle(60, 20, 30, 50) };
            DebugHelper.ShowRectInGraph(image, rects, "rects");

            List<POS> points = new List<POS> { new POS { X = 20, Y = 60 }, new POS { X = 70, Y = 15 } };
            DebugHelper.drawPosList(ImageUtil.FromFile(image), points, "points.png");

            List<Line> lines = new List<Line> { new Line { p1 = points[0], p2 = points[1] } };
            DebugHelper.ShowLineInGraph(ImageUtil.FromFile(image), lines, 1, 0);

            foreach (string fileName in Directory.GetFiles(Para.debugDir))
            {
                Console.WriteLine(fileName);
            }
        }
    }
}
