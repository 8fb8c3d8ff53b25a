namespace INMotion2010
{
    /// <summary>
    /// Results of one frame: per body the part frame origin (3), rotation (9, row-major), v, omega,
    /// a, alpha (global axes), and per output slot a force/torque (6).
    /// </summary>
    internal class FrameRecord
    {
        #region member variables
        /// <summary>Values per body.</summary>
        internal const int BodySize = 24;
        private double[] m_bodies;
        private double[] m_forces;
        #endregion

        #region constructor
        internal FrameRecord(double[] _bodies, double[] _forces)
        {
            m_bodies = _bodies;
            m_forces = _forces;
        }
        #endregion

        #region properties
        /// <summary>Number of bodies.</summary>
        internal int BodyCount
        {
            get { return m_bodies.Length / BodySize; }
        }

        /// <summary>Force/torque values, 6 per output slot.</summary>
        internal double[] Forces
        {
            get { return m_forces; }
        }
        #endregion

        #region methods
        /// <summary>The 24 values of a body.</summary>
        internal double[] Body(int _index)
        {
            return Algebra.Slice(m_bodies, BodySize * _index, BodySize);
        }
        #endregion
    }
}
