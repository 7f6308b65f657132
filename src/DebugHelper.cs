/*
 * Draws debugging overlays (rectangles, filled boxes, points, circles, lines and short text) onto
 * images and writes them to image files, usually under the configured debug directory. Most
 * methods first check a global switch, either Para.showDebugGraph, GetPara.getShowDebugGraph() or
 * both; a few draw unconditionally, and some take a flag that forces drawing. The many "log"
 * variants share a filter on logType driven by writePhaseLog and writeDetailLog, and share the
 * file naming scheme logType_logPhase_fileId_tryId. Methods differ in who owns the image: some
 * load it from a file, some draw on the caller's bitmap in place, some draw on a clone, and
 * several dispose the bitmap they were given. The only state shared between calls is a text file
 * in the debug directory that holds a background image file name.
 */
using DllBasicStruct;
using DllGetPara;
using DllImageLoad;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DllFile;

namespace DllDebugHelper
{
    /// <summary>
    /// Stateless static helpers apart from the background-file-name slot; every method builds its
    /// own Graphics and pens, so calls on different bitmaps do not depend on each other.
    /// </summary>
    public class DebugHelper
    {
        /// <summary>
        /// Saves the bitmap as-is under a fresh GUID name and returns the full path; there is no
        /// debug-switch check, so it always writes.
        /// </summary>
        public static string save(Bitmap bmp)
        {
            // Plain concatenation, so Para.debugDir must already end with a path separator for the
            // file to land inside that directory rather than beside it.
            string fileName = Para.debugDir + Guid.NewGuid() + ".jpg";
            bmp.Save(fileName);
            return fileName;
        }

        /// <param name="fileName">如果不是null,则需要保存，否则不保存</param>
        public static Bitmap drawRectangle(Bitmap originBmp, Rectangle rect, string fileName = null)
        {
            if (!Para.showDebugGraph)
            {
                return null;
            }
            // The pen is created with default width, so the outline is one pixel wide; the
            // rectangle is in the bitmap's pixel coordinates.
            Graphics g = Graphics.FromImage(originBmp);
            Pen p = new Pen(new SolidBrush(Color.Red));
            g.DrawRectangle(p, rect);
            if (fileName != null)
            {
                // Only written when a name is given; the name is appended to a fixed temp
                // directory, so it must carry its own extension.
                originBmp.Save("d:\\temp\\" + fileName);
            }
            return originBmp;
        }

        /// <summary>
        /// Loads the image from fileName, outlines rect in red, saves a copy under a GUID name in
        /// Para.debugDir and returns the loaded bitmap, which the caller then owns; passing debug =
        /// true draws even when the global switch is off.
        /// </summary>
        public static Bitmap drawRectangle(string fileName, Rectangle rect, bool debug = false)
        {
            if (!debug && !Para.showDebugGraph)
            {
                return null;
            }
            Bitmap originBmp = DllImageLoad.ImageUtil.FromFile(fileName);
            Graphics g = Graphics.FromImage(originBmp);
            Pen p = new Pen(new SolidBrush(Color.Red));
            g.DrawRectangle(p, rect);
            string newFileName = DllGetPara.Para.debugDir + Guid.NewGuid() + ".jpg";
            originBmp.Save(newFileName);

            // The generated name is random, so printing it is the only way to find the output file
            // for this call.
            System.Console.WriteLine("debug fileName:" + newFileName);
            return originBmp;
        }

        /// <summary>
        /// 保存多个列表框
        /// </summary>
        /// <param name="originBmp"></param>
        /// <param name="rectList"></param>
        public static void drawRectListInLogFile_alwayse(string fileName1, List<System.Drawing.Rectangle> rectList, string newFileName = null)
        {
            // A null source name returns before anything is loaded; a null list returns after
            // loading, so the loaded bitmap is disposed first.
            if (fileName1 == null)
            {
                return;
            }
            Bitmap originBmp = DllImageLoad.ImageUtil.FromFile(fileName1);
            if (rectList == null)
            {
                originBmp.Dispose();
                return;
            }
            Graphics g = Graphics.FromImage(originBmp);
            Pen p = new Pen(new SolidBrush(Color.SkyBlue), 3);
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle r = rectList[i];
                g.DrawRectangle(p, r);
            }
            // Default output sits next to the source with "_log.jpg" appended to the whole name,
            // e.g. "page.png" becomes "page.png_log.jpg".
            if (newFileName == null)
            {
                newFileName = fileName1 + "_log.jpg";
            }
            originBmp.Save(newFileName);
            // The bitmap is disposed here, so nothing is returned; the result exists only as the
            // saved file.
            originBmp.Dispose();
        }

        /// <summary>
        /// 这是最简单的一个保存图片的函数，将会保存，但不判断参数
        /// 如果保存一个列表框
        /// </summary>
        /// <param name="originBmp"></param>
        /// <param name="rectList"></param>
        public static string drawRectList_alwayse(int id, string fileName1, List<System.Drawing.Rectangle> rectList,
            System.Drawing.Rectangle rect1)
        {
            // The image is loaded before the null-list check, so a null list still reads the file
            // and then returns null.
            Bitmap originBmp = DllImageLoad.ImageUtil.FromFile(fileName1);
            if (rectList == null)
            {
                return null;
            }
            Graphics g = Graphics.FromImage(originBmp);
            Pen p = new Pen(new SolidBrush(Color.SkyBlue), 3);
            Pen p1 = new Pen(new SolidBrush(Color.Green), 3);
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle r = rectList[i];
                g.DrawRectangle(p, r);
            }
            // rect1 is drawn after the list, so where it overlaps a listed rectangle its green
            // outline stays visible on top.
            g.DrawRectangle(p1, rect1);

