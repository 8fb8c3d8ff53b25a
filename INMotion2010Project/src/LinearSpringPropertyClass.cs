namespace INMotion2010Project
{
    /// <summary>
    /// A linear spring along the z axis of a joint's marker I. The force grows with the distance
    /// of marker J's origin from its free length.
    /// </summary>
    public class LinearSpringPropertyClass : DynamicPropertyClass
    {
        #region properties

        private double m_freeLength;

        /// <summary>
        /// Length at which the spring carries no force, in millimetres.
        /// </summary>
        public double FreeLength
        {
            get { return m_freeLength; }
            set { m_freeLength = value; }
        }
        #endregion

        #region constructors

        public LinearSpringPropertyClass(ConstraintClass _constraintClass) : base(_constraintClass){}
        #endregion

        #region get functions

        /// <summary>
        /// returns the CSM equation associated with the linear spring
        /// </summary>
        /// <returns></returns>
        public override string GetForceTorqueGeneralEquation()
        {
            // ForcezOnI pulls marker I's part toward J when J is further out than the free length,
            // and J's part back the opposite way. For example, 500 N/m with a 20 mm free length
            // gives "500*(rIJKi(self, I, 3) - 0.02)".
            string equation = InventorButton.GetValidString(GetValueInSI())
                + "*(rIJKi(self, I, 3) - "
                + InventorButton.GetValidString(m_freeLength * 1e-3)
                + ")";

            return equation;
        }

        public override string GetNodeIdentifier()
        {
            return "Linear Spring";
        }
        #endregion

        #region helper functions

        /// <summary>
        /// returns the stiffness in N/m. Index 0 is N/m, 1 is lbf/in and 2 is N/mm.
        /// </summary>
        /// <returns></returns>
        private double GetValueInSI()
        {
            double value = Value;
            switch (ValueUnitIndex)
            {
                case 1:
                    value *= 175.126835;
                    break;
                case 2:
                    value *= 1000.0;
                    break;
            }
            return value;
        }
        #endregion
    }
}
