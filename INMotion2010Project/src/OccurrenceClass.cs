/*
 * Wraps one assembly component occurrence for the motion session. It records the occurrence's
 * browser node, tree level, reference key and parent, and keeps lists of its markers, trace
 * objects and plot details. The constructor creates a graphics data set and client graphics for
 * this occurrence in its own part or assembly document, with red, green and blue colour sets;
 * ShowMarker later draws markers into them. ConvertOccurrenceToCADSMPart turns the occurrence into
 * a solver part with origin and mass markers, converting centimetre values to metres.
 * AddOriginMarkerClass must run first, because the conversion hands the new origin marker to the
 * origin MarkerClass.
 */
using System;
using Inventor;
using INMotion2010;
using System.Collections.Generic;

namespace INMotion2010Project
{
    public class OccurrenceClass
    {
        #region "Attributes"

        //Member Variables
        private string m_occurrenceName;
        private bool m_grounded;
        private bool m_hasChildren;
        private int m_index;
        private int m_level;
        private Inventor.ComponentOccurrence m_occurrence;
        private Inventor.AssemblyDocument m_assemblyDocument;
        private Inventor.PartDocument m_partDocument;
        private Inventor.BrowserNode m_browserNode;
        private Inventor.BrowserNode m_markersNode;    
        /// <summary>
        /// This field and m_contextData start as empty byte arrays, but the constructor always
        /// overwrites both with the caller's arrays.
        /// </summary>
        private Array m_refKey = new byte[0];
        private Array m_contextData = new byte[0];
        /// <summary>
        /// Captured once at construction; ShowMarker and HideMarker refresh this view, not
        /// whichever view is active later.
        /// </summary>
        private Inventor.View m_activeView;
        private Inventor.TransientGeometry m_OTG;


        /// <summary>
        /// Solver-side part, null until ConvertOccurrenceToCADSMPart runs; the same call fills the
        /// two marker fields below.
        /// </summary>
        private CSMPart aPart;
        private CSMMarker m_aPartOriginMarker;
        private CSMMassMarker m_aPartMassMarker;
        private MotionSessionClass m_motionSessionClass;
        private OccurrenceClass m_parentSubAssyOccurrenceClass;
        private List<TraceObjectClass> m_traceObjectClassList;
        private List<GraphPlotDetailsClass> m_graphPlotDetailsClassList;
        private List<MarkerClass> m_markerClassList;
        private GraphicsDataSets m_graphicsDataSets;
        private ClientGraphics m_clientGraphics;
        private GraphicsColorSet m_colorSetX;
        private GraphicsColorSet m_colorSetY;
        private GraphicsColorSet m_colorSetZ;
        private string m_graphicsIdentifier;
        /// <summary>
        /// Set by AddOriginMarkerClass and also appended to m_markerClassList;
        /// ConvertOccurrenceToCADSMPart dereferences it.
        /// </summary>
        private MarkerClass m_originMarkerClass;
        #endregion
        #region "Properties"

        /// <summary>
        /// Index supplied by the caller; it is also part of the graphics identifier and of the
        /// fixed marker and fixed joint names.
        /// </summary>
        public int Index
        {
            get { return m_index; }

        }

        public Inventor.ComponentOccurrence Occurrence
        {
            get { return m_occurrence; }
        }
        public CSMPart CADSMPart
        {
            get { return aPart; }
        }

        /// <summary>
        /// Copied from the occurrence at construction, so a later change to grounding in Inventor
        /// is not reflected here.
        /// </summary>
        public bool Grounded
        {
            get { return m_grounded; }
        }

        /// <summary>
        /// Decides whether the occurrence's definition is treated as an assembly or as a part
        /// document throughout this class; a wrong value makes the constructor's cast throw.
        /// </summary>
        public bool HasChildren
        {
            get { return m_hasChildren; }
        }
        public string OccurrenceName
        {
            get { return m_occurrenceName; }
            set { m_occurrenceName = value; }
        }
        /// <summary>
        /// Nesting depth in the tree. A value of 0 together with Grounded decides whether a fixed
        /// joint is created.
        /// </summary>
        public int Level
        {
            get { return m_level; }
        }
        public Inventor.BrowserNode BrowserNode
        {
            get { return m_browserNode; }
        }

