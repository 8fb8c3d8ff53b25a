// Stand-in for the CAD host's transient math objects: points, vectors, unit vectors, matrices and their factory.
using System;

namespace Inventor
{
    /// <summary>A 3-D point.</summary>
    public class HostPoint : Point
    {
        /// <summary>A point at x, y, z.</summary>
        public HostPoint(double _x, double _y, double _z) { X = _x; Y = _y; Z = _z; }

        /// <summary>X coordinate.</summary>
        public double X { get; private set; }
        /// <summary>Y coordinate.</summary>
        public double Y { get; private set; }
        /// <summary>Z coordinate.</summary>
        public double Z { get; private set; }

        /// <summary>In place: p = M·p.</summary>
        public void TransformBy(Matrix Matrix)
        {
            double[] p = ((HostMatrix)Matrix).Apply(new[] { X, Y, Z }, 1);
            X = p[0]; Y = p[1]; Z = p[2];
        }

        internal double[] ToArray() => new[] { X, Y, Z };
    }

    /// <summary>A mutable 3-D vector.</summary>
    public class HostVector : Vector
    {
        /// <summary>A vector x, y, z.</summary>
        public HostVector(double _x, double _y, double _z) { X = _x; Y = _y; Z = _z; }

        /// <summary>X component.</summary>
        public double X { get; private set; }
        /// <summary>Y component.</summary>
        public double Y { get; private set; }
        /// <summary>Z component.</summary>
        public double Z { get; private set; }

        /// <summary>In place: this += Vector.</summary>
        public void AddVector(Vector Vector) { X += Vector.X; Y += Vector.Y; Z += Vector.Z; }

        /// <summary>Unsigned angle in radians, 0..π.</summary>
        public double AngleTo(Vector Vector)
        {
            double c = (X * Vector.X + Y * Vector.Y + Z * Vector.Z) / (Length() * Math.Sqrt(Vector.X * Vector.X + Vector.Y * Vector.Y + Vector.Z * Vector.Z));
            return Math.Acos(Math.Max(-1, Math.Min(1, c)));
        }

        /// <summary>New vector this × Vector.</summary>
        public Vector CrossProduct(Vector Vector) =>
            new HostVector(Y * Vector.Z - Z * Vector.Y, Z * Vector.X - X * Vector.Z, X * Vector.Y - Y * Vector.X);

        /// <summary>In place: length 1.</summary>
        public void Normalize() => ScaleBy(1 / Length());

        /// <summary>In place: multiplies by Scale.</summary>
        public void ScaleBy(double Scale) { X *= Scale; Y *= Scale; Z *= Scale; }

        private double Length() => Math.Sqrt(X * X + Y * Y + Z * Z);
    }

    /// <summary>A unit direction.</summary>
    public class HostUnitVector : UnitVector
    {
        /// <summary>The direction of x, y, z (normalised here).</summary>
        public HostUnitVector(double[] _d)
        {
            double l = Math.Sqrt(_d[0] * _d[0] + _d[1] * _d[1] + _d[2] * _d[2]);
            X = _d[0] / l; Y = _d[1] / l; Z = _d[2] / l;
        }

        /// <summary>X component.</summary>
        public double X { get; }
        /// <summary>Y component.</summary>
        public double Y { get; }
        /// <summary>Z component.</summary>
        public double Z { get; }

        /// <summary>A new mutable vector.</summary>
        public Vector AsVector() => new HostVector(X, Y, Z);

        internal double[] ToArray() => new[] { X, Y, Z };
    }

    /// <summary>4×4 homogeneous transform, column-vector convention, 1-based cells.</summary>
    public class HostMatrix : Matrix
    {
        #region Fields
        private double[,] m_c = new double[4, 4];
        #endregion

        /// <summary>A new identity matrix.</summary>
        public HostMatrix() { for (int i = 0; i < 4; i++) m_c[i, i] = 1; }

        /// <summary>A copy of _source.</summary>
        public HostMatrix(Matrix _source) { m_c = (double[,])((HostMatrix)_source).m_c.Clone(); }

        #region Matrix members
        /// <summary>Cell (Row, Column), 1-based.</summary>
        public double get_Cell(int Row, int Column) => m_c[Row - 1, Column - 1];

        /// <summary>Sets cell (Row, Column), 1-based.</summary>
        public void set_Cell(int Row, int Column, double Value) { m_c[Row - 1, Column - 1] = Value; }

        /// <summary>Column 4 as a new vector.</summary>
        public Vector Translation => new HostVector(m_c[0, 3], m_c[1, 3], m_c[2, 3]);

        /// <summary>Fresh copies of origin and axes.</summary>
        public void GetCoordinateSystem(out Point Origin, out Vector XAxis, out Vector YAxis, out Vector ZAxis)
        {
            Origin = new HostPoint(m_c[0, 3], m_c[1, 3], m_c[2, 3]);
            XAxis = new HostVector(m_c[0, 0], m_c[1, 0], m_c[2, 0]);
            YAxis = new HostVector(m_c[0, 1], m_c[1, 1], m_c[2, 1]);
            ZAxis = new HostVector(m_c[0, 2], m_c[1, 2], m_c[2, 2]);
        }

