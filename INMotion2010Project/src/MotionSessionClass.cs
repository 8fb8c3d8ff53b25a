using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Inventor;
using INMotion2010;

namespace INMotion2010Project
{
    /// <summary>
    /// Holds the IN-Motion state of one open assembly: the "IN-Motion" browser pane, the
    /// occurrences and constraints wrapped for the solver, what the user set (settings, gravity,
    /// markers, motions, loads, traces), the solver model and the simulation results. It is
    /// created when the environment is first entered for the assembly, and found again through the
    /// assembly's full file name.
    /// </summary>
    public class MotionSessionClass
    {
        #region "Attributes"

        private const string m_browserPaneInternalName = "INMotionBrowserPane";
        private const string m_attributeSetName = "INMotionData";
        private const string m_traceGraphicsIdentifier = "IN-Motion-Traces";
        private const string m_markerGraphicsIdentifier = "IN-Motion-Markers-Assembly";

        private Inventor.Application m_inventorApplication;
        private AssemblyDocument m_assemblyDocument;
        private string m_documentName;
        private BrowserPane m_browserPane;
        /// <summary>
        /// Parent of the markers of entities that belong to the assembly itself; created with the
        /// first such marker.
        /// </summary>
        private BrowserNode m_assemblyMarkersNode;
        private int m_nodeId = 0;
        private int m_occurrenceIndex = 0;
        private int m_constraintIndex = 0;
        private int m_assemblyMarkerIndex = 0;

        private List<OccurrenceClass> m_occurrenceClassList = new List<OccurrenceClass>();
        private List<ConstraintClass> m_constraintClassList = new List<ConstraintClass>();
        private List<MarkerClass> m_assemblyMarkerClassList = new List<MarkerClass>();
        /// <summary>
        /// Markers whose graphics node exists. Showing one of them again reuses the node.
        /// </summary>
        private HashSet<MarkerClass> m_drawnMarkerClassSet = new HashSet<MarkerClass>();
        private List<SimulationFrameClass> m_simulationFrameClassList = new List<SimulationFrameClass>();
        private List<List<InputOccurrenceConfigurationClass>> m_inputAssemblyConfigurationsList = new List<List<InputOccurrenceConfigurationClass>>();
        private int m_inputAssemblyConfigurationIndex = 0;

        private SimulationSettingsClass m_simulationSettings = new SimulationSettingsClass();
        private double m_gravityX = 0.0;
        private double m_gravityY = -9.81;
        private double m_gravityZ = 0.0;
        private double m_markerLength = 5.0;
        private int m_markerThickness = 2;
        private int m_playbackSpeed = 2;
        private bool m_simulatorDeckIsShown = false;

        private INMotion2010Class m_CADSMClass;
        private CSMAssembly m_CADSMAssembly;

        private GraphicsDataSets m_graphicsDataSetsTrace;
        private ClientGraphics m_clientGraphicsTrace;
        private GraphicsDataSets m_graphicsDataSetsMarker;
        private ClientGraphics m_clientGraphicsMarker;
        #endregion

        #region "Properties"

        /// <summary>
        /// Full file name of the assembly this session belongs to.
        /// </summary>
        public string DocumentName
        {
            get { return m_documentName; }
        }

        /// <summary>
        /// The host's factory of matrices, vectors and points.
        /// </summary>
        public TransientGeometry OTG
        {
            get { return m_inventorApplication.TransientGeometry; }
        }

        /// <summary>
        /// The solver, null until InitializeCADSMClass and after QuitCADSM.
        /// </summary>
        public INMotion2010Class CADSMClass
        {
            get { return m_CADSMClass; }
        }

        /// <summary>
        /// The solver's ground assembly, null while there is no solver.
        /// </summary>
        public CSMAssembly CADSMAssembly
        {
            get { return m_CADSMAssembly; }
        }

        /// <summary>
        /// Time range, frame interval and error tolerance of a run.
        /// </summary>
        public SimulationSettingsClass SimulationSettings
        {
            get { return m_simulationSettings; }
        }

        /// <summary>
        /// Gravity along the assembly's X axis, in m/s^2.
        /// </summary>
        public double GravityX
        {
            get { return m_gravityX; }
            set { m_gravityX = value; }
        }

        /// <summary>
        /// Gravity along the assembly's Y axis, in m/s^2.
        /// </summary>
        public double GravityY
        {
            get { return m_gravityY; }
            set { m_gravityY = value; }
        }

        /// <summary>
        /// Gravity along the assembly's Z axis, in m/s^2.
        /// </summary>
        public double GravityZ
        {
            get { return m_gravityZ; }
            set { m_gravityZ = value; }
        }

        /// <summary>
        /// Length of the marker axes, in cm.
        /// </summary>
        public double MarkerLength
        {
            get { return m_markerLength; }
            set { m_markerLength = value; }
        }

        /// <summary>
        /// Line weight of the marker axes.
        /// </summary>
        public int MarkerThickness
        {
            get { return m_markerThickness; }
            set { m_markerThickness = value; }
        }

        /// <summary>
        /// Position of the deck's playback speed slider, 0 to 4.
        /// </summary>
        public int PlaybackSpeed
        {
            get { return m_playbackSpeed; }
            set { m_playbackSpeed = value; }
        }

