/*
 * Rotary damper settings for a constraint. The damping value is converted to SI according to its
 * unit index and written into a torque expression string. The plot details come from the base
 * class under the label "Rotary Damper".
 */
using Inventor;

namespace INMotion2010Project
{
    public class RotaryDamperPropertyClass : DynamicPropertyClass
    {
        #region "Constructor"
        public RotaryDamperPropertyClass(ConstraintClass _constraintClass):base(_constraintClass)
        {
            
        }
        #endregion

        #region "Methods"
        public new GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            return base.GetGraphPlotDetailsClass();
        }


        public override string GetForceTorqueGeneralEquation()
        {
            // The SI coefficient is formatted through InventorButton.GetValidString and placed
            // before the fixed term. For example, 10 in unit 1 (lbf in) becomes 1.1298483 before
            // formatting.
            return InventorButton.GetValidString(GetValueInSI()) + "*omeIJKi(self, I, 3)";
        }

        public override string GetNodeIdentifier()
        {
            return "Rotary Damper";
        }

        #endregion

        #region "HelperMethods"

        private double GetValueInSI()
        {
            double valueInSI = this.Value;
            switch (this.ValueUnitIndex)
            {
                default: //same as case 0
                    //Do Nothing
                    break;
                case 1: //lbf in
                    valueInSI *= 0.11298483d;
                    break;
                case 2: //lbf ft
                    valueInSI *= 1.3558180d;
                    break;
                case 3: //N cm                     
                    valueInSI *= 0.01d;
                    break;
            }
            return valueInSI;
        }
        #endregion

    }
}
