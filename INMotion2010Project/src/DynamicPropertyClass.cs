using Inventor;
using INMotion2010;

namespace INMotion2010Project
{
    public abstract class DynamicPropertyClass
    {
        #region member variables

        private double m_value;
        private int m_valueUnitIndex;
        private CSMMarker m_markerI; //this is the marker created from assembly node
        private CSMMarker m_markerJ;
        private CSMForceTorqueGeneral m_forceTorqueGeneral;
        private BrowserNode m_browserNode;
        /// <summary>
        /// Created lazily on first request and then reused, so later changes to the node identifier
        /// do not reach it.
        /// </summary>
        private GraphPlotDetailsClass m_graphPlotDetailsClass = null;
        private ConstraintClass m_constraintClass;
        #endregion

        #region properties

        public double Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// this stores the index for drop down menus in the UI for the drivers.  
        /// There are generally there for force/torques, but not for position order 1 drivers.  
        /// </summary>
        public int ValueUnitIndex
        {
            get { return m_valueUnitIndex; }
            set { m_valueUnitIndex = value; }
        }

        public CSMMarker MarkerI
        {
            get { return m_markerI; }
            set { m_markerI = value; }
        }

        public CSMMarker MarkerJ
        {
            get { return m_markerJ; }
            set { m_markerJ = value; }
        }

        public CSMForceTorqueGeneral ForceTorqueGeneral
        {
            get { return m_forceTorqueGeneral; }
            set { m_forceTorqueGeneral = value; }
        }

        public BrowserNode BrowserNode
        {
            get { return m_browserNode; }
            set { m_browserNode = value; }
        }

        public ConstraintClass ConstraintClass
        {
            get { return m_constraintClass; }
        }
        #endregion

        #region constructors

        public DynamicPropertyClass(){}

        /// <summary>
        /// The parameterless constructor leaves the constraint null, and a plot details object
        /// built later gets a null constraint.
        /// </summary>
        public DynamicPropertyClass(ConstraintClass _constraintClass)
        {
            m_constraintClass = _constraintClass;
        }
        #endregion

        #region get functions

        /// <summary>
        /// returns the graph plot details class associated with this class
        /// </summary>
        /// <returns></returns>
        public GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            if (m_graphPlotDetailsClass == null)
            {
                // GetNodeIdentifier is virtual, so a subclass's identifier labels the plot, for
                // example "Rotary Spring".
                m_graphPlotDetailsClass = new GraphPlotDetailsClass(m_constraintClass, GetNodeIdentifier());
            }
            return m_graphPlotDetailsClass;
        }

        /// <summary>
        /// gets the CSM force/torque expression of this load
        /// </summary>
        /// <returns></returns>
        public abstract string GetForceTorqueGeneralEquation();

        /// <summary>
        /// returns the node identifier of the load, e.g. 'Force' or 'Rotary Spring'.
        /// </summary>
        /// <returns></returns>
        public abstract string GetNodeIdentifier();

        #endregion
    }
}
