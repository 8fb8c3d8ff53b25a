/*
 * Algebra supplies arithmetic on plain double arrays: 3-vectors, row-major 3x3 rotations,
 * row-major 4x4 frames with the translation at indices 3, 7 and 11, and quaternions stored as (w,
 * x, y, z). The frame helpers are built from the vector helpers; Orthonormalise, for example,
 * chains Dot, Sub, Scale, Normalise, Cross, FromColumns and Pose. The class holds no state and
 * checks no lengths, so callers must pass arrays of the size each method indexes. Most methods
 * return new arrays, but Normalise can hand back its fallback array itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace INMotion2010
{
    /// <summary>
    /// Small dense linear algebra: 3-vectors, row-major 3x3 and 4x4 matrices, quaternions
    /// (w, x, y, z), Gaussian elimination and a rank-revealing choice of independent rows.
    /// </summary>
    internal static class Algebra
    {
        #region arrays and frames
        /// <summary>Copies the first _count values of an array of doubles into a new array.</summary>
        internal static double[] ToDoubles(Array _values, int _count)
        {
            double[] result = new double[_count];
            // Reading stops at the shorter of _count and the input length, so a null or short
            // input leaves zeros at the end; a 3-element array read with _count 16 gives three
            // values and thirteen zeros.
            for (int i = 0; i < _count && _values != null && i < _values.Length; i++)
            {
                // Indexing from the lower bound lets arrays that do not start at 0 be read, and
                // Convert turns each element into a double with the invariant culture.
                result[i] = Convert.ToDouble(_values.GetValue(_values.GetLowerBound(0) + i), CultureInfo.InvariantCulture);
            }
            return result;
        }

        /// <summary>The 4x4 identity.</summary>
        internal static double[] Identity4()
        {
            return new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        }

        /// <summary>Copy of _values[_start.._start+_count).</summary>
        internal static double[] Slice(double[] _values, int _start, int _count)
        {
            double[] result = new double[_count];
            // Array.Copy throws when _start plus _count runs past the end of _values.
            Array.Copy(_values, _start, result, 0, _count);
            return result;
        }

        /// <summary>
        /// The frame with orthonormal axes: z kept (normalised), x made normal to it, y = z × x;
        /// bottom row 0, 0, 0, 1.
        /// </summary>
        internal static double[] Orthonormalise(double[] _frame)
        {
            // Column 2 of the rotation sits at indices 2, 6 and 10, and a zero z axis falls back
            // to global z.
            double[] z = Normalise(new double[] { _frame[2], _frame[6], _frame[10] }, new double[] { 0, 0, 1 });
            double[] x = new double[] { _frame[0], _frame[4], _frame[8] };
            // Removing x's component along z leaves x normal to z. When that remainder is near
            // zero, the fallback is global x, or global y when z lies close to global x. For
            // example, z = (1,0,0) with x = (2,0,0) leaves 0, so the fallback is (0,1,0).
            x = Normalise(Sub(x, Scale(z, Dot(x, z))), Math.Abs(z[0]) < 0.9 ? new double[] { 1, 0, 0 } : new double[] { 0, 1, 0 });
            // A second projection removes the z component the fallback still carries. Because of
            // the 0.9 test that remainder has length at least about 0.44, so no fallback is needed
            // here.
            x = Normalise(Sub(x, Scale(z, Dot(x, z))), null);
            // Taking y as z × x makes x, y, z a right-handed set, stored as the rotation's
            // columns.
            double[] rotation = FromColumns(x, Cross(z, x), z);
            return Pose(rotation, new double[] { _frame[3], _frame[7], _frame[11] });
        }

        /// <summary>Unit vector of _v, or _fallback when _v is (nearly) zero.</summary>
        internal static double[] Normalise(double[] _v, double[] _fallback)
        {
            double length = Math.Sqrt(Dot(_v, _v));
            // The 1e-12 test applies only when a fallback is given; with null the division runs
            // whatever the length is.
            return length < 1e-12 && _fallback != null ? _fallback : Scale(_v, 1.0 / length);
        }

        /// <summary>4x4 frame from a rotation (row-major 3x3) and a translation.</summary>
        internal static double[] Pose(double[] _rotation, double[] _translation)
        {
            // The result puts the rotation rows at indices 0-2, 4-6 and 8-10, the translation in
            // the last column, and 0, 0, 0, 1 as the bottom row.
            return new double[] { _rotation[0], _rotation[1], _rotation[2], _translation[0],
                                   _rotation[3], _rotation[4], _rotation[5], _translation[1],
                                   _rotation[6], _rotation[7], _rotation[8], _translation[2], 0, 0, 0, 1 };
        }

        /// <summary>Rotation part of a 4x4 frame.</summary>
        internal static double[] Rotation(double[] _frame)
        {
            return new double[] { _frame[0], _frame[1], _frame[2], _frame[4], _frame[5], _frame[6], _frame[8], _frame[9], _frame[10] };
        }

        /// <summary>Translation part of a 4x4 frame.</summary>
        internal static double[] Translation(double[] _frame)
        {
            return new double[] { _frame[3], _frame[7], _frame[11] };
        }

        /// <summary>Product of two 4x4 frames.</summary>
        internal static double[] Compose(double[] _a, double[] _b)
        {
            // The loops give r = a·b, so for column vectors b's transform is applied before a's.
            double[] r = new double[16];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[4 * i + j] += _a[4 * i + k] * _b[4 * k + j];
            return r;
        }

        /// <summary>Values as invariant text.</summary>
        internal static string Format(double[] _values)
        {
            StringBuilder text = new StringBuilder("(");
            for (int i = 0; i < _values.Length; i++)
            {
                // G6 keeps six significant digits, and values are separated by single spaces, so
                // {1, 0.5} is written as "(1 0.5)".
                text.Append((i > 0 ? " " : "") + _values[i].ToString("G6", CultureInfo.InvariantCulture));
            }
            return text.Append(")").ToString();
        }
        #endregion

        #region vectors and 3x3
        /// <summary>
        /// Only the first three components are used, whatever the array lengths.
        /// </summary>
        internal static double Dot(double[] _a, double[] _b) { return _a[0] * _b[0] + _a[1] * _b[1] + _a[2] * _b[2]; }

        internal static double[] Cross(double[] _a, double[] _b)
        {
            return new double[] { _a[1] * _b[2] - _a[2] * _b[1], _a[2] * _b[0] - _a[0] * _b[2], _a[0] * _b[1] - _a[1] * _b[0] };
        }

        internal static double[] Add(double[] _a, double[] _b) { return new double[] { _a[0] + _b[0], _a[1] + _b[1], _a[2] + _b[2] }; }

        internal static double[] Sub(double[] _a, double[] _b) { return new double[] { _a[0] - _b[0], _a[1] - _b[1], _a[2] - _b[2] }; }

        internal static double[] Scale(double[] _a, double _s) { return new double[] { _a[0] * _s, _a[1] * _s, _a[2] * _s }; }

        /// <summary>Row-major 3x3 from three column vectors.</summary>
        internal static double[] FromColumns(double[] _x, double[] _y, double[] _z)
        {
            // Column k of the result is the k-th argument, so element 1 (row 0, column 1) is
            // _y[0].
            return new double[] { _x[0], _y[0], _z[0], _x[1], _y[1], _z[1], _x[2], _y[2], _z[2] };
        }

        /// <summary>Column _k of a row-major 3x3.</summary>
        internal static double[] Column(double[] _m, int _k)
        {
            return new double[] { _m[_k], _m[3 + _k], _m[6 + _k] };
        }

        internal static double[] MulVec(double[] _m, double[] _v)
        {
            return new double[] { _m[0] * _v[0] + _m[1] * _v[1] + _m[2] * _v[2],
                                  _m[3] * _v[0] + _m[4] * _v[1] + _m[5] * _v[2],
                                  _m[6] * _v[0] + _m[7] * _v[1] + _m[8] * _v[2] };
        }

        /// <summary>_a · _b for row-major 3x3 matrices (transposing _b when _transposeB).</summary>
        internal static double[] Mul3(double[] _a, double[] _b, bool _transposeB)
        {
            double[] r = new double[9];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    for (int k = 0; k < 3; k++)
                        r[3 * i + j] += _a[3 * i + k] * (_transposeB ? _b[3 * j + k] : _b[3 * k + j]);
            return r;
        }
        #endregion

        #region quaternions
        /// <summary>Row-major rotation of a unit quaternion (w, x, y, z).</summary>
        internal static double[] QuaternionToMatrix(double[] _q, int _o)
        {
            // The offset _o lets a quaternion be read from inside a longer array.
            double w = _q[_o], x = _q[_o + 1], y = _q[_o + 2], z = _q[_o + 3];
            return new double[] { 1 - 2 * (y * y + z * z), 2 * (x * y - w * z), 2 * (x * z + w * y),
                                  2 * (x * y + w * z), 1 - 2 * (x * x + z * z), 2 * (y * z - w * x),
                                  2 * (x * z - w * y), 2 * (y * z + w * x), 1 - 2 * (x * x + y * y) };
        }

        /// <summary>Unit quaternion of an orthonormal rotation.</summary>
        internal static double[] MatrixToQuaternion(double[] _m)
        {
            // The branch chosen divides by the largest of the four components, which keeps s away
            // from zero. For a half turn about x, m = diag(1, -1, -1) has trace -1, so the second
            // branch runs with s = 4 and gives q = (0, 1, 0, 0).
            double trace = _m[0] + _m[4] + _m[8];
            double[] q;
            if (trace > 0)
            {
                // Here s equals 4w, so w is above 0.5; the identity gives s = 4 and q = (1, 0, 0,
                // 0).
                double s = 2 * Math.Sqrt(1 + trace);
                q = new double[] { s / 4, (_m[7] - _m[5]) / s, (_m[2] - _m[6]) / s, (_m[3] - _m[1]) / s };
            }
            else if (_m[0] > _m[4] && _m[0] > _m[8])
            {
                double s = 2 * Math.Sqrt(1 + _m[0] - _m[4] - _m[8]);
                q = new double[] { (_m[7] - _m[5]) / s, s / 4, (_m[1] + _m[3]) / s, (_m[2] + _m[6]) / s };
            }
            else if (_m[4] > _m[8])
            {
                double s = 2 * Math.Sqrt(1 + _m[4] - _m[0] - _m[8]);
                q = new double[] { (_m[2] - _m[6]) / s, (_m[1] + _m[3]) / s, s / 4, (_m[5] + _m[7]) / s };
            }
            else
            {
                double s = 2 * Math.Sqrt(1 + _m[8] - _m[0] - _m[4]);
                q = new double[] { (_m[3] - _m[1]) / s, (_m[2] + _m[6]) / s, (_m[5] + _m[7]) / s, s / 4 };
            }
            // q and -q stand for the same rotation. Each branch returns the sign that makes its
            // own large component positive, so w may come out negative outside the first branch.
            return q;
        }

        /// <summary>Quaternion product _a ⊗ _b.</summary>
        internal static double[] QuaternionProduct(double[] _a, double[] _b)
        {
            // This is the Hamilton product, so the matrix of a ⊗ b equals
            // QuaternionToMatrix(a)·QuaternionToMatrix(b).
            return new double[] { _a[0] * _b[0] - _a[1] * _b[1] - _a[2] * _b[2] - _a[3] * _b[3],
                                  _a[0] * _b[1] + _a[1] * _b[0] + _a[2] * _b[3] - _a[3] * _b[2],
                                  _a[0] * _b[2] - _a[1] * _b[3] + _a[2] * _b[0] + _a[3] * _b[1],
                                  _a[0] * _b[3] + _a[1] * _b[2] - _a[2] * _b[1] + _a[3] * _b[0] };
        }

        /// <summary>Quaternion of a rotation vector (axis times angle).</summary>
        internal static double[] RotationVectorToQuaternion(double[] _v)
        {
            double angle = Math.Sqrt(Dot(_v, _v));
            // sin(angle/2)/angle tends to 0.5 as the angle shrinks, so the zero vector gives (1,
            // 0, 0, 0). For v = (0, 0, π), s = 1/π and q ≈ (0, 0, 0, 1).
            double s = angle < 1e-12 ? 0.5 : Math.Sin(angle / 2) / angle;
            return new double[] { Math.Cos(angle / 2), _v[0] * s, _v[1] * s, _v[2] * s };
        }
        #endregion

        #region linear systems
        /// <summary>Solves _a x = _b (n x n, row-major) by Gaussian elimination with partial pivoting.</summary>
        internal static double[] Solve(double[] _a, double[] _b, int _n)
        {
            // Both inputs are cloned so the caller's arrays stay unchanged; x holds the right-hand
            // side and is overwritten with the solution.
            double[] a = (double[])_a.Clone();
            double[] x = (double[])_b.Clone();
            for (int c = 0; c < _n; c++)
            {
                int p = c;
                // Partial pivoting picks the row at or below c with the largest entry in column c.
                for (int r = c + 1; r < _n; r++)
                    if (Math.Abs(a[r * _n + c]) > Math.Abs(a[p * _n + c])) p = r;
                if (p != c)
                {
                    // The matrix row and its right-hand-side entry are swapped together so the
                    // equations stay paired.
                    for (int k = 0; k < _n; k++) { double t = a[c * _n + k]; a[c * _n + k] = a[p * _n + k]; a[p * _n + k] = t; }
                    double tb = x[c]; x[c] = x[p]; x[p] = tb;
                }
                for (int r = c + 1; r < _n; r++)
                {
                    double f = a[r * _n + c] / a[c * _n + c];
                    if (f == 0) continue;
                    // Elimination starts at column c because the columns to its left are already
                    // zero below the diagonal.
                    for (int k = c; k < _n; k++) a[r * _n + k] -= f * a[c * _n + k];
                    x[r] -= f * x[c];
                }
            }
            // Back substitution on the upper triangle. For a = [[0,1],[2,0]] and b = [3,4], the
            // swap gives [[2,0],[0,1]] with b = [4,3], so x = [2,3].
            for (int r = _n - 1; r >= 0; r--)
            {
                double s = x[r];
                for (int k = r + 1; k < _n; k++) s -= a[r * _n + k] * x[k];
                x[r] = s / a[r * _n + r];
            }
            return x;
        }

        /// <summary>
        /// Indices of a maximal set of linearly independent rows (Gram-Schmidt with pivoting on the
        /// largest remaining row); rows whose remainder is below 1e-9 of their own size are redundant.
        /// </summary>
        internal static List<int> IndependentRows(List<double[]> _rows)
        {
            int m = _rows.Count;
            List<int> chosen = new List<int>();
            List<double[]> rest = new List<double[]>();
            double[] size = new double[m];
            for (int i = 0; i < m; i++)
            {
                // The remainders are worked on in copies, so the caller's rows are never modified.
                rest.Add((double[])_rows[i].Clone());
                // Each row's original norm sets its own threshold, which is relative for norms
                // above 1 and an absolute 1e-9 below.
                size[i] = Math.Sqrt(DotN(_rows[i], _rows[i]));
            }
            bool[] used = new bool[m];
            while (true)
            {
                int best = -1;
                double bestNorm = 0;
                for (int i = 0; i < m; i++)
                {
                    double norm = used[i] ? 0 : Math.Sqrt(DotN(rest[i], rest[i]));
                    // Because of the strict comparison, a tie goes to the lower index, so of two
                    // equal duplicate rows only the first is chosen. A zero row is never chosen.
                    if (!used[i] && norm > 1e-9 * Math.Max(1.0, size[i]) && norm > bestNorm)
                    {
                        best = i;
                        bestNorm = norm;
                    }
                }
                if (best < 0)
                {
                    break;
                }
                used[best] = true;
                chosen.Add(best);
                double[] unit = rest[best];
                // The chosen remainder is normalised in place and then used as the next
                // orthonormal direction.
                for (int k = 0; k < unit.Length; k++) unit[k] /= bestNorm;
                for (int i = 0; i < m; i++)
                {
                    if (used[i]) continue;
                    double f = DotN(rest[i], unit);
                    // Removing that direction from every unused row keeps all remainders
                    // orthogonal to the chosen set. With rows (1,0), (2,0), (0,1), row 1 is picked
                    // first, row 0 drops to 0, and row 2 is picked next.
                    for (int k = 0; k < unit.Length; k++) rest[i][k] -= f * unit[k];
                }
            }
            // Sorting returns the indices in row order rather than in the order they were picked,
            // so the example above gives [1, 2].
            chosen.Sort();
            return chosen;
        }

        /// <summary>Dot product of two vectors of any length.</summary>
        internal static double DotN(double[] _a, double[] _b)
        {
            double s = 0;
            // The length comes from _a, so _b must be at least as long.
            for (int k = 0; k < _a.Length; k++) s += _a[k] * _b[k];
            return s;
        }
        #endregion
    }
}
