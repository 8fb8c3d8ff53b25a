namespace INMotion2010Project
{
	/// <summary>
	/// Switches a rotary spring on or off and edits its stiffness and the joint angle at which it is relaxed.
	/// </summary>
	public class RotarySpringCmdDlg : DynamicPropertyCmdDlg
	{
		/// <summary>
		/// Loads the joint's rotary spring, if it has one, into the fields.
		/// </summary>
		public RotarySpringCmdDlg(ConstraintClass _constraintClass)
			: base(_constraintClass, "Rotary Spring", "Stiffness", new object[] { "N m/rad", "lbf in/rad", "lbf ft/rad", "N cm/rad" }, true, "txtInitialAngle", "Initial Angle", "deg")
		{
		}

		/// <summary>The joint's rotary spring.</summary>
		protected override DynamicPropertyClass Property
		{
			get { return m_constraintClass.RotarySpringPropertyClass; }
			set { m_constraintClass.RotarySpringPropertyClass = (RotarySpringPropertyClass)value; }
		}

		/// <summary>A new rotary spring on the joint.</summary>
		protected override DynamicPropertyClass CreateProperty()
		{
			return new RotarySpringPropertyClass(m_constraintClass);
		}

		/// <summary>Shows the spring's initial angle.</summary>
		protected override void LoadExtra(DynamicPropertyClass _property)
		{
			txtExtra.Text = ((RotarySpringPropertyClass)_property).InitialAngle.ToString();
		}

		/// <summary>Stores the spring's initial angle.</summary>
		protected override void StoreExtra(DynamicPropertyClass _property)
		{
			((RotarySpringPropertyClass)_property).InitialAngle = System.Convert.ToDouble(txtExtra.Text);
		}
	}
}