        /// <summary>Columns 1-3 from the axes, column 4 from the origin.</summary>
        public void SetCoordinateSystem(Point Origin, Vector XAxis, Vector YAxis, Vector ZAxis)
        {
            double[][] cols = { new[] { XAxis.X, XAxis.Y, XAxis.Z }, new[] { YAxis.X, YAxis.Y, YAxis.Z },
                new[] { ZAxis.X, ZAxis.Y, ZAxis.Z }, new[] { Origin.X, Origin.Y, Origin.Z } };
            for (int c = 0; c < 4; c++)
            {
                for (int r = 0; r < 3; r++) m_c[r, c] = cols[c][r];
                m_c[3, c] = c == 3 ? 1 : 0;
            }
        }

        /// <summary>Row-major copy, translation at 3, 7, 11.</summary>
        public void GetMatrixData(ref double[] MatrixData)
        {
            for (int i = 0; i < 16; i++) MatrixData[i] = m_c[i / 4, i % 4];
        }

        /// <summary>Overwrites all cells from row-major data.</summary>
        public void PutMatrixData(ref double[] MatrixData)
        {
            for (int i = 0; i < 16; i++) m_c[i / 4, i % 4] = MatrixData[i];
        }

        /// <summary>In place inverse (Gauss-Jordan with partial pivoting).</summary>
        public void Invert()
        {
            double[,] a = (double[,])m_c.Clone();
            double[,] inv = new HostMatrix().m_c;
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int r = col + 1; r < 4; r++) if (Math.Abs(a[r, col]) > Math.Abs(a[pivot, col])) pivot = r;
                if (a[pivot, col] == 0) throw new ArithmeticException("The matrix is singular.");
                for (int c = 0; c < 4; c++)
                {
                    double t = a[col, c]; a[col, c] = a[pivot, c]; a[pivot, c] = t;
                    t = inv[col, c]; inv[col, c] = inv[pivot, c]; inv[pivot, c] = t;
                }
                double d = a[col, col];
                for (int c = 0; c < 4; c++) { a[col, c] /= d; inv[col, c] /= d; }
                for (int r = 0; r < 4; r++)
                {
                    if (r == col) continue;
                    double f = a[r, col];
                    for (int c = 0; c < 4; c++) { a[r, c] -= f * a[col, c]; inv[r, c] -= f * inv[col, c]; }
                }
            }
            m_c = inv;
        }

        /// <summary>In place: this = this × Matrix.</summary>
        public void PostMultiplyBy(Matrix Matrix) { m_c = Multiply(m_c, ((HostMatrix)Matrix).m_c); }

        /// <summary>In place: this = Matrix × this.</summary>
        public void TransformBy(Matrix Matrix) { m_c = Multiply(((HostMatrix)Matrix).m_c, m_c); }

        /// <summary>Column 4 = Translation; identity rotation when ResetRotation.</summary>
        public void SetTranslation(Vector Translation, bool ResetRotation = false)
        {
            if (ResetRotation)
                for (int r = 0; r < 3; r++) for (int c = 0; c < 3; c++) m_c[r, c] = r == c ? 1 : 0;
            m_c[0, 3] = Translation.X; m_c[1, 3] = Translation.Y; m_c[2, 3] = Translation.Z;
        }
        #endregion

        /// <summary>M·(v, w): w = 1 for points, 0 for directions.</summary>
        internal double[] Apply(double[] _v, double _w)
        {
            double[] r = new double[3];
            for (int i = 0; i < 3; i++) r[i] = m_c[i, 0] * _v[0] + m_c[i, 1] * _v[1] + m_c[i, 2] * _v[2] + m_c[i, 3] * _w;
            return r;
        }

        /// <summary>True when the rotation part is orthonormal and right-handed and row 4 is 0 0 0 1.</summary>
        internal bool IsRigid()
        {
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    double dot = m_c[0, i] * m_c[0, j] + m_c[1, i] * m_c[1, j] + m_c[2, i] * m_c[2, j];
                    if (Math.Abs(dot - (i == j ? 1 : 0)) > 1e-4) return false;
                }
            double det = m_c[0, 0] * (m_c[1, 1] * m_c[2, 2] - m_c[1, 2] * m_c[2, 1])
                - m_c[0, 1] * (m_c[1, 0] * m_c[2, 2] - m_c[1, 2] * m_c[2, 0])
                + m_c[0, 2] * (m_c[1, 0] * m_c[2, 1] - m_c[1, 1] * m_c[2, 0]);
            return det > 0 && m_c[3, 0] == 0 && m_c[3, 1] == 0 && m_c[3, 2] == 0 && m_c[3, 3] == 1;
        }

        private static double[,] Multiply(double[,] _a, double[,] _b)
        {
            double[,] r = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++) r[i, j] += _a[i, k] * _b[k, j];
            return r;
        }
    }

    /// <summary>Factory of new transient objects.</summary>
    public class HostTransientGeometry : TransientGeometry
    {
        /// <summary>A new identity matrix.</summary>
        public Matrix CreateMatrix() => new HostMatrix();
        /// <summary>A new vector.</summary>
        public Vector CreateVector(double XCoord = 0, double YCoord = 0, double ZCoord = 0) => new HostVector(XCoord, YCoord, ZCoord);
        /// <summary>A new point.</summary>
        public Point CreatePoint(double XCoord = 0, double YCoord = 0, double ZCoord = 0) => new HostPoint(XCoord, YCoord, ZCoord);
    }
}
