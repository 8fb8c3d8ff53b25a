namespace INMotion2010Project
{
    public class RotarySpringPropertyClass : DynamicPropertyClass
    {
        #region properties

        public double m_initialAngle;

        public double InitialAngle
        {
            get { return m_initialAngle; }
            set { m_initialAngle = value; }
        }
        #endregion

        #region constructors

        public RotarySpringPropertyClass(ConstraintClass _constraintClass) : base(_constraintClass){}
        #endregion

        #region get functions

        /// <summary>
        /// returns the graph plot details class associated with this class
        /// </summary>
        /// <returns></returns>
        public GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            // This method hides the base method instead of overriding it; the result is the same
            // either way because it only delegates.
            return base.GetGraphPlotDetailsClass();
        }

        /// <summary>
        /// returns the CSM equation associated with the rotary spring
        /// </summary>
        /// <returns></returns>
        public override string GetForceTorqueGeneralEquation()
        {
            // The torque is stiffness times the offset of the joint angle from the rest angle. For
            // example, 2 N·m/rad with a 90 degree rest angle gives "2*(angleIJz(self) -
            // 1.5707963267949)".
            string equation = InventorButton.GetValidString(GetValueInSI()) 
                + "*(angleIJz(self) - " 
                + InventorButton.GetValidString( InventorButton.ConvertDegreeToRadians( InitialAngle))
                + ")";

            return equation;
        }

        public override string GetNodeIdentifier()
        {
            return "Rotary Spring";
        }
        #endregion

        #region helper functions

        /// <summary>
        /// returns the property value of the spring in SI units.
        /// </summary>
        /// <returns></returns>
        private double GetValueInSI()
        {
            double value = Value;
            // Index 0 and any unlisted index leave the value unchanged, taking it as already in SI
            // units.
            switch (ValueUnitIndex)
            {
                case 1:
                    value *= 0.11298483;
                    break;
                case 2:
                    value *= 1.3558180;
                    break;
                case 3:
                    value *= 0.01;
                    break;
            }
            return value;
        }
        #endregion
    }
}
