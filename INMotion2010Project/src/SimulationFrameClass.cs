using System;
using System.Collections.Generic;

namespace INMotion2010Project
{
    /// <summary>
    /// Class Contains all information corresponding to a particular frame of the Simulation Result.
    /// </summary>
    public class SimulationFrameClass
    {
        /// <summary>
        /// Index indicates the frame number.
        /// </summary>
        private int                                 m_frameIndex;
        /// <summary>
        /// This contains the corresponding time of the simulation frame.
        /// </summary>
        private double                              m_presentTime;
        /// <summary>
        /// This list contains all the occurrences corresponding to the simulation frame.
        /// </summary>
        private List<SimulationOccurrenceClass>     m_simulationOccurrenceClassList;
        /// <summary>
        /// Gets the Frame Index Raw Value.
        /// </summary>
        public int FrameIndex
        {
            get { return m_frameIndex; }
        }
        /// <summary>
        /// Gets the Present Time Raw Value.
        /// </summary>
        public double PresentTime
        {
            get { return m_presentTime; }
        }
        /// <summary>
        /// Gets the Simulation Occurrence Class List Reference.
        /// </summary>
        public List<SimulationOccurrenceClass> SimulationOccurrenceClassList
        {
            get { return m_simulationOccurrenceClassList; }
        }

        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="_frameIndex">Frame Index Raw Value.</param>
        /// <param name="_presentTime">Present Time Raw Value.</param>
        public SimulationFrameClass(int _frameIndex, double _presentTime)
        {
            m_frameIndex    = _frameIndex;
            m_presentTime   = _presentTime;

            // The list starts empty; occurrences are appended in call order and duplicates are
            // kept, so the order is whatever order the caller adds them in.
            m_simulationOccurrenceClassList = new List<SimulationOccurrenceClass>();
        }
        /// <summary>
        /// Adds an occurrence to the simulation to get all relevant informations related to Tracing and Sensor Measurement.
        /// </summary>
        /// <param name="_simulationOccurrenceClass">Simulation Occurrence Class Reference.</param>
        public void AddOccurrenceToFrame(SimulationOccurrenceClass _simulationOccurrenceClass)
        {
            // No check is made on the argument, so a null entry can end up in the frame list.
            m_simulationOccurrenceClassList.Add(_simulationOccurrenceClass);
        }
    }
}