        /// <summary>
        /// True while the simulation and playback deck is open.
        /// </summary>
        public bool SimulatorDeckIsShown
        {
            get { return m_simulatorDeckIsShown; }
            set { m_simulatorDeckIsShown = value; }
        }

        /// <summary>
        /// Frames of the last run. The simulation worker appends to this same instance.
        /// </summary>
        public List<SimulationFrameClass> SimulationFrameClassList
        {
            get { return m_simulationFrameClassList; }
            set { m_simulationFrameClassList = value; }
        }

        /// <summary>
        /// The assembly's top-level occurrences in file order; each frame lists its results in
        /// the same order.
        /// </summary>
        public List<OccurrenceClass> OccurrenceClassList
        {
            get { return m_occurrenceClassList; }
        }

        /// <summary>
        /// The constraints that map to a joint, in file order.
        /// </summary>
        public List<ConstraintClass> ConstraintClassList
        {
            get { return m_constraintClassList; }
        }

        /// <summary>
        /// Index of the input configuration shown or to be shown.
        /// </summary>
        public int InputAssemblyConfigurationIndex
        {
            get { return m_inputAssemblyConfigurationIndex; }
            set { m_inputAssemblyConfigurationIndex = value; }
        }

        /// <summary>
        /// Recorded input configurations: one placement per occurrence each.
        /// </summary>
        public List<List<InputOccurrenceConfigurationClass>> InputAssemblyConfigurationsList
        {
            get { return m_inputAssemblyConfigurationsList; }
        }

        /// <summary>
        /// Data sets shared by all traces, in the assembly document.
        /// </summary>
        public GraphicsDataSets GraphicsDataSetsTrace
        {
            get { return m_graphicsDataSetsTrace; }
        }

        /// <summary>
        /// Client graphics shared by all traces, in the assembly document.
        /// </summary>
        public ClientGraphics ClientGraphicsTrace
        {
            get { return m_clientGraphicsTrace; }
        }
        #endregion

        #region "Constructor"

        /// <summary>
        /// Binds the session to the active assembly. Occurrences, constraints and markers are
        /// built later by UpdateMotionBrowser, because their constructors look this session up in
        /// InventorButton's list, which it joins only after construction.
        /// </summary>
        public MotionSessionClass(Inventor.Application _inventorApplication)
        {
            m_inventorApplication = _inventorApplication;
            m_assemblyDocument = (AssemblyDocument)_inventorApplication.ActiveDocument;
            m_documentName = m_assemblyDocument.FullFileName;
        }
        #endregion

        #region "Browser"

        /// <summary>
        /// Builds the IN-Motion browser pane for the first time, with the graphics it needs, reads
        /// back the data saved with the document and shows the pane.
        /// </summary>
        public void UpdateMotionBrowser()
        {
            try
            {
                // A pane left by an earlier load of the add-in holds nodes of objects that are gone.
                m_assemblyDocument.BrowserPanes[m_browserPaneInternalName].Delete();
            }
            catch
            {
                // no pane yet
            }
            m_browserPane = m_assemblyDocument.BrowserPanes.AddTreeBrowserPane("IN-Motion", m_browserPaneInternalName, CreateNodeDefinition("IN-Motion", "IN-Motion"));

            m_graphicsDataSetsTrace = AddAssemblyGraphics(m_traceGraphicsIdentifier, out m_clientGraphicsTrace);
            // Markers of assembly entities draw here; ids 1 to 3 are their X, Y and Z colours.
            m_graphicsDataSetsMarker = AddAssemblyGraphics(m_markerGraphicsIdentifier, out m_clientGraphicsMarker);
            m_graphicsDataSetsMarker.CreateColorSet(1).Add(1, 255, 0, 0);
            m_graphicsDataSetsMarker.CreateColorSet(2).Add(1, 0, 255, 0);
            m_graphicsDataSetsMarker.CreateColorSet(3).Add(1, 0, 0, 255);

            RefreshOccurrencesAndConstraintsNodes();
            LoadINMotionData();
        }

        /// <summary>
        /// Brings the pane in line with the assembly: occurrences and constraints that are new get
        /// their nodes, those that are gone lose them, the rest keep their nodes and data. Then the
        /// pane is shown. Frames and input configurations are dropped when the occurrences
        /// changed, because they are stored by occurrence position.
        /// </summary>
        public void RefreshOccurrencesAndConstraintsNodes()
        {
            AssemblyComponentDefinition componentDefinition = m_assemblyDocument.ComponentDefinition;

            List<OccurrenceClass> occurrenceClassList = new List<OccurrenceClass>();
            foreach (ComponentOccurrence occurrence in componentDefinition.Occurrences)
            {
                occurrenceClassList.Add(m_occurrenceClassList.Find(o => o.Occurrence == occurrence) ?? AddOccurrenceClass(occurrence));
            }
            if (!occurrenceClassList.SequenceEqual(m_occurrenceClassList))
            {
                foreach (OccurrenceClass removedOccurrenceClass in m_occurrenceClassList.Except(occurrenceClassList))
                {
                    removedOccurrenceClass.BrowserNode.Delete();
                }
                m_occurrenceClassList.Clear();
                m_occurrenceClassList.AddRange(occurrenceClassList);
                ClearSimulationFrameClassList();
                m_inputAssemblyConfigurationsList.Clear();
                m_inputAssemblyConfigurationIndex = 0;
            }

            List<ConstraintClass> constraintClassList = new List<ConstraintClass>();
            foreach (AssemblyConstraint constraint in componentDefinition.Constraints)
            {
                ConstraintClass constraintClass = m_constraintClassList.Find(c => c.Constraint == constraint) ?? AddConstraintClass(constraint);
                if (constraintClass != null)
                {
                    constraintClassList.Add(constraintClass);
                }
            }
            foreach (ConstraintClass removedConstraintClass in m_constraintClassList.Except(constraintClassList))
            {
                removedConstraintClass.BrowserNode.Delete();
                RemoveEntityMarkerClass(removedConstraintClass.Entity1MarkerClass);
                RemoveEntityMarkerClass(removedConstraintClass.Entity2MarkerClass);
            }
            m_constraintClassList.Clear();
            m_constraintClassList.AddRange(constraintClassList);

            m_browserPane.Activate();
        }

