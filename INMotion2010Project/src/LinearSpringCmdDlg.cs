namespace INMotion2010Project
{
	/// <summary>
	/// Switches a linear spring on or off and edits its stiffness and the joint travel at which it is relaxed.
	/// </summary>
	public class LinearSpringCmdDlg : DynamicPropertyCmdDlg
	{
		/// <summary>
		/// Loads the joint's linear spring, if it has one, into the fields.
		/// </summary>
		public LinearSpringCmdDlg(ConstraintClass _constraintClass)
			: base(_constraintClass, "Linear Spring", "Stiffness", new object[] { "N/m", "lbf/in", "N/mm" }, true, "txtFreeLength", "Free Length", "mm")
		{
		}

		/// <summary>The joint's linear spring.</summary>
		protected override DynamicPropertyClass Property
		{
			get { return m_constraintClass.LinearSpringPropertyClass; }
			set { m_constraintClass.LinearSpringPropertyClass = (LinearSpringPropertyClass)value; }
		}

		/// <summary>A new linear spring on the joint.</summary>
		protected override DynamicPropertyClass CreateProperty()
		{
			return new LinearSpringPropertyClass(m_constraintClass);
		}

		/// <summary>Shows the spring's free length.</summary>
		protected override void LoadExtra(DynamicPropertyClass _property)
		{
			txtExtra.Text = ((LinearSpringPropertyClass)_property).FreeLength.ToString();
		}

		/// <summary>Stores the spring's free length.</summary>
		protected override void StoreExtra(DynamicPropertyClass _property)
		{
			((LinearSpringPropertyClass)_property).FreeLength = System.Convert.ToDouble(txtExtra.Text);
		}
	}
}
