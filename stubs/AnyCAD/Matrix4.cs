// Plain stand-in for AnyCAD (CAD kernel and renderer not rebuilt): a 4x4 affine matrix acting on
// column vectors, and the builder of rotations, translations and products.
using System;

namespace AnyCAD.Platform
{
    public class Matrix4
    {
        private readonly double[,] _m;

        internal Matrix4(double[,] m)
        {
            _m = m;
        }

        internal double this[int row, int column]
        {
            get { return _m[row, column]; }
        }

        /// <summary>
        ///     Moves a point: rotation part and translation.
        /// </summary>
        internal Vector3 ApplyToPoint(Vector3 p)
        {
            return new Vector3(
                _m[0, 0] * p.X + _m[0, 1] * p.Y + _m[0, 2] * p.Z + _m[0, 3],
                _m[1, 0] * p.X + _m[1, 1] * p.Y + _m[1, 2] * p.Z + _m[1, 3],
                _m[2, 0] * p.X + _m[2, 1] * p.Y + _m[2, 2] * p.Z + _m[2, 3]);
        }

        /// <summary>
        ///     Turns a direction: rotation part only.
        /// </summary>
        internal Vector3 ApplyToDirection(Vector3 d)
        {
            return new Vector3(
                _m[0, 0] * d.X + _m[0, 1] * d.Y + _m[0, 2] * d.Z,
                _m[1, 0] * d.X + _m[1, 1] * d.Y + _m[1, 2] * d.Z,
                _m[2, 0] * d.X + _m[2, 1] * d.Y + _m[2, 2] * d.Z);
        }
    }

    public class MatrixBuilder
    {
        /// <summary>
        ///     Rotation by <paramref name="angle" /> degrees about the line through
        ///     <paramref name="center" /> along <paramref name="axis" /> (right-hand rule).
        /// </summary>
        public Matrix4 MakeRotation(double angle, Vector3 axis, Vector3 center)
        {
            var length = Math.Sqrt(axis.X * axis.X + axis.Y * axis.Y + axis.Z * axis.Z);
            double x = axis.X / length, y = axis.Y / length, z = axis.Z / length;
            var radians = angle * Math.PI / 180;
            double c = Math.Cos(radians), s = Math.Sin(radians), t = 1 - c;
            // Rodrigues' formula for the rotation part.
            var m = new double[4, 4];
            m[0, 0] = c + x * x * t;
            m[0, 1] = x * y * t - z * s;
            m[0, 2] = x * z * t + y * s;
            m[1, 0] = y * x * t + z * s;
            m[1, 1] = c + y * y * t;
            m[1, 2] = y * z * t - x * s;
            m[2, 0] = z * x * t - y * s;
            m[2, 1] = z * y * t + x * s;
            m[2, 2] = c + z * z * t;
            // The centre stays where it is: translation = center - R·center.
            for (var i = 0; i < 3; i++)
            {
                m[i, 3] = (i == 0 ? center.X : i == 1 ? center.Y : center.Z)
                          - (m[i, 0] * center.X + m[i, 1] * center.Y + m[i, 2] * center.Z);
            }
            m[3, 3] = 1;
            return new Matrix4(m);
        }

        public Matrix4 MakeTranslate(Vector3 offset)
        {
            return MakeTranslate(offset.X, offset.Y, offset.Z);
        }

        public Matrix4 MakeTranslate(double x, double y, double z)
        {
            return new Matrix4(new[,]
            {
                { 1, 0, 0, x },
                { 0, 1, 0, y },
                { 0, 0, 1, z },
                { 0, 0, 0, 1 }
            });
        }

        /// <summary>
        ///     The product a·b: applied to a point, b acts first and a second.
        /// </summary>
        public Matrix4 Multiply(Matrix4 a, Matrix4 b)
        {
            var m = new double[4, 4];
            for (var i = 0; i < 4; i++)
            {
                for (var j = 0; j < 4; j++)
                {
                    for (var k = 0; k < 4; k++)
                    {
                        m[i, j] += a[i, k] * b[k, j];
                    }
                }
            }
            return new Matrix4(m);
        }
    }
}
