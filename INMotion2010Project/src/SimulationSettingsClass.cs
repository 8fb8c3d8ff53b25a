namespace INMotion2010Project
{
    /// <summary>
    /// Time range, output interval and error tolerance of a simulation run, held by the session
    /// and handed to the solver when its model is built.
    /// </summary>
    public class SimulationSettingsClass
    {
        #region "Attributes"
        private double m_timeStart = 0.0;
        private double m_timeEnd = 1.0;
        private double m_frameInterval = 0.01;
        private double m_errorTolerance = 1e-6;
        #endregion

        #region "Properties"
        /// <summary>
        /// Time of the first frame, in seconds.
        /// </summary>
        public double TimeStart
        {
            get { return m_timeStart; }
            set { m_timeStart = value; }
        }

        /// <summary>
        /// Time of the last frame, in seconds.
        /// </summary>
        public double TimeEnd
        {
            get { return m_timeEnd; }
            set { m_timeEnd = value; }
        }

        /// <summary>
        /// Time between two frames, in seconds.
        /// </summary>
        public double FrameInterval
        {
            get { return m_frameInterval; }
            set { m_frameInterval = value; }
        }

        /// <summary>
        /// Integration error tolerance (dimensionless).
        /// </summary>
        public double ErrorTolerance
        {
            get { return m_errorTolerance; }
            set { m_errorTolerance = value; }
        }
        #endregion
    }
}
