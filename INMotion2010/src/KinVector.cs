namespace INMotion2010
{
    /// <summary>
    /// A 3-vector in global axes whose components are KinScalars (a marker's origin or axis).
    /// </summary>
    internal class KinVector
    {
        #region member variables
        /// <summary>Components x, y, z.</summary>
        internal readonly KinScalar[] C;
        #endregion

        #region constructor
        internal KinVector(KinScalar _x, KinScalar _y, KinScalar _z)
        {
            C = new KinScalar[] { _x, _y, _z };
        }
        #endregion

        #region methods
        /// <summary>Dot product.</summary>
        internal KinScalar Dot(KinVector _b)
        {
            return C[0] * _b.C[0] + C[1] * _b.C[1] + C[2] * _b.C[2];
        }

        /// <summary>Difference.</summary>
        public static KinVector operator -(KinVector _a, KinVector _b)
        {
            return new KinVector(_a.C[0] - _b.C[0], _a.C[1] - _b.C[1], _a.C[2] - _b.C[2]);
        }

        /// <summary>Current values.</summary>
        internal double[] Value
        {
            get { return new double[] { C[0].V, C[1].V, C[2].V }; }
        }

        /// <summary>Current time derivatives.</summary>
        internal double[] Rate
        {
            get { return new double[] { C[0].D, C[1].D, C[2].D }; }
        }
        #endregion
    }
}
