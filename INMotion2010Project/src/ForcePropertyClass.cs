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
            return InventorButton.GetValidString(this.GetValueInSI());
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
            // gives 44.482216, and 10 at index 2 gives 0.0001.
            double valueInSI = this.Value;

            switch (this.ValueUnitIndex)
            {
                case 1:
                    valueInSI = valueInSI * 4.4482216;
                    break;

                case 2:
                    valueInSI = valueInSI * 1.0e-5;
                    break;

                case 0:
                    break;

            }


            return valueInSI;
        }
    }
}
