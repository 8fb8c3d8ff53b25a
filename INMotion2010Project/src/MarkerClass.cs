using System;
using System.Linq;
using System.Windows.Forms;
using INMotion2010;

namespace INMotion2010Project 
{
    /// <summary>
    /// Summary Description for MarkerClass
    /// </summary>
    public class MarkerClass
    {
        #region Class Fields
        //Index of this marker (also its graphics node id and coordinate-set base).
        private int                                 m_index;
        //Session Class object reference.
        private MotionSessionClass                  m_motionSessionClass;
        private Inventor.Application                m_inventorApplication;
        //ComponentOccurrence referred to the marker.
        private Inventor.ComponentOccurrence        m_occurrence;
        //Reference to the corresponding Part Document, if m_occurrence has no sub occurrences.
        private Inventor.PartDocument               m_partDocument;
        //Reference to the corresponding Assembly Document, if m_occurrence has sub occurrences or is nil.
        private Inventor.AssemblyDocument           m_assemblyDocument;
        //Transient Geometry Object Reference.
        private Inventor.TransientGeometry          m_OTG;
        //Transformation Matrix.
        private Inventor.Matrix                     m_transformationMatrixf;
        //Boolean that flags if m_occurrence is null or not, if m_occurrence is null, m_occurrenceNil is True.
        private bool                                m_occurrenceNil;
        //Reference to the corresponding Browser Node.
        private Inventor.BrowserNode                m_browserNode;
        //True if Default Marker, False otherwise.
        private bool                                m_isDefaultMarker;
        //Graphics Coordinate Sets for each of the 3 marker axes.
        private Inventor.GraphicsCoordinateSet      m_graphicsCoordinateSetX, m_graphicsCoordinateSetY, m_graphicsCoordinateSetZ;
        //Graphics Node for the Marker.
        private Inventor.GraphicsNode               m_graphicsNode;
        //LineStripGraphics Objects for each of the 3 marker axes.
        private Inventor.LineStripGraphics          m_lineStripGraphicsX, m_lineStripGraphicsY, m_lineStripGraphicsZ;
        //Reference to CSMMarker to access Marker values within a standard function.
        private INMotion2010.CSMMarker          m_cadsmMarker;
        //Boolean that specifies whether Marker is to be made visible or not.
        private bool m_showMarker;
        //Graph Plot Details Class correponding to Marker.
        private GraphPlotDetailsClass m_graphPlotDetailsClass;
        private TraceObjectClass m_traceObjectClass;
        #endregion

        #region Class Properties
        /// <summary>
        /// Index of this marker (also its graphics node id and coordinate-set base).
        /// </summary>
        public int Index
        {
            get { return m_index; }
        }
        /// <summary>
        /// Gets the Transformation Matrix of the Marker.
        /// </summary>
        public Inventor.Matrix TransformationMatrixf
        {
            get { return m_transformationMatrixf; }
        }
        /// <summary>
        /// Gets the Occurrence Reference.
        /// </summary>
        public Inventor.ComponentOccurrence Occurrence
        {
            get { return m_occurrence; }
        }
        /// <summary>
        /// Gets whether the Occurrence is Nothing or not.
        /// </summary>
        public bool IsOccurrenceNil
        {
            get { return m_occurrenceNil; }
        }
        /// <summary>
        /// Returns the Browser Node Reference.
        /// </summary>
        public Inventor.BrowserNode BrowserNode
        {
            get { return m_browserNode; }
        }
        /// <summary>
        /// Returns the status of the Marker of whether it is a Default Marker or not.
        /// </summary>
        public bool IsDefaultMarker
        {
            get { return m_isDefaultMarker; }
        }
        public INMotion2010.CSMMarker CADSMMarker
        {
            get { return m_cadsmMarker; }
            set { m_cadsmMarker = value; }
        }
        public bool IsShowMarker
        {
            get { return m_showMarker; }
            set { m_showMarker = value; }
        }
        public TraceObjectClass TraceObjectClass
        {
            get { return m_traceObjectClass; }
            set { m_traceObjectClass = value; }
        }
        #endregion

