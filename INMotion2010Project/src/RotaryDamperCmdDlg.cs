namespace INMotion2010Project
{
	/// <summary>
	/// Switches a rotary damper on or off and edits its value.
	/// </summary>
	public class RotaryDamperCmdDlg : DynamicPropertyCmdDlg
	{
		/// <summary>
		/// Loads the joint's rotary damper, if it has one, into the fields.
		/// </summary>
		public RotaryDamperCmdDlg(ConstraintClass _constraintClass)
			: base(_constraintClass, "Rotary Damper", "Damping", new object[] { "N m s/rad", "lbf in s/rad", "lbf ft s/rad", "N cm s/rad" }, true, null, null, null)
		{
		}

		/// <summary>The joint's rotary damper.</summary>
		protected override DynamicPropertyClass Property
		{
			get { return m_constraintClass.RotaryDamperPropertyClass; }
			set { m_constraintClass.RotaryDamperPropertyClass = (RotaryDamperPropertyClass)value; }
		}

		/// <summary>A new rotary damper on the joint.</summary>
		protected override DynamicPropertyClass CreateProperty()
		{
			return new RotaryDamperPropertyClass(m_constraintClass);
		}
	}
}
