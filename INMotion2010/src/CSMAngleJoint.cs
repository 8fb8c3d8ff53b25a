namespace INMotion2010
{
    /// <summary>
    /// Angle joint: the angle between z_I and z_J is held at Angle.
    /// </summary>
    public class CSMAngleJoint : CSMElement
    {
        #region member variables
        private double m_angle;
        #endregion

        #region properties
        /// <summary>Angle between z_I and z_J (rad).</summary>
        public double Angle
        {
            get { return m_angle; }
            set { m_angle = value; }
        }
        #endregion

        #region equations
        /// <summary>Equations: z_I·z_J = cos(Angle); at 0 or pi (where that equation has no gradient) z_J parallel to z_I.</summary>
        internal override void AddEquations(DynamicSolver _solver)
        {
            if (System.Math.Abs(System.Math.Sin(m_angle)) < 1e-6)
            {
                _solver.AddParallel(this);
                return;
            }
            _solver.AddEquation(this, _solver.Axis(m_resolvedI, 2).Dot(_solver.Axis(m_resolvedJ, 2)) - DynamicSolver.Constant(System.Math.Cos(m_angle)));
        }
        #endregion
    }
}
