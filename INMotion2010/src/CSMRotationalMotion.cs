namespace INMotion2010
{
    /// <summary>
    /// Rotation driver of a joint: the angle of x_J from x_I about z_I follows an expression of time.
    /// </summary>
    public class CSMRotationalMotion : CSMElement
    {
        #region member variables
        private CSMElement m_joint;
        private string m_rotation = "0";
        private Expression m_expression;
        #endregion

        #region constructor
        internal CSMRotationalMotion(CSMElement _joint)
        {
            m_joint = _joint;
        }
        #endregion

        #region properties
        /// <summary>Angle expression (rad) in time.</summary>
        public string Rotation
        {
            get { return m_rotation; }
            set { m_rotation = value; }
        }

        /// <summary>The joint the driver belongs to.</summary>
        internal CSMElement Joint
        {
            get { return m_joint; }
        }
        #endregion
    
        #region equations
        /// <summary>Takes the joint's markers and compiles the expression.</summary>
        internal override string Prepare(CSMAssembly _assembly)
        {
            m_resolvedI = m_joint.m_resolvedI;
            m_resolvedJ = m_joint.m_resolvedJ;
            if (m_resolvedI == null || m_resolvedJ == null)
            {
                return "the joint's markers are not resolved";
            }
            try
            {
                m_expression = new Expression(m_rotation);
                return null;
            }
            catch (System.FormatException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Equation x_J·(cos θ y_I - sin θ x_I) = sin(φ - θ) = 0 for the angle φ of x_J from x_I
        /// about z_I: met at θ and at θ + π, so the nearest branch is kept.
        /// </summary>
        internal override void AddEquations(DynamicSolver _solver)
        {
            Jet theta = m_expression.Evaluate(_solver.Time, _solver, this);
            KinVector xJ = _solver.Axis(m_resolvedJ, 0);
            _solver.AddEquation(this, new KinScalar(Jet.Function("cos", theta)) * xJ.Dot(_solver.Axis(m_resolvedI, 1))
                - new KinScalar(Jet.Function("sin", theta)) * xJ.Dot(_solver.Axis(m_resolvedI, 0)));
        }
        #endregion
    }
}
