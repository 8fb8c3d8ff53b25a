namespace INMotion2010
{
    /// <summary>
    /// PointInPlane joint between marker I and marker J.
    /// </summary>
    public class CSMPointInPlaneJoint : CSMElement
    {
        #region equations
        /// <summary>Equations: J's origin in I's xy-plane.</summary>
        internal override void AddEquations(DynamicSolver _solver)
        {
            _solver.AddEquation(this, _solver.Height(this));
        }
        #endregion
    }
}
