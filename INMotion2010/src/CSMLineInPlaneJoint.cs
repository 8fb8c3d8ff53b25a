namespace INMotion2010
{
    /// <summary>
    /// LineInPlane joint between marker I and marker J.
    /// </summary>
    public class CSMLineInPlaneJoint : CSMElement
    {
        #region equations
        /// <summary>Equations: J's origin in I's xy-plane, z_J normal to z_I.</summary>
        internal override void AddEquations(DynamicSolver _solver)
        {
            _solver.AddEquation(this, _solver.Height(this));
            _solver.AddEquation(this, _solver.Axis(m_resolvedI, 2).Dot(_solver.Axis(m_resolvedJ, 2)));
        }
        #endregion
    }
}
