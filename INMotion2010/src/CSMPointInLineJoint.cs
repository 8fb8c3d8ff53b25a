namespace INMotion2010
{
    /// <summary>
    /// PointInLine joint between marker I and marker J.
    /// </summary>
    public class CSMPointInLineJoint : CSMElement
    {
        #region equations
        /// <summary>Equations: J's origin on I's z axis.</summary>
        internal override void AddEquations(DynamicSolver _solver)
        {
            _solver.AddOnAxis(this);
        }
        #endregion
    }
}
