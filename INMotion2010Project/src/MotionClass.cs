/*
 * Abstract base for the motion settings attached to a constraint, which the rotation and
 * translation kinds extend. It stores a constant value, an oscillation flag with a frequency, and
 * an amplitude and an offset. Each of the constant, amplitude and offset values is paired with an
 * integer unit index that subclasses read when converting to SI. Subclasses supply
 * GetNodeIdentifier, which also labels the plot details object that is created lazily for this
 * motion.
 */
using Inventor;

namespace INMotion2010Project
{
    public abstract class MotionClass
    {
        protected double m_constantValue;
        protected int m_constantUnitIndex;
        protected bool m_oscillation;
        protected double m_frequency;
        protected double m_amplitudeValue;
        protected int m_amplitudeUnitIndex;
        protected double m_offsetValue;
        protected int m_offsetUnitIndex;
        protected Inventor.BrowserNode m_browserNode;
        private ConstraintClass m_constraintClass;
        GraphPlotDetailsClass m_graphPlotDetailsClass;

        public double ConstantValue
        {
            get { return m_constantValue; }
            set
            {
                m_constantValue = value;
            }
        }
        public int ConstantValueIndex
        {
            get { return m_constantUnitIndex; }
            set { m_constantUnitIndex = value; }
        }
        public bool OscillationBool
        {
            get { return m_oscillation;  }
            set
            {
                m_oscillation = value;
            }
        }
        public double Frequency
        {
            get { return m_frequency; }
            set { m_frequency = value; }
        }
        public double Amplitude
        {
            get { return m_amplitudeValue; }
            set { m_amplitudeValue = value; }
        }
        public int AmplitudeUnitIndex
        {
            get { return m_amplitudeUnitIndex; }
            set { m_amplitudeUnitIndex = value; }    
        }
        public double Offset
        {
            get { return m_offsetValue; }
            set { m_offsetValue = value; }
        }
        public int OffsetUnitIndex
        {
            get { return m_offsetUnitIndex; }
            set { m_offsetUnitIndex = value; }
        }
        public Inventor.BrowserNode BrowserNode
        {
            get { return m_browserNode; }
            set { m_browserNode = value; }
        }
        /// <summary>
        /// Read-only: the constraint is fixed when the object is built, and it stays null if the
        /// parameterless constructor was used.
        /// </summary>
        public ConstraintClass ConstraintClass
        {
            get { return m_constraintClass; }
        }
         

        public abstract string GetNodeIdentifier();
        //Constructor - use is being regulated
        public MotionClass()
        {
        }


        public MotionClass(ConstraintClass _constraintClass)
        {
            m_constraintClass = _constraintClass;
        } 
        /// <summary>
        /// Creates the plot details on the first call from the stored constraint and the subclass
        /// identifier, then returns that same cached object on every later call. If the
        /// parameterless constructor was used, the constraint passed here is null.
        /// </summary>
        public GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            if (m_graphPlotDetailsClass == null)
            {
                m_graphPlotDetailsClass = new GraphPlotDetailsClass(m_constraintClass, GetNodeIdentifier());
            }
            return m_graphPlotDetailsClass;
        }

    }
}