        public Inventor.BrowserNode MarkersBrowserNode
        {
            get { return m_markersNode; }
            set { m_markersNode = value; }
        }

        public Array RefKey
        {
            get { return m_refKey; }
        }

        public Array ContextData
        {
            get { return m_contextData; }
        }

        public OccurrenceClass ParentSubAssyOccurrenceClass
        {
            get { return m_parentSubAssyOccurrenceClass;  }
        }

        public CSMMarker PartOriginMarker
        {
            get { return m_aPartOriginMarker; }
        }

        public CSMMassMarker PartMassMarker
        {
            get { return m_aPartMassMarker; }
        }
        public List<TraceObjectClass> TraceObjectClassList
        {
            get { return m_traceObjectClassList; }
        }

        public List<GraphPlotDetailsClass> GraphPlotDetailsClassList
        {
            get { return m_graphPlotDetailsClassList; }
        }

        public List<MarkerClass> MarkerClassList
        {
            get { return m_markerClassList; }
        }

        public GraphicsDataSets GraphicsDataSetsMarker
        {
            get { return m_graphicsDataSets; }
        }
        #endregion
        #region "Methods"
        //Constructor
        public OccurrenceClass(int _index, Inventor.ComponentOccurrence _occurrence,
            Inventor.BrowserNode _browserNode, bool _hasChildren,
            string _occurrenceName, int _level, Array _refKey, 
            Array _contextData, OccurrenceClass _parentSubAssy)
        {
            //Initialise member variables
            m_index = _index;
            m_occurrence = _occurrence;
            // Both are read from the application object held by InventorButton at the moment of
            // construction.
            m_activeView = InventorButton.InventorApplication.ActiveView;
            m_OTG = InventorButton.InventorApplication.TransientGeometry;
            m_browserNode = _browserNode;
            m_hasChildren = _hasChildren;
            m_occurrenceName = _occurrenceName;
            m_level = _level;
            m_refKey = _refKey;
            m_contextData = _contextData;
            m_parentSubAssyOccurrenceClass = _parentSubAssy;

            m_grounded = m_occurrence.Grounded; 

            m_motionSessionClass = InventorButton.GetMotionSessionClass();

             m_traceObjectClassList = new List<TraceObjectClass>();

            m_graphPlotDetailsClassList = new List<GraphPlotDetailsClass>();

            m_markerClassList = new List<MarkerClass>();
            // The identifier is keyed on the occurrence name and the session index, so two
            // occurrences of one document with the same name (in different sub-assemblies) each
            // keep a graphics set of their own.
            m_graphicsIdentifier = "IN-Motion-Markers-" + _occurrence.Name + "-" + _index.ToString();

            //prepare GraphicsDataSets and ClientGraphics to display markers
            if( m_hasChildren == true)
            {
                // The graphics go into the definition's document, so here the definition must be
                // an assembly document.
                m_assemblyDocument = (AssemblyDocument)(m_occurrence.Definition.Document);
                // Removes anything left under this identifier before the Add calls below, which
                // need the name to be free.
                DeleteGraphicsDataAndClientGraphics(m_assemblyDocument);

                m_graphicsDataSets = m_assemblyDocument.GraphicsDataSetsCollection.Add(m_graphicsIdentifier);
                //Add the ClientGraphics
                m_clientGraphics = m_assemblyDocument.ComponentDefinition.ClientGraphicsCollection.Add(m_graphicsIdentifier);
            }
            else
            {
                // Same steps for an occurrence without children, whose definition must be a part
                // document.
                m_partDocument = (PartDocument)(m_occurrence.Definition.Document);
                DeleteGraphicsDataAndClientGraphics(m_partDocument);

                m_graphicsDataSets = m_partDocument.GraphicsDataSetsCollection.Add(m_graphicsIdentifier);
                //Add the ClientGraphics
                m_clientGraphics = m_partDocument.ComponentDefinition.ClientGraphicsCollection.Add(m_graphicsIdentifier);
            }
             
            //Add the X, Y and Z color sets to the GraphicsDataSets.
            m_colorSetX = m_graphicsDataSets.CreateColorSet(1);
            m_colorSetY = m_graphicsDataSets.CreateColorSet(2);
            m_colorSetZ = m_graphicsDataSets.CreateColorSet(3);

            // Index 1 in each set holds a single RGB colour: pure red, green and blue for the X, Y
            // and Z axes respectively.
            m_colorSetX.Add(1, 255, 0, 0);
            m_colorSetY.Add(1, 0, 255, 0);
            m_colorSetZ.Add(1, 0, 0, 255);
        }


