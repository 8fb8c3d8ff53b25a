using Inventor;

namespace INMotion2010Project
{
    public class ForcePropertyClass : DynamicPropertyClass
    {
        public ForcePropertyClass(ConstraintClass _constraintClass)
            : base(_constraintClass)
        {

        }

        /// <summary>
        /// get plot details class.
        /// </summary>
        /// <returns></returns>
        public GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            return base.GetGraphPlotDetailsClass();
        }

        /// <summary>
        /// GetForceTorqueGeneralEquation
        /// </summary>
        /// <returns></returns>
        public override string GetForceTorqueGeneralEquation()
        {
            string tempString = InventorButton.GetValidString(this.GetValueInSI());

            return tempString;
        }

        /// <summary>
        /// GetNodeIdentifier
        /// </summary>
        /// <returns></returns>
        public override string GetNodeIdentifier()
        {
            return "Force";
        }

        /// <summary>
        /// GetValueInSI
        /// </summary>
        /// <returns></returns>
        private double GetValueInSI()
        {
            // Index 0 leaves the value unchanged; indices 1 and 2 scale it. Example: 10 at index 1
            // gives 2.24808, and 10 at index 2 gives 100000.
            double valueInSI = this.Value;

            switch (this.ValueUnitIndex)
            {
                case 1:
                    valueInSI = valueInSI * 0.224808;
                    break;

                case 2:
                    valueInSI = valueInSI * 10000.0;
                    break;

                case 0:
                    break;

            }


            return valueInSI;
        }
    }
}
