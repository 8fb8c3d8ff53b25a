/*
 * Carries a value with its first and second time derivatives through arithmetic and named
 * functions, using the product, quotient and chain rules. Each operation returns a new jet. Apply
 * is the shared chain-rule step used by division, Pow and Function, given f, f' and f'' at the
 * argument's value.
 */
using System;

namespace INMotion2010
{
    /// <summary>
    /// A value with its first and second time derivatives; expressions are evaluated on jets so
    /// that drivers get exact velocity and acceleration terms.
    /// </summary>
    internal struct Jet
    {
        #region member variables
        /// <summary>Value.</summary>
        internal readonly double V;
        /// <summary>First time derivative.</summary>
        internal readonly double D1;
        /// <summary>Second time derivative.</summary>
        internal readonly double D2;
        #endregion

        #region constructor
        internal Jet(double _v, double _d1, double _d2)
        {
            V = _v;
            D1 = _d1;
            D2 = _d2;
        }
        #endregion

        #region operators
        public static Jet operator +(Jet _a, Jet _b) { return new Jet(_a.V + _b.V, _a.D1 + _b.D1, _a.D2 + _b.D2); }

        public static Jet operator -(Jet _a, Jet _b) { return new Jet(_a.V - _b.V, _a.D1 - _b.D1, _a.D2 - _b.D2); }

        public static Jet operator -(Jet _a) { return new Jet(-_a.V, -_a.D1, -_a.D2); }

        public static Jet operator *(Jet _a, Jet _b)
        {
            // This is the Leibniz rule for the second derivative: (ab)'' = a''b + 2a'b' + ab''.
            return new Jet(_a.V * _b.V, _a.D1 * _b.V + _a.V * _b.D1, _a.D2 * _b.V + 2 * _a.D1 * _b.D1 + _a.V * _b.D2);
        }

        public static Jet operator /(Jet _a, Jet _b)
        {
            // Division multiplies by 1/b; the derivatives of 1/b at b, -1/b² and 2/b³, are the
            // Apply inputs.
            double r = 1.0 / _b.V;
            return _a * Apply(_b, r, -r * r, 2 * r * r * r);
        }
        #endregion

        #region functions
        /// <summary>f(u) from f, f' and f'' at u's value (chain rule).</summary>
        internal static Jet Apply(Jet _u, double _f, double _f1, double _f2)
        {
            // Chain rule: (f∘u)' = f'(u)u' and (f∘u)'' = f''(u)u'² + f'(u)u''.
            return new Jet(_f, _f1 * _u.D1, _f2 * _u.D1 * _u.D1 + _f1 * _u.D2);
        }

        /// <summary>_a raised to _b.</summary>
        internal static Jet Pow(Jet _a, Jet _b)
        {
            // A constant exponent uses the power rule directly. For t^2 at t = 3, the jet (3, 1,
            // 0) gives f = 9, f' = 6 and f'' = 2, so the result is (9, 6, 2). A varying exponent
            // goes through exp(b·log a).
            if (_b.D1 == 0 && _b.D2 == 0)
            {
                double n = _b.V;
                return Apply(_a, Math.Pow(_a.V, n), n * Math.Pow(_a.V, n - 1), n * (n - 1) * Math.Pow(_a.V, n - 2));
            }
            return Function("exp", _b * Function("log", _a));
        }

        /// <summary>atan2(_y, _x).</summary>
        internal static Jet Atan2(Jet _y, Jet _x)
        {
            // The first derivative is (x y' - y x') / (x² + y²). The quotient rule gives the
            // second: differentiating the numerator, the x'y' terms cancel, leaving x y'' - y x''.
            double r2 = _x.V * _x.V + _y.V * _y.V;
            double n = _x.V * _y.D1 - _y.V * _x.D1;
            double n1 = _x.V * _y.D2 - _y.V * _x.D2;
            double r21 = 2 * (_x.V * _x.D1 + _y.V * _y.D1);
            return new Jet(Math.Atan2(_y.V, _x.V), n / r2, (n1 * r2 - n * r21) / (r2 * r2));
        }

        /// <summary>One-argument function by name; null name match throws.</summary>
        internal static Jet Function(string _name, Jet _u)
        {
            double x = _u.V;
            switch (_name)
            {
                case "sin": return Apply(_u, Math.Sin(x), Math.Cos(x), -Math.Sin(x));
                case "cos": return Apply(_u, Math.Cos(x), -Math.Sin(x), -Math.Cos(x));
                case "tan": double t = Math.Tan(x); return Apply(_u, t, 1 + t * t, 2 * t * (1 + t * t));
                case "asin": return Apply(_u, Math.Asin(x), 1 / Math.Sqrt(1 - x * x), x / Math.Pow(1 - x * x, 1.5));
                case "acos": return Apply(_u, Math.Acos(x), -1 / Math.Sqrt(1 - x * x), -x / Math.Pow(1 - x * x, 1.5));
                case "atan": return Apply(_u, Math.Atan(x), 1 / (1 + x * x), -2 * x / ((1 + x * x) * (1 + x * x)));
                case "sqrt": double s = Math.Sqrt(x); return Apply(_u, s, 0.5 / s, -0.25 / (s * s * s));
                // The second derivative of abs is taken as 0, and Math.Sign gives slope 0 at x =
                // 0.
                case "abs": return Apply(_u, Math.Abs(x), Math.Sign(x), 0);
                case "exp": double e = Math.Exp(x); return Apply(_u, e, e, e);
                case "log": return Apply(_u, Math.Log(x), 1 / x, -1 / (x * x));
            }
            throw new FormatException("unknown function '" + _name + "'");
        }
        #endregion
    }
}
