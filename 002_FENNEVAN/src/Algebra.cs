namespace FENNEVAN {
    public class Algebra {
        /// <summary>
        /// True when (x, y), (x1, y1) and (x2, y2) lie on one straight line: the cross product of
        /// the vectors from the first point to the other two is zero.
        /// </summary>
        public static bool ThreePointsInALine(double x, double y, double x1, double y1, double x2, double y2) {
            return (x1 - x) * (y2 - y) - (y1 - y) * (x2 - x) == 0;
        }
    }
}
