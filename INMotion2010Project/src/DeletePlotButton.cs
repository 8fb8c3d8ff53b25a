namespace INMotion2010Project
{
    public class DeletePlotButton:InventorButton
    {
        /// <summary>
        /// constructor of the DeletePlotButton
        /// </summary>
        /// <param name="displayName"></param>
        /// <param name="internalName"></param>
        /// <param name="commandType"></param>
        /// <param name="clientId"></param>
        /// <param name="description"></param>
        /// <param name="tooltip"></param>
        /// <param name="standardIcon"></param>
        /// <param name="largeIcon"></param>
        /// <param name="buttonDisplayType"></param>
        public DeletePlotButton (string displayName, string internalName, Inventor.CommandTypesEnum commandType, 
            string clientId, string description, string tooltip, System.Drawing.Icon standardIcon, 
            System.Drawing.Icon largeIcon, Inventor.ButtonDisplayEnum buttonDisplayType) 
            : base(displayName, internalName, commandType, clientId, description, tooltip, standardIcon, 
            largeIcon, buttonDisplayType){}
        
        /// <summary>
        /// constructor of the DeletePlotButton
        /// </summary>
        /// <param name="displayName"></param>
        /// <param name="internalName"></param>
        /// <param name="commandType"></param>
        /// <param name="clientId"></param>
        /// <param name="description"></param>
        /// <param name="tooltip"></param>
        /// <param name="buttonDisplayType"></param>
        public DeletePlotButton (string displayName, string internalName, Inventor.CommandTypesEnum commandType, 
            string clientId, string description, string tooltip, Inventor.ButtonDisplayEnum buttonDisplayType) 
            : base(displayName, internalName, commandType, clientId, description, tooltip, buttonDisplayType){}

        /// <summary>
        /// This method is called when the delete plot command is executed; it removes the selected
        /// marker's plot from the plot list of the occurrence that owns the marker and closes the
        /// marker's open plot windows (a plot is titled with its marker's label).
        /// </summary>
        /// <param name="context"></param>
        protected override void ButtonDefinition_OnExecute(Inventor.NameValueMap context)
        {
            try
            {
                m_motionSessionClass = GetMotionSessionClass();
                MarkerClass markerClass = m_motionSessionClass.GetMarkerClassFromBrowserNodeDefinition(m_motionSessionClass.GetSelectedNodeDefinition());
                foreach (OccurrenceClass occurrenceClass in m_motionSessionClass.OccurrenceClassList)
                {
                    if (occurrenceClass.MarkerClassList.Contains(markerClass))
                    {
                        occurrenceClass.DeleteGraphPlotDetailsClass(markerClass.GetGraphPlotDetailsClass());
                    }
                }
                foreach (ShowPlotCmdDlg plot in System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<ShowPlotCmdDlg>(System.Windows.Forms.Application.OpenForms)))
                {
                    if (((ZedGraph.ZedGraphControl)plot.Controls["zg1"]).GraphPane.Title.Text == markerClass.BrowserNode.BrowserNodeDefinition.Label)
                    {
                        plot.Close();
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
            }
        }
    }

}
