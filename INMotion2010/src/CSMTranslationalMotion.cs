namespace INMotion2010
{
    /// <summary>
    /// Translation driver of a joint: z of J's origin in I's axes follows an expression of time.
    /// </summary>
    public class CSMTranslationalMotion : CSMElement
    {
        #region member variables
        private CSMElement m_joint;
        private string m_translation = "0";
        private Expression m_expression;
        #endregion

        #region constructor
        internal CSMTranslationalMotion(CSMElement _joint)
        {
            m_joint = _joint;
        }
        #endregion

        #region properties
        /// <summary>Translation expression (m) in time.</summary>
        public string Translation
        {
            get { return m_translation; }
            set { m_translation = value; }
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
                m_expression = new Expression(m_translation);
                return null;
            }
            catch (System.FormatException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>Equation: z of J's origin in I's axes minus the expression's value.</summary>
        internal override void AddEquations(DynamicSolver _solver)
        {
            _solver.AddEquation(this, _solver.Height(this) - new KinScalar(m_expression.Evaluate(_solver.Time, _solver, this)));
        }
        #endregion
    }
}