        /// <summary>
        /// Shows the assembly's own "Model" pane again.
        /// </summary>
        public void RestoreAssemblyModelBrowserPane()
        {
            m_assemblyDocument.BrowserPanes["AmBrowserArrangement"].Activate();
        }

        /// <summary>
        /// The browser node definition selected first.
        /// </summary>
        public BrowserNodeDefinition GetSelectedNodeDefinition()
        {
            return (BrowserNodeDefinition)m_assemblyDocument.SelectSet[1];
        }

        /// <summary>
        /// Adds a motion's node under its joint's node; the tooltip says which motion it is.
        /// </summary>
        public void AddMotionBrowserNode(ConstraintClass _constraintClass, MotionClass _motionClass)
        {
            _motionClass.BrowserNode = AddNode(_constraintClass.BrowserNode, _motionClass.GetNodeIdentifier(), _motionClass.GetNodeIdentifier());
        }

        /// <summary>
        /// Adds a load's node under its joint's node; the tooltip says which load it is.
        /// </summary>
        public void AddDynamicPropertyBrowserNode(ConstraintClass _constraintClass, DynamicPropertyClass _dynamicPropertyClass)
        {
            _dynamicPropertyClass.BrowserNode = AddNode(_constraintClass.BrowserNode, _dynamicPropertyClass.GetNodeIdentifier(), _dynamicPropertyClass.GetNodeIdentifier());
        }

        /// <summary>
        /// Removes a node and its children from the pane.
        /// </summary>
        public void DeleteBrowserNode(BrowserNode _browserNode)
        {
            _browserNode.Delete();
        }
        #endregion

        #region "Node lookups"

        /// <summary>
        /// The joint whose node has this definition, or null.
        /// </summary>
        public ConstraintClass GetConstraintClassFromNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return m_constraintClassList.Find(c => IsNodeOf(c.BrowserNode, _browserNodeDefinition));
        }

