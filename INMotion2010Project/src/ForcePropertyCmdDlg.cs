namespace INMotion2010Project
{
	/// <summary>
	/// Switches a joint force on or off and edits its value.
	/// </summary>
	public class ForcePropertyCmdDlg : DynamicPropertyCmdDlg
	{
		/// <summary>
		/// Loads the joint's joint force, if it has one, into the fields.
		/// </summary>
		public ForcePropertyCmdDlg(ConstraintClass _constraintClass)
			: base(_constraintClass, "Joint Force", "Force", new object[] { "N", "lbf", "dyne" }, false, null, null, null)
		{
		}

		/// <summary>The joint's joint force.</summary>
		protected override DynamicPropertyClass Property
		{
			get { return m_constraintClass.ForcePropertyClass; }
			set { m_constraintClass.ForcePropertyClass = (ForcePropertyClass)value; }
		}

		/// <summary>A new joint force on the joint.</summary>
		protected override DynamicPropertyClass CreateProperty()
		{
			return new ForcePropertyClass(m_constraintClass);
		}
	}
}
