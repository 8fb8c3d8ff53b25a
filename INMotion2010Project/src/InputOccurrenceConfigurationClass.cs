using System;

namespace INMotion2010Project
{
    /// <summary>
    /// Pairs an occurrence index with the transformation that places it in one configuration.
    /// </summary>
    public class InputOccurrenceConfigurationClass
    {
        /// <summary>
        /// Occurrence index number of the occurrence in that position.
        /// </summary>
        private int                        m_occurrenceIndex;
        /// <summary>
        /// Tranformation Matrix Object Reference.
        /// </summary>
        private Inventor.Matrix            m_transformation;
        /// <summary>
        /// Gets the Occurrence Index property.
        /// </summary>
        public int OccurrenceIndex
        {
            get { return m_occurrenceIndex; }
            set { m_occurrenceIndex = value; }
        }
        /// <summary>
        /// Gets the Transfromation Matrix Object Reference.
        /// </summary>
        public Inventor.Matrix Transformation
        {
            get { return m_transformation; }
            set { m_transformation = value; }
        }
        /// <summary>
        /// Class Constructor
        /// </summary>
        /// <param name="_occurrenceIndex">Occurrence index number of the occurrence in that position.</param>
        /// <param name="_transformation">Tranformation Matrix Object Reference.</param>
        public InputOccurrenceConfigurationClass(int _occurrenceIndex, Inventor.Matrix _transformation)
        {
            // The matrix reference is stored as given, so later changes to it by the caller show
            // through here.
            m_occurrenceIndex   = _occurrenceIndex;
            m_transformation    = _transformation;
        }
    }
}
