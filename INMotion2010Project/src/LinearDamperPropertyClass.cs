namespace INMotion2010Project
{
    /// <summary>
    /// A linear damper along the z axis of a joint's marker I. The force grows with the speed of
    /// marker J's origin along that axis.
    /// </summary>
    public class LinearDamperPropertyClass : DynamicPropertyClass
    {
        #region "Constructor"
        public LinearDamperPropertyClass(ConstraintClass _constraintClass) : base(_constraintClass)
        {
        }
        #endregion

        #region "Methods"

        /// <summary>
        /// Builds a force expression equal to the SI coefficient times the relative velocity term
        /// vIJKi(self, I, 3). J moving away from I gives a positive force on I's part, toward J.
        /// </summary>
        public override string GetForceTorqueGeneralEquation()
        {
            return InventorButton.GetValidString(GetValueInSI()) + "*vIJKi(self, I, 3)";
        }

        public override string GetNodeIdentifier()
        {
            return "Linear Damper";
        }

        #endregion

        #region "HelperMethods"

        /// <summary>
        /// Converts the damping coefficient to N s/m. Index 0 is N s/m, 1 is lbf s/in and 2 is
        /// N s/mm.
        /// </summary>
        private double GetValueInSI()
        {
            double valueInSI = this.Value;
            switch (this.ValueUnitIndex)
            {
                case 1:
                    valueInSI *= 175.126835;
                    break;
                case 2:
                    valueInSI *= 1000.0;
                    break;
            }
            return valueInSI;
        }
        #endregion
    }
}
