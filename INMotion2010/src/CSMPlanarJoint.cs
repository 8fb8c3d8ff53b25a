namespace INMotion2010
{
    /// <summary>
    /// Planar joint: z_J parallel to z_I and J's origin at height Offset along z_I.
    /// </summary>
    public class CSMPlanarJoint : CSMElement
    {
        #region member variables
        private double m_offset;
        #endregion

        #region properties
        /// <summary>z of J's origin in I's axes (m), default 0.</summary>
        public double Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }
        #endregion

        #region equations
        /// <summary>Equations: z of J's origin in I's axes equals Offset, z_J parallel to z_I.</summary>
        internal override void AddEquations(DynamicSolver _solver)
        {
            _solver.AddEquation(this, _solver.Height(this) - DynamicSolver.Constant(m_offset));
            _solver.AddParallel(this);
        }
        #endregion
    }
}
