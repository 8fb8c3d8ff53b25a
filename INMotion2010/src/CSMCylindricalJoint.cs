namespace INMotion2010
{
    /// <summary>
    /// Cylindrical joint between marker I and marker J, with optional drivers and AllowZRotation.
    /// </summary>
    public class CSMCylindricalJoint : CSMElement
    {
        #region methods
        /// <summary>Adds a rotation driver (angle of x_J from x_I about z_I) to the joint.</summary>
        public CSMRotationalMotion AddRotation()
        {
            return m_engine.Assembly.AddChild(new CSMRotationalMotion(this));
        }

        /// <summary>Adds a translation driver (z of J's origin in I's axes) to the joint.</summary>
        public CSMTranslationalMotion AddTranslation()
        {
            return m_engine.Assembly.AddChild(new CSMTranslationalMotion(this));
        }

        /// <summary>Adds an AllowZRotation element to the joint (no equation of its own).</summary>
        public CSMAllowZRotation AllowZRotation()
        {
            return m_engine.Assembly.AddChild(new CSMAllowZRotation());
        }
        #endregion

        #region equations
        /// <summary>Equations: J's origin on I's z axis, z_J parallel to z_I.</summary>
        internal override void AddEquations(DynamicSolver _solver)
        {
            _solver.AddOnAxis(this);
            _solver.AddParallel(this);
        }
        #endregion
    }
}
