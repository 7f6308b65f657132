/*
 * Plain data holders for points, lines and rectangles, plus a tree of rectangles, used as drawing
 * input. POS keeps its coordinates in the public X and Y fields, which posX and posY also read and
 * write.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DllBasicStruct
{
    /// <summary>
    /// One point. posX/posY and X/Y are the same pair of values under two names.
    /// </summary>
    public class POS
    {
        public float X;
        public float Y;

        public float posX
        {
            get { return X; }
            set { X = value; }
        }

        public float posY
        {
            get { return Y; }
            set { Y = value; }
        }

        public Point toPoint()
        {
            // The casts truncate toward zero, so (2.9, -1.5) becomes (2, -1).
            return new Point((int)X, (int)Y);
        }
    }

    public class Line
    {
        public POS p1;
        public POS p2;
    }

    public class RectString
    {
        public Rectangle rect;
    }

    public class RectPosList
    {
        public Rectangle rect;
    }

    public class FamilyTreeNode
    {
        public Rectangle rect;
        public List<FamilyTreeNode> childList = new List<FamilyTreeNode>();
    }
}
