/*
 * Shows a ZedGraph plot of one measured quantity over the simulation frames, either a marker's
 * position, velocity, acceleration, angular velocity or angular acceleration, or a constraint's
 * force or torque, and can export the plotted points as CSV. The constructor copies per-frame data
 * from the motion session into one of two cached lists, chosen by IsForceTorque, and then calls
 * CreateGraph. CreateGraph takes every setting from the shared GraphPlotDetailsClass and maps the
 * measurement and component to an array slot through the Process... helpers. It then keeps only
 * frames whose index is a multiple of the step, converts units and builds a new point list that
 * both the curve and the CSV export use. The Update button writes the controls back into the
 * settings object and rebuilds, while Cancel only hides the edit panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;
using INMotion2010;

namespace INMotion2010Project
{
	/// <summary>
	/// Plots one channel of a marker, or of a joint force or torque, for every frame that is not
	/// deleted. Frame data is read once in the constructor. Update only re-samples and re-converts
	/// that cached data.
	/// </summary>
	public class ShowPlotCmdDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Settings shared with the caller. The constructor copies it into the controls, Update
		/// copies the controls back, and each graph rebuild reads its values from here.
		/// </summary>
		private GraphPlotDetailsClass m_graphPlotDetailsClass;
		
		/// <summary>
		/// Cached marker data, one entry per frame that CheckFrame accepted, in frame order. Only
		/// filled for marker plots, by UpdateSimulationMarkerClassList.
		/// </summary>
		private System.Collections.Generic.List<SimulationMarkerClass> m_simulationMarkerClassList;
		/// <summary>
		/// Cached force/torque data for accepted frames. Only filled for force/torque plots, by
		/// UpdateSimulationForceTorqueDataClassList.
		/// </summary>
		private System.Collections.Generic.List<SimulationForceTorqueOutputClass> m_simulationForceTorqueOutputClassList;
		
		/// <summary>
		/// Simulation handle taken from the session by both list builders, which resume and then
		/// suspend it around their reads.
		/// </summary>
		private INMotion2010.INMotion2010Class aCADSMClass;
		/// <summary>
		/// Frame count of the session at the last list build. Frame indices run from 1 to this
		/// value.
		/// </summary>
		private Int32 aNoOfFrames;
		
		/// <summary>
		/// Points of the current curve. CreateGraph replaces this list on each rebuild.
		/// </summary>
		private PointPairList m_plotDataList;
		
		/// <summary>
		/// Used as both the pane title and the curve label.
		/// </summary>
		private string m_plotName;

		/// <summary>
		/// Measurement and component indices copied from the settings on each rebuild. Together
		/// they choose m_arrayIndex and the unit conversion branch.
		/// </summary>
		private Int32 m_measurementIndex;
		private Int32 m_componentIndex;
		
		/// <summary>
		/// Sampling step used as a divisor on frame indices, so it must be non-zero. The remainder
		/// operator throws on zero, and CreateGraph's catch then reports the error.
		/// </summary>
		private Int32 m_frequencyValue;
		/// <summary>
		/// Unit index as placed in drpUnit. Its meaning depends on the measurement, as set out in
		/// drpMeasurement_SelectedIndexChanged.
		/// </summary>
		private Int32 m_unitIndex;
		
		/// <summary>
		/// Slot in a frame's data array that GetMeasurementComponentValue reads. The Process...
		/// methods set it.
		/// </summary>
		private Int32 m_arrayIndex;
		
		/// <summary>
		/// True puts time on the x axis. CreateGraph overwrites it from the settings before it is
		/// read.
		/// </summary>
		private bool m_xAxisTime = true;

		/// <summary>
		/// Source of the simulation handle and of the frame list whose PresentTime values become x
		/// coordinates.
		/// </summary>
		private MotionSessionClass m_motionSessionClass;
		
		/// <summary>
		/// Only one of these two is set, depending on IsForceTorque. The other stays null.
		/// </summary>
		private MarkerClass m_markerClass;
		private ConstraintClass m_constraintClass;

		/// <summary>
		/// Writer for the export in progress. It is kept as a field so the error path can close it.
		/// </summary>
		private System.IO.StreamWriter m_CSVwriter;
		/// <summary>
		/// Starts false. Edit Plot toggles it, and Cancel clears it.
		/// </summary>
		private bool m_editPanelVisible;
		private System.ComponentModel.IContainer components;

		private ZedGraph.ZedGraphControl zg1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox drpUnit;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox drpComponent;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox drpMeasurement;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton radXAxisFrameNumber;
		private System.Windows.Forms.RadioButton radXAxisTime;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button cmdColorButton;
		private System.Windows.Forms.ComboBox drpFrequency;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox drpMarker;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button cmdEditPlot;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.Button cmdDone;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private ToolTip toolTip1;

		/// <summary>
		/// The settings must hold indices that are valid for the combo boxes once they are filled.
		/// The SelectedIndex setter throws ArgumentOutOfRangeException on an index past the end.
		/// </summary>
		public ShowPlotCmdDlg(GraphPlotDetailsClass _graphPlotDetailsClass)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The session comes from a static accessor on InventorButton and supplies both the
			// simulation handle and the frame list.
			m_motionSessionClass = InventorButton.GetMotionSessionClass();
			
			m_graphPlotDetailsClass = _graphPlotDetailsClass;
			
			// IsForceTorque decides which list is filled and which measurements are offered. The
			// other list is never filled in this class.
			if (m_graphPlotDetailsClass.IsForceTorque)
			{
				// Constraint name example: a constraint named "Mate:1" with identifier "Rotation"
				// is titled "Mate:1:(Rotation)". Only "Constraint" uses the browser label instead.
				m_constraintClass = m_graphPlotDetailsClass.ConstraintClass;
				
				if (m_graphPlotDetailsClass.DynamicPropertyIdentifier == "Constraint")
					m_plotName = m_constraintClass.BrowserNode.BrowserNodeDefinition.Label;
				else
					m_plotName = m_constraintClass.Constraint.Name + ":(" + m_graphPlotDetailsClass.DynamicPropertyIdentifier + ")";
									
				// These items must exist before the saved Measurement index is applied below. An
				// index past the item count throws.
				this.drpMeasurement.Items.Add("Force");
				this.drpMeasurement.Items.Add("Torque");
				
				// Reads every frame now, so later rebuilds need no further simulation access.
				UpdateSimulationForceTorqueDataClassList();
			}
			else
			{			
				m_markerClass = m_graphPlotDetailsClass.MarkerClass;
				m_plotName = m_markerClass.BrowserNode.BrowserNodeDefinition.Label;
							
				this.drpMeasurement.Items.Add("Position");
				this.drpMeasurement.Items.Add("Velocity");
				this.drpMeasurement.Items.Add("Acceleration");
				this.drpMeasurement.Items.Add("Angular Velocity");
				this.drpMeasurement.Items.Add("Angular Acceleration");
				
				// Same as above but for marker data, read through the marker's CADSM object.
				UpdateSimulationMarkerClassList();
			}
			
			// CreateGraph reads the stored settings, not the controls, so it can run before the
			// controls are set below. The data list it uses is filled above it.
			CreateGraph();
			
			// The button's colour holds the pending plot colour until Update copies it back.
			this.cmdColorButton.BackColor = _graphPlotDetailsClass.PlotColor;
			// Setting this index raises drpMeasurement_SelectedIndexChanged, which refills drpUnit
			// and resets it to 0. drpUnit must therefore be set after this line, or the saved unit
			// is lost.
			this.drpMeasurement.SelectedIndex = _graphPlotDetailsClass.Measurement;
			this.drpComponent.SelectedIndex = _graphPlotDetailsClass.Component;
			// PlotSymbol indexes the eight shapes listed in drpMarker.
			this.drpMarker.SelectedIndex = _graphPlotDetailsClass.PlotSymbol;
			// Frequency is an index into the five step choices, not the step itself. CreateGraph
			// gets the step from GetFrequencyValue.
			this.drpFrequency.SelectedIndex = _graphPlotDetailsClass.Frequency;
			this.drpUnit.SelectedIndex = _graphPlotDetailsClass.Unit;
			// Only the frame-number button is set. When it becomes checked, its handler clears
			// radXAxisTime. When XAxisTime is true, it stays unchecked and radXAxisTime keeps the
			// checked state the designer gave it.
			this.radXAxisFrameNumber.Checked = !_graphPlotDetailsClass.XAxisTime;

			// Hooked last, so the export item can only be offered once the point list exists.
			this.zg1.ContextMenuBuilder += new ZedGraph.ZedGraphControl.ContextMenuBuilderEventHandler(this.MyContextMenuBuilder); 
		}

		/// <summary>
		/// Adds an export entry to ZedGraph's own right-click menu, which the control builds fresh
		/// each time it opens.
		/// </summary>
		private void MyContextMenuBuilder(ZedGraphControl control, ContextMenuStrip menuStrip, 
			System.Drawing.Point mousePt, ZedGraphControl.ContextMenuObjectState objState )
		{   

			ToolStripMenuItem exportCSV = new ToolStripMenuItem();
			exportCSV.Name = "Export Data as CSV";
			exportCSV.Tag = "export_data_csv";
			exportCSV.Text = "Export Data as CSV";
			// A click writes whatever m_plotDataList holds at that moment, which is the last
			// rebuilt curve.
			exportCSV.Click += new System.EventHandler(ShowSaveAsForExportCSV);
			
			// The builder runs each time ZedGraph builds its context menu, so the item is created
			// anew each time. Inserting at index 2 needs at least two items already in the strip.
			menuStrip.Items.Insert(2, exportCSV);
		}
		

		/// <summary>
		/// Asks for a target file, writes the cached points and confirms. Any result other than OK
		/// returns before a writer is created.
		/// </summary>
		protected void ShowSaveAsForExportCSV( object sender, System.EventArgs e )
		{
			try
			{
				saveFileDialog1.Filter = "CSV files (*.csv)|*.csv";
				// The save dialog is owned by the host window wrapper, not by this form.
				if (saveFileDialog1.ShowDialog(InventorButton.WindowsWrapperForForm) != DialogResult.OK)
					return;
				// The writer is kept in a field so the catch below can close it when writing
				// fails.
				m_CSVwriter = new System.IO.StreamWriter(saveFileDialog1.FileName);
			
				WriteCSVToStream();	
			
				// Close flushes the buffered text. The file may be incomplete until this call.
				m_CSVwriter.Close();
			
				MessageBox.Show(InventorButton.WindowsWrapperForForm, "CSV File Saved", " IN-Motion ", MessageBoxButtons.OK);
			}
			catch (System.Exception ex)
			{
				if (m_CSVwriter != null)
					m_CSVwriter.Close();
				
				// Any failure is shown as the full exception text, from opening the file to
				// writing a row.
				MessageBox.Show(ex.ToString());
			}
		}
		
		/// <summary>
		/// Writes one header row and then one row per point, in list order. Rows end with a bare
		/// line feed.
		/// </summary>
		private void WriteCSVToStream()
		{
			// Only the axis titles pass through QuoteCSVField. The numbers are written as they
			// are.
			String strXLabel = QuoteCSVField(zg1.GraphPane.XAxis.Title.Text);
			String strYLabel = QuoteCSVField(zg1.GraphPane.YAxis.Title.Text);
			
			// Header row uses the current axis titles, so the x column reads time or frame number
			// to match the plot.
			m_CSVwriter.Write(strXLabel + "," + strYLabel + "\n");
			
			for(int i = 0; i < m_plotDataList.Count; i++)
			{
				// A point (0.5, 12.3) becomes the row 0.5,12.3.
				m_CSVwriter.Write(m_plotDataList[i].X + "," + m_plotDataList[i].Y  + "\n");
			}
			
		}
		
		/// <summary>
		/// Wraps a header field in quotes when it holds a double quote, comma, CR or LF, and
		/// doubles any quote inside, so a"b becomes "a""b". Other strings pass through unchanged.
		/// </summary>
		private string QuoteCSVField(String _string)
		{
			String strCSVString = _string; 
			
			//to check if the string has characters that need quoting
			if (_string.IndexOfAny("\",\n\r".ToCharArray()) > -1)
			{
				strCSVString = "\"" + _string.Replace("\"", "\"\"") + "\"";
			}
			
			return strCSVString;
		}
		
		/// <summary>
		/// Builds the marker cache from the session's frames. Each entry keeps its original frame
		/// index, so deleted frames leave gaps. With frames 1 to 6 and frame 3 deleted, the list
		/// holds 1, 2, 4, 5 and 6.
		/// </summary>
		private void UpdateSimulationMarkerClassList()
		{
			// A new list replaces any earlier one, so the cache reflects only this read.
			m_simulationMarkerClassList = new System.Collections.Generic.List<SimulationMarkerClass>();
			
			aCADSMClass = m_motionSessionClass.CADSMClass;
			// Per-frame reads of the simulation are bracketed by ResumeSimulation and
			// SuspendSimulation. Any new read belongs between the two calls.
			aCADSMClass.ResumeSimulation();
			
			// The count comes from the session's frame list, which also supplies each frame's time
			// at index i - 1.
			aNoOfFrames = m_motionSessionClass.SimulationFrameClassList.Count;
			
			// Frame numbers start at 1 for CheckFrame and Pos4by4VelAccData, while the session
			// list is zero-based.
			Int16 i = 1;
			// Each point takes the time stored with its frame (TimeStart + (i - 1) * FrameInterval
			// of the run), not a gap from the current settings.
			double presentTime = 0.0;
			
			// With no frames, the list stays empty and the graph shows no points.
			if (aNoOfFrames > 0)
			{
				for(; i <= aNoOfFrames; i++)
				{
					//frames that are deleted are set to null
					if (aCADSMClass.CheckFrame(i))
					{
						presentTime = m_motionSessionClass.SimulationFrameClassList[i - 1].PresentTime;
						
						// One array per frame holds every channel. The Process... helpers later
						// pick a slot in it.
						System.Array anArrayMarkerPositionalData = m_markerClass.CADSMMarker.Pos4by4VelAccData(i);
					
						// The stored index i drives both step sampling and the frame-number x
						// axis.
						SimulationMarkerClass simulationMarkerClass = new SimulationMarkerClass(i, presentTime, anArrayMarkerPositionalData);
						m_simulationMarkerClassList.Add(simulationMarkerClass);
					}
				
				}
			}
			
			// Closes the read bracket opened by ResumeSimulation above.
			aCADSMClass.SuspendSimulation();
		
			
		}
		
		
		/// <summary>
		/// The force/torque counterpart of UpdateSimulationMarkerClassList. It keeps the same
		/// 1-based frame numbering and fetches data through GetForceTorqueArray.
		/// </summary>
		private void UpdateSimulationForceTorqueDataClassList()
		{
			m_simulationForceTorqueOutputClassList = new System.Collections.Generic.List<SimulationForceTorqueOutputClass>();
			
			aCADSMClass = m_motionSessionClass.CADSMClass;
			aCADSMClass.ResumeSimulation();
			
			aNoOfFrames = m_motionSessionClass.SimulationFrameClassList.Count;
			
			Int16 i = 1;
			// Same as in UpdateSimulationMarkerClassList: frame i keeps its stored time.
			double presentTime = 0.0;
			
			if (aNoOfFrames > 0)
			{
				for(; i <= aNoOfFrames; i++)
				{
					//frames that are deleted are set to null
					if (aCADSMClass.CheckFrame(i))
					{
						presentTime = m_motionSessionClass.SimulationFrameClassList[i - 1].PresentTime;
						// The array's source depends on DynamicPropertyIdentifier and, for joints,
						// on JointType.
						System.Array anArrayForceTorqueData = GetForceTorqueArray(i);
											
						SimulationForceTorqueOutputClass simulationForceTorqueClass 
							= new SimulationForceTorqueOutputClass(i, presentTime, anArrayForceTorqueData);
							
						m_simulationForceTorqueOutputClassList.Add(simulationForceTorqueClass);
					}
				
				}
			}
			
			aCADSMClass.SuspendSimulation();
		
			
		}
		
		
		/// <summary>
		/// Picks the CADSM object that matches the plotted item and returns its six force and
		/// torque values for one frame.
		/// </summary>
		private System.Array GetForceTorqueArray(Int16 iFrame)
		{
			//in the order Fx, Fy, Fz, Tx, Ty, Tz
			System.Array anArrayForceTorqueData = new double[6];
			
			// An identifier or joint type with no case returns the six zeros the array starts
			// with. For "Constraint", the joint object is cast according to JointType, so a
			// JointType that doesn't match the object's actual type throws InvalidCastException.
			switch(m_graphPlotDetailsClass.DynamicPropertyIdentifier)
			{
				// A plain joint is cast to the concrete joint type named by JointType, and each
				// type exposes its own ForceTorqueData.
				case "Constraint":
				
					switch(m_constraintClass.JointType)
					{
						case "Revolute":
							anArrayForceTorqueData = 
								((CSMRevoluteJoint)m_constraintClass.CADSMJointObject).ForceTorqueData(iFrame);
							break;
						
						case "Cylindrical":
							anArrayForceTorqueData = 
								((CSMCylindricalJoint)m_constraintClass.CADSMJointObject).ForceTorqueData(iFrame);
							break;
						
						case "Planar":
							anArrayForceTorqueData = 
								((CSMPlanarJoint)m_constraintClass.CADSMJointObject).ForceTorqueData(iFrame);
							break;
						
						case "Spherical":
							anArrayForceTorqueData = 
								((CSMSphericalJoint)m_constraintClass.CADSMJointObject).ForceTorqueData(iFrame);
							break;
						
						case "PointInLine":
							anArrayForceTorqueData = 
								((CSMPointInLineJoint)m_constraintClass.CADSMJointObject).ForceTorqueData(iFrame);
							break;
						
						case "PointInPlane":
							anArrayForceTorqueData = 
								((CSMPointInPlaneJoint)m_constraintClass.CADSMJointObject).ForceTorqueData(iFrame);
							break;
						
						case "LineInPlane":
							anArrayForceTorqueData = 
								((CSMLineInPlaneJoint)m_constraintClass.CADSMJointObject).ForceTorqueData(iFrame);
							break;
						
						case "Angle":
							anArrayForceTorqueData = 
								((CSMAngleJoint)m_constraintClass.CADSMJointObject).ForceTorqueData(iFrame);
							break;
					}
					break;
			
				case "Rotation":
					// Rotation and Translation read the constraint's imposed motion objects rather
					// than the joint.
					anArrayForceTorqueData = m_constraintClass.CSMRotationalMotion.ForceTorqueData(iFrame);
					break;
					
				case "Translation":
					anArrayForceTorqueData = m_constraintClass.CSMTranslationalMotion.ForceTorqueData(iFrame);
					break;
					
				case "Force":
					// The remaining cases reach the same constraint through
					// m_graphPlotDetailsClass, which is where m_constraintClass came from, and
					// read its attached force, torque, spring or damper property.
					anArrayForceTorqueData = m_graphPlotDetailsClass.ConstraintClass.ForcePropertyClass.ForceTorqueGeneral.ForceTorqueData(iFrame);
					break;
					
				case "Torque":
					anArrayForceTorqueData = m_graphPlotDetailsClass.ConstraintClass.TorquePropertyClass.ForceTorqueGeneral.ForceTorqueData(iFrame);
					break;
					
				case "Linear Spring":
					anArrayForceTorqueData = 
					m_graphPlotDetailsClass.ConstraintClass.LinearSpringPropertyClass.ForceTorqueGeneral.ForceTorqueData(iFrame);
					break;
					
				case "Linear Damper":
					anArrayForceTorqueData = 
					m_graphPlotDetailsClass.ConstraintClass.LinearDamperPropertyClass.ForceTorqueGeneral.ForceTorqueData(iFrame);
					break;
					
				case "Rotary Spring":
					anArrayForceTorqueData = 
					m_graphPlotDetailsClass.ConstraintClass.RotarySpringPropertyClass.ForceTorqueGeneral.ForceTorqueData(iFrame);
					break;
					
				case "Rotary Damper":
					anArrayForceTorqueData = 
					m_graphPlotDetailsClass.ConstraintClass.RotaryDamperPropertyClass.ForceTorqueGeneral.ForceTorqueData(iFrame);
					break;
			}
			
			return anArrayForceTorqueData;
		}
		
		
		
		/// <summary>
		/// Rebuilds the pane from the cached list and the current settings. It does not touch the
		/// simulation.
		/// </summary>
		private void CreateGraph()
		{
			try
			{
				// get a reference to the GraphPane
				GraphPane myPane = zg1.GraphPane;
				
				// Must come before GetXAxisTitle and the point builders, which both read
				// m_xAxisTime.
				m_xAxisTime = m_graphPlotDetailsClass.XAxisTime;
				//update the x, y axis titles
				// Set the Titles
				myPane.CurveList.Clear();
				// The curve list was cleared just above, so repeated rebuilds never stack curves.
				myPane.Title.Text = m_plotName;
				
				myPane.XAxis.Title.Text = GetXAxisTitle();
				myPane.YAxis.Title.Text = m_graphPlotDetailsClass.GetYAxisTitle();
				
				
				// Must be set before the point builders, which use it as the divisor in their
				// sampling test.
				m_frequencyValue = m_graphPlotDetailsClass.GetFrequencyValue();
				
				m_unitIndex = m_graphPlotDetailsClass.Unit;
							
				// A fresh list is built on each rebuild. The CSV export reads this same list, so
				// it writes exactly the plotted, converted and sampled points.
				m_plotDataList = new PointPairList();
				
				// The branch matches the list the constructor filled. The other list is null here.
				if (m_graphPlotDetailsClass.IsForceTorque)
				{
					AddForceTorquePlotDataToList();
				}
				else
				{
					AddPositionalPlotDataToList();
				}
				
				// Colour and symbol come straight from the settings, so Update shows a new colour
				// or marker at once.
				myPane.AddCurve(m_plotName, m_plotDataList, m_graphPlotDetailsClass.PlotColor, m_graphPlotDetailsClass.GetPlotSymbolType());

				// Fill the pane background with a gradient
				myPane.Fill = new ZedGraph.Fill(Color.White, Color.FromArgb(220, 220, 255), 45.0f);
				
				
				// Major grid lines on both axes help read values off the curve.
				myPane.XAxis.MajorGrid.IsVisible = true;
				myPane.YAxis.MajorGrid.IsVisible = true;				
					
				// Rescales the axes to the new points. Without it, the old range stays after a
				// change of unit, step or x axis.
				zg1.AxisChange();
			}
			catch (System.Exception e)
			{
				// An exception here leaves the pane partly rebuilt and only shows the error text.
				MessageBox.Show(e.ToString());
			}
			
		}
		
		
		/// <summary>
		/// Maps the measurement and component to a slot, then adds one converted point per sampled
		/// frame.
		/// </summary>
		private void AddForceTorquePlotDataToList()
		{
			m_measurementIndex = m_graphPlotDetailsClass.Measurement;
			m_componentIndex = m_graphPlotDetailsClass.Component;
			
			// Force and Torque occupy the first two drpMeasurement slots, so they are matched
			// against the Position and Velocity values of Column1Index. A measurement or component
			// with no case leaves m_arrayIndex at its previous value.
			switch (m_measurementIndex)
			{
				case (int)Column1Index.Position :
					ProcessForceMeasurement();					
					break;
					
				case (int)Column1Index.Velocity :
					ProcessTorqueMeasurement();					
					break;
			}	
			
			// An empty cache adds nothing, and the curve is drawn with no points.
			if (m_simulationForceTorqueOutputClassList.Count > 0)
			{
				double componentValue;
				double xValue;
				foreach(SimulationForceTorqueOutputClass simulationForceTorqueOutputClass in m_simulationForceTorqueOutputClassList)
				{		
					// Only frames whose index divides evenly by the step are plotted, and frames
					// start at 1. With a step of 5, frames 5, 10 and 15 are kept and frames 1 to 4
					// are skipped. A step of 1 keeps every frame.
					if ((simulationForceTorqueOutputClass.FrameIndex % m_frequencyValue) == 0)
					{
						// Reads the slot chosen above from this frame's force/torque array.
						componentValue = simulationForceTorqueOutputClass.GetMeasurementComponentValue(m_arrayIndex);
						
						// Converted in place, so the plotted and exported values are already in
						// the selected unit.
						ConvertForceTorqueUnit(ref componentValue);
						
						// With the time axis, x is the frame's stored time. Otherwise it is the
						// 1-based frame index.
						if (m_xAxisTime)
						{
							xValue = simulationForceTorqueOutputClass.PresentTime;
						}
						else
						{
							xValue = simulationForceTorqueOutputClass.FrameIndex;
						}
			
						m_plotDataList.Add(xValue, componentValue);
					}				
				}
			}
		}
		
		/// <summary>
		/// Scales a raw value by the selected unit. The measurement index decides between force
		/// factors and torque factors.
		/// </summary>
		private void ConvertForceTorqueUnit(ref double _measurementComponentValue)
		{
			double convertedValue = _measurementComponentValue;
			
			// Raw force is in newtons and torque in newton metres, and index 0 leaves them
			// unchanged. 10 N plots as 2.24808 pound-force, and 10 N m as 88.50746 inch
			// pound-force. Unit indices follow the list order filled in
			// drpMeasurement_SelectedIndexChanged.
			if (m_measurementIndex == (int)Column1Index.Position)
			{
				if (m_unitIndex == 1)
				{
					// Unit 1 converts newtons to pound-force.
					convertedValue = _measurementComponentValue * 0.224808;
				}
				else if (m_unitIndex == 2)
				{
					// 10 N plots as 1,000,000 dyne.
					convertedValue = _measurementComponentValue * 100000;
				}
			}
			else
			{
				if (m_unitIndex == 1)
				{
					convertedValue = _measurementComponentValue * 8.850746;
				}
				else if (m_unitIndex == 2)
				{
					// 10 N m plots as 100,000,000 dyne cm. Any other unit index leaves the value
					// unchanged.
					convertedValue = _measurementComponentValue * 10000000;
				}
			}
			
			_measurementComponentValue = convertedValue;
		}
		
		/// <summary>
		/// The marker counterpart of AddForceTorquePlotDataToList. It adds unit scaling for linear
		/// versus angular measurements.
		/// </summary>
		private void AddPositionalPlotDataToList()
		{
			m_measurementIndex = m_graphPlotDetailsClass.Measurement;
			m_componentIndex = m_graphPlotDetailsClass.Component;
			
			// A measurement or component with no case leaves m_arrayIndex at the value from the
			// previous rebuild.
			switch (m_measurementIndex)
			{
				case (int)Column1Index.Position :
					ProcessPositionMeasurement();					
					break;
					
				case (int)Column1Index.Velocity :
					ProcessVelocityMeasurement();					
					break;
					
				case (int)Column1Index.Acceleration:
					ProcessAccelerationMeasurement();					
					break;
				
				case (int)Column1Index.AngularVelocity :
					ProcessOmegaMeasurement();					
					break;
				
				case (int)Column1Index.AngularAcceleration :
					ProcessAlphaMeasurement();					
					break;
				
					
			}	
			
			// With no accepted frames, the curve stays empty.
			if (m_simulationMarkerClassList.Count > 0)
			{
				double componentValue;
				double xValue;
				foreach(SimulationMarkerClass simulationMarkerClass in m_simulationMarkerClassList)
				{		
					// Same sampling rule as the force list: frame index must divide evenly by the
					// step.
					if ((simulationMarkerClass.FrameIndex % m_frequencyValue) == 0)
					{
						// Uses the slot chosen by the Process... helper for the current
						// measurement.
						componentValue = simulationMarkerClass.GetMeasurementComponentValue(m_arrayIndex);
						
						// The first three measurements are linear in metres, and the other two are
						// angular.
						if ((m_measurementIndex == (int)Column1Index.Position) 
							|| (m_measurementIndex == (int)Column1Index.Velocity) 
							|| (m_measurementIndex == (int)Column1Index.Acceleration))
						{
							// Raw values are in metres. Index 0 gives mm, 1 gives inch, and 2
							// leaves metres. 0.25 m plots as 250 mm or 9.8425 inch.
							if (m_unitIndex == 0)
							{
								componentValue = componentValue * 1000;
							}
							else
							{
								if (m_unitIndex == 1)
								{
									componentValue = componentValue * 39.37008;
								}
							}
						}
						else
						{
							// Raw angular values are in radians. Index 0 gives degrees and index 1
							// leaves radians. 1.5 rad/s plots as 85.944 deg/s.
							if (m_unitIndex == 0)
							{
								componentValue = componentValue * 57.296;//180/pi
							}
						}
						
						// The x value follows the same rule as in the force/torque builder.
						if (m_xAxisTime)
						{
							xValue = simulationMarkerClass.PresentTime;
						}
						else
						{
							xValue = simulationMarkerClass.FrameIndex;
						}
			
						m_plotDataList.Add(xValue, componentValue);
					}				
				}
			}
		}
		
		/// <summary>
		/// Maps X, Y, Z or Magnitude to a position slot in the marker's per-frame array.
		/// </summary>
		private void ProcessPositionMeasurement()
		{
			switch (m_componentIndex)
			{
				case (int)Column2Index.X :
					m_arrayIndex = (int)FourByFourIndex.X;					
					break;
					
				case (int)Column2Index.Y :
					m_arrayIndex = (int)FourByFourIndex.Y;					
					break;
					
				case (int)Column2Index.Z:
					m_arrayIndex = (int)FourByFourIndex.Z;					
					break;
				
				case (int)Column2Index.Magnitude :
					m_arrayIndex = (int)FourByFourIndex.Magnitude;					
					break;
			}	
		}
		
		/// <summary>
		/// X, Y and Z come from VelocityAccelerationIndex while Magnitude comes from
		/// FourByFourIndex. Both enums index the same array read by GetMeasurementComponentValue.
		/// </summary>
		private void ProcessVelocityMeasurement()
		{
			switch (m_componentIndex)
			{
				case (int)Column2Index.X :
					m_arrayIndex = (int)VelocityAccelerationIndex.XVelocity;					
					break;
					
				case (int)Column2Index.Y :
					m_arrayIndex = (int)VelocityAccelerationIndex.YVelocity;					
					break;
					
				case (int)Column2Index.Z:
					m_arrayIndex = (int)VelocityAccelerationIndex.ZVelocity;					
					break;
				
				case (int)Column2Index.Magnitude :
					m_arrayIndex = (int)FourByFourIndex.VelocityMagnitude;					
					break;
			}	
		}
		
		/// <summary>
		/// Same mapping pattern as velocity, using the acceleration slots.
		/// </summary>
		private void ProcessAccelerationMeasurement()
		{
			switch (m_componentIndex)
			{
				case (int)Column2Index.X :
					m_arrayIndex = (int)VelocityAccelerationIndex.XAcceleration;					
					break;
					
				case (int)Column2Index.Y :
					m_arrayIndex = (int)VelocityAccelerationIndex.YAcceleration;					
					break;
					
				case (int)Column2Index.Z:
					m_arrayIndex = (int)VelocityAccelerationIndex.ZAcceleration;					
					break;
				
				case (int)Column2Index.Magnitude :
					m_arrayIndex = (int)FourByFourIndex.AccelerationMagnitude;					
					break;
			}	
		}
		
		/// <summary>
		/// Angular velocity slots. Magnitude again uses FourByFourIndex.
		/// </summary>
		private void ProcessOmegaMeasurement()
		{
			switch (m_componentIndex)
			{
				case (int)Column2Index.X :
					m_arrayIndex = (int)VelocityAccelerationIndex.XAngVelocity;					
					break;
					
				case (int)Column2Index.Y :
					m_arrayIndex = (int)VelocityAccelerationIndex.YAngVelocity;					
					break;
					
				case (int)Column2Index.Z:
					m_arrayIndex = (int)VelocityAccelerationIndex.ZAngVelocity;					
					break;
				
				case (int)Column2Index.Magnitude :
					m_arrayIndex = (int)FourByFourIndex.AngularVelocityMagnitude;					
					break;					
			}	
		}
		
		/// <summary>
		/// Angular acceleration slots, following the same pattern.
		/// </summary>
		private void ProcessAlphaMeasurement()
		{
			switch (m_componentIndex)
			{
				case (int)Column2Index.X :
					m_arrayIndex = (int)VelocityAccelerationIndex.XAngAcceleration;					
					break;
					
				case (int)Column2Index.Y :
					m_arrayIndex = (int)VelocityAccelerationIndex.YAngAcceleration;					
					break;
					
				case (int)Column2Index.Z:
					m_arrayIndex = (int)VelocityAccelerationIndex.ZAngAcceleration;					
					break;
				
				case (int)Column2Index.Magnitude :
					m_arrayIndex = (int)FourByFourIndex.AngularAccelerationMagnitude;					
					break;
			}	
		}
		
		/// <summary>
		/// Force component slots in the force/torque array. Magnitude selects F.
		/// </summary>
		private void ProcessForceMeasurement()
		{
			switch (m_componentIndex)
			{
				case (int)Column2Index.X :
					m_arrayIndex = (int)ForceTorqueIndex.Fx;					
					break;
					
				case (int)Column2Index.Y :
					m_arrayIndex = (int)ForceTorqueIndex.Fy;					
					break;
					
				case (int)Column2Index.Z:
					m_arrayIndex = (int)ForceTorqueIndex.Fz;					
					break;
				
				case (int)Column2Index.Magnitude :
					m_arrayIndex = (int)ForceTorqueIndex.F;					
					break;					
			}
		}
		
		/// <summary>
		/// Torque component slots. Magnitude selects T.
		/// </summary>
		private void ProcessTorqueMeasurement()
		{
			switch (m_componentIndex)
			{
				case (int)Column2Index.X :
					m_arrayIndex = (int)ForceTorqueIndex.Tx;					
					break;
					
				case (int)Column2Index.Y :
					m_arrayIndex = (int)ForceTorqueIndex.Ty;					
					break;
					
				case (int)Column2Index.Z:
					m_arrayIndex = (int)ForceTorqueIndex.Tz;					
					break;
				
				case (int)Column2Index.Magnitude :
					m_arrayIndex = (int)ForceTorqueIndex.T;					
					break;					
			}
		}
		
		/// <summary>
		/// Header text for the x axis. The CSV export reuses it as the first column's title.
		/// </summary>
		private string GetXAxisTitle()
		{
			string strLabel;
			
			if (m_xAxisTime == true)
			{
				strLabel = "Time (seconds)";
			}
			else
			{
				strLabel = "Frame Number";
			}
			
			return strLabel;
		}
		
		
		/// <summary>
		/// A height of 450 leaves the graph and the Edit Plot button showing; 600 also shows the
		/// settings below it.
		/// </summary>
		private void cmdEditPlot_Click(System.Object sender, System.EventArgs e)
		{
			// Toggles between the two heights and keeps the button text in step with the flag.
			if (m_editPanelVisible == true)
			{
				this.Height = 450;
				m_editPanelVisible = false;
				cmdEditPlot.Text = "Edit Plot >>";
			}
			else
			{
				this.Height = 600;
				m_editPanelVisible = true;
				cmdEditPlot.Text = "Edit Plot <<";
			}
		}

		/// <summary>
		/// Copies the dialog's choices into the shared GraphPlotDetailsClass before rebuilding,
		/// since CreateGraph and its helpers read only from that object.
		/// </summary>
		private void cmdDone_Click(object sender, System.EventArgs e)
		{
			m_graphPlotDetailsClass.PlotColor = cmdColorButton.BackColor;
			m_graphPlotDetailsClass.Measurement = drpMeasurement.SelectedIndex;
			m_graphPlotDetailsClass.Component = drpComponent.SelectedIndex;
			m_graphPlotDetailsClass.PlotSymbol = drpMarker.SelectedIndex;
			m_graphPlotDetailsClass.Frequency = drpFrequency.SelectedIndex;
			m_graphPlotDetailsClass.Unit = drpUnit.SelectedIndex;
			
			m_graphPlotDetailsClass.XAxisTime = radXAxisTime.Checked;
			
			// Rebuilds from the cached frame lists with the values just stored.
			CreateGraph();
			
			// Repaints the control so the rebuilt pane shows at once.
			zg1.Refresh();
		}

		/// <summary>
		/// Only collapses the panel. Control values are not reverted and are applied on the next
		/// Update.
		/// </summary>
		private void cmdCancel_Click(object sender, System.EventArgs e)
		{
			this.Height = 450;
			m_editPanelVisible = false;
			cmdEditPlot.Text = "Edit Plot >>";
		}

		/// <summary>
		/// Refills the unit list for the chosen measurement and selects its first entry. Force and
		/// torque reuse the Position and Velocity index values.
		/// </summary>
		private void drpMeasurement_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Cleared first so units from an earlier measurement never remain.
			this.drpUnit.Items.Clear();
			
			if (m_graphPlotDetailsClass.IsForceTorque)
			{
				switch (this.drpMeasurement.SelectedIndex)
				{
						case (int)Column1Index.Position:
							this.drpUnit.Items.Add("newton");
							this.drpUnit.Items.Add("pound-force");
							this.drpUnit.Items.Add("dyne");
							break;
							
						case (int)Column1Index.Velocity:
							this.drpUnit.Items.Add("newton m");
							this.drpUnit.Items.Add("inch pound-force");
							this.drpUnit.Items.Add("dyne cm");
							break;
				}
			}
			else
			{
				switch (this.drpMeasurement.SelectedIndex)
				{
						case (int)Column1Index.Position:
							this.drpUnit.Items.Add("mm");
							this.drpUnit.Items.Add("inch");
							this.drpUnit.Items.Add("metre");
							break;
							
						case (int)Column1Index.Velocity:
							this.drpUnit.Items.Add("mm/s");
							this.drpUnit.Items.Add("inch/s");
							this.drpUnit.Items.Add("metre/s");
							break;
					
						case (int)Column1Index.Acceleration:
							this.drpUnit.Items.Add("mm/s^2");
							this.drpUnit.Items.Add("inch/s^2");
							this.drpUnit.Items.Add("metre/s^2");
							break;
					
						case (int)Column1Index.AngularVelocity:
							this.drpUnit.Items.Add("deg/s");
							this.drpUnit.Items.Add("rad/s");
							break;
					
						case (int)Column1Index.AngularAcceleration:
							this.drpUnit.Items.Add("deg/s^2");
							this.drpUnit.Items.Add("rad/s^2");
							break;
				}
			}
			
			// Every unit list has at least two entries, so index 0 is always valid for any listed
			// measurement.
			this.drpUnit.SelectedIndex = 0;
		}

		/// <summary>
		/// The chosen colour stays on the button only. Update copies it into the settings.
		/// </summary>
		private void cmdColorButton_Click(object sender, System.EventArgs e)
		{
			new WindowsWrapperForForm(this.Handle);
			// Cancel keeps the colour the button had.
			if (colorDialog1.ShowDialog() == DialogResult.OK)
				cmdColorButton.BackColor = colorDialog1.Color;
		}

		/// <summary>
		/// Keeps the two x-axis buttons exclusive. Clearing the other one raises its handler with
		/// Checked false, so the exchange stops there.
		/// </summary>
		private void radXAxisTime_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radXAxisTime.Checked == true)
			{
				radXAxisFrameNumber.Checked = false;
			}
		}

		/// <summary>
		/// Mirror of radXAxisTime_CheckedChanged.
		/// </summary>
		private void radXAxisFrameNumber_CheckedChanged(object sender, System.EventArgs e)
		{
			if (radXAxisFrameNumber.Checked == true)
			{
				radXAxisTime.Checked = false;
			}
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components holds toolTip1, which was created with it in InitializeComponent.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Wires drpMeasurement's SelectedIndexChanged here, so the constructor's later index
		/// assignment already reaches the unit refill. It also starts radXAxisTime checked and
		/// fills the step list with 1, 2, 5, 10 and 50.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.zg1 = new ZedGraph.ZedGraphControl();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.drpUnit = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.drpComponent = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.drpMeasurement = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.radXAxisFrameNumber = new System.Windows.Forms.RadioButton();
			this.radXAxisTime = new System.Windows.Forms.RadioButton();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.cmdColorButton = new System.Windows.Forms.Button();
			this.drpFrequency = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.drpMarker = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.cmdEditPlot = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdDone = new System.Windows.Forms.Button();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// zg1
			// 
			this.zg1.Dock = System.Windows.Forms.DockStyle.Top;
			this.zg1.Location = new System.Drawing.Point(0, 0);
			this.zg1.Margin = new System.Windows.Forms.Padding(0);
			this.zg1.Name = "zg1";
			this.zg1.ScrollGrace = 0;
			this.zg1.ScrollMaxX = 0;
			this.zg1.ScrollMaxY = 0;
			this.zg1.ScrollMaxY2 = 0;
			this.zg1.ScrollMinX = 0;
			this.zg1.ScrollMinY = 0;
			this.zg1.ScrollMinY2 = 0;
			this.zg1.Size = new System.Drawing.Size(529, 380);
			this.zg1.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.drpUnit);
			this.groupBox1.Controls.Add(this.drpComponent);
			this.groupBox1.Controls.Add(this.drpMeasurement);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Location = new System.Drawing.Point(15, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(373, 68);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Y Axis";
			// 
			// drpUnit
			// 
			this.drpUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.drpUnit.FormattingEnabled = true;
			this.drpUnit.Location = new System.Drawing.Point(242, 32);
			this.drpUnit.Name = "drpUnit";
			this.drpUnit.Size = new System.Drawing.Size(100, 21);
			this.drpUnit.TabIndex = 20;
			this.toolTip1.SetToolTip(this.drpUnit, "Select Unit of Measurement");
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(239, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(93, 13);
			this.label8.TabIndex = 22;
			this.label8.Text = "Measurement Unit";
			// 
			// drpComponent
			// 
			this.drpComponent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.drpComponent.FormattingEnabled = true;
			this.drpComponent.Items.AddRange(new object[] {
																"X",
																"Y",
																"Z",
																"Magnitude"});
			this.drpComponent.Location = new System.Drawing.Point(129, 32);
			this.drpComponent.Name = "drpComponent";
			this.drpComponent.Size = new System.Drawing.Size(100, 21);
			this.drpComponent.TabIndex = 18;
			this.toolTip1.SetToolTip(this.drpComponent, "Select the Component of Measurement to be Plotted");
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(126, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(61, 13);
			this.label4.TabIndex = 21;
			this.label4.Text = "Component";
			// 
			// drpMeasurement
			// 
			this.drpMeasurement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.drpMeasurement.FormattingEnabled = true;
			this.drpMeasurement.Location = new System.Drawing.Point(16, 32);
			this.drpMeasurement.Name = "drpMeasurement";
			this.drpMeasurement.Size = new System.Drawing.Size(100, 21);
			this.drpMeasurement.TabIndex = 17;
			this.toolTip1.SetToolTip(this.drpMeasurement, "Select the Measurement to be Plotted");
			this.drpMeasurement.SelectedIndexChanged += new System.EventHandler(this.drpMeasurement_SelectedIndexChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(13, 16);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(71, 13);
			this.label3.TabIndex = 19;
			this.label3.Text = "Measurement";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.radXAxisFrameNumber);
			this.groupBox2.Controls.Add(this.radXAxisTime);
			this.groupBox2.Location = new System.Drawing.Point(394, 40);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(116, 68);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "X Axis";
			// 
			// radXAxisFrameNumber
			// 
			this.radXAxisFrameNumber.AutoSize = true;
			this.radXAxisFrameNumber.Location = new System.Drawing.Point(16, 39);
			this.radXAxisFrameNumber.Name = "radXAxisFrameNumber";
			this.radXAxisFrameNumber.Size = new System.Drawing.Size(94, 17);
			this.radXAxisFrameNumber.TabIndex = 1;
			this.radXAxisFrameNumber.Text = "Frame Number";
			this.toolTip1.SetToolTip(this.radXAxisFrameNumber, "Show Frame Number as X Axis");
			this.radXAxisFrameNumber.UseVisualStyleBackColor = true;
			this.radXAxisFrameNumber.CheckedChanged += new System.EventHandler(this.radXAxisFrameNumber_CheckedChanged);
			// 
			// radXAxisTime
			// 
			this.radXAxisTime.AutoSize = true;
			this.radXAxisTime.Checked = true;
			this.radXAxisTime.Location = new System.Drawing.Point(16, 19);
			this.radXAxisTime.Name = "radXAxisTime";
			this.radXAxisTime.Size = new System.Drawing.Size(48, 17);
			this.radXAxisTime.TabIndex = 0;
			this.radXAxisTime.TabStop = true;
			this.radXAxisTime.Text = "Time";
			this.toolTip1.SetToolTip(this.radXAxisTime, "Show Time as X Axis");
			this.radXAxisTime.UseVisualStyleBackColor = true;
			this.radXAxisTime.CheckedChanged += new System.EventHandler(this.radXAxisTime_CheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.cmdColorButton);
			this.groupBox3.Controls.Add(this.drpFrequency);
			this.groupBox3.Controls.Add(this.drpMarker);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Location = new System.Drawing.Point(15, 114);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(249, 68);
			this.groupBox3.TabIndex = 3;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Plot";
			// 
			// cmdColorButton
			// 
			this.cmdColorButton.BackColor = System.Drawing.Color.Blue;
			this.cmdColorButton.Location = new System.Drawing.Point(16, 30);
			this.cmdColorButton.Name = "cmdColorButton";
			this.cmdColorButton.Size = new System.Drawing.Size(26, 23);
			this.cmdColorButton.TabIndex = 23;
			this.toolTip1.SetToolTip(this.cmdColorButton, "Select Color of Plot");
			this.cmdColorButton.UseVisualStyleBackColor = false;
			this.cmdColorButton.Click += new System.EventHandler(this.cmdColorButton_Click);
			// 
			// drpFrequency
			// 
			this.drpFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.drpFrequency.FormattingEnabled = true;
			this.drpFrequency.Items.AddRange(new object[] {
																"1",
																"2",
																"5",
																"10",
																"50"});
			this.drpFrequency.Location = new System.Drawing.Point(56, 32);
			this.drpFrequency.Name = "drpFrequency";
			this.drpFrequency.Size = new System.Drawing.Size(60, 21);
			this.drpFrequency.TabIndex = 19;
			this.toolTip1.SetToolTip(this.drpFrequency, "Select Frequency of Values to be Plotted");
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(53, 16);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(57, 13);
			this.label7.TabIndex = 22;
			this.label7.Text = "Frequency";
			// 
			// drpMarker
			// 
			this.drpMarker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.drpMarker.FormattingEnabled = true;
			this.drpMarker.Items.AddRange(new object[] {
																"None",
																"Circle",
																"Cross",
																"Diamond",
																"Plus",
																"Square",
																"Star",
																"Triangle"});
			this.drpMarker.Location = new System.Drawing.Point(129, 32);
			this.drpMarker.Name = "drpMarker";
			this.drpMarker.Size = new System.Drawing.Size(100, 21);
			this.drpMarker.TabIndex = 18;
			this.toolTip1.SetToolTip(this.drpMarker, "Select Shape of Plot Markers");
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(126, 16);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(40, 13);
			this.label6.TabIndex = 21;
			this.label6.Text = "Marker";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(13, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(31, 13);
			this.label5.TabIndex = 20;
			this.label5.Text = "Color";
			// 
			// cmdEditPlot
			// 
			this.cmdEditPlot.Location = new System.Drawing.Point(435, 11);
			this.cmdEditPlot.Name = "cmdEditPlot";
			this.cmdEditPlot.Size = new System.Drawing.Size(75, 23);
			this.cmdEditPlot.TabIndex = 4;
			this.cmdEditPlot.Text = "Edit Plot  >>";
			this.toolTip1.SetToolTip(this.cmdEditPlot, "Show / Hide Plot Settings");
			this.cmdEditPlot.UseVisualStyleBackColor = true;
			this.cmdEditPlot.Click += new System.EventHandler(this.cmdEditPlot_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cmdCancel);
			this.panel1.Controls.Add(this.cmdDone);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.cmdEditPlot);
			this.panel1.Controls.Add(this.groupBox2);
			this.panel1.Controls.Add(this.groupBox3);
			this.panel1.Location = new System.Drawing.Point(0, 382);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(529, 194);
			this.panel1.TabIndex = 5;
			// 
			// cmdCancel
			// 
			this.cmdCancel.Location = new System.Drawing.Point(435, 159);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 6;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			// 
			// cmdDone
			// 
			this.cmdDone.Location = new System.Drawing.Point(352, 159);
			this.cmdDone.Name = "cmdDone";
			this.cmdDone.Size = new System.Drawing.Size(75, 23);
			this.cmdDone.TabIndex = 5;
			this.cmdDone.Text = "Update";
			this.cmdDone.UseVisualStyleBackColor = true;
			this.cmdDone.Click += new System.EventHandler(this.cmdDone_Click);
			// 
			// ShowPlotCmdDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(529, 574);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.zg1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ShowPlotCmdDlg";
			this.Text = " IN-Motion Graph Plot";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		
	}
}
