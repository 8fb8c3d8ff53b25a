/*
 * Opens the linear-spring dialog for the browser node currently selected in the motion session,
 * first resolving that node to its constraint, and shows any failure in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Inventor;

namespace INMotion2010Project
{
	public class AddJointLinearSpringButton : InventorButton
	{
		/// <summary>
		/// Holds the last dialog opened; each execute replaces it with a new one.
		/// </summary>
		private LinearSpringCmdDlg m_cmdDlg;
		public AddJointLinearSpringButton(string displayName, string internalName, Inventor.CommandTypesEnum commandType, string clientId, string description, string tooltip, Icon standardIcon, Icon largeIcon, Inventor.ButtonDisplayEnum buttonDisplayType) : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, largeIcon, buttonDisplayType)
		{
		}

		public AddJointLinearSpringButton(string displayName, string internalName, Inventor.CommandTypesEnum commandType, string clientId, string description, string tooltip, Inventor.ButtonDisplayEnum buttonDisplayType) : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType)
		{
		}

		protected override void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
		{
			try
			{
				// Fetched again on every execute, so the shared base field points at the current
				// session before the node lookup.
				base.m_motionSessionClass = GetMotionSessionClass();
				Inventor.BrowserNodeDefinition browserNodeDefinition = base.m_motionSessionClass.GetSelectedNodeDefinition();

				ConstraintClass constraintClass;
				// Only a node whose tooltip is exactly "Linear Spring" uses the spring-specific
				// lookup; any other node uses the general constraint lookup.
				if (browserNodeDefinition.ToolTipText == "Linear Spring")
				{
					constraintClass = base.m_motionSessionClass.GetConstraintClassFromLinearSpringNodeDefinition(browserNodeDefinition);
				}
				else
				{
					constraintClass = base.m_motionSessionClass.GetConstraintClassFromNodeDefinition(browserNodeDefinition);
				}

				m_cmdDlg = new LinearSpringCmdDlg(constraintClass);
				ShowCommandDialog(m_cmdDlg);
			}
			catch (Exception ex)
			{
				// A null selected node would throw at the tooltip check and also end up here; the
				// full exception text is shown rather than passed on to the host.
				MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
	}
}