        /// <summary>
        /// Builds the solver part for this occurrence inside the given assembly and fills in its
        /// origin and mass markers. The part frame comes from GetPartMFf as 16 matrix values with
        /// the translation in metres. AddOriginMarkerClass must already have run, because the last
        /// line writes into the origin MarkerClass.
        /// </summary>
        public void ConvertOccurrenceToCADSMPart(CSMAssembly aAssembly)
        {

            //Add a Part

            aPart = aAssembly.AddPart();
            aPart.Name = m_occurrenceName;

            Array PartMFf = GetPartMFf();
            aPart.MFf = PartMFf;


            

            //Add Markers to the Part
            //Add the Part Origin Marker
            m_aPartOriginMarker = aPart.AddMarker();
            m_aPartOriginMarker.Name = "OriginMarker";
            double[] partOriginMarkerArray = new double[16]{ 1.0, 0.0, 0.0, 0.0, 
                                                                                0.0, 1.0, 0.0, 0.0, 
                                                                                0.0, 0.0, 1.0, 0.0, 
                                                                                0.0, 0.0, 0.0, 1.0};
            // Identity matrix, so the origin marker coincides with the part frame itself.
            m_aPartOriginMarker.MFf = partOriginMarkerArray;

            //if this is a Grounded occurrence at the Top Level of the Assembly
            //then Add a Marker to the Assembly to which the Part will be Jointed That will be Grounded
            if (m_grounded == true && m_level == 0)
            {
                // The assembly marker gets the same pose as the part, so fixing the two together
                // holds the part where it currently sits. Grounded occurrences below the top level
                // get no such joint from this code.
                CSMMarker fixedMarker = aAssembly.AddMarker();
                fixedMarker.Name = "FixedMarker:" + m_index.ToString();
                fixedMarker.MFf = PartMFf;

                //A joint named FixedJoint:<index> fixes the part's OriginMarker to the assembly
                //marker FixedMarker:<index>
                CSMFixedJoint aFixedJoint = aAssembly.AddFixedJoint();
                aFixedJoint.Name = "FixedJoint:" + m_index.ToString();
                aFixedJoint.MarkerI = fixedMarker.FullName();
                aFixedJoint.MarkerJ = m_aPartOriginMarker.FullName();
            }

          
            #region VelocityOfOriginFFf&OmegaOfOriginFFf  
            double[] vOfO = {0.0, 0.0, 0.0};//no translational velocity
            aPart.vOfO= vOfO; //VelocityOfOriginFFf
            double[] omeOfO = { 0.0, 0.0, 0.0 };//no angular velocity
            aPart.OmeOfO = omeOfO; //AngularVelocityInput
            #endregion

            //Add Mass Marker to the Part
            m_aPartMassMarker = aPart.AddMassMarker();

            m_aPartMassMarker.Name = "MassMarker";
            m_aPartMassMarker.rFfF = new double[3] {0.0,0.0,0.0};
            // Mass is read from the occurrence, while the inertia below comes from its definition
            // document.
            m_aPartMassMarker.Mass = m_occurrence.MassProperties.Mass;
            // Six values in the order Ixx, Iyy, Izz, Ixy, Ixz, Iyz, already scaled to metres by
            // GetPartXYZ_MI.
            m_aPartMassMarker.IxxIyyIzzIxyIxzIyz = GetPartXYZ_MI();
            m_aPartMassMarker.rFfF = GetPartMassMarker_rFff();

            // Links the origin MarkerClass to the solver marker; this throws if
            // AddOriginMarkerClass has not been called.
            m_originMarkerClass.CADSMMarker = m_aPartOriginMarker;
        }




        #region "MethodsToRetrievePartProperties"



        /***********************FOR UPDATING THE CADSMSystem-Part Properties ie MFf,Joints etc***************************/

