/*
 * A mutable 2D point of doubles; the parameterless constructor starts it at (0, 0).
 */
namespace Ixritra.Client.Global.Models {
    public class Point {
        public Point() : this(0, 0) { }

        public Point(double x, double y) {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
