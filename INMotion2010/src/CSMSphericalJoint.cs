namespace INMotion2010
{
    /// <summary>
    /// Spherical joint between marker I and marker J.
    /// </summary>
    public class CSMSphericalJoint : CSMElement
    {
        #region equations
        /// <summary>Equations: origins coincide.</summary>
        internal override void AddEquations(DynamicSolver _solver)
        {
            _solver.AddCoincident(this);
        }
        #endregion
    }
}