        private System.Array GetPartMFf()
        {


            // Starts from the occurrence's transformation and replaces only the translation cells
            // with metres. The rotation cells carry no units and are left as they are.
            Matrix aMatrix = m_OTG.CreateMatrix();
            aMatrix = m_occurrence.Transformation;

            double xCm = aMatrix.Translation.X;
            double yCm = aMatrix.Translation.Y;
            double zCm = aMatrix.Translation.Z;


            // Multiplying by 10 and then dividing by 1000 is the same as dividing by 100; for
            // example, 25 cm becomes 0.25 m.
            double xm = xCm * 10.0 / 1000.0; //cm to m
            double ym = yCm * 10.0 / 1000.0;
            double zm = zCm * 10.0 / 1000.0;

            // Matrix cells are addressed 1-based as (row, column); rows 1 to 3 of column 4 hold
            // the translation.
            aMatrix.set_Cell(1, 4, xm);
            aMatrix.set_Cell(2, 4, ym);
            aMatrix.set_Cell(3, 4, zm);

            double[] PartMFf = new double[16];

            // Copies all 16 cells into the array passed by reference.
            aMatrix.GetMatrixData(ref PartMFf);

            return PartMFf;
        }

        private Array GetPartMassMarker_rFff()
        {
            MassProperties mp = m_occurrence.MassProperties;
            // r Center of Mass relative to Part Origin Marker in FFf
            double[] PartMassMarker_rFff = {0.0,0.0,0.0 };
            // The centre of mass is turned into a translation-only matrix, which is then
            // transformed by the inverted occurrence transformation; this expresses the point in
            // the occurrence's own frame. For example, an occurrence translated to (10,0,0) cm
            // with its centre of mass at (12,3,0) cm gives (2,3,0) cm, which becomes (0.02,0.03,0)
            // m.
            Vector Rv = m_OTG.CreateVector(mp.CenterOfMass.X, mp.CenterOfMass.Y, mp.CenterOfMass.Z);

            Matrix TOf = m_OTG.CreateMatrix();
            TOf = m_occurrence.Transformation;
            // Inverted in place, so TOf now maps parent coordinates back into the occurrence
            // frame.
            TOf.Invert();

            Matrix TOf1 = m_OTG.CreateMatrix();
            TOf1.SetTranslation(Rv, false);
            TOf1.TransformBy(TOf);

            PartMassMarker_rFff[0] = TOf1.Translation.X * 0.01; //cm to m
            PartMassMarker_rFff[1] = TOf1.Translation.Y * 0.01;
            PartMassMarker_rFff[2] = TOf1.Translation.Z * 0.01;
            return PartMassMarker_rFff;
        }

        private System.Array GetPartXYZ_MI()
        {
            double[] XYZ_MI = new double[6];

            if (m_hasChildren == true)
            {
                // The fifth and sixth out arguments are written to slots 5 and 4, swapping their
                // places so the array follows the Ixx, Iyy, Izz, Ixy, Ixz, Iyz order. Each value
                // is then multiplied by 1.0E-04, the factor from square centimetres to square
                // metres.
                m_assemblyDocument.ComponentDefinition.MassProperties.XYZMomentsOfInertia(out XYZ_MI[0], out XYZ_MI[1],
                    out XYZ_MI[2], out XYZ_MI[3],
                    out XYZ_MI[5], out XYZ_MI[4]);
            }
            else
            {
                m_partDocument.ComponentDefinition.MassProperties.XYZMomentsOfInertia(out XYZ_MI[0], out XYZ_MI[1],
                    out XYZ_MI[2], out XYZ_MI[3],
                    out XYZ_MI[5], out XYZ_MI[4]);
            }
            // re arrange in sequence and convert in SI units
            for (int i = 0; i < XYZ_MI.Length; i++)
                XYZ_MI[i] *= 1.0E-04;

            return XYZ_MI;
        }

        #endregion
        #region "Graphplot"
        public void AddGraphPlotDetailsClass( GraphPlotDetailsClass _graphPlotDetailsClass)
        {
            m_graphPlotDetailsClassList.Add(_graphPlotDetailsClass);
        }
        /// <summary>
        /// List.Remove drops only the first matching entry and does nothing if the entry is absent.
        /// </summary>
        public void DeleteGraphPlotDetailsClass(GraphPlotDetailsClass _graphPlotDetailsClass)
        {
           
            m_graphPlotDetailsClassList.Remove(_graphPlotDetailsClass);
        }
        #endregion