            // The directory is created first so Save does not fail on a missing folder; e.g. id 7
            // gives "7_<guid>.jpg" inside it.
            DllFile.DllFile.mkDir("d:\\temp\\showDetail\\");
            string fileName2 = "d:\\temp\\showDetail\\" + id + "_" + Guid.NewGuid() + ".jpg";
            originBmp.Save(fileName2);
            return fileName2;
        }

        /// <summary>
        /// Same drawing and naming as the file-based overload, but draws on the caller's bitmap in
        /// place, so originBmp keeps the sky-blue and green outlines after the call.
        /// </summary>
        public static string drawRectList_alwayse(int id, Bitmap originBmp, List<System.Drawing.Rectangle> rectList,
            System.Drawing.Rectangle rect1)
        {
            if (rectList == null)
            {
                return null;
            }
            Graphics g = Graphics.FromImage(originBmp);
            Pen p = new Pen(new SolidBrush(Color.SkyBlue), 3);
            Pen p1 = new Pen(new SolidBrush(Color.Green), 3);
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle r = rectList[i];
                g.DrawRectangle(p, r);
            }
            g.DrawRectangle(p1, rect1);

            DllFile.DllFile.mkDir("d:\\temp\\showDetail\\");
            string fileName2 = "d:\\temp\\showDetail\\" + id + "_" + Guid.NewGuid() + ".jpg";
            originBmp.Save(fileName2);
            return fileName2;
        }

        /// <summary>
        /// Outlines each rectangle in one-pixel red on the caller's bitmap and saves it, returning
        /// the path used; fileName2 must not be null because IndexOf is called on it.
        /// </summary>
        public static string drawRectList_alwayse(Bitmap originBmp, List<System.Drawing.Rectangle> rectList, string fileName2)
        {
            if (rectList == null)
            {
                return null;
            }
            Graphics g = Graphics.FromImage(originBmp);
            Pen p = new Pen(new SolidBrush(Color.Red));
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle r = rectList[i];
                g.DrawRectangle(p, r);
            }

            string fileName = DllGetPara.Para.debugDir + fileName2 + ".jpg";
            // A colon is taken to mean a full path such as one with a drive letter, which is then
            // used unchanged; otherwise "page3" becomes Para.debugDir + "page3.jpg".
            if (fileName2.IndexOf(":") >= 0)
            {
                fileName = fileName2;
            }
            originBmp.Save(fileName);
            return fileName;
        }
        

        /// <summary>
        /// Outlines rectangles in red on the caller's bitmap and saves it; drawing happens when the
        /// global switch is on or anywayDrawing is true, and a null list returns without drawing or
        /// saving.
        /// </summary>
        public static void drawRectList(Bitmap originBmp, List<System.Drawing.Rectangle> rectList, string fileName, bool anywayDrawing = false)
        {
            if (!DllGetPara.Para.showDebugGraph && anywayDrawing==false)
            {
                return;
            }
            if (rectList == null)
            {
                return;
            }
            Graphics g = Graphics.FromImage(originBmp);
            Pen p = new Pen(new SolidBrush(Color.Red));
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle r = rectList[i];
                g.DrawRectangle(p, r);
            }
            // fileName is only a prefix: a GUID and ".jpg" follow it, so repeated calls with the
            // same prefix produce separate files.
            originBmp.Save(DllGetPara.Para.debugDir + fileName + Guid.NewGuid() + ".jpg");
        }

        /// <summary>
        /// Loads the image, outlines each rectangle and writes "label,rate" inside it, then saves
        /// under Para.debugDir; labelList and truthRateList are read at the same index as rectList,
        /// so both must have at least rectList.Count items.
        /// </summary>
        public static void drawRectList(string imgFileName, List<System.Drawing.Rectangle> rectList, string fileName, List<string> labelList, List<float> truthRateList, bool showDebugGraph = false)
        {
            // The file is loaded before the switch check, so it is read even when nothing will be
            // drawn and is then disposed.
            Bitmap originBmp = DllImageLoad.ImageUtil.FromFile(imgFileName);
            if (!showDebugGraph && !Para.showDebugGraph)
            {
                originBmp.Dispose();
                return;
            }
            Graphics g = Graphics.FromImage(originBmp);
            Font drawFont = new Font("宋体", 12);
            Brush drawBrush = new SolidBrush(Color.Green);
            Pen p = new Pen(new SolidBrush(Color.Red));
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle r = rectList[i];
                string s1 = labelList[i] + "," + truthRateList[i];
                g.DrawRectangle(p, r);
                // The rectangle is used as the text layout box, so the label is placed starting at
                // its top-left corner and wraps within its width.
                g.DrawString(s1, drawFont, drawBrush, r);
            }
            // fileName is appended without any suffix, so the caller supplies the extension; the
            // same name overwrites the previous file.
            originBmp.Save(Para.debugDir + fileName);
        }

        /// <summary>
        /// Like the labelled overload without text; a null rectList is allowed and simply saves an
        /// unmarked copy of the image.
        /// </summary>
        public static void drawRectList(string imgFileName, List<System.Drawing.Rectangle> rectList, string fileName, bool showDebugGraph = false)
        {
            Bitmap originBmp = DllImageLoad.ImageUtil.FromFile(imgFileName);
            if (!showDebugGraph && !Para.showDebugGraph)
            {
                originBmp.Dispose();
                return;
            }
            Graphics g = Graphics.FromImage(originBmp);
            Pen p = new Pen(new SolidBrush(Color.Red));
            if (rectList != null)
            {
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle r = rectList[i];
                    g.DrawRectangle(p, r);
                }
            }
            // Unlike most methods here, this writes under Para.getTempDir() rather than
            // Para.debugDir.
            originBmp.Save(Para.getTempDir() + fileName);
        }

        /// <summary>
        /// Marks each position with a 4x4 red square on the caller's bitmap and saves it under
        /// Para.debugDir + fileName; posList must be non-null.
        /// </summary>
        public static void drawPosList(Bitmap originBmp, List<POS> posList, string fileName)
        {
            if (!Para.showDebugGraph)
            {
                return;
            }
            Graphics g = Graphics.FromImage(originBmp);
            Pen p = new Pen(new SolidBrush(Color.Red));
            for (int i = 0; i < posList.Count; i++)
            {
                POS pos = posList[i];
                // Coordinates are truncated before centring: a position (10.7, 20.2) becomes (10,
                // 20), giving a square from (8, 18) to (12, 22).
                Rectangle r = new Rectangle((int)pos.X - 2, (int)pos.Y - 2, 4, 4);
                g.DrawRectangle(p, r);
            }
            originBmp.Save(Para.debugDir + fileName);
        }

        /// <summary>
        /// Marks a single position with the same 4x4 square, in place and without saving; returns
        /// the same bitmap, or null when the global switch is off.
        /// </summary>
        public static Bitmap drawPOS(Bitmap originBmp, POS pos)
        {
            if (!Para.showDebugGraph)
            {
                return null;
            }
            Graphics g = Graphics.FromImage(originBmp);
            Pen p = new Pen(new SolidBrush(Color.Red));
            Rectangle r = new Rectangle((int)pos.X - 2, (int)pos.Y - 2, 4, 4);
            g.DrawRectangle(p, r);
            return originBmp;
        }

        /// <summary>
        /// Loads the image, draws one red line between the two endpoints and saves it under a fixed
        /// temp file name, so each call overwrites the previous output.
        /// </summary>
        public static Bitmap drawLine(string fileName, Line l)
        {
            if (!Para.showDebugGraph)
            {
                return null;
            }
            Bitmap originBmp = DllImageLoad.ImageUtil.FromFile(fileName);
            Graphics g = Graphics.FromImage(originBmp);
            Pen p = new Pen(new SolidBrush(Color.Red));
            g.DrawLine(p, l.p1.toPoint(), l.p2.toPoint());
            originBmp.Save("d:\\temp\\bookMarign.jpg");
            return originBmp;
        }

        /// <summary>
        /// 传入一个线段列表，输出到图片上
        /// </summary>
        /// <param name="lineList"></param>
        /// <param name="originBmp"></param>
        /// <param name="fileName"></param>
        public static Bitmap drawLineListNoDebugCondition(List<Line> lineList, Bitmap originBmp, string fileName, bool fillBlackGround = true)
        {
            Graphics g = Graphics.FromImage(originBmp);
            if (fillBlackGround)
            {
                g.FillRectangle(new SolidBrush(Color.Black), 0, 0, originBmp.Width, originBmp.Height);
            }
            Random r = new Random();
            // The counter only advances at the bottom, so a rejected colour retries the same line
            // instead of skipping it.
            for (int i = 0; i < lineList.Count; )
            {
                int a = 255;
                // Next(255) yields 0..254, so the sum ranges 0..762; a colour is kept only if the
                // sum is at least 500, e.g. (200, 180, 130) = 510 is kept while (100, 200, 150) =
                // 450 is redrawn, keeping lines visible on black.
                int R = r.Next(255);
                int G = r.Next(255);
                int B = r.Next(255);
                if ((R + G + B) < 500)
                {
                    continue;
                }
                Color c = Color.FromArgb(a, R, G, B);
                Pen p = new Pen(new SolidBrush(c));
                Line l = lineList[i];
                // Null lines or lines with a null endpoint are skipped, but still consume a colour
                // and advance the counter, so the loop always ends after lineList.Count lines.
                if (l != null && l.p1 != null && l.p2 != null)
                {
                    g.DrawLine(p, l.p1.toPoint(), l.p2.toPoint());
                }
                i++;
            }
            originBmp.Save(Para.debugDir + fileName + Guid.NewGuid().ToString() + ".jpg");
            return originBmp;
        }
        /// <summary>
        /// Fills every rectangle of rectStringList with one solid colour on the bitmap passed by
        /// reference; the result stays in originBmp and is not saved to a file.
        /// </summary>
        public static void drawRectStringList(int seed, List<RectString> rectStringList, ref Bitmap originBmp, string fileName)
        {
            // Seeding with seed makes the colour repeatable: the same seed always gives the same
            // colour, so different seeds can tell groups apart across calls.
            Random r = new Random(seed);
            int a = 255;
            int R;
            int G;
            int B;
            // Same brightness rule as the line methods (sum of channels at least 500), but chosen
            // once before the loop, so all rectangles in this call share it.
            do
            {
                R = r.Next(255);
                G = r.Next(255);
                B = r.Next(255);
            }
            while ((R + G + B) < 500);
            Graphics g = Graphics.FromImage(originBmp);
            for (int i = 0; i < rectStringList.Count; i++)
            {
                Color c = Color.FromArgb(a, R, G, B);
                Brush b = new SolidBrush(c);
                Rectangle rect = rectStringList[i].rect;
                g.FillRectangle(b, rect);
            }
        }
        /// <summary>
        /// Same drawing as drawLineListNoDebugCondition, but only when both Para.showDebugGraph and
        /// GetPara.getShowDebugGraph() are true; otherwise returns null without touching the
        /// bitmap.
        /// </summary>
        public static Bitmap drawLineList(List<Line> lineList, Bitmap originBmp, string fileName,
            bool fillBlackGround = true)
        {
            if (!Para.showDebugGraph)
            {
                return null;
            }
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return null;
            }
            Graphics g = Graphics.FromImage(originBmp);
            if (fillBlackGround)
            {
                g.FillRectangle(new SolidBrush(Color.Black), 0, 0, originBmp.Width, originBmp.Height);
            }
            Random r = new Random();
            for (int i = 0; i < lineList.Count;)
            {
                int a = 255;
                int R = r.Next(255);
                int G = r.Next(255);
                int B = r.Next(255);
                if ((R + G + B) < 500)
                {
                    continue;
                }
                Color c = Color.FromArgb(a, R, G, B);
                Pen p = new Pen(new SolidBrush(c));
                Line l = lineList[i];
                if (l != null && l.p1 != null && l.p2 != null)
                {
                    g.DrawLine(p, l.p1.toPoint(), l.p2.toPoint());
                }
                i++;
            }
            originBmp.Save(Para.debugDir + fileName + Guid.NewGuid().ToString() + ".jpg");
            return originBmp;
        }

        /// <summary>
        /// Lock object for writes to the background-file-name text file.
        /// </summary>
        static string backGroundFileNameLock = "";
        /// <summary>
        /// Stores a background image file name in backGroundFileName.txt in the debug directory, so
        /// later code can fetch it through getDebugBackGroundFileName without passing it along.
        /// </summary>
        public static void setDebugBackGroundFileName(string backGroundFileName)
        {
            // Serialises concurrent writers within this process so two threads do not write the
            // file at the same time.
            lock (backGroundFileNameLock)
            {
                string debugFile = DllGetPara.GetPara.getDebugDir() + "backGroundFileName.txt";
                DllFile.DllFile.writeNew(backGroundFileName, debugFile);
            }
        }
        /// <summary>
        /// Reads back whatever text setDebugBackGroundFileName last stored in the shared file.
        /// </summary>
        public static string getDebugBackGroundFileName()
        {
            string debugFile = DllGetPara.GetPara.getDebugDir() + "backGroundFileName.txt";
            return DllFile.DllFile.loadText(debugFile);
        }
        /// <summary>
        /// Copies chinese64 onto a fresh 64x64 canvas, draws the line in red and saves it as id +
        /// ".bmp" in a fixed temp directory; the source is drawn at the origin, so anything beyond
        /// 64x64 is cut off.
        /// </summary>
        public static void ShowLineInImage(Line l, Bitmap chinese64, string id)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            Bitmap bmp2 = new Bitmap(64, 64);
            Graphics g = Graphics.FromImage(bmp2);
            Brush b2 = new SolidBrush(Color.Red);
            Pen p2 = new Pen(b2);
            g.DrawImage(chinese64, new Point(0, 0));
            g.DrawLine(p2, l.p1.toPoint(), l.p2.toPoint());
            bmp2.Save("d:\\temp\\" + id + ".bmp");
        }

        /// <summary>
        /// List form of the above: all lines go onto the same 64x64 canvas in red; list and each
        /// line's endpoints must be non-null.
        /// </summary>
        public static void ShowLineInImage(List<Line> list, Bitmap chinese64, string id)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            Bitmap bmp2 = new Bitmap(64, 64);
            Graphics g = Graphics.FromImage(bmp2);
            Brush b2 = new SolidBrush(Color.Red);
            Pen p2 = new Pen(b2);
            g.DrawImage(chinese64, new Point(0, 0));
            for (int i = 0; i < list.Count; i++)
            {
                Line l = list[i];
                g.DrawLine(p2, l.p1.toPoint(), l.p2.toPoint());
            }
            bmp2.Save("d:\\temp\\" + id + ".bmp");
        }

        /// <summary>
        /// Draws red lines on a new black canvas of the given size and saves it in a fixed temp
        /// directory under fileName; there is no debug-switch check, so it always writes.
        /// </summary>
        public static void ShowLine(List<Line> list, int width, int height, string fileName)
        {
            Bitmap bmp2 = new Bitmap(width,height);
            Graphics g = Graphics.FromImage(bmp2);
            g.FillRectangle(new SolidBrush(Color.Black),new Rectangle(0,0,width,height));
            Brush b2 = new SolidBrush(Color.Red);
            Pen p2 = new Pen(b2);
            for (int i = 0; i < list.Count; i++)
            {
                Line l = list[i];
                g.DrawLine(p2, l.p1.toPoint(), l.p2.toPoint());
            }
            bmp2.Save("d:\\temp\\"+fileName);
        }
        /// <summary>
        /// Writes one debug image per inner rectangle list, using the list index as fileid, with
        /// logType "after" and logPhase "arrangeLineList".
        /// </summary>
        public static void showColRectList(List<List<Rectangle>> arrangeRectList, string debugFileName)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            string debugDir = DllGetPara.GetPara.getDebugDir();

            for (int i = 0; i < arrangeRectList.Count; i++)
            {
                List<Rectangle> rectList = arrangeRectList[i];
                // This calls the nine-argument ShowRectInGraph with writePhaseLog true, which
                // passes "after"; e.g. index 3 gives a name like "after_arrangeLineList_0003_1_<7
                // chars>.png" in the debug directory.
                DebugHelper.ShowRectInGraph(debugFileName, rectList, "after", "arrangeLineList", i, 1, true, false, debugDir);
            }

        }
        /// <summary>
        /// Draws a red circle around each point on the caller's bitmap and saves it as PNG; the
        /// bitmap is disposed at the end, so the caller must not use it afterwards.
        /// </summary>
        public static void ShowSystemDrawingPointInGraph(Bitmap img, List<System.Drawing.Point> pointList, string logType, string logPhase, int fileid, int tryId,
        bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            // Log filter shared by many methods: with writePhaseLog only "during " (with its
            // trailing space) is skipped; with writeDetailLog only "after" and "before" are
            // skipped; with both flags, all three are skipped; with neither, nothing is written.
            // E.g. (true, false, "after") is drawn, (true, true, "after") is not.
            if (writePhaseLog && logType == "during ")
                return;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return;
            }
            // PadLeft gives at least four digits without truncating: 7 becomes "0007", 12345 stays
            // "12345", so names sort by file id.
            string fileId = fileid.ToString().PadLeft(4, '0');
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < pointList.Count; i++)
            {
                System.Drawing.Point pos = pointList[i];
                int x = pos.X - 3;
                int y = pos.Y - 3;
                // A 6x6 box starting three pixels up and left of the point makes a full 360-degree
                // circle of diameter 6 centred on it.
                g.DrawArc(p, x, y, 6, 6, 0, 360);
            }
            // Name pattern logType_logPhase_fileId_tryId.png; the same four values overwrite the
            // earlier file.
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".png";
            g.Dispose();
            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();
        }
        /// <summary>
        /// 在图中显示一些点
        /// </summary>
        /// <param name="backImg"></param>
        /// <param name="pointList"></param>
        /// <param name="logType"></param>
        /// <param name="logPhase"></param>
        /// <param name="fileid"></param>
        /// <param name="tryId"></param>
        public static void ShowCircleInGraph(Bitmap img, List<POS> pointList, string logType, string logPhase, int fileid, int tryId,
            bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            if (writePhaseLog && logType == "during ")
                return;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return;
            }
            string fileId = fileid.ToString().PadLeft(4, '0');
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < pointList.Count; i++)
            {
                POS pos = pointList[i];
                int x = (int)pos.posX - 3;
                int y = (int)pos.posY - 3;
                g.DrawArc(p, x, y, 6, 6, 0, 360);
            }
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".png";
            g.Dispose();
            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();
        }
        /// <summary>
        /// 在图中显示一些单颗星
        /// </summary>
        /// <param name="backImg"></param>
        /// <param name="pointList"></param>
        /// <param name="logType"></param>
        /// <param name="logPhase"></param>
        /// <param name="fileid"></param>
        /// <param name="tryId"></param>
        public static void ShowPointInGraph(Bitmap img, List<POS> pointList, string logType, string logPhase, int fileid, int tryId,
            bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            if (writePhaseLog && logType == "during ")
                return;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return;
            }
            string fileId = fileid.ToString().PadLeft(4, '0');
            for (int i = 0; i < pointList.Count; i++)
            {
                POS pos = pointList[i];
                int x = (int)pos.posX;
                int y = (int)pos.posY;
                // SetPixel throws when the point lies outside the bitmap, so every position must
                // be within its width and height.
                img.SetPixel(x, y, Color.Red);
            }
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".png";
            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();
        }
        /// <summary>
        /// Loads the background, draws rectlist in red, the node's rectangle in green, its direct
        /// children in blue and the node's rectangle as gold text at the top-left, then saves;
        /// node.childList must be non-null.
        /// </summary>
        public static void showSubTree(string backGroundFileName, List<Rectangle> rectlist, FamilyTreeNode node, string logType, string logPhase, int fileid, int tryId,
      bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            if (writePhaseLog && logType == "during ")
                return;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return;
            }
            string fileId = fileid.ToString().PadLeft(4, '0');
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics graph = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle r = rectlist[i];
                graph.DrawRectangle(p, r);
            }
            p = new Pen(System.Drawing.Color.Green);
            graph.DrawRectangle(p, node.rect);

            p = new Pen(System.Drawing.Color.Blue);
            // Children are drawn after the node, so where a child shares an edge with its parent
            // the blue outline covers the green one.
            for (int i = 0; i < node.childList.Count; i++)
            {
                FamilyTreeNode child = node.childList[i];
                graph.DrawRectangle(p, child.rect);
            }
            Font drawFont = new Font("宋体", 16);
            Brush drawBrush = new SolidBrush(Color.Gold);
            graph.DrawString(node.rect.ToString(), drawFont, drawBrush, 1, 1);
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".jpg";
            graph.Dispose();
            img.Save(saveFileName);
            img.Dispose();
        }
        /// <summary>
        /// File-based form of ShowCircleInGraph: loads the background from backGroundFileName, so
        /// no caller bitmap is changed or disposed.
        /// </summary>
        public static void ShowPointInGraph(string backGroundFileName, List<POS> pointList, string logType, string logPhase, int fileid, int tryId,
          bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            if (writePhaseLog && logType == "during ")
                return;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return;
            }
            string fileId = fileid.ToString().PadLeft(4, '0');
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < pointList.Count; i++)
            {
                POS pos = pointList[i];
                int x = (int)pos.posX - 3;
                int y = (int)pos.posY - 3;
                g.DrawArc(p, x, y, 6, 6, 0, 360);
            }
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".jpg";
            g.Dispose();
            img.Save(saveFileName);
            img.Dispose();
        }
        /// <summary>
        /// Same as the POS file-based overload but for System.Drawing.Point, with no truncation
        /// needed.
        /// </summary>
        public static void ShowrSystemDrawingPointInGraph(string backGroundFileName, List<System.Drawing.Point> pointList, string logType, string logPhase, int fileid, int tryId,
      bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            if (writePhaseLog && logType == "during ")
                return;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return;
            }
            string fileId = fileid.ToString().PadLeft(4, '0');
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < pointList.Count; i++)
            {
                System.Drawing.Point pos = pointList[i];
                int x = pos.X - 3;
                int y = pos.Y - 3;
                g.DrawArc(p, x, y, 6, 6, 0, 360);
            }
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".jpg";
            g.Dispose();
            img.Save(saveFileName);
            img.Dispose();
        }
        /// <summary>
        /// Draws red lines on a clone of backImg, so the caller's bitmap stays unchanged; with the
        /// defaults the file is "0001_0.png" in Para.debugDir, overwritten by each call with the
        /// same ids.
        /// </summary>
        public static void ShowLineInGraph(Bitmap backImg, List<Line> lineList, int fileid = 1, int tryId = 0)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            string debugDir = Para.debugDir;
            string fileId = fileid.ToString().PadLeft(4, '0');

            Image img = backImg.Clone() as Bitmap;
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < lineList.Count; i++)
            {
                Line l = lineList[i];
                g.DrawLine(p, l.p1.X, l.p1.Y, l.p2.X, l.p2.Y);
            }
            string saveFileName = debugDir + fileId + "_" + tryId + ".png";
            g.Dispose();
            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();
        }
        /// <summary>
        /// File-based line overlay using the shared log filter and naming scheme, saved as PNG.
        /// </summary>
        public static void ShowLineInGraph(string backGroundFileName, List<Line> lineList, string logType, string logPhase, int fileid, int tryId,
            bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            if (writePhaseLog && logType == "during ")
                return;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return;
            }
            string fileId = fileid.ToString().PadLeft(4, '0');
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < lineList.Count; i++)
            {
                Line l = lineList[i];
                g.DrawLine(p, l.p1.X, l.p1.Y, l.p2.X, l.p2.Y);
            }
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".png";
            g.Dispose();
            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();
        }

        /// <summary>
        /// Outlines only the rect of each RectPosList, not its positions; the count line is printed
        /// before the log filter, so it appears even when no image is written.
        /// </summary>
        public static void ShowRectPointListInGraph(string backGroundFileName, List<RectPosList> rectlist, string logType, string logPhase, int fileid, int tryId,
        bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            Console.WriteLine(logPhase + " " + logType + " rectlist count:" + rectlist.Count);
            if (writePhaseLog && logType == "during ")
                return;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return;
            }
            string fileId = fileid.ToString().PadLeft(4, '0');
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < rectlist.Count; i++)
            {
                RectPosList rr = rectlist[i];
                g.DrawRectangle(p, rr.rect);
            }
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".png";
            g.Dispose();
            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();
        }
        /// <summary>
        /// Like the specialRect form of ShowRectInGraph but without the global switch check;
        /// returns the saved path, or null when the log filter skips the call.
        /// </summary>
        public static  string genRectInGraph(string backGroundFileName, List<Rectangle> rectlist, string logType, string logPhase, int fileid, int tryId,
      bool writePhaseLog, bool writeDetailLog, string debugDir, Rectangle specialRect)
        {
            Console.WriteLine(logPhase + " " + logType + " rectlist count:" + rectlist.Count);
            if (writePhaseLog && logType == "during ")
                return null;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return null;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return null;
            }
            string fileId = fileid.ToString().PadLeft(4, '0');
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle rr = rectlist[i];
                g.DrawRectangle(p, rr);
            }
            // The highlighted rectangle is drawn last with a three-pixel green pen so it stands
            // out over the one-pixel red outlines.
            Pen p1 = new Pen(System.Drawing.Color.Green, 3);
            g.DrawRectangle(p1, specialRect);

            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".png";
            g.Dispose();
            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();
            return saveFileName;
        }
        /// <summary>
        /// Outlines rectangles on the caller's bitmap and saves only when objFileName is non-null;
        /// the bitmap is disposed in both cases, so it is consumed by this call.
        /// </summary>
        public static void genRectInGraph(Bitmap img, List<Rectangle> rectlist,  string objFileName)
        {
            string debugDir = Para.debugDir;
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle r = rectlist[i];
                g.DrawRectangle(p, r);
            }
            if (objFileName != null)
            {
                string saveFileName1 = debugDir + objFileName + ".jpg";
                img.Save(saveFileName1, System.Drawing.Imaging.ImageFormat.Png);
            }
            g.Dispose();
            img.Dispose();
        }
        /// <summary>
        /// Same as genRectInGraph for a bitmap but gated by GetPara.getShowDebugGraph(); when the
        /// switch is off the bitmap is left undisposed and unchanged.
        /// </summary>
        public static void ShowRectInGraph(System.Drawing.Bitmap img,List<System.Drawing.Rectangle> rectlist,  string objFileName)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            string debugDir = Para.debugDir;
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle r = rectlist[i];
                g.DrawRectangle(p, r);
            }
            if (objFileName != null)
            {
                string saveFileName1 = debugDir + objFileName + ".png";
                img.Save(saveFileName1, System.Drawing.Imaging.ImageFormat.Png);
            }
            g.Dispose();
            img.Dispose();
        }

        /// <summary>
        /// Loads the background file, outlines the rectangles and saves to Para.debugDir +
        /// objFileName + ".png" when a name is given.
        /// </summary>
        public static void ShowRectInGraph(string backGroundFileName, List<Rectangle> rectlist, string objFileName)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            string debugDir = Para.debugDir;
         
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle r = rectlist[i];
                g.DrawRectangle(p, r);
            }
            if (objFileName != null)
            {
                string saveFileName1 = debugDir + objFileName + ".png";
                img.Save(saveFileName1, System.Drawing.Imaging.ImageFormat.Png);
            }
            g.Dispose();
            img.Dispose();
        }

        /// <summary>
        /// 特意画出一个矩形，和一般矩形颜色不同，用来看样子
        /// </summary>
        /// <param name="backGroundFileName"></param>
        /// <param name="rectlist"></param>
        /// <param name="logType"></param>
        /// <param name="logPhase"></param>
        /// <param name="fileid"></param>
        /// <param name="tryId"></param>
        /// <param name="writePhaseLog"></param>
        /// <param name="writeDetailLog"></param>
        /// <param name="debugDir"></param>
        /// <param name="specialRect"></param>
        public static string ShowRectInGraph(string backGroundFileName, List<Rectangle> rectlist, string logType, string logPhase, int fileid, int tryId,
            bool writePhaseLog, bool writeDetailLog, string debugDir, Rectangle specialRect)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return "";
            }
            Console.WriteLine(logPhase + " " + logType + " rectlist count:" + rectlist.Count);
            if (writePhaseLog && logType == "during ")
                return null;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return null;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return null;
            }
            string fileId = fileid.ToString().PadLeft(4, '0');
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle rr = rectlist[i];
                g.DrawRectangle(p, rr);
            }
            Pen p1 = new Pen(System.Drawing.Color.Green, 3);
            g.DrawRectangle(p1, specialRect);

            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".png";
            g.Dispose();
            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();
            return saveFileName;
        }

        /// <summary>
        /// No global switch check; a null rectlist returns null before anything is printed or
        /// loaded.
        /// </summary>
        public static string GenRectInGraph(string backGroundFileName, List<Rectangle> rectlist, string logType, string logPhase, int fileid, int tryId,
    bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            if (rectlist == null)
            {
                return null;
            }
            Console.WriteLine(logPhase + " " + logType + " rectlist count:" + rectlist.Count);
            if (writePhaseLog && logType == "during ")
                return null;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return null;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return null;
            }
            string fileId = fileid.ToString().PadLeft(4, '0');
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle rr = rectlist[i];
                g.DrawRectangle(p, rr);
            }
            // The first seven GUID characters make names unique across calls with the same ids,
            // e.g. "after_merge_0002_5_1a2b3c4.png".
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId +"_"+Guid.NewGuid().ToString().Substring(0,7)+ ".png";
            g.Dispose();
            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();
            return saveFileName;
        }

        /// <summary>
        /// 与GenRectInGraph相同，但是先判断是否显示调试图
        /// 此种情况下注意返回的null问题
        /// </summary>
        /// <param name="backGroundFileName"></param>
        /// <param name="rectlist"></param>
        /// <param name="logType"></param>
        /// <param name="logPhase"></param>
        /// <param name="fileid"></param>
        /// <param name="tryId"></param>
        /// <param name="writePhaseLog"></param>
        /// <param name="writeDetailLog"></param>
        /// <param name="debugDir"></param>
        /// <returns></returns>
        public static string ShowRectInGraph(string backGroundFileName, List<Rectangle> rectlist, string logType, string logPhase, int fileid, int tryId,
            bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            // Turning writeDetailLog off when writePhaseLog is set means "after" and "before" are
            // always drawn in phase mode, and only "during " is filtered.
            if (writePhaseLog)
                writeDetailLog = false;
            if (DllGetPara.GetPara.getShowDebugGraph() == false)
            {
                return "";
            }
            if(rectlist == null)
            {
                return null;
            }
            Console.WriteLine(logPhase + " " + logType + " rectlist count:" + rectlist.Count);
            if (writePhaseLog && logType == "during ")
                return null;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return null;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return null;
            }
            string fileId = fileid.ToString().PadLeft(4, '0');
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle rr = rectlist[i];
                g.DrawRectangle(p, rr);
            }
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + "_" + Guid.NewGuid().ToString().Substring(0, 7) + ".png";
            g.Dispose();
            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();
            return saveFileName;
        }

        /// <summary>
        /// Outlines rectangles on a loaded image and saves it under a short random name in
        /// Para.debugDir with no switch or filter; null rectlist returns null.
        /// </summary>
        public static string genDebugGraph(string backGroundFileName, List<Rectangle> rectlist)
        {
            string debugDir = Para.debugDir;
            if (rectlist == null)
            {
                return null;
            }
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle rr = rectlist[i];
                g.DrawRectangle(p, rr);
            }
            string saveFileName = debugDir + Guid.NewGuid().ToString().Substring(0, 7) + ".jpg";
            g.Dispose();
            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();
            return saveFileName;
        }

        /// <summary>
        /// Draws on a clone, saves it under a GUID name in debugDir and returns that clone, which
        /// the caller then owns; img1 itself is not changed, and a null img1 returns null.
        /// </summary>
        public static Bitmap genRectGraph(Bitmap img1, List<Rectangle> rectlist, Color color, string debugDir)
        {
            if(img1 == null)
            {
                return null;
            }
            Bitmap img = img1.Clone() as Bitmap;
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(color);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle r = rectlist[i];
                g.DrawRectangle(p, r);
            }
            string saveFileName = debugDir + Guid.NewGuid().ToString() + ".png";

            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            g.Dispose();
            return img;
        }


        /// <summary>
        /// Same as the colour-taking ShowRectInGraph but controlled by
        /// Para.showSingleThreadDebugGraph instead of the general switch.
        /// </summary>
        public static Bitmap ShowRectInGraph_SingleThread(Bitmap img1, List<Rectangle> rectlist, string logType,
            string logPhase, int fileid, int tryId, Color color, string debugDir)
        {
            if (!Para.showSingleThreadDebugGraph)
            {
                return null;
            }
            if(img1 == null)
            {
                return null;
            }
            Bitmap img = img1.Clone() as Bitmap;
            string fileId = fileid.ToString().PadLeft(4, '0');
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(color);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle r = rectlist[i];
                g.DrawRectangle(p, r);
            }
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + "_" + Guid.NewGuid().ToString()
                + ".png";

            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            g.Dispose();
            return img;

        }


        /// <summary>
        /// Outlines the rectangles in the given colour on a clone, saves it with a full GUID suffix
        /// and returns the clone; returns null when the switch is off or img1 is null.
        /// </summary>
        public static Bitmap ShowRectInGraph(Bitmap img1, List<Rectangle> rectlist, string logType, string logPhase, int fileid, int tryId, Color color, string debugDir)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return null;
            }
            if(img1 == null)
            {
                return null;
            }
            Bitmap img = img1.Clone() as Bitmap;
            string fileId = fileid.ToString().PadLeft(4, '0');
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(color);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle r = rectlist[i];
                g.DrawRectangle(p, r);
            }
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + "_" + Guid.NewGuid().ToString()
                + ".png";

            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            g.Dispose();
            return img;
        }

        /// <summary>
        /// Fills each rectangle solidly in the given colour on the caller's bitmap, saves it and
        /// returns the same bitmap; it is not disposed here.
        /// </summary>
        public static Bitmap fillRectInGraph(Bitmap img, List<Rectangle> rectlist, string logType, string logPhase, int fileid, int tryId, Color color, string debugDir)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return null;
            }
            string fileId = fileid.ToString().PadLeft(4, '0');
            Graphics g = Graphics.FromImage(img);
            Brush b = new SolidBrush(color);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle r = rectlist[i];
                g.FillRectangle(b, r);
            }
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".png";

            g.Dispose();
            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            return img;
        }

        /// <summary>
        /// 这是在一个真实图片上显示一个或者多个矩形，矩形被标记为指定颜色，直接修改输入img
        /// 输出到文件为 logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".png";
        /// </summary>
        /// <param name="img"></param>
        /// <param name="rectlist"></param>
        /// <param name="logType"></param>
        /// <param name="logPhase"></param>
        /// <param name="fileid"></param>
        /// <param name="tryId"></param>
        /// <param name="color"></param>
        /// <param name="debugDir"></param>
        public static Bitmap FillRectInGraph(Bitmap img, List<Rectangle> rectlist, string logType, string logPhase, int fileid, int tryId, Color color, string debugDir)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return null;
            }
            string fileId = fileid.ToString().PadLeft(4, '0');
            Graphics g = Graphics.FromImage(img);
            Brush b = new SolidBrush(color);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle r = rectlist[i];
                // Each rectangle grows by five pixels on every side: (10, 20, 30, 40) becomes (5,
                // 15, 40, 50); GDI+ clips any part outside the bitmap.
                Rectangle r1 = new Rectangle(r.X - 5, r.Y - 5, r.Width + 10, r.Height + 10);
                g.FillRectangle(b, r1);
            }
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".png";

            g.Dispose();
            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            return img;
        }

        /// <summary>
        /// 调试显示一个矩形
        /// </summary>
        /// <param name="img"></param>
        /// <param name="rect"></param>
        public static System.Drawing.Bitmap ShowRectInGraph(Bitmap img, System.Drawing.Rectangle rect, int fileid, int tryId, string debugDir, System.Drawing.Rectangle rect2 = default(System.Drawing.Rectangle))
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return null;
            }
            string fileId = fileid.ToString().PadLeft(4, '0');
            Image img1 = img.Clone() as Bitmap;
            Graphics g = Graphics.FromImage(img1);
            Pen p = new Pen(System.Drawing.Color.Green);
            g.DrawRectangle(p, rect);
            // When rect2 is left at its default it is the empty rectangle (0, 0, 0, 0).
            g.DrawRectangle(p, rect2);
            string saveFileName = debugDir + "rect" + fileId + "_" + tryId + ".png";

            g.Dispose();
            img1.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img1.Dispose();
            return img;
        }
        /// <summary>
        /// Draws the list in red, rect1 in three-pixel green with its own text at the top-left, and
        /// saves under the shared log naming scheme.
        /// </summary>
        public static void ShowSingleRectInGraph(string backGroundFileName, List<Rectangle> rectlist, Rectangle rect1, string logType, string logPhase, int fileid, int tryId,
     bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            if (writePhaseLog && logType == "during ")
                return;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return;
            }
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle rr = rectlist[i];
                g.DrawRectangle(p, rr);
            }
            p = new Pen(System.Drawing.Color.Green);
            p.Width = 3;
            g.DrawRectangle(p, rect1);
            Font drawFont = new Font("宋体", 24);
            Brush drawBrush = new SolidBrush(Color.Gold);
            g.DrawString(rect1.ToString(), drawFont, drawBrush, new System.Drawing.Point(2, 2));
            string fileId = fileid.ToString().PadLeft(4, '0');
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".png";
            g.Dispose();
            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();

        }
        /// <summary>
        /// Outlines the list in red, rect1 and rect2 in four-pixel blue and newRect in green, then
        /// saves to a fixed debug folder named by tryId; no switch check, and img is disposed at
        /// the end.
        /// </summary>
        public static void ShowThreeCombineRectInGraph(Image img, List<Rectangle> rectlist, Rectangle newRect, Rectangle rect1, Rectangle rect2, int tryId)
        {
            // The text is captured before newRect is enlarged, so it shows the original rectangle,
            // not the drawn one.
            string msg = newRect.ToString();
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            if (rectlist != null)
            {
                for (int i = 0; i < rectlist.Count; i++)
                {
                    Rectangle rr = rectlist[i];
                    g.DrawRectangle(p, rr);
                }
            }
            p = new Pen(System.Drawing.Color.Blue);
            p.Width = 4;
            g.DrawRectangle(p, rect1);
            p = new Pen(System.Drawing.Color.Blue);
            p.Width = 4;
            g.DrawRectangle(p, rect2);
            p = new Pen(System.Drawing.Color.Green);
            p.Width = 4;
            // newRect is grown by two pixels on each side, e.g. (10, 10, 20, 20) becomes (8, 8,
            // 24, 24), so the green outline surrounds rect1 and rect2 instead of covering their
            // edges.
            newRect.X = newRect.X - 2;
            newRect.Y = newRect.Y - 2;
            newRect.Width = newRect.Width + 4;
            newRect.Height = newRect.Height + 4;
            // GraphicsUnit.Pixel makes the text 16 pixels tall whatever the image resolution.
            Font drawFont = new Font("宋体", 16, GraphicsUnit.Pixel);
            g.DrawRectangle(p, newRect);
            g.DrawString(msg, drawFont, new SolidBrush(Color.Red), 1, 1);
            string saveFileName = "d:\\temp\\debug\\" + tryId + ".png";
            g.Dispose();

            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();

        }
        /// <summary>
        /// File-based, gated form of the method above using the shared log filter and naming
        /// scheme; the loaded image is disposed after saving.
        /// </summary>
        public static void ShowThreeCombineRectInGraph(string backGroundFileName, List<Rectangle> rectlist, Rectangle newRect, Rectangle rect1, Rectangle rect2, string logType, string logPhase, int fileid, int tryId,
      bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }
            string msg = newRect.ToString();
            if (writePhaseLog && logType == "during ")
                return;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return;
            }
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            if (rectlist != null)
            {
                for (int i = 0; i < rectlist.Count; i++)
                {
                    Rectangle rr = rectlist[i];
                    g.DrawRectangle(p, rr);
                }
            }
            p = new Pen(System.Drawing.Color.Blue);
            p.Width = 4;
            g.DrawRectangle(p, rect1);
            p = new Pen(System.Drawing.Color.Blue);
            p.Width = 4;
            g.DrawRectangle(p, rect2);
            p = new Pen(System.Drawing.Color.Green);
            p.Width = 4;
            newRect.X = newRect.X - 2;
            newRect.Y = newRect.Y - 2;
            newRect.Width = newRect.Width + 4;
            newRect.Height = newRect.Height + 4;
            Font drawFont = new Font("宋体", 16, GraphicsUnit.Pixel);
            g.DrawRectangle(p, newRect);
            g.DrawString(msg, drawFont, new SolidBrush(Color.Red), 1, 1);
            string fileId = fileid.ToString().PadLeft(4, '0');
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".png";
            g.Dispose();

            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();

        }
        /// <summary>
        /// Outlines the list in red and the two rectangles in four-pixel blue, writing distance as
        /// red text at the top-left corner.
        /// </summary>
        public static void ShowTwoCombineRectInGraph(string backGroundFileName, List<Rectangle> rectlist, Rectangle rect1, Rectangle rect2, string logType, string logPhase, int fileid, int tryId,
        bool writePhaseLog, bool writeDetailLog, string debugDir, int distance)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }

            if (writePhaseLog && logType == "during ")
                return;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return;
            }
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle rr = rectlist[i];
                g.DrawRectangle(p, rr);
            }
            p = new Pen(System.Drawing.Color.Blue);
            p.Width = 4;
            g.DrawRectangle(p, rect1);
            p = new Pen(System.Drawing.Color.Blue);
            p.Width = 4;
            g.DrawRectangle(p, rect2);
            Font drawFont = new Font("宋体", 16, GraphicsUnit.Pixel);
            g.DrawString(distance.ToString(), drawFont, new SolidBrush(Color.Red), 1, 1);
            string fileId = fileid.ToString().PadLeft(4, '0');
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryId + ".png";
            g.Dispose();

            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();

        }
        /// <summary>
        /// Draws the list in red and newRect in four-pixel green, with r1 and r2 printed as text on
        /// two lines at the top-left.
        /// </summary>
        public static void ShowCombineRectInGraph(string backGroundFileName, List<Rectangle> rectlist, Rectangle newRect, Rectangle r1, Rectangle r2, string logType, string logPhase, int fileid, int tryId,
        bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            if (!DllGetPara.GetPara.getShowDebugGraph())
            {
                return;
            }

            if (writePhaseLog && logType == "during ")
                return;
            if (writeDetailLog && (logType == "after" || logType == "before"))
                return;
            if (writePhaseLog == false && writeDetailLog == false)
            {
                return;
            }
            Image img = DllImageLoad.ImageUtil.FromFile(backGroundFileName);
            Graphics g = Graphics.FromImage(img);
            Pen p = new Pen(System.Drawing.Color.Red);
            for (int i = 0; i < rectlist.Count; i++)
            {
                Rectangle rr = rectlist[i];
                g.DrawRectangle(p, rr);
            }
            p = new Pen(System.Drawing.Color.Green);
            p.Width = 4;
            g.DrawRectangle(p, newRect);
            Font drawFont = new Font("宋体", 16);
            Brush drawBrush = new SolidBrush(Color.Red);
            g.DrawString(r1.ToString(), drawFont, drawBrush, new System.Drawing.Point(2, 2));
            g.DrawString(r2.ToString(), drawFont, drawBrush, new System.Drawing.Point(2, 20));
            string fileId = fileid.ToString().PadLeft(4, '0');
            // tryId is padded to six digits, e.g. 42 becomes "000042", so files from many tries
            // sort in order.
            string tryIdStr = tryId.ToString().PadLeft(6, '0');
            string saveFileName = debugDir + logType + "_" + logPhase + "_" + fileId + "_" + tryIdStr + ".png";
            g.Dispose();

            img.Save(saveFileName, System.Drawing.Imaging.ImageFormat.Png);
            img.Dispose();
        }
    }
}
