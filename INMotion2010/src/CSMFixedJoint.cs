namespace INMotion2010
{
    /// <summary>
    /// Fixed joint between marker I and marker J.
    /// </summary>
    public class CSMFixedJoint : CSMElement
    {
        #region equations
        /// <summary>Equations: J's frame on I's frame: origins coincide, x_I·y_J = y_I·z_J = z_I·x_J = 0.</summary>
        internal override void AddEquations(DynamicSolver _solver)
        {
            _solver.AddCoincident(this);
            for (int k = 0; k < 3; k++)
            {
                _solver.AddEquation(this, _solver.Axis(m_resolvedI, k).Dot(_solver.Axis(m_resolvedJ, (k + 1) % 3)));
            }
        }
        #endregion
    }
}