        #region "Markers"
        /// <summary>
        /// Creates the origin marker with an identity transformation and the next marker index, and
        /// keeps it both in m_originMarkerClass and in the marker list. Calling it again replaces
        /// the field but leaves the earlier marker in the list.
        /// </summary>
        public void AddOriginMarkerClass(BrowserNode _browserNode)
        {
            Matrix identityMatrix = m_OTG.CreateMatrix();

            int markerIndex = GetNextMarkerIndex();

            m_originMarkerClass = new MarkerClass(markerIndex, m_occurrence,
                _browserNode, true, false, InventorButton.InventorApplication, identityMatrix);

            m_markerClassList.Add(m_originMarkerClass);
        }
        /// <summary>
        /// Appends a marker with the given transformation and the next index, and returns it to the
        /// caller.
        /// </summary>
        public MarkerClass AddMarkerClass(BrowserNode _browserNode, Matrix _transformationf, bool _isDefaultMarker)
        {
            int markerIndex = GetNextMarkerIndex();

            MarkerClass newMarkerClass = new MarkerClass(markerIndex, m_occurrence,
                _browserNode, _isDefaultMarker, false, InventorButton.InventorApplication, _transformationf);

            m_markerClassList.Add(newMarkerClass);
            return newMarkerClass;


        }
        /// <summary>
        /// Draws the marker into this occurrence's data set and client graphics, then refreshes the
        /// view captured at construction.
        /// </summary>
        public void ShowMarker(MarkerClass _markerClass)
        {
            _markerClass.ShowMarker(m_graphicsDataSets, m_clientGraphics);
            m_activeView.Update();
        }
        /// <summary>
        /// Hiding clears the marker's coordinate sets rather than deleting its graphics, then
        /// refreshes the same view.
        /// </summary>
        public void HideMarker(MarkerClass _markerClass)
        {
            _markerClass.ClearCoordinateSets();
            m_activeView.Update();
        }

        /// <summary>
        /// The next index is one past the index of the last marker in the list, not past the
        /// largest. With indices 0, 1 and 4 it returns 5, and an empty list gives 0.
        /// </summary>
        public int GetNextMarkerIndex()
        {
            int _lastIndex;
            int _size = m_markerClassList.Count;
            if (_size > 0)
            {
                _lastIndex = m_markerClassList[_size - 1].Index + 1;
            }
            else
            {
                _lastIndex = 0;
            }
            return _lastIndex;
        }

        //if we are starting a new instance of the application otherwise the code will crash
        //because a graphics dataset has already been defined from the previous instance
        //of the application.  Furthermore if we define our own gds in the multisession
        //state then delete it when we change back to the session state
        private void DeleteGraphicsDataAndClientGraphics(AssemblyDocument _assemblyDocument)
        {
            //remember to delete any Graphics Data Sets that we add while in "Motion" state
            //otherwise Inventor will actually crash on exit.

            try
            {
                // Indexing by a missing name throws, and the empty catch treats that as nothing to
                // delete; the same catch also absorbs any other failure in these calls.
                GraphicsDataSets _graphicsDataSets = _assemblyDocument.GraphicsDataSetsCollection[m_graphicsIdentifier];
                ClientGraphics _clientGraphics = _assemblyDocument.ComponentDefinition.ClientGraphicsCollection[m_graphicsIdentifier];

                _graphicsDataSets.Delete();
                _clientGraphics.Delete();
            }
            catch
            {
                //Marker Graphics Dataset not yet created
            }
        }

        private void DeleteGraphicsDataAndClientGraphics(PartDocument _partDocument)
        {
            //remember to delete any Graphics Data Sets that we add while in "Motion" state
            //otherwise Inventor will actually crash on exit.

            try
            {
                // Same lookup-and-delete as the assembly overload, run against the part document's
                // collections.
                GraphicsDataSets _graphicsDataSets = _partDocument.GraphicsDataSetsCollection[m_graphicsIdentifier];
                ClientGraphics _clientGraphics = _partDocument.ComponentDefinition.ClientGraphicsCollection[m_graphicsIdentifier];

                _graphicsDataSets.Delete();
                _clientGraphics.Delete();
            }
            catch
            {
                //Marker Graphics Dataset not yet created
            }
        }
        #endregion

        #endregion
     


    }
}
