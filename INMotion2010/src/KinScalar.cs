namespace INMotion2010
{
    /// <summary>
    /// A scalar function of the bodies' motion: its value V, its time derivative D at the current
    /// velocities, and the split of its second derivative into J·u̇ + B, where u̇ holds the bodies'
    /// accelerations (6 per body: linear at the centre of mass, angular; global axes). Sums and
    /// products follow the rules of differentiation, so constraint equations built from marker
    /// points and axes carry their exact Jacobian rows and acceleration terms.
    /// </summary>
    internal class KinScalar
    {
        #region member variables
        /// <summary>Value.</summary>
        internal readonly double V;
        /// <summary>First time derivative.</summary>
        internal readonly double D;
        /// <summary>Second time derivative less J·u̇.</summary>
        internal readonly double B;
        /// <summary>Row of partial derivatives of D with respect to the body velocities (null = zero).</summary>
        internal readonly double[] J;
        #endregion

        #region constructor
        internal KinScalar(double _v, double _d, double _b, double[] _j)
        {
            V = _v;
            D = _d;
            B = _b;
            J = _j;
        }

        /// <summary>A function of time only.</summary>
        internal KinScalar(Jet _jet) : this(_jet.V, _jet.D1, _jet.D2, null)
        {
        }
        #endregion

        #region operators
        public static KinScalar operator +(KinScalar _a, KinScalar _b)
        {
            return new KinScalar(_a.V + _b.V, _a.D + _b.D, _a.B + _b.B, Combine(1, _a.J, 1, _b.J));
        }

        public static KinScalar operator -(KinScalar _a, KinScalar _b)
        {
            return new KinScalar(_a.V - _b.V, _a.D - _b.D, _a.B - _b.B, Combine(1, _a.J, -1, _b.J));
        }

        public static KinScalar operator *(KinScalar _a, KinScalar _b)
        {
            return new KinScalar(_a.V * _b.V, _a.D * _b.V + _a.V * _b.D, _a.B * _b.V + 2 * _a.D * _b.D + _a.V * _b.B,
                Combine(_b.V, _a.J, _a.V, _b.J));
        }

        private static double[] Combine(double _fa, double[] _a, double _fb, double[] _b)
        {
            if (_a == null && _b == null) return null;
            double[] r = new double[_a != null ? _a.Length : _b.Length];
            for (int k = 0; k < r.Length; k++)
            {
                r[k] = (_a == null ? 0 : _fa * _a[k]) + (_b == null ? 0 : _fb * _b[k]);
            }
            return r;
        }
        #endregion
    }
}
