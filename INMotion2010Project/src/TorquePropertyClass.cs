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
			string ForceTorqueGeneralEquation = InventorButton.GetValidString(GetValueInSI());

			return ForceTorqueGeneralEquation;
		}

		public override string GetNodeIdentifier()
		{
			return "Torque";
		}
		
		/// <summary>
		/// Scales Value by a factor chosen by ValueUnitIndex.
		/// </summary>
		private double GetValueInSI()
		{
			double ValueInSI = Value;

			switch (ValueUnitIndex)
			{
				case 1:
					ValueInSI *= 0.11298483;

					break;

				case 2:
					ValueInSI *= 1.0e-7;
					break;

				// Index 0 and any unlisted index return Value unchanged.
				case 0:
				default:
					break;
			}

			return ValueInSI;
		}
	}
}
