namespace INMotion2010Project
{
	/// <summary>
	/// Switches a joint torque on or off and edits its value.
	/// </summary>
	public class TorquePropertyCmdDlg : DynamicPropertyCmdDlg
	{
		/// <summary>
		/// Loads the joint's joint torque, if it has one, into the fields.
		/// </summary>
		public TorquePropertyCmdDlg(ConstraintClass _constraintClass)
			: base(_constraintClass, "Joint Torque", "Torque", new object[] { "N m", "in lbf", "dyne cm" }, false, null, null, null)
		{
		}

		/// <summary>The joint's joint torque.</summary>
		protected override DynamicPropertyClass Property
		{
			get { return m_constraintClass.TorquePropertyClass; }
			set { m_constraintClass.TorquePropertyClass = (TorquePropertyClass)value; }
		}

		/// <summary>A new joint torque on the joint.</summary>
		protected override DynamicPropertyClass CreateProperty()
		{
			return new TorquePropertyClass(m_constraintClass);
		}
	}
}
