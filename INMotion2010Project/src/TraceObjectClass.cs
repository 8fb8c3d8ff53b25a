/*
 * Draws the trail of one marker's origin as a line strip in the session's trace client graphics.
 * The constructor creates a coordinate set, a graphics node, a line strip and a one-entry colour
 * set. It numbers the new sets one past the count of each kind already in GraphicsDataSetsTrace.
 * Each call to UpdateLineStripGraphics appends the marker's current origin in assembly space and
 * drops the oldest point once the trail reaches its share of the frame count. ClearCoordinateSet
 * empties the trail but keeps the graphics objects, while DeleteCoordinateSetAndNode deletes them.
 */
using System;
using System.Collections.Generic;
using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// traced object class
    /// </summary>
    public class TraceObjectClass
    {
        // fields

        private int m_index;                        // tracing object index

        private MarkerClass m_markerClass;

        private GraphicsCoordinateSet m_graphicsCoordinateSet;  // coordinate set of tracing object

        private GraphicsNode m_graphicsNode;        // tracing object graphics node

        private LineStripGraphics m_lineStripGraphics;  // tracing object line strip graphics

        System.Drawing.Color m_traceColor;          // tracing color

        /// <summary>
        /// Index into the table in GetTrailPercentage; it is changed through TrailDurationIndex so
        /// that the percentage is recomputed with it.
        /// </summary>
        private int m_trailDurationIndex;           // tracing duration

        private TransientGeometry m_OTG;            // OTG

        private MotionSessionClass m_motionSessionClass;            // motion session

        private Point m_origin;

        /// <summary>
        /// Fraction of the frame count the trail may hold; it is 0.0 until TrailDurationIndex is
        /// first assigned.
        /// </summary>
        private double m_trailPercentage;

        /// <summary>
        /// The line strip uses the single colour at index 1; TraceColor overwrites that entry.
        /// </summary>
        private GraphicsColorSet m_colorSet;

        /// <summary>
        /// index
        /// </summary>
        public int Index
        {
            get { return m_index; }
        }
    
        /// <summary>
        /// color. setter also puts the color into the trace color set.
        /// </summary>
        public System.Drawing.Color TraceColor
        {
            get { return m_traceColor; }
            set
            {
                m_traceColor = value;
                // Only the RGB channels are passed, so the alpha of the System.Drawing.Color is
                // not used.
                m_colorSet.PutColor(1, m_traceColor.R, m_traceColor.G, m_traceColor.B);
            }
        }
    
        /// <summary>
        /// trail duration index
        /// </summary>
        public int TrailDurationIndex
        {
            get { return m_trailDurationIndex; }
            set
            {
                m_trailDurationIndex = value;
                // The percentage is derived here, so UpdateLineStripGraphics reads a stored value
                // and does not recompute it.
                m_trailPercentage = GetTrailPercentage();
            }
        }

        public MarkerClass MarkerClass
        {
            get { return m_markerClass; }
        }
    
        public TraceObjectClass(MarkerClass _markerClass)
        {
            // The session must be set before the size helpers run, because both enumerate its
            // GraphicsDataSetsTrace.
            m_motionSessionClass = InventorButton.GetMotionSessionClass();

            // index one past the existing coordinate sets
            m_index = GetCoordinateSetSize() + 1;

            m_markerClass = _markerClass;

            // The coordinate set and the graphics node both take m_index as their id. Example:
            // with two coordinate sets already present, this trace uses id 3.
            m_graphicsCoordinateSet = m_motionSessionClass.GraphicsDataSetsTrace.CreateCoordinateSet(m_index);

            m_graphicsNode = m_motionSessionClass.ClientGraphicsTrace.AddNode(m_index);

            m_lineStripGraphics = m_graphicsNode.AddLineStripGraphics();

            // BurnThrough draws the trail over model geometry instead of letting the model hide
            // it.
            m_lineStripGraphics.BurnThrough = true;

            // Colour set ids are counted separately from coordinate set ids, because
            // GetColorSetSize counts only colour sets.
            m_colorSet = m_motionSessionClass.GraphicsDataSetsTrace.CreateColorSet(GetColorSetSize() + 1);            
            // Starts black at index 1 so the strip has a colour before TraceColor is ever set.
            m_colorSet.Add(1, 0, 0, 0);

            m_lineStripGraphics.ColorSet = m_colorSet;
            
            // get transient geometry
            m_OTG = InventorButton.InventorApplication.TransientGeometry;

        }
        
        /// <summary>
        /// get color set size
        /// </summary>
        /// <returns></returns>
        private int GetColorSetSize()
        {
            int size = 0;

            System.Collections.IEnumerator enumerator = m_motionSessionClass.GraphicsDataSetsTrace.GetEnumerator();

            // Data sets of other kinds fail the cast and are skipped by the empty catch, so only
            // colour sets add to the count.
            while(enumerator.MoveNext())
            {
                try
                {
                    GraphicsColorSet set = (GraphicsColorSet)enumerator.Current;
                    size++;
                }
                catch
                {
                }
            }

            return size;

        }
        
        /// <summary>
        /// GetCoordinateSetSize
        /// </summary>
        /// <returns></returns>
        private int GetCoordinateSetSize()
        {
            int size = 0;

            System.Collections.IEnumerator enumerator = m_motionSessionClass.GraphicsDataSetsTrace.GetEnumerator();

            while(enumerator.MoveNext())
            {
                try
                {
                    GraphicsCoordinateSet set = (GraphicsCoordinateSet)enumerator.Current;
                    size++;
                }
                catch
                {
                }
            }

            return size;

        }
    
        /// <summary>
        /// UpdateLineStripGraphics
        /// </summary>
        /// <param name="_noOfFrames"></param>
        public void UpdateLineStripGraphics(int _noOfFrames)
        {
            // Caps the trail at m_trailPercentage of the frames: once the trail is full, the
            // oldest point at index 1 is dropped before the new one is added. Example: duration
            // index 2 gives 0.5, so with 200 frames the trail holds 100 points. At most one point
            // is removed per call, so the count never falls during updates.
            if (m_graphicsCoordinateSet.Count >= m_trailPercentage * _noOfFrames)
            {
                m_graphicsCoordinateSet.Remove(1);
            }


            // Appends after the last point, which relies on the set numbering its entries 1 to
            // Count.
            int index = m_graphicsCoordinateSet.Count + 1;

            // CreateMatrix gives an identity matrix, which is used as is for a marker with no
            // occurrence; otherwise the occurrence transformation maps the point into assembly
            // space.
            Matrix occTransformationMatrix = this.m_OTG.CreateMatrix();
            
            if(!m_markerClass.IsOccurrenceNil)
            {
                occTransformationMatrix = m_markerClass.Occurrence.Transformation;
            }
            
            // create Inventor point
            Vector xAxis;
            Vector yAxis;
            Vector zAxis;

            // Only the origin is kept and the axis vectors are discarded; m_origin is overwritten
            // here and then transformed in place.
            m_markerClass.TransformationMatrixf.GetCoordinateSystem(out m_origin, out xAxis, out yAxis, out zAxis);

            m_origin.TransformBy(occTransformationMatrix);

            // add point
            m_graphicsCoordinateSet.Add(index, m_origin);

            // The constructor never assigns a coordinate set to the strip, so the first update is
            // where the strip first gets one.
            m_lineStripGraphics.CoordinateSet = m_graphicsCoordinateSet;

        }

        /// <summary>
        /// ClearCoordinateSet
        /// </summary>
        public void ClearCoordinateSet()
        {
            try
            {
                // Removing index 1 repeatedly empties the set, while the set itself stays alive
                // for later updates; errors are reported in a message box instead of being thrown.
                while (m_graphicsCoordinateSet.Count > 1)
                {
                    m_graphicsCoordinateSet.Remove(1);
                }
                if (m_graphicsCoordinateSet.Count == 1)
                {
                    m_graphicsCoordinateSet.Remove(1);
                }
            }
            catch (Exception exp)
            {
                System.Windows.Forms.MessageBox.Show(exp.ToString());
            }
        }
    
        /// <summary>
        /// delete CoordinateSet And Node
        /// </summary>
        public void DeleteCoordinateSetAndNode()
        {
            // Deletes the three graphics objects that the constructor created; ClearCoordinateSet,
            // by contrast, keeps them.
            m_graphicsCoordinateSet.Delete();
            m_graphicsNode.Delete();
            m_colorSet.Delete();
        }

    
        /// <summary>
        /// get trail percentage
        /// </summary>
        /// <returns></returns>
        private double GetTrailPercentage()
        {
            double trailPercentage = 1.0;

            // Maps indexes 0 to 4 onto 1.0, 0.75, 0.5, 0.25 and 0.1 of the frame count; any other
            // index keeps the full 1.0.
            switch (m_trailDurationIndex)
            {
                case 0:
                    trailPercentage = 1.0;
                    break;

                case 1:
                    trailPercentage = (1.0 * 3.0) / 4.0;
                    break;

                case 2:
                    trailPercentage = (1.0 * 2.0) / 4.0;
                    break;

                case 3:
                    trailPercentage = (1.0 * 1.0) / 4.0;
                    break;

                case 4:
                    trailPercentage = (1.0 * 1.0) / 10.0;
                    break;
            }

            return trailPercentage;
        }

    }
}