        #region Class Constructor
        /// <summary>
        /// Class Constructor 
        /// </summary>
        /// <param name="_index">Index of this marker (also its graphics node id and coordinate-set base).</param>
        /// <param name="_occurrence">Component Occurrence object reference.</param>
        /// <param name="_browserNode">Browser Node object reference.</param>
        /// <param name="_isDefaultMarker">Boolean indicating whether the marker is a User Marker or Default Marker.</param>
        /// <param name="_occurrenceNil">Boolean indicating whether the component_occurrence object is Illegal or not.</param>
        public MarkerClass(int _index, Inventor.ComponentOccurrence _occurrence, Inventor.BrowserNode _browserNode, bool _isDefaultMarker, bool _occurrenceNil, Inventor.Application _application, Inventor.Matrix _transformationf)
        {
            m_index = _index;
            // The session is fetched here, so it must exist before any marker is built; its
            // MarkerThickness and MarkerLength are read on every redraw.
            m_motionSessionClass = InventorButton.GetMotionSessionClass();
            
            m_inventorApplication = _application;
            m_OTG = m_inventorApplication.TransientGeometry;
            
            m_occurrence = _occurrence;
            m_browserNode = _browserNode;
            m_isDefaultMarker = _isDefaultMarker;
            
            m_occurrenceNil = _occurrenceNil;
            // With no occurrence the marker belongs to the active document, which must be an
            // assembly or the cast throws.
            if (m_occurrenceNil)
            {
                m_assemblyDocument = (Inventor.AssemblyDocument)m_inventorApplication.ActiveDocument;
            }
            else
            {
                // An occurrence with sub occurrences is treated as an assembly, one without as a
                // part, so exactly one of the two document fields is set.
                if (m_occurrence.SubOccurrences.Count > 0)
                {
                    m_assemblyDocument = (Inventor.AssemblyDocument)_occurrence.Definition.Document;
                }
                else
                {
                    m_partDocument = (Inventor.PartDocument)_occurrence.Definition.Document;
                }
            }
            m_transformationMatrixf = _transformationf;
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// This method creates the objects of type GraphicsDataSets and ClientGraphics, for visualization of markers form.
        /// The GraphicsDataSets are used to create CoordinateSet in 3-dimensions model space, and this is linked in 3-dimensions
        /// with LineStripGraphics lines of the ClientGraphics object.
        /// </summary>
        /// <param name="_graphicsDataSets">Reference to a GraphicsDataSets object.</param>
        /// <param name="_clientGraphicsMarkers">Reference to a ClientGraphics object.</param>
        public void ShowMarker(Inventor.GraphicsDataSets _graphicsDataSets, Inventor.ClientGraphics _clientGraphicsMarkers)
        {
            //Create three GraphicsCoordinates for three directions
            m_graphicsCoordinateSetX = _graphicsDataSets.CreateCoordinateSet(3 * (m_index+1) + 1);
            // Each marker claims three coordinate set ids, 3*(index+1)+1 to +3; for index 0 that
            // is 4, 5 and 6, so ids 1 to 3 stay free for the colour sets read below. Two markers
            // with the same index would ask for the same ids.
            m_graphicsCoordinateSetY = _graphicsDataSets.CreateCoordinateSet(3 * (m_index+1) + 2);
            m_graphicsCoordinateSetZ = _graphicsDataSets.CreateCoordinateSet(3 * (m_index+1) + 3);
            
            //Get the Graphics Node with the Marker index and set as Selectable
            m_graphicsNode = _clientGraphicsMarkers.AddNode(m_index);
            // The node is keyed by the marker index, so visibility of all three axis lines is
            // switched through this one node.
            m_graphicsNode.Selectable = true;
            
            //Get LineStripGraphics objects
            m_lineStripGraphicsX = m_graphicsNode.AddLineStripGraphics();
            m_lineStripGraphicsY = m_graphicsNode.AddLineStripGraphics();
            m_lineStripGraphicsZ = m_graphicsNode.AddLineStripGraphics();
            
            //Set Colorsets for each LineStripGraphics corresponding to the direction colors flagged by GraphicsDataSets Object
            m_lineStripGraphicsX.ColorSet = (Inventor.GraphicsColorSet)_graphicsDataSets[1];
            // Items 1, 2 and 3 of the data sets must already be colour sets for X, Y and Z before
            // any marker is shown; the casts fail otherwise.
            m_lineStripGraphicsY.ColorSet = (Inventor.GraphicsColorSet)_graphicsDataSets[2];
            m_lineStripGraphicsZ.ColorSet = (Inventor.GraphicsColorSet)_graphicsDataSets[3];
            
            // BurnThrough keeps the axes drawn over the model geometry, so a marker inside a part
            // stays visible.
            m_lineStripGraphicsX.BurnThrough = true;
            m_lineStripGraphicsY.BurnThrough = true;
            m_lineStripGraphicsZ.BurnThrough = true;
            
            //Draw Lines
            DrawMarkers();
        }
        /// <summary>
        /// This method actually draws the lines for visualization in the 3D window.
        /// </summary>
        private void DrawMarkers()
        {
            Inventor.Point origin;
            Inventor.Vector axisX, axisY, axisZ;

            //Extract Coordinate System from Transformation Matrix
            m_transformationMatrixf.GetCoordinateSystem(out origin, out axisX, out axisY, out axisZ);
            // The axes are normalised before scaling so every line is exactly MarkerLength long
            // whatever scale the matrix carries; a matrix scaled by 2 would otherwise draw lines
            // twice as long.
            axisX.Normalize();
            axisY.Normalize();
            axisZ.Normalize();
            
            //Get Width of the Lines
            int markerThickness = m_motionSessionClass.MarkerThickness;
            m_lineStripGraphicsX.LineWeight = markerThickness;
            m_lineStripGraphicsY.LineWeight = markerThickness;
            m_lineStripGraphicsZ.LineWeight = markerThickness;
            
            double markerLength = m_motionSessionClass.MarkerLength;
            axisX.ScaleBy(markerLength);
            axisY.ScaleBy(markerLength);
            axisZ.ScaleBy(markerLength);

            //Converting Tangents to Points
            Inventor.Vector endVectorX = m_OTG.CreateVector(origin.X, origin.Y, origin.Z);
            Inventor.Vector endVectorY = m_OTG.CreateVector(origin.X, origin.Y, origin.Z);
            Inventor.Vector endVectorZ = m_OTG.CreateVector(origin.X, origin.Y, origin.Z);

            endVectorX.AddVector(axisX);
            endVectorY.AddVector(axisY);
            endVectorZ.AddVector(axisZ);

            Inventor.Point endPointX = m_OTG.CreatePoint(endVectorX.X, endVectorX.Y, endVectorX.Z);
            Inventor.Point endPointY = m_OTG.CreatePoint(endVectorY.X, endVectorY.Y, endVectorY.Z);
            Inventor.Point endPointZ = m_OTG.CreatePoint(endVectorZ.X, endVectorZ.Y, endVectorZ.Z);

            // Point 1 is always the origin and point 2 the axis end, so each strip is a single two
            // point segment.
            m_graphicsCoordinateSetX.Add(1, origin);
            m_graphicsCoordinateSetX.Add(2, endPointX);

            // The coordinate set is assigned after it is filled so the strip is bound to both
            // points.
            m_lineStripGraphicsX.CoordinateSet = m_graphicsCoordinateSetX;

            m_graphicsCoordinateSetY.Add(1, origin);
            m_graphicsCoordinateSetY.Add(2, endPointY);

            m_lineStripGraphicsY.CoordinateSet = m_graphicsCoordinateSetY;

            m_graphicsCoordinateSetZ.Add(1, origin);
            m_graphicsCoordinateSetZ.Add(2, endPointZ);

            m_lineStripGraphicsZ.CoordinateSet = m_graphicsCoordinateSetZ;

        }
        /// <summary>
        /// When Marker Length is changed, this method calls for repainting of the lines drawn.
        /// </summary>
        /// <param name="_graphicsDataSets">Reference to a GraphicsDataSets object</param>
        public void RefreshMarkerSize(Inventor.GraphicsDataSets _graphicsDataSets)
        {
            // The old sets are deleted first because the same ids are created again just after;
            // creating them while the old ones exist would clash.
            ClearCoordinateSets();
            m_graphicsCoordinateSetX = _graphicsDataSets.CreateCoordinateSet(3 * (m_index + 1) + 1);
            m_graphicsCoordinateSetY = _graphicsDataSets.CreateCoordinateSet(3 * (m_index + 1) + 2);
            m_graphicsCoordinateSetZ = _graphicsDataSets.CreateCoordinateSet(3 * (m_index + 1) + 3);
            
            DrawMarkers();
        }
        /// <summary>
        /// This method clears the drawn lines.
        /// </summary>
        public void ClearCoordinateSets()
        {
            // Sets holding one point or none are left in place; any error from deleting is
            // swallowed so resizing carries on.
            try
            {
                if (m_graphicsCoordinateSetX.Count > 1)
                {
                    m_graphicsCoordinateSetX.Delete();
                }
                if (m_graphicsCoordinateSetY.Count > 1)
                {
                    m_graphicsCoordinateSetY.Delete();
                }
                if (m_graphicsCoordinateSetZ.Count > 1)
                {
                    m_graphicsCoordinateSetZ.Delete();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// This method makes the lines invisible, and is called when marker is to become invisible.
        /// </summary>
        public void MakeMarkerInvisible()
        {
            // Only the node is hidden; the coordinate sets stay, so MakeMarkerVisible shows the
            // same lines again without redrawing. Both calls need ShowMarker to have run first.
            m_graphicsNode.Visible = false;
        }
        /// <summary>
        /// This method makes the lines visible, and is called when marker is to become visible.
        /// </summary>
        public void MakeMarkerVisible()
        {
            m_graphicsNode.Visible = true;
        }

        /// <summary>
        /// The plot details are created on first request and the same instance is returned
        /// afterwards, so every caller shares one per marker.
        /// </summary>
        public GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            //If the reference object doesn't exist then create one and assign reference
            if (m_graphPlotDetailsClass == null)
            {
                m_graphPlotDetailsClass = new GraphPlotDetailsClass(this);
            }
            return m_graphPlotDetailsClass;
        }
        #endregion
    }
}