        /// <summary>
        /// The joint whose rotation node has this definition, or null.
        /// </summary>
        public ConstraintClass GetConstraintClassFromRotationNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return m_constraintClassList.Find(c => IsNodeOf(c.RotationClass?.BrowserNode, _browserNodeDefinition));
        }

        /// <summary>
        /// The joint whose translation node has this definition, or null.
        /// </summary>
        public ConstraintClass GetConstraintClassFromTranslationNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return m_constraintClassList.Find(c => IsNodeOf(c.TranslationClass?.BrowserNode, _browserNodeDefinition));
        }

        /// <summary>
        /// The joint whose force node has this definition, or null.
        /// </summary>
        public ConstraintClass GetConstraintClassFromForceNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return m_constraintClassList.Find(c => IsNodeOf(c.ForcePropertyClass?.BrowserNode, _browserNodeDefinition));
        }

        /// <summary>
        /// The joint whose torque node has this definition, or null.
        /// </summary>
        public ConstraintClass GetConstraintClassFromTorqueNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return m_constraintClassList.Find(c => IsNodeOf(c.TorquePropertyClass?.BrowserNode, _browserNodeDefinition));
        }

        /// <summary>
        /// The joint whose linear spring node has this definition, or null.
        /// </summary>
        public ConstraintClass GetConstraintClassFromLinearSpringNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return m_constraintClassList.Find(c => IsNodeOf(c.LinearSpringPropertyClass?.BrowserNode, _browserNodeDefinition));
        }

        /// <summary>
        /// The joint whose linear damper node has this definition, or null.
        /// </summary>
        public ConstraintClass GetConstraintClassFromLinearDamperNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return m_constraintClassList.Find(c => IsNodeOf(c.LinearDamperPropertyClass?.BrowserNode, _browserNodeDefinition));
        }

        /// <summary>
        /// The joint whose rotary spring node has this definition, or null.
        /// </summary>
        public ConstraintClass GetConstraintClassFromRotarySpringNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return m_constraintClassList.Find(c => IsNodeOf(c.RotarySpringPropertyClass?.BrowserNode, _browserNodeDefinition));
        }

        /// <summary>
        /// The joint whose rotary damper node has this definition, or null.
        /// </summary>
        public ConstraintClass GetConstraintClassFromRotaryDamperNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return m_constraintClassList.Find(c => IsNodeOf(c.RotaryDamperPropertyClass?.BrowserNode, _browserNodeDefinition));
        }

        /// <summary>
        /// The marker whose node has this definition, or null.
        /// </summary>
        public MarkerClass GetMarkerClassFromBrowserNodeDefinition(BrowserNodeDefinition _browserNodeDefinition)
        {
            return GetAllMarkerClasses().Find(m => IsNodeOf(m.BrowserNode, _browserNodeDefinition));
        }
        #endregion

        #region "Markers and traces"

        /// <summary>
        /// Draws the marker of the selected node.
        /// </summary>
        public void ShowSelectedMarker(BrowserNodeDefinition _browserNodeDefinition)
        {
            ShowMarkerClass(GetMarkerClassFromBrowserNodeDefinition(_browserNodeDefinition));
        }

        /// <summary>
        /// Clears the lines of the selected node's marker and hides its graphics node.
        /// </summary>
        public void HideSelectedMarker(BrowserNodeDefinition _browserNodeDefinition)
        {
            HideMarkerClass(GetMarkerClassFromBrowserNodeDefinition(_browserNodeDefinition));
            m_inventorApplication.ActiveView.Update();
        }

        /// <summary>
        /// Draws every shown marker again with the current marker length and thickness.
        /// </summary>
        public void RedrawShownMarkers()
        {
            foreach (MarkerClass markerClass in GetAllMarkerClasses())
            {
                if (markerClass.IsShowMarker)
                {
                    markerClass.RefreshMarkerSize(GetMarkerGraphicsDataSets(markerClass));
                }
            }
            m_inventorApplication.ActiveView.Update();
        }

        /// <summary>
        /// Removes the points of every trace; the traces themselves stay.
        /// </summary>
        public void DeleteTraceObjects()
        {
            foreach (MarkerClass markerClass in GetAllMarkerClasses())
            {
                if (markerClass.TraceObjectClass != null)
                {
                    markerClass.TraceObjectClass.ClearCoordinateSet();
                }
            }
        }
        #endregion

        #region "Constraints and configurations"

        /// <summary>
        /// Suppresses the joints' constraints, so that the host lets the occurrences move.
        /// </summary>
        public void SuppressInventorConstraints()
        {
            foreach (ConstraintClass constraintClass in m_constraintClassList)
            {
                constraintClass.Constraint.Suppressed = true;
            }
        }

        /// <summary>
        /// Restores the joints' constraints.
        /// </summary>
        public void DeSuppressInventorConstraints()
        {
            foreach (ConstraintClass constraintClass in m_constraintClassList)
            {
                constraintClass.Constraint.Suppressed = false;
            }
        }

        /// <summary>
        /// Records every occurrence's placement as a new input configuration and makes it the
        /// current one.
        /// </summary>
        public void AddCurrentInputAssemblyConfiguration()
        {
            List<InputOccurrenceConfigurationClass> configuration = new List<InputOccurrenceConfigurationClass>();
            for (int i = 0; i < m_occurrenceClassList.Count; i++)
            {
                configuration.Add(new InputOccurrenceConfigurationClass(i, m_occurrenceClassList[i].Occurrence.Transformation));
            }
            m_inputAssemblyConfigurationsList.Add(configuration);
            m_inputAssemblyConfigurationIndex = m_inputAssemblyConfigurationsList.Count - 1;
        }

        /// <summary>
        /// Places the occurrences as in the input configuration at InputAssemblyConfigurationIndex.
        /// </summary>
        public void DisplayInputAssemblyConfiguration()
        {
            foreach (InputOccurrenceConfigurationClass occurrenceConfiguration in m_inputAssemblyConfigurationsList[m_inputAssemblyConfigurationIndex])
            {
                m_occurrenceClassList[occurrenceConfiguration.OccurrenceIndex].Occurrence.Transformation = occurrenceConfiguration.Transformation;
            }
            m_inventorApplication.ActiveView.Update();
        }
        #endregion

        #region "Solver"

        /// <summary>
        /// Builds a new solver model from the occurrences' current placements: a part per
        /// occurrence, then a joint per constraint with its motions and loads, then the settings
        /// and gravity. A solver built before is quit first.
        /// </summary>
        public void InitializeCADSMClass()
        {
            QuitCADSM();
            m_CADSMClass = new INMotion2010Class();
            m_CADSMAssembly = m_CADSMClass.Assembly;
            foreach (OccurrenceClass occurrenceClass in m_occurrenceClassList)
            {
                occurrenceClass.ConvertOccurrenceToCADSMPart(m_CADSMAssembly);
            }
            foreach (ConstraintClass constraintClass in m_constraintClassList)
            {
                constraintClass.ConvertConstraintToCADSMJoint(m_CADSMAssembly);
            }
            m_CADSMClass.TimeStart = m_simulationSettings.TimeStart;
            m_CADSMClass.TimeEnd = m_simulationSettings.TimeEnd;
            m_CADSMClass.FrameInterval = m_simulationSettings.FrameInterval;
            m_CADSMClass.ErrorTolerance = m_simulationSettings.ErrorTolerance;
            m_CADSMClass.SetGravity(m_gravityX, m_gravityY, m_gravityZ);
        }

        /// <summary>
        /// Stops and frees the solver, if there is one.
        /// </summary>
        public void QuitCADSM()
        {
            if (m_CADSMClass != null)
            {
                m_CADSMClass.Quit();
                m_CADSMClass = null;
                m_CADSMAssembly = null;
            }
        }

        /// <summary>
        /// Empties the frame list in place, as the simulation worker keeps appending to it.
        /// </summary>
        public void ClearSimulationFrameClassList()
        {
            m_simulationFrameClassList.Clear();
        }
        #endregion

        #region "Persistence"

        /// <summary>
        /// Writes what the user set onto the assembly's attribute set "INMotionData", one record
        /// per attribute, replacing what was there.
        /// </summary>
        public void SaveINMotionData()
        {
            AttributeSets attributeSets = m_assemblyDocument.AttributeSets;
            if (attributeSets.get_NameIsUsed(m_attributeSetName))
            {
                attributeSets[m_attributeSetName].Delete();
            }
            AttributeSet attributeSet = attributeSets.Add(m_attributeSetName);
            List<string> records = GetINMotionRecords();
            for (int i = 0; i < records.Count; i++)
            {
                attributeSet.Add("Record" + (i + 1), ValueTypeEnum.kStringType, records[i]);
            }
        }

        /// <summary>
        /// Records of the form "kind|owner|value|...": the settings, each joint's motions, loads
        /// and AllowZRotation (owner = constraint name), and each marker shown or traced (owner =
        /// marker label).
        /// </summary>
        private List<string> GetINMotionRecords()
        {
            List<string> records = new List<string>();
            records.Add(JoinRecord("Settings", "", m_simulationSettings.TimeStart, m_simulationSettings.TimeEnd,
                m_simulationSettings.FrameInterval, m_simulationSettings.ErrorTolerance, m_gravityX, m_gravityY, m_gravityZ,
                m_markerLength, m_markerThickness, m_playbackSpeed));
            foreach (ConstraintClass constraintClass in m_constraintClassList)
            {
                foreach (MotionClass motionClass in new MotionClass[] { constraintClass.RotationClass, constraintClass.TranslationClass })
                {
                    if (motionClass != null)
                    {
                        records.Add(JoinRecord(motionClass.GetNodeIdentifier(), constraintClass.ConstraintName, motionClass.ConstantValue,
                            motionClass.ConstantValueIndex, motionClass.OscillationBool ? 1 : 0, motionClass.Frequency, motionClass.Amplitude,
                            motionClass.AmplitudeUnitIndex, motionClass.Offset, motionClass.OffsetUnitIndex));
                    }
                }
                foreach (DynamicPropertyClass dynamicPropertyClass in new DynamicPropertyClass[] { constraintClass.ForcePropertyClass,
                    constraintClass.TorquePropertyClass, constraintClass.LinearSpringPropertyClass, constraintClass.LinearDamperPropertyClass,
                    constraintClass.RotarySpringPropertyClass, constraintClass.RotaryDamperPropertyClass })
                {
                    if (dynamicPropertyClass != null)
                    {
                        // The springs' free length and initial angle ride in the third value.
                        double extraValue = dynamicPropertyClass is LinearSpringPropertyClass ? ((LinearSpringPropertyClass)dynamicPropertyClass).FreeLength
                            : dynamicPropertyClass is RotarySpringPropertyClass ? ((RotarySpringPropertyClass)dynamicPropertyClass).InitialAngle : 0.0;
                        records.Add(JoinRecord(dynamicPropertyClass.GetNodeIdentifier(), constraintClass.ConstraintName,
                            dynamicPropertyClass.Value, dynamicPropertyClass.ValueUnitIndex, extraValue));
                    }
                }
                if (constraintClass.AllowZRotation)
                {
                    records.Add(JoinRecord("AllowZRotation", constraintClass.ConstraintName));
                }
            }
            foreach (MarkerClass markerClass in GetAllMarkerClasses())
            {
                string label = markerClass.BrowserNode.BrowserNodeDefinition.Label;
                if (markerClass.IsShowMarker)
                {
                    records.Add(JoinRecord("Marker", label));
                }
                if (markerClass.TraceObjectClass != null)
                {
                    System.Drawing.Color traceColor = markerClass.TraceObjectClass.TraceColor;
                    records.Add(JoinRecord("Trace", label, traceColor.R, traceColor.G, traceColor.B, markerClass.TraceObjectClass.TrailDurationIndex));
                }
            }
            return records;
        }

        private static string JoinRecord(string _kind, string _owner, params double[] _values)
        {
            return _kind + "|" + _owner + string.Concat(_values.Select(v => "|" + v.ToString("R", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Applies the records saved with the document, if it has any. Records of joints or
        /// markers that no longer exist are skipped.
        /// </summary>
        private void LoadINMotionData()
        {
            AttributeSets attributeSets = m_assemblyDocument.AttributeSets;
            if (!attributeSets.get_NameIsUsed(m_attributeSetName))
            {
                return;
            }
            AttributeSet attributeSet = attributeSets[m_attributeSetName];
            for (int i = 1; i <= attributeSet.Count; i++)
            {
                string[] fields = Convert.ToString(attributeSet[i].Value, CultureInfo.InvariantCulture).Split('|');
                double[] values = fields.Skip(2).Select(f => double.Parse(f, CultureInfo.InvariantCulture)).ToArray();
                ConstraintClass constraintClass = m_constraintClassList.Find(x => x.ConstraintName == fields[1]);
                MarkerClass markerClass = GetAllMarkerClasses().Find(m => m.BrowserNode.BrowserNodeDefinition.Label == fields[1]);
                if (fields[0] == "Settings")
                {
                    m_simulationSettings.TimeStart = values[0];
                    m_simulationSettings.TimeEnd = values[1];
                    m_simulationSettings.FrameInterval = values[2];
                    m_simulationSettings.ErrorTolerance = values[3];
                    m_gravityX = values[4];
                    m_gravityY = values[5];
                    m_gravityZ = values[6];
                    m_markerLength = values[7];
                    m_markerThickness = (int)values[8];
                    m_playbackSpeed = (int)values[9];
                }
                else if (markerClass != null && fields[0] == "Marker")
                {
                    ShowMarkerClass(markerClass);
                    markerClass.IsShowMarker = true;
                }
                else if (markerClass != null && fields[0] == "Trace")
                {
                    markerClass.TraceObjectClass = new TraceObjectClass(markerClass);
                    markerClass.TraceObjectClass.TraceColor = System.Drawing.Color.FromArgb((int)values[0], (int)values[1], (int)values[2]);
                    markerClass.TraceObjectClass.TrailDurationIndex = (int)values[3];
                }
                else if (constraintClass != null)
                {
                    LoadJointRecord(constraintClass, fields[0], values);
                }
            }
        }

        private void LoadJointRecord(ConstraintClass _constraintClass, string _kind, double[] _values)
        {
            switch (_kind)
            {
                case "Rotation":
                    _constraintClass.RotationClass = new RotationClass(_constraintClass);
                    LoadMotion(_constraintClass, _constraintClass.RotationClass, _values);
                    break;
                case "Translation":
                    _constraintClass.TranslationClass = new TranslationClass(_constraintClass);
                    LoadMotion(_constraintClass, _constraintClass.TranslationClass, _values);
                    break;
                case "Force":
                    _constraintClass.ForcePropertyClass = new ForcePropertyClass(_constraintClass);
                    LoadDynamicProperty(_constraintClass, _constraintClass.ForcePropertyClass, _values);
                    break;
                case "Torque":
                    _constraintClass.TorquePropertyClass = new TorquePropertyClass(_constraintClass);
                    LoadDynamicProperty(_constraintClass, _constraintClass.TorquePropertyClass, _values);
                    break;
                case "Linear Spring":
                    _constraintClass.LinearSpringPropertyClass = new LinearSpringPropertyClass(_constraintClass);
                    _constraintClass.LinearSpringPropertyClass.FreeLength = _values[2];
                    LoadDynamicProperty(_constraintClass, _constraintClass.LinearSpringPropertyClass, _values);
                    break;
                case "Linear Damper":
                    _constraintClass.LinearDamperPropertyClass = new LinearDamperPropertyClass(_constraintClass);
                    LoadDynamicProperty(_constraintClass, _constraintClass.LinearDamperPropertyClass, _values);
                    break;
                case "Rotary Spring":
                    _constraintClass.RotarySpringPropertyClass = new RotarySpringPropertyClass(_constraintClass);
                    _constraintClass.RotarySpringPropertyClass.InitialAngle = _values[2];
                    LoadDynamicProperty(_constraintClass, _constraintClass.RotarySpringPropertyClass, _values);
                    break;
                case "Rotary Damper":
                    _constraintClass.RotaryDamperPropertyClass = new RotaryDamperPropertyClass(_constraintClass);
                    LoadDynamicProperty(_constraintClass, _constraintClass.RotaryDamperPropertyClass, _values);
                    break;
                case "AllowZRotation":
                    _constraintClass.AllowZRotation = true;
                    break;
            }
        }

        private void LoadMotion(ConstraintClass _constraintClass, MotionClass _motionClass, double[] _values)
        {
            _motionClass.ConstantValue = _values[0];
            _motionClass.ConstantValueIndex = (int)_values[1];
            _motionClass.OscillationBool = _values[2] != 0;
            _motionClass.Frequency = _values[3];
            _motionClass.Amplitude = _values[4];
            _motionClass.AmplitudeUnitIndex = (int)_values[5];
            _motionClass.Offset = _values[6];
            _motionClass.OffsetUnitIndex = (int)_values[7];
            AddMotionBrowserNode(_constraintClass, _motionClass);
        }

        private void LoadDynamicProperty(ConstraintClass _constraintClass, DynamicPropertyClass _dynamicPropertyClass, double[] _values)
        {
            _dynamicPropertyClass.Value = _values[0];
            _dynamicPropertyClass.ValueUnitIndex = (int)_values[1];
            AddDynamicPropertyBrowserNode(_constraintClass, _dynamicPropertyClass);
        }
        #endregion

        #region "Helpers"

        private ClientBrowserNodeDefinition CreateNodeDefinition(string _label, string _toolTipText)
        {
            m_nodeId++;
            ClientBrowserNodeDefinition browserNodeDefinition = m_assemblyDocument.BrowserPanes.CreateBrowserNodeDefinition(_label, m_nodeId, null);
            browserNodeDefinition.ToolTipText = _toolTipText;
            return browserNodeDefinition;
        }

        private BrowserNode AddNode(BrowserNode _parentNode, string _label, string _toolTipText)
        {
            return _parentNode.AddChild(CreateNodeDefinition(_label, _toolTipText));
        }

        private static bool IsNodeOf(BrowserNode _browserNode, BrowserNodeDefinition _browserNodeDefinition)
        {
            return _browserNode != null && _browserNode.BrowserNodeDefinition == _browserNodeDefinition;
        }

        /// <summary>
        /// Node, Markers node and origin marker of a top-level occurrence, with nodes for the
        /// occurrences inside a sub-assembly. A sub-assembly moves as one part.
        /// </summary>
        private OccurrenceClass AddOccurrenceClass(ComponentOccurrence _occurrence)
        {
            BrowserNode browserNode = AddNode(m_browserPane.TopNode, _occurrence.Name, "Occurrence");
            OccurrenceClass occurrenceClass = new OccurrenceClass(m_occurrenceIndex++, _occurrence, browserNode,
                _occurrence.SubOccurrences.Count > 0, _occurrence.Name, 0, new byte[0], new byte[0], null);
            occurrenceClass.MarkersBrowserNode = AddNode(browserNode, "Markers", "Markers");
            occurrenceClass.AddOriginMarkerClass(AddNode(occurrenceClass.MarkersBrowserNode, _occurrence.Name + ":Origin", "Marker"));
            AddSubOccurrenceNodes(browserNode, _occurrence);
            return occurrenceClass;
        }

        private void AddSubOccurrenceNodes(BrowserNode _parentNode, ComponentOccurrence _occurrence)
        {
            foreach (ComponentOccurrence subOccurrence in _occurrence.SubOccurrences)
            {
                AddSubOccurrenceNodes(AddNode(_parentNode, subOccurrence.Name, "Occurrence"), subOccurrence);
            }
        }

        /// <summary>
        /// Wraps a constraint that maps to a joint, with its node and the markers of its two
        /// entities; returns null for any other constraint.
        /// </summary>
        private ConstraintClass AddConstraintClass(AssemblyConstraint _constraint)
        {
            string jointIdentifier1 = GetEntityIdentifier(_constraint.EntityOne);
            string jointIdentifier2 = GetEntityIdentifier(_constraint.EntityTwo);
            string jointType = GetJointType(_constraint.Type, jointIdentifier1, jointIdentifier2);
            if (jointType == "")
            {
                return null;
            }
            // The angle of an angle constraint (radians) becomes the joint angle.
            Parameter parameter = _constraint.Type == ObjectTypeEnum.kAngleConstraintObject ? _constraint.Angle : _constraint.Offset;
            ConstraintClass constraintClass = new ConstraintClass(m_constraintIndex++, _constraint,
                GetTopOccurrenceClass(_constraint.OccurrenceOne), GetTopOccurrenceClass(_constraint.OccurrenceTwo),
                AddNode(m_browserPane.TopNode, _constraint.Name, "Constraint"), null, _constraint.Name, jointType,
                jointIdentifier1, jointIdentifier2, parameter == null ? "" : parameter.Expression,
                parameter == null ? 0.0 : Convert.ToDouble(parameter.Value, CultureInfo.InvariantCulture));
            constraintClass.Entity1MarkerClass = AddEntityMarkerClass(constraintClass.OccurrenceClass1, _constraint.Name + ":MarkerI", constraintClass.Marker1Transformationf);
            constraintClass.Entity2MarkerClass = AddEntityMarkerClass(constraintClass.OccurrenceClass2, _constraint.Name + ":MarkerJ", constraintClass.Marker2Transformationf);
            return constraintClass;
        }

        /// <summary>
        /// The wrapper of the top-level occurrence that holds the given one, or null for the
        /// assembly itself.
        /// </summary>
        private OccurrenceClass GetTopOccurrenceClass(ComponentOccurrence _occurrence)
        {
            while (_occurrence != null && _occurrence.ParentOccurrence != null)
            {
                _occurrence = _occurrence.ParentOccurrence;
            }
            return _occurrence == null ? null : m_occurrenceClassList.Find(o => o.Occurrence == _occurrence);
        }

        private MarkerClass AddEntityMarkerClass(OccurrenceClass _occurrenceClass, string _label, Matrix _transformationf)
        {
            if (_occurrenceClass != null)
            {
                return _occurrenceClass.AddMarkerClass(AddNode(_occurrenceClass.MarkersBrowserNode, _label, "Marker"), _transformationf, false);
            }
            if (m_assemblyMarkersNode == null)
            {
                m_assemblyMarkersNode = AddNode(m_browserPane.TopNode, "Markers", "Markers");
            }
            MarkerClass markerClass = new MarkerClass(m_assemblyMarkerIndex++, null, AddNode(m_assemblyMarkersNode, _label, "Marker"),
                false, true, m_inventorApplication, _transformationf);
            m_assemblyMarkerClassList.Add(markerClass);
            return markerClass;
        }

        private void RemoveEntityMarkerClass(MarkerClass _markerClass)
        {
            if (GetOccurrenceClassOfMarker(_markerClass) == null && !m_assemblyMarkerClassList.Contains(_markerClass))
            {
                // It went with the node of its removed occurrence.
                return;
            }
            HideMarkerClass(_markerClass);
            _markerClass.BrowserNode.Delete();
            m_assemblyMarkerClassList.Remove(_markerClass);
            foreach (OccurrenceClass occurrenceClass in m_occurrenceClassList)
            {
                occurrenceClass.MarkerClassList.Remove(_markerClass);
            }
        }

        /// <summary>
        /// Entity identifier from the entity's interfaces and geometry, or "" for none of them.
        /// </summary>
        private static string GetEntityIdentifier(object _entity)
        {
            Face face = _entity as Face;
            Edge edge = _entity as Edge;
            string identifier = "";
            if (face != null)
            {
                identifier = face.Geometry is Inventor.Plane ? "Plane" : face.Geometry is Cylinder ? "Cyl"
                    : face.Geometry is Cone ? "Cone" : face.Geometry is Sphere ? "Sph" : "";
            }
            else if (edge != null)
            {
                identifier = (edge.Geometry is Circle || edge.Geometry is Arc3d) ? "EdgeCircular" : edge.Geometry is LineSegment ? "EdgeLinear" : "";
            }
            else if (_entity is WorkPlane)
            {
                identifier = "Workplane";
            }
            else if (_entity is WorkAxis)
            {
                identifier = "Workaxis";
            }
            else if (_entity is WorkPoint)
            {
                identifier = "Workpoint";
            }
            return identifier;
        }

        /// <summary>
        /// Insert gives a revolute joint and angle an angle joint; mate, flush and tangent go by
        /// the kinds of the two entities. "" means no joint.
        /// </summary>
        private static string GetJointType(ObjectTypeEnum _constraintType, string _jointIdentifier1, string _jointIdentifier2)
        {
            string[] kinds = { GetEntityKind(_jointIdentifier1), GetEntityKind(_jointIdentifier2) };
            Array.Sort(kinds);
            if (kinds[0] == "")
            {
                return "";
            }
            if (_constraintType == ObjectTypeEnum.kInsertConstraintObject)
            {
                return "Revolute";
            }
            if (_constraintType == ObjectTypeEnum.kAngleConstraintObject)
            {
                return "Angle";
            }
            switch (kinds[0] + kinds[1])
            {
                case "PlanePlane":
                    return "Planar";
                case "LineLine":
                    return "Cylindrical";
                case "PointPoint":
                    return "Spherical";
                case "LinePoint":
                    return "PointInLine";
                case "PlanePoint":
                    return "PointInPlane";
                case "LinePlane":
                    return "LineInPlane";
                case "CircleCircle":
                    return "Revolute";
                default:
                    return "";
            }
        }

        private static string GetEntityKind(string _jointIdentifier)
        {
            switch (_jointIdentifier)
            {
                case "Plane":
                case "Workplane":
                    return "Plane";
                case "Cyl":
                case "Cone":
                case "Workaxis":
                case "EdgeLinear":
                    return "Line";
                case "Workpoint":
                case "Sph":
                    return "Point";
                case "EdgeCircular":
                    return "Circle";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Every marker: the occurrences' and those of assembly entities.
        /// </summary>
        private List<MarkerClass> GetAllMarkerClasses()
        {
            List<MarkerClass> markerClassList = new List<MarkerClass>(m_assemblyMarkerClassList);
            foreach (OccurrenceClass occurrenceClass in m_occurrenceClassList)
            {
                markerClassList.AddRange(occurrenceClass.MarkerClassList);
            }
            return markerClassList;
        }

        private OccurrenceClass GetOccurrenceClassOfMarker(MarkerClass _markerClass)
        {
            return m_occurrenceClassList.Find(o => o.MarkerClassList.Contains(_markerClass));
        }

        private GraphicsDataSets GetMarkerGraphicsDataSets(MarkerClass _markerClass)
        {
            OccurrenceClass occurrenceClass = GetOccurrenceClassOfMarker(_markerClass);
            return occurrenceClass != null ? occurrenceClass.GraphicsDataSetsMarker : m_graphicsDataSetsMarker;
        }

        private void ShowMarkerClass(MarkerClass _markerClass)
        {
            OccurrenceClass occurrenceClass = GetOccurrenceClassOfMarker(_markerClass);
            if (m_drawnMarkerClassSet.Contains(_markerClass))
            {
                // Drawn before: its graphics node is reused, as a second node with the same id
                // would clash.
                _markerClass.RefreshMarkerSize(GetMarkerGraphicsDataSets(_markerClass));
                _markerClass.MakeMarkerVisible();
            }
            else if (occurrenceClass != null)
            {
                occurrenceClass.ShowMarker(_markerClass);
            }
            else
            {
                _markerClass.ShowMarker(m_graphicsDataSetsMarker, m_clientGraphicsMarker);
            }
            m_drawnMarkerClassSet.Add(_markerClass);
            m_inventorApplication.ActiveView.Update();
        }

        private void HideMarkerClass(MarkerClass _markerClass)
        {
            if (m_drawnMarkerClassSet.Contains(_markerClass))
            {
                OccurrenceClass occurrenceClass = GetOccurrenceClassOfMarker(_markerClass);
                if (occurrenceClass != null)
                {
                    occurrenceClass.HideMarker(_markerClass);
                }
                else
                {
                    _markerClass.ClearCoordinateSets();
                }
                _markerClass.MakeMarkerInvisible();
            }
        }

        /// <summary>
        /// New graphics data sets and client graphics in the assembly, replacing any left by an
        /// earlier session under the same identifier.
        /// </summary>
        private GraphicsDataSets AddAssemblyGraphics(string _identifier, out ClientGraphics _clientGraphics)
        {
            try
            {
                m_assemblyDocument.GraphicsDataSetsCollection[_identifier].Delete();
                m_assemblyDocument.ComponentDefinition.ClientGraphicsCollection[_identifier].Delete();
            }
            catch
            {
                // not created yet
            }
            _clientGraphics = m_assemblyDocument.ComponentDefinition.ClientGraphicsCollection.Add(_identifier);
            return m_assemblyDocument.GraphicsDataSetsCollection.Add(_identifier);
        }
        #endregion
    }
}
