namespace INMotion2010
{
    /// <summary>
    /// Applied load between two markers: a force along and a torque about z_I on I's part, the
    /// opposite on J's part (applied at I's origin), each given by an expression.
    /// </summary>
    public class CSMForceTorqueGeneral : CSMElement
    {
        #region member variables
        private string m_forcezOnI = "0";
        private string m_torquezOnI = "0";
        private Expression m_force;
        private Expression m_torque;
        private double[] m_output = new double[6];
        #endregion

        #region properties
        /// <summary>Force (N) along z_I on I's part, as an expression.</summary>
        public string ForcezOnI
        {
            get { return m_forcezOnI; }
            set { m_forcezOnI = value; }
        }

        /// <summary>Torque (N·m) about z_I on I's part, as an expression.</summary>
        public string TorquezOnI
        {
            get { return m_torquezOnI; }
            set { m_torquezOnI = value; }
        }
        #endregion
    
        #region loads
        /// <summary>Resolves the markers and compiles both expressions.</summary>
        internal override string Prepare(CSMAssembly _assembly)
        {
            string error = base.Prepare(_assembly);
            if (error != null)
            {
                return error;
            }
            try
            {
                m_force = new Expression(m_forcezOnI);
                m_torque = new Expression(m_torquezOnI);
                return null;
            }
            catch (System.FormatException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Applies F z_I and T z_I to I's part at I's origin and the opposite to J's part at the
        /// same point.
        /// </summary>
        internal override void AddLoads(DynamicSolver _solver)
        {
            double[] z = _solver.Axis(m_resolvedI, 2).Value;
            double[] at = _solver.Point(m_resolvedI).Value;
            double[] force = Algebra.Scale(z, m_force.Evaluate(_solver.Time, _solver, this).V);
            double[] torque = Algebra.Scale(z, m_torque.Evaluate(_solver.Time, _solver, this).V);
            _solver.ApplyLoad(m_resolvedI.Part, force, torque, at);
            _solver.ApplyLoad(m_resolvedJ.Part, Algebra.Scale(force, -1), Algebra.Scale(torque, -1), at);
            m_output = new double[] { force[0], force[1], force[2], torque[0], torque[1], torque[2] };
        }

        /// <summary>The applied load on I's part at I's origin, global axes.</summary>
        internal override double[] Output(DynamicSolver _solver)
        {
            return m_output;
        }
        #endregion
    }
}
