/*
 * xUnit tests that drive the DebugHelper drawing routines on a white 200 by 150 image and check
 * which colour each rectangle, point or line was drawn in, and under which file name. They read
 * pixels back from the saved files or from the bitmap that was passed in. The constructor gives
 * each test a fresh temporary debug folder with a subfolder and a saved blank background file, and
 * it points the global Para switches at that folder. Dispose deletes the folder again. Some tests
 * also check and then delete files written under d:\temp\ or the system temporary folder, outside
 * the per-test folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using DllBasicStruct;
using DllGetPara;
using DllImageLoad;
using Xunit;

namespace DllDebugHelper.Tests
{
    /// <summary>
    /// One class, so that the tests run one after another: the Para switches are global.
    /// Rectangles lie below y = 60, clear of the text that some helpers print at the top-left.
    /// </summary>
    public class DebugHelperTests : IDisposable
    {
        static readonly Rectangle A = new Rectangle(10, 60, 40, 30);
        static readonly Rectangle B = new Rectangle(120, 70, 50, 40);
        /// <summary>
        /// C lies apart from A and B, so a pixel at any one corner shows only that rectangle's
        /// colour; it serves as the highlighted, merged or node rectangle.
        /// </summary>
        static readonly Rectangle C = new Rectangle(60, 105, 40, 30);
        readonly List<Rectangle> rects = new List<Rectangle> { A, B };
        /// <summary>
        /// Two horizontal segments from x = 5 to 55, at y = 20 and y = 40; onLine1 and onLine2 are
        /// their midpoints, which are sampled to see whether a line was drawn.
        /// </summary>
        readonly List<Line> lines = new List<Line>
        {
            new Line { p1 = new POS { X = 5, Y = 20 }, p2 = new POS { X = 55, Y = 20 } },
            new Line { p1 = new POS { X = 5, Y = 40 }, p2 = new POS { X = 55, Y = 40 } }
        };
        static readonly Point onLine1 = new Point(30, 20);
        static readonly Point onLine2 = new Point(30, 40);
        /// <summary>
        /// dir ends with a separator so that file names can be appended directly; other is a
        /// subfolder passed as an explicit output folder; back is a saved white PNG used wherever a
        /// helper takes a background file name.
        /// </summary>
        readonly string dir;
        readonly string other;
        readonly string back;

        public DebugHelperTests()
        {
            // The GUID keeps each test's output apart, so counts such as Assert.Single and
            // Assert.Empty see only this test's files.
            dir = Path.Combine(Path.GetTempPath(), "DebugHelperTests" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            other = dir + "other" + Path.DirectorySeparatorChar;
            // Creating other also creates dir, because CreateDirectory makes every missing parent.
            Directory.CreateDirectory(other);
            // xUnit builds a new instance for each test, so this reset runs before every test,
            // including after tests that turn the switches off.
            Para.debugDir = dir;
            Para.showDebugGraph = true;
            Para.showSingleThreadDebugGraph = false;
            back = dir + "back.png";
            // back is the only file in dir when a test starts, which is why the tests that write
            // nothing expect exactly one file there.
            White().Save(back, ImageFormat.Png);
        }

        public void Dispose()
        {
            // The recursive delete removes everything written under dir, including other; files
            // under d:\temp\ are removed one by one by AssertAuthorFile.
            Directory.Delete(dir, true);
        }

        static Bitmap White()
        {
            // A new Bitmap starts fully transparent, and the checks compare full ARGB values, so
            // clearing to white gives a known background that matches back.
            Bitmap bmp = new Bitmap(200, 150);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
            }
            return bmp;
        }

        static Point Centre(Rectangle r)
        {
            // Uses integer division: for A (10, 60, 40, 30) the centre is (30, 75).
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        static void AssertColour(Bitmap bmp, Color color, params Point[] points)
        {
            foreach (Point p in points)
            {
                // Comparing ToArgb values rather than Color objects keeps a named colour such as
                // Color.Red equal to the unnamed colour that GetPixel returns.
                Assert.Equal(color.ToArgb(), bmp.GetPixel(p.X, p.Y).ToArgb());
            }
        }

        static void AssertColour(string fileName, Color color, params Point[] points)
        {
            // Checking existence first gives a failure that names the missing file, instead of an
            // exception from the Bitmap constructor.
            Assert.True(File.Exists(fileName), fileName);
            // The using block releases the file, so that AssertAuthorFile or Dispose can delete it
            // afterwards.
            using (Bitmap bmp = new Bitmap(fileName))
            {
                AssertColour(bmp, color, points);
            }
        }

        /// <summary>
        /// Checks a file that the author's fixed d:\temp\ path put in the working folder, then
        /// deletes it.
        /// </summary>
        static void AssertAuthorFile(string fileName, Color color, params Point[] points)
        {
            AssertColour(fileName, color, points);
            // Deleting straight after the check stops a file left by one test from satisfying a
            // later test that uses the same fixed name.
            File.Delete(fileName);
        }

        static string Single(string folder, string pattern)
        {
            // Fails on zero or several matches, so it is used where the helper picks part of the
            // file name itself.
            return Assert.Single(Directory.GetFiles(folder, pattern));
        }

        [Fact]
        public void SaveWritesTheBitmapToTheDebugFolder()
        {
            Bitmap bmp = White();
            // The two red pixels give the check something other than white to find in the saved
            // copy.
            bmp.SetPixel(5, 5, Color.Red);
            bmp.SetPixel(9, 9, Color.Red);
            string fileName = DebugHelper.save(bmp);
            // The returned path must begin with Para.debugDir as it was set in the constructor.
            Assert.StartsWith(dir, fileName);
            AssertColour(fileName, Color.Red, new Point(5, 5), new Point(9, 9));
        }

        [Fact]
        public void MarksOneRectangle()
        {
            AssertColour(DebugHelper.drawRectangle(White(), A, "DebugHelperTests.png"), Color.Red, A.Location);
            // The same call is also expected to leave a copy with the given name under d:\temp\.
            AssertAuthorFile("d:\\temp\\DebugHelperTests.png", Color.Red, A.Location);
            // Without a name, the file-path overload is expected to write one JPEG into dir under
            // a name of its own choosing, which Single then finds.
            AssertColour(DebugHelper.drawRectangle(back, B), Color.Red, B.Location);
            AssertColour(Single(dir, "*.jpg"), Color.Red, B.Location);
            Bitmap bmp = White();
            // The ids 7 and 2 appear in the name as rect0007_2.png, with the first padded to four
            // digits; both A and the extra rectangle B must come out green.
            DebugHelper.ShowRectInGraph(bmp, A, 7, 2, other, B);
            AssertColour(other + "rect0007_2.png", Color.Green, A.Location, B.Location);
            // The passed bitmap must stay unmarked, so this overload has to draw on a copy.
            AssertColour(bmp, Color.White, A.Location);
        }

        [Fact]
        public void MarksAListOfRectangles()
        {
            DebugHelper.drawRectList(White(), rects, "list");
            // The helper adds to the given prefix and saves as JPEG, hence the list*.jpg pattern.
            AssertColour(Single(dir, "list*.jpg"), Color.Red, A.Location, B.Location);
            // A GUID name keeps this file distinct in the shared system temporary folder that
            // Para.getTempDir returns.
            string tempName = "DebugHelperTests" + Guid.NewGuid() + ".png";
            DebugHelper.drawRectList(back, rects, tempName);
            AssertAuthorFile(Para.getTempDir() + tempName, Color.Red, A.Location, B.Location);
            AssertColour(DebugHelper.drawRectList_alwayse(White(), rects, "alwayse"), Color.Red, A.Location, B.Location);
            DebugHelper.drawRectListInLogFile_alwayse(back, rects);
            // The log variant writes next to the background file by appending _log.jpg to its full
            // name, so back.png gives back.png_log.jpg, and it marks in sky blue.
            AssertColour(back + "_log.jpg", Color.SkyBlue, A.Location, B.Location);
            DebugHelper.ShowRectInGraph(White(), rects, "bitmap");
            AssertColour(dir + "bitmap.png", Color.Red, A.Location, B.Location);
            DebugHelper.ShowRectInGraph(back, rects, "file");
            AssertColour(dir + "file.png", Color.Red, A.Location, B.Location);
            // genRectInGraph saves name + .jpg in dir, while ShowRectInGraph above saves name +
            // .png for both a bitmap and a file path.
            DebugHelper.genRectInGraph(White(), rects, "gen");
            AssertColour(dir + "gen.jpg", Color.Red, A.Location, B.Location);
            AssertColour(DebugHelper.genDebugGraph(back, rects), Color.Red, A.Location, B.Location);
            // Takes the colour and the output folder, returns the written path, and must write
            // exactly one PNG into other.
            AssertColour(DebugHelper.genRectGraph(White(), rects, Color.Blue, other), Color.Blue, A.Location, B.Location);
            AssertColour(Single(other, "*.png"), Color.Blue, A.Location, B.Location);
        }

        [Fact]
        public void LabelsEachRectangleWithItsLabelAndRate()
        {
            // One label and one rate are given for each rectangle.
            DebugHelper.drawRectList(back, rects, "labels.png", new List<string> { "a", "b" }, new List<float> { 0.5f, 0.25f });
            AssertColour(dir + "labels.png", Color.Red, A.Location, B.Location);
            using (Bitmap bmp = new Bitmap(dir + "labels.png"))
            {
                foreach (Rectangle r in rects)
                {
                    bool text = false;
                    // Scanning starts one pixel inside each edge so that the red outline is
                    // skipped, leaving only drawn text able to pass the green test.
                    for (int x = r.Left + 1; x < r.Right; x++)
                    {
                        for (int y = r.Top + 1; y < r.Bottom; y++)
                        {
                            Color c = bmp.GetPixel(x, y);
                            // A pixel counts as label text when green beats both red and blue by
                            // more than 50; white (255, 255, 255) and red fail this, so only green
                            // text passes.
                            text |= c.G > c.R + 50 && c.G > c.B + 50;
                        }
                    }
                    Assert.True(text, "no green label in " + r);
                }
            }
        }

        [Fact]
        public void HighlightsOneRectangleAmongMany()
        {
            // The first argument must start the file name, under d:\temp\showDetail\, as 1_.
            string detail = DebugHelper.drawRectList_alwayse(1, back, rects, C);
            Assert.StartsWith("d:\\temp\\showDetail\\1_", detail);
            AssertColour(detail, Color.SkyBlue, A.Location, B.Location);
            // The other rectangles are sky blue and the chosen one green; this second check also
            // deletes the file.
            AssertAuthorFile(detail, Color.Green, C.Location);
            Bitmap bmp = White();
            detail = DebugHelper.drawRectList_alwayse(2, bmp, rects, C);
            // With a bitmap, the highlight is drawn on the passed bitmap itself.
            AssertColour(bmp, Color.Green, C.Location);
            AssertAuthorFile(detail, Color.SkyBlue, A.Location, B.Location);
            // A non-recursive Directory.Delete throws unless the folder is empty, so this also
            // proves that both detail files were the only ones there.
            Directory.Delete("d:\\temp\\showDetail\\");

            // Besides the two name parts, the arguments are file id 3, try id 1, the two logging
            // flags and the output folder, giving after_single_0003_1.png in other.
            DebugHelper.ShowSingleRectInGraph(back, rects, C, "after", "single", 3, 1, true, false, other);
            string[] shown =
            {
                other + "after_single_0003_1.png",
                DebugHelper.genRectInGraph(back, rects, "after", "gen", 3, 1, true, false, other, C),
                DebugHelper.ShowRectInGraph(back, rects, "after", "show", 3, 1, true, false, other, C)
            };
            // All three calls must give the same picture: the list in red and C in green.
            foreach (string fileName in shown)
            {
                AssertColour(fileName, Color.Red, A.Location, B.Location);
                AssertColour(fileName, Color.Green, C.Location);
            }
        }

        [Fact]
        public void LogsRectanglesByTypePhaseFileIdAndTryId()
        {
            string shown = DebugHelper.ShowRectInGraph(back, rects, "after", "show", 7, 2, true, false, other);
            // The regex anchors the whole path to other: the two name parts, the file id padded to
            // four digits, the try id, then seven lowercase hex characters before .png.
            Assert.Matches("^" + Regex.Escape(other) + "after_show_0007_2_[0-9a-f]{7}\\.png$", shown);
            AssertColour(shown, Color.Red, A.Location, B.Location);
            string gen = DebugHelper.GenRectInGraph(back, rects, "after", "gen", 7, 2, true, false, other);
            Assert.Matches("^" + Regex.Escape(other) + "after_gen_0007_2_[0-9a-f]{7}\\.png$", gen);
            AssertColour(gen, Color.Red, A.Location, B.Location);
            // The colour overload draws in the given colour and returns the path.
            AssertColour(DebugHelper.ShowRectInGraph(White(), rects, "after", "bitmap", 7, 2, Color.Blue, other), Color.Blue, A.Location, B.Location);
            AssertColour(Single(other, "after_bitmap_0007_2_*.png"), Color.Blue, A.Location, B.Location);
            List<RectPosList> rectPosList = new List<RectPosList> { new RectPosList { rect = A }, new RectPosList { rect = B } };
            // The point-list overload writes no hex suffix, so the exact name can be checked.
            DebugHelper.ShowRectPointListInGraph(back, rectPosList, "after", "points", 7, 2, true, false, other);
            AssertColour(other + "after_points_0007_2.png", Color.Red, A.Location, B.Location);
            // One file is expected for each inner list, numbered 0000 and 0001 by its index, each
            // holding only that list's rectangles.
            DebugHelper.showColRectList(new List<List<Rectangle>> { new List<Rectangle> { A }, new List<Rectangle> { B } }, back);
            AssertColour(Single(dir, "after_arrangeLineList_0000_1_*.png"), Color.Red, A.Location);
            AssertColour(Single(dir, "after_arrangeLineList_0001_1_*.png"), Color.Red, B.Location);
        }

        [Fact]
        public void FillsRectangles()
        {
            Bitmap bmp = White();
            // The fill must reach both the passed bitmap and the saved file.
            DebugHelper.fillRectInGraph(bmp, rects, "after", "fill", 7, 2, Color.Blue, other);
            AssertColour(bmp, Color.Blue, Centre(A), Centre(B));
            AssertColour(other + "after_fill_0007_2.png", Color.Blue, Centre(A), Centre(B));
            AssertColour(DebugHelper.FillRectInGraph(White(), rects, "after", "grown", 7, 2, Color.Blue, other), Color.Blue, Centre(A), Centre(B));
            // FillRectInGraph is expected to grow each rectangle before filling it: A's fill must
            // reach (5, 55), five pixels up and left of its corner, and B's must reach (174, 114),
            // four past its Right and Bottom.
            AssertColour(other + "after_grown_0007_2.png", Color.Blue, Centre(A), Centre(B), new Point(A.X - 5, A.Y - 5), new Point(B.Right + 4, B.Bottom + 4));

            bmp = White();
            // With ref, drawRectStringList may replace bmp, so the check reads whichever bitmap
            // comes back.
            DebugHelper.drawRectStringList(1, new List<RectString> { new RectString { rect = A }, new RectString { rect = B } }, ref bmp, "strings");
            // The fill colour is not fixed, so it is taken from A's centre. It must be light but
            // not white: a channel sum of at least 500, such as 255 + 200 + 60 = 515. B must share
            // it.
            Color fill = bmp.GetPixel(Centre(A).X, Centre(A).Y);
            Assert.True(fill.R + fill.G + fill.B >= 500 && fill.ToArgb() != Color.White.ToArgb(), fill.ToString());
            AssertColour(bmp, fill, Centre(B));
        }

        [Fact]
        public void MarksPoints()
        {
            Point p1 = new Point(30, 100);
            Point p2 = new Point(150, 120);
            List<POS> posList = new List<POS> { new POS { X = p1.X, Y = p1.Y }, new POS { X = p2.X, Y = p2.Y } };
            List<Point> pointList = new List<Point> { p1, p2 };
            // Point markers are checked at a box corner two pixels up and left of each point, for
            // example (28, 98) for (30, 100).
            Point[] boxCorners = { new Point(p1.X - 2, p1.Y - 2), new Point(p2.X - 2, p2.Y - 2) };
            // Circle markers are checked at the top of a circle of radius 3, for example (30, 97)
            // for (30, 100).
            Point[] circleTops = { new Point(p1.X, p1.Y - 3), new Point(p2.X, p2.Y - 3) };

            DebugHelper.drawPosList(White(), posList, "pos.png");
            AssertColour(dir + "pos.png", Color.Red, boxCorners);
            AssertColour(DebugHelper.drawPOS(White(), posList[1]), Color.Red, boxCorners[1]);
            DebugHelper.ShowCircleInGraph(White(), posList, "after", "circle", 7, 2, true, false, other);
            AssertColour(other + "after_circle_0007_2.png", Color.Red, circleTops);
            // With a bitmap, ShowPointInGraph colours the point pixel itself; with a file path, as
            // in the next call, it draws circles and saves a JPEG.
            DebugHelper.ShowPointInGraph(White(), posList, "after", "point", 7, 2, true, false, other);
            AssertColour(other + "after_point_0007_2.png", Color.Red, p1, p2);
            DebugHelper.ShowPointInGraph(back, posList, "after", "pointFile", 7, 2, true, false, other);
            AssertColour(other + "after_pointFile_0007_2.jpg", Color.Red, circleTops);
            DebugHelper.ShowSystemDrawingPointInGraph(White(), pointList, "after", "sys", 7, 2, true, false, other);
            AssertColour(other + "after_sys_0007_2.png", Color.Red, circleTops);
            DebugHelper.ShowrSystemDrawingPointInGraph(back, pointList, "after", "sysFile", 7, 2, true, false, other);
            AssertColour(other + "after_sysFile_0007_2.jpg", Color.Red, circleTops);
        }

        [Fact]
        public void DrawsLines()
        {
            AssertColour(DebugHelper.drawLine(back, lines[1]), Color.Red, onLine2);
            // drawLine is also expected to leave d:\temp\bookMarign.jpg, which this check deletes.
            AssertAuthorFile("d:\\temp\\bookMarign.jpg", Color.Red, onLine2);
            DebugHelper.drawLineList(lines, White(), "lineList");
            DebugHelper.drawLineListNoDebugCondition(lines, White(), "noCondition");
            foreach (string fileName in new[] { Single(dir, "lineList*.jpg"), Single(dir, "noCondition*.jpg") })
            {
                // These two helpers are expected to draw on black: (30, 30), between the lines,
                // must be black, while the midpoints need only be light, because their colour is
                // not fixed.
                AssertColour(fileName, Color.Black, new Point(30, 30));
                using (Bitmap bmp = new Bitmap(fileName))
                {
                    foreach (Point p in new[] { onLine1, onLine2 })
                    {
                        Color c = bmp.GetPixel(p.X, p.Y);
                        Assert.True(c.R + c.G + c.B >= 500, c.ToString());
                    }
                }
            }
            // ShowLine takes no image; both midpoints must be red in the file it leaves under
            // d:\temp\.
            DebugHelper.ShowLine(lines, 64, 64, "DebugHelperTests.png");
            AssertAuthorFile("d:\\temp\\DebugHelperTests.png", Color.Red, onLine1, onLine2);
            // The name gets .bmp appended, for both the single-line and the list overloads.
            DebugHelper.ShowLineInImage(lines[0], White(), "DebugHelperTests1");
            AssertAuthorFile("d:\\temp\\DebugHelperTests1.bmp", Color.Red, onLine1);
            DebugHelper.ShowLineInImage(lines, White(), "DebugHelperTests2");
            AssertAuthorFile("d:\\temp\\DebugHelperTests2.bmp", Color.Red, onLine1, onLine2);
            // Without name parts, the file is named only by the ids, 0007_2.png, in dir.
            DebugHelper.ShowLineInGraph(White(), lines, 7, 2);
            AssertColour(dir + "0007_2.png", Color.Red, onLine1, onLine2);
            DebugHelper.ShowLineInGraph(back, lines, "after", "line", 7, 2, true, false, other);
            AssertColour(other + "after_line_0007_2.png", Color.Red, onLine1, onLine2);
        }

        [Fact]
        public void ShowsRectanglesBeingMerged()
        {
            // The three-rectangle variant is expected to outline the merged rectangle grown by two
            // pixels, so its green outline starts at (58, 103) rather than at C's corner.
            Point grownCorner = new Point(C.X - 2, C.Y - 2);
            DebugHelper.ShowCombineRectInGraph(back, rects, C, A, B, "after", "combine", 7, 2, true, false, other);
            // Here the try id is padded to six digits, giving 0007_000002.
            AssertColour(other + "after_combine_0007_000002.png", Color.Red, A.Location, B.Location);
            AssertColour(other + "after_combine_0007_000002.png", Color.Green, C.Location);
            // The pair being merged is drawn in blue and the list, here only C, in red.
            DebugHelper.ShowTwoCombineRectInGraph(back, new List<Rectangle> { C }, A, B, "after", "two", 7, 2, true, false, other, 12);
            AssertColour(other + "after_two_0007_2.png", Color.Blue, A.Location, B.Location);
            AssertColour(other + "after_two_0007_2.png", Color.Red, C.Location);
            // A null list is accepted here and only the three rectangles are drawn.
            DebugHelper.ShowThreeCombineRectInGraph(back, null, C, A, B, "after", "three", 7, 2, true, false, other);
            AssertColour(other + "after_three_0007_2.png", Color.Blue, A.Location, B.Location);
            AssertColour(other + "after_three_0007_2.png", Color.Green, grownCorner);
            // The short overload writes to d:\temp\debug\ under its last argument, 2.png; the
            // first check leaves the file and the second deletes it.
            DebugHelper.ShowThreeCombineRectInGraph(White(), rects, C, A, C, 2);
            AssertColour("d:\\temp\\debug\\2.png", Color.Blue, A.Location);
            AssertAuthorFile("d:\\temp\\debug\\2.png", Color.Green, grownCorner);
        }

        [Fact]
        public void ShowsANodeWithItsChildren()
        {
            Rectangle D = new Rectangle(70, 65, 30, 25);
            FamilyTreeNode node = new FamilyTreeNode { rect = C };
            node.childList.Add(new FamilyTreeNode { rect = A });
            node.childList.Add(new FamilyTreeNode { rect = B });
            // The extra list is drawn in red, the node in green and its children in blue, and the
            // result is saved as JPEG.
            DebugHelper.showSubTree(back, new List<Rectangle> { D }, node, "after", "tree", 7, 2, true, false, other);
            string fileName = other + "after_tree_0007_2.jpg";
            AssertColour(fileName, Color.Red, D.Location);
            AssertColour(fileName, Color.Green, C.Location);
            AssertColour(fileName, Color.Blue, A.Location, B.Location);
        }

        [Fact]
        public void RemembersTheBackgroundImage()
        {
            DebugHelper.setDebugBackGroundFileName(back);
            // The name is expected to be stored in backGroundFileName.txt in dir, and the getter
            // must return it unchanged.
            Assert.True(File.Exists(dir + "backGroundFileName.txt"));
            Assert.Equal(back, DebugHelper.getDebugBackGroundFileName());
        }

        [Fact]
        public void SwitchesGateTheDrawingAndArgumentsForceIt()
        {
            Para.showDebugGraph = false;
            Assert.Null(DebugHelper.drawRectangle(White(), A));
            Assert.Null(DebugHelper.drawRectangle(back, A));
            Assert.Null(DebugHelper.drawLine(back, lines[0]));
            Assert.Null(DebugHelper.ShowRectInGraph(White(), rects, "after", "off", 7, 2, Color.Blue, other));
            // With drawing off, this overload returns an empty string, whereas the ones above
            // return null.
            Assert.Equal("", DebugHelper.ShowRectInGraph(back, rects, "after", "off", 7, 2, true, false, other));
            Assert.Equal("", DebugHelper.ShowRectInGraph(back, rects, "after", "off", 7, 2, true, false, other, C));
            DebugHelper.drawRectList(White(), rects, "off");
            DebugHelper.ShowCircleInGraph(White(), new List<POS> { new POS { X = 9, Y = 9 } }, "after", "off", 7, 2, true, false, other);
            // Only back.png remains in dir and other is empty, so none of the calls above wrote a
            // file.
            Assert.Single(Directory.GetFiles(dir));
            Assert.Empty(Directory.GetFiles(other));

            // A trailing true forces drawing even though showDebugGraph is off.
            AssertColour(DebugHelper.drawRectangle(back, A, true), Color.Red, A.Location);
            DebugHelper.drawRectList(White(), rects, "forced", true);
            AssertColour(Single(dir, "forced*.jpg"), Color.Red, A.Location, B.Location);
            DebugHelper.drawRectList(back, rects, "labels.png", new List<string> { "a", "b" }, new List<float> { 1, 1 }, true);
            AssertColour(dir + "labels.png", Color.Red, A.Location, B.Location);

            // The single-thread variant follows showSingleThreadDebugGraph rather than
            // showDebugGraph: it draws with the general switch off, and returns null with only the
            // general switch on.
            Para.showSingleThreadDebugGraph = true;
            AssertColour(DebugHelper.ShowRectInGraph_SingleThread(White(), rects, "after", "single", 7, 2, Color.Blue, other), Color.Blue, A.Location, B.Location);
            AssertColour(Single(other, "after_single_0007_2_*.png"), Color.Blue, A.Location, B.Location);
            Para.showDebugGraph = true;
            Para.showSingleThreadDebugGraph = false;
            Assert.Null(DebugHelper.ShowRectInGraph_SingleThread(White(), rects, "after", "single", 7, 2, Color.Blue, other));
        }

        [Fact]
        public void PhaseAndDetailLoggingFilterTheTypes()
        {
            // The first flag lets "before" through and the second lets "during " (with its
            // trailing space) through; "after" with only the second flag, or with neither flag,
            // returns null.
            Assert.Null(DebugHelper.GenRectInGraph(back, rects, "during ", "f", 1, 1, true, false, other));
            Assert.NotNull(DebugHelper.GenRectInGraph(back, rects, "during ", "f", 1, 1, false, true, other));
            Assert.Null(DebugHelper.GenRectInGraph(back, rects, "after", "f", 1, 1, false, true, other));
            Assert.Null(DebugHelper.GenRectInGraph(back, rects, "before", "f", 1, 1, false, true, other));
            Assert.NotNull(DebugHelper.GenRectInGraph(back, rects, "before", "f", 1, 1, true, false, other));
            Assert.Null(DebugHelper.GenRectInGraph(back, rects, "after", "f", 1, 1, false, false, other));
            DebugHelper.ShowCircleInGraph(White(), new List<POS> { new POS { X = 9, Y = 9 } }, "during ", "f", 1, 1, true, false, other);
            // The circle call passed "during " with only the first flag and wrote nothing, so
            // other holds just the two files from the non-null calls.
            Assert.Equal(2, Directory.GetFiles(other).Length);
            // With both on, ShowRectInGraph lets phase logging win, so "after" is still written.
            Assert.NotNull(DebugHelper.ShowRectInGraph(back, rects, "after", "f", 1, 1, true, true, other));
        }

        [Fact]
        public void FromFileGivesADrawableCopyAndFreesTheFile()
        {
            foreach (ImageFormat format in new[] { ImageFormat.Png, ImageFormat.Gif })
            {
                // The format's ToString gives the extension, for example palette.Png.
                string fileName = dir + "palette." + format;
                new Bitmap(20, 20, PixelFormat.Format8bppIndexed).Save(fileName, format);
                Bitmap bmp = ImageUtil.FromFile(fileName);
                // The delete succeeds only if FromFile has closed the source file.
                File.Delete(fileName);
                Assert.False(File.Exists(fileName));
                // Graphics.FromImage fails on an indexed pixel format, so drawing on bmp proves
                // that FromFile returned a non-indexed copy.
                Graphics.FromImage(bmp).DrawRectangle(Pens.Red, 2, 2, 5, 5);
                // DrawRectangle with width and height 5 from (2, 2) reaches (7, 7).
                AssertColour(bmp, Color.Red, new Point(2, 2), new Point(7, 7));
            }
        }

        [Fact]
        public void ANullRectangleListReturnsNull()
        {
            // A null rectangle list makes each helper return null and write nothing.
            Assert.Null(DebugHelper.drawRectList_alwayse(White(), null, "none"));
            Assert.Null(DebugHelper.drawRectList_alwayse(1, back, null, C));
            Assert.Null(DebugHelper.GenRectInGraph(back, null, "after", "none", 1, 1, true, false, other));
            Assert.Null(DebugHelper.ShowRectInGraph(back, null, "after", "none", 1, 1, true, false, other));
            Assert.Null(DebugHelper.genDebugGraph(back, null));
            // dir still holds only back.png, and other stays empty.
            Assert.Single(Directory.GetFiles(dir));
            Assert.Empty(Directory.GetFiles(other));
        }
    }
}
