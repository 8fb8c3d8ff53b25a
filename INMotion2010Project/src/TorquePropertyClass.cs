/*
 * Converts the stored torque value to SI and returns it as the force/torque equation string for
 * the constraint.
 */
namespace INMotion2010Project
{
	public class TorquePropertyClass : DynamicPropertyClass
	{

		public TorquePropertyClass(ConstraintClass _constraintClass)
			: base(_constraintClass)
		{
		}

		public GraphPlotDetailsClass GetGraphPlotDetailsClass()
		{
			return base.GetGraphPlotDetailsClass();
		}

		public override string GetForceTorqueGeneralEquation()
		{
			return InventorButton.GetValidString(GetValueInSI());
		}

		public override string GetNodeIdentifier()
		{
			return "Torque";
		}
		
		private double GetValueInSI()
		{
			double valueInSI = Value;

			// Index 0 and any unrecognised index leave the value unchanged; index 1 scales by
			// 0.11298483, so 10 becomes 1.1298483, and index 2 scales by 1e-7.
			switch (ValueUnitIndex)
			{
				case 1:
					valueInSI *= 0.11298483;

					break;

				case 2:
					valueInSI *= 1.0e-7;
					break;

				case 0:
				default:
					break;
			}

			return valueInSI;
		}
	}
}
