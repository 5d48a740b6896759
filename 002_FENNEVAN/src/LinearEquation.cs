/*
 * Models a straight line through two points as y = m·x + c and answers questions about it:
 * coordinate lookup, overlap with a vertical span, clamping a segment into a rectangle, the
 * crossing with another line, and which side a point lies on. The defining points are kept, so
 * span and collinearity checks use the original segment.
 */
namespace FENNEVAN {
    public class LinearEquation  {
        private double m, c;
        private System.Drawing.PointF p1, p2;

        public double M { get { return m; } }
        public double C { get { return c; } }
        public LinearEquation(System.Drawing.PointF p1, System.Drawing.PointF p2) {
            CreateEquation(p1, p2);
        }
        public LinearEquation(System.Drawing.Point p1, System.Drawing.Point p2) {
            CreateEquation(new System.Drawing.PointF(p1.X, p1.Y), new System.Drawing.PointF(p2.X, p2.Y));
        }
        private void CreateEquation(System.Drawing.PointF p1, System.Drawing.PointF p2) {
            this.p1 = p1;
            this.p2 = p2;
            // A vertical line is stored as m = infinity with c holding its x, and a horizontal one
            // as m = 0 with c holding its y. The other methods test for these two values to pick
            // these cases.
            if (p1.X == p2.X) { m = double.PositiveInfinity; c = p1.X; } //	y=mx+c;	=>	x=c
            else if (p1.Y == p2.Y) { m = 0; c = p1.Y; }										//	y=c;
            else {
                double x1, y1, x2, y2;
                x1 = p1.X; y1 = p1.Y; x2 = p2.X; y2 = p2.Y;
                // c is the y-intercept. For (1,3) and (3,7) it is (9 - 7) / 2 = 1, and then m = (3
                // - 1) / 1 = 2, giving y = 2x + 1.
                c = (x2 * y1 - x1 * y2) / (x2 - x1);
                // When x1 is 0 the slope cannot be taken from p1, so p2 is used instead; x2 is
                // then nonzero because the points differ in x.
                if (x1 != 0) m = (y1 - c) / x1;
                else m = (y2 - c) / x2;
            }
        }
        /// <summary>
        /// A horizontal line has no single x, so -1 comes back as a marker. On y = 2x + 1, y = 7
        /// gives 3.
        /// </summary>
        public float GetX(float y) {
            if (m == 0) return -1;
            if (double.IsInfinity(m)) return (float)c;
            return (float)((y - c) / m);
        }
        public float GetY(float x) {
            if (double.IsInfinity(m)) return -1;
            return (float)(m * x + c);
        }
        /// <summary>
        /// True when the span y1..y2 overlaps the segment's y range. Spans that only touch an end,
        /// such as 7..10 against 3..7, count as outside.
        /// </summary>
        public bool IsYlineInRange(float y1, float y2) {
            if (m == 0) return false;
            float min1, max1, min2, max2;
            min1 = System.Math.Min(p1.Y, p2.Y);
            max1 = System.Math.Max(p1.Y, p2.Y);
            min2 = System.Math.Min(y1, y2);
            max2 = System.Math.Max(y1, y2);
            if ((min2 <= min1) && (max2 <= min1)) return false;  //	line 2 if above line1 (y is smaller if above)
            if ((max1 <= min2) && (max1 <= max2)) return false;  //	line 2 is under line1
            return true;
        }
        public bool IsYlineInRange(int y1, int y2) {
            return IsYlineInRange((float)y1, (float)y2);
        }
        /// <summary>
        /// Pulls each point into the box along the line, first by y and then by x. On y = 2x + 1
        /// with Bottom 10, the point (5, 11) becomes (4.5, 10).
        /// </summary>
        public void PointInBox(ref System.Drawing.PointF p1, ref System.Drawing.PointF p2, System.Drawing.RectangleF b) {
            if (p1.Y < b.Top) {
                p1.Y = b.Top;
                if (m != 0) p1.X = GetX(p1.Y);
            }
            else if (p1.Y > b.Bottom) {
                p1.Y = b.Bottom;
                if (m != 0) p1.X = GetX(p1.Y);
            }
            if (p2.Y < b.Top) {
                p2.Y = b.Top;
                if (m != 0) p2.X = GetX(p2.Y);
            } else if (p2.Y > b.Bottom) {
                p2.Y = b.Bottom;
                if (m != 0) p2.X = GetX(p2.Y);
            }
            if (p1.X < b.Left) {
                p1.X = b.Left;
                if (!double.IsInfinity(m)) p1.Y = GetY(p1.X);
            } else if (p1.X > b.Right) {
                p1.X = b.Right;
                if (!double.IsInfinity(m)) p1.Y = GetY(p1.X);
            }
            if (p2.X < b.Left) {
                p2.X = b.Left;
                if (!double.IsInfinity(m)) p2.Y = GetY(p2.X);
            } else if (p2.X > b.Right) {
                p2.X = b.Right;
                if (!double.IsInfinity(m)) p2.Y = GetY(p2.X);
            }
        }
        public System.Drawing.PointF CrossingPoint(FENNEVAN.LinearEquation l) {
            if (M == l.M) {
                return new System.Drawing.PointF();  //	no crossing, parallel lines
                  }
            // A vertical line fixes x, so the other line supplies y there.
            if (double.IsInfinity(m)) return new System.Drawing.PointF((float)c, l.GetY((float)c));
            if (double.IsInfinity(l.M)) return new System.Drawing.PointF((float)l.C, GetY((float)l.C));
            // Equating both forms gives y = (M·l.C − l.M·C) / (M − l.M). For y = 2x + 1 and y = −x
            // + 4 that is 9 / 3 = 3, at x = 1.
            float y = (float)((M * l.C - l.M * C) / (M - l.M));
            // GetX on a horizontal line returns the -1 marker, so x comes from the other line.
            // After the slope check, the other line cannot also be horizontal.
            if (m == 0) return new System.Drawing.PointF(l.GetX(y), y);
            return new System.Drawing.PointF(GetX(y), y);
        }
        public bool IsPointInALine(System.Drawing.PointF pt) {
            return Algebra.ThreePointsInALine(pt.X, pt.Y, p1.X, p1.Y, p2.X, p2.Y);
        }
        /// <summary>
        /// For non-vertical lines this tests y − m·x &lt; c. On y = 2x + 1, the point (0, 0) gives
        /// 0 &lt; 1, so the result is true.
        /// </summary>
        public bool IsPointOnTheLeft(System.Drawing.PointF pt) {
            if (double.IsInfinity(m)) {
                if (pt.X<c) return true;
                return false;
            }
            if (-m * pt.X + pt.Y < c) return true;
            return false;
        }
    }
}
