namespace INMotion2010Project
{
	/// <summary>
	/// Switches a linear damper on or off and edits its value.
	/// </summary>
	public class LinearDamperCmdDlg : DynamicPropertyCmdDlg
	{
		/// <summary>
		/// Loads the joint's linear damper, if it has one, into the fields.
		/// </summary>
		public LinearDamperCmdDlg(ConstraintClass _constraintClass)
			: base(_constraintClass, "Linear Damper", "Damping", new object[] { "N s/m", "lbf s/in", "N s/mm" }, true, null, null, null)
		{
		}

		/// <summary>The joint's linear damper.</summary>
		protected override DynamicPropertyClass Property
		{
			get { return m_constraintClass.LinearDamperPropertyClass; }
			set { m_constraintClass.LinearDamperPropertyClass = (LinearDamperPropertyClass)value; }
		}

		/// <summary>A new linear damper on the joint.</summary>
		protected override DynamicPropertyClass CreateProperty()
		{
			return new LinearDamperPropertyClass(m_constraintClass);
		}
	}
}
