/*
 * Holds the settings for one plot and turns them into axis text, units, marker symbols and a
 * sampling step. Each instance works in one of two modes fixed by its constructor. In marker mode
 * it is bound to a MarkerClass and m_measurement selects a kinematic quantity; in force-torque
 * mode it is bound to a ConstraintClass plus a property identifier, and m_measurement is 0 for
 * force and 1 for torque. GetYAxisTitle picks the measurement and unit helpers that suit the mode
 * and joins their text with the component text. Every lookup returns an empty string,
 * SymbolType.None or 1 for an index it does not know, rather than throwing.
 */
using System.Drawing;
using ZedGraph;

namespace INMotion2010Project
{
    /// <summary>
    /// GraphPlotDetailsClass
    /// </summary>
    public class GraphPlotDetailsClass
    {// class members

        /// <summary>
        /// The meaning depends on the mode: in marker mode the value is compared with Column1Index
        /// values, and in force-torque mode 0 means force and 1 torque. GetMeasurementText and
        /// GetForceTorqueMeasurementText both read the same integer, so it only has meaning
        /// together with m_isForceTorque.
        /// </summary>
        private int m_measurement = 0;  // measurement index option:
                                        // 0 position
                                        // 1 velocity
                                        // 2 acceleration
                                        // 3 angular velocity
                                        // 4 angular acceleration
                                        //force properties options
                                        // 0 force
                                        // 1 torque

        private int m_component = (int)Column2Index.Y;    // measurement component option:
                                        // x, y, z and magnitude

        private bool m_isForceTorque;   // flag whether is force torque

        /// <summary>
        /// Set only by the force-torque constructor; stays null for marker plots.
        /// </summary>
        private string m_dynamicPropertyIdentifier;     // dynamic property identifier

        /// <summary>
        /// Default plot colour until a caller assigns PlotColor.
        /// </summary>
        private Color m_plotColor = Color.Blue;               // plot color

        /// <summary>
        /// Index into the table in GetPlotSymbolType; the default 0 gives no symbols.
        /// </summary>
        private int m_plotSymbol;                       // plot symbol

        /// <summary>
        /// Holds an index into the table in GetFrequencyValue, not the step itself; the default 0
        /// maps to 1.
        /// </summary>
        private int m_frequency;                        // frequency

        /// <summary>
        /// Interpreted per measurement, so the same index names different units: 2 is metre for
        /// position but dyne for force, and it has no entry for the angular quantities. The setter
        /// does not reset it when Measurement changes.
        /// </summary>
        private int m_unit;                             // unit option:
                                                        // position: mm, inch, metre
                                                        // linear velocity: mm/s, inch/s, metre/s
                                                        // linear acceleration: mm/s2, inch/s2, metre/s2
                                                        // angular velocity: deg/s, rad/s
                                                        // angular acceleration: deg/s2, rad/s2

        private bool m_xAxisTime = true;                // x-axis timescale or frame scale

        /// <summary>
        /// Set only by the marker constructor; null for force-torque plots.
        /// </summary>
        MarkerClass m_markerClass;

        /// <summary>
        /// Set only by the force-torque constructor; null for marker plots.
        /// </summary>
        ConstraintClass m_constraintClass;

        #region properties

        /// <summary>
        /// measurement
        /// </summary>
        public int Measurement
        {
            get { return m_measurement; }
            // No range check: any integer is stored, and a value outside the known cases later
            // produces empty title text.
            set { m_measurement = value; }
        }

        /// <summary>
        /// identify whether is force torque
        /// </summary>
        public bool IsForceTorque
        {
            // Read-only, because the constructor that built the object fixes the mode.
            get { return m_isForceTorque; }
        }
    
        /// <summary>
        /// component
        /// </summary>
        public int Component
        {
            get { return m_component; }
            set { m_component = value; }
        }
    
        /// <summary>
        /// plot color
        /// </summary>
        public Color PlotColor
        {
            get { return m_plotColor; }
            set { m_plotColor = value; }
        }
    
        /// <summary>
        /// plot symbol index
        /// </summary>
        public int PlotSymbol
        {
            get { return m_plotSymbol; }
            set { m_plotSymbol = value; }
        }
    
        /// <summary>
        /// frequency index
        /// </summary>
        public int Frequency
        {
            get { return m_frequency; }
            set { m_frequency = value; }
        }
    
        /// <summary>
        /// unit index
        /// </summary>
        public int Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }
    
        /// <summary>
        /// get the marker class containing the plot details
        /// </summary>
        public MarkerClass MarkerClass
        {
            get { return m_markerClass; }
        }
    
        /// <summary>
        /// get the constraint class containing the plot details
        /// </summary>
        public ConstraintClass ConstraintClass
        {
            get { return m_constraintClass; }
        }
    
        /// <summary>
        /// get dynamic property identifier
        /// </summary>
        public string DynamicPropertyIdentifier
        {
            get { return m_dynamicPropertyIdentifier; }
        }
    
        /// <summary>
        /// x-axis timescale or frame scale
        /// </summary>
        public bool XAxisTime
        {
            get { return m_xAxisTime; }
            set { m_xAxisTime = value; }
        }

        #endregion

        /// <summary>
        /// Marker mode: measurement starts at 0, and the constraint and identifier stay null.
        /// </summary>
        public GraphPlotDetailsClass(MarkerClass _markerClass)
        {
            m_markerClass = _markerClass;
            m_isForceTorque = false;
        }
    
        /// <summary>
        /// Force-torque mode for a constraint's dynamic property; the identifier decides whether
        /// the plot starts on force or on torque.
        /// </summary>
        public GraphPlotDetailsClass(ConstraintClass _constraintClass, string _identifier)
        {
            m_constraintClass = _constraintClass;
            m_isForceTorque = true;
            m_dynamicPropertyIdentifier = _identifier;

            // Rotational identifiers switch the default to torque; any other identifier, such as
            // "Force" or "Linear Spring", keeps measurement 0. Example: "Rotary Damper" sets
            // measurement 1, and with the default Y component and unit 0, GetYAxisTitle returns
            // "Torque (Y) newton metre".
            if(_identifier == "Torque" ||
                _identifier == "Rotary Spring" ||
                _identifier == "Rotary Damper" ||
                _identifier == "Rotation")
            {
                m_measurement = 1;
            }

        }

        /// <summary>
        /// get the text corresponding to the measurement index
        /// </summary>
        /// <returns>string</returns>
        public string GetMeasurementText()
        {
            string measurementText = "";

            // Only the five Column1Index cases are mapped; any other value leaves the text empty.
            switch (m_measurement)
            {
                case (int)Column1Index.Position:
                    measurementText = "Position";
                    break;

                case (int)Column1Index.Velocity:
                    measurementText = "Velocity";
                    break;

                case (int)Column1Index.Acceleration:
                    measurementText = "Acceleration";
                    break;

                case (int)Column1Index.AngularVelocity:
                    measurementText = "Angular Velocity";
                    break;

                case (int)Column1Index.AngularAcceleration:
                    measurementText = "Angular Accelaration";
                    break;
            }

            return measurementText;
        }

        /// <summary>
        /// get the text corresponding to the force torque measurement index
        /// </summary>
        /// <returns>string</returns>
        public string GetForceTorqueMeasurementText()
        {
            string measurementText = "";

             // Only 0 and 1 are mapped, so a marker-mode measurement above 1 gives an empty string
             // here.
             switch(m_measurement)
             {
                 case 0:
                     measurementText = "Force";
                     break;
                 case 1:
                     measurementText = "Torque";
                     break;
             }


            return measurementText;
        }

        /// <summary>
        /// get the text corresponding to the component index
        /// </summary>
        /// <returns>string</returns>
        public string GetComponentText()
        {
            string componentText = "";

            // Cases follow Column2Index; the field's default of Y gives "Y".
            switch (m_component)
            {
                case (int)Column2Index.X:
                    componentText = "X";
                    break;

                case (int)Column2Index.Y:
                    componentText = "Y";
                    break;

                case (int)Column2Index.Z:
                    componentText = "Z";
                    break;

                case (int)Column2Index.Magnitude:
                    componentText = "Magnitude";
                    break;
            }
            return componentText;
        }

        /// <summary>
        /// get the symbol type of the symbol type index
        /// </summary>
        /// <returns></returns>
        public SymbolType GetPlotSymbolType()
        {
            SymbolType symbolType = SymbolType.None;
  
            // An index outside 0 to 7 falls back to SymbolType.None, the same result as index 0.
            switch(m_plotSymbol)
            {
                case 0:
                    symbolType = SymbolType.None;
                    break;

                case 1:
                    symbolType = SymbolType.Circle;
                    break;

                case 2:
                    symbolType = SymbolType.XCross;
                    break;

                case 3:
                    symbolType = SymbolType.Diamond;
                    break;

                case 4:
                    symbolType = SymbolType.Plus;
                    break;

                case 5:
                    symbolType = SymbolType.Square;
                    break;

                case 6:
                    symbolType = SymbolType.Star;
                    break;

                case 7:
                    symbolType = SymbolType.Triangle;
                    break;
            }

            return symbolType;
        }

        /// <summary>
        /// GetUnitText
        /// </summary>
        /// <returns></returns>
        public string GetUnitText()
        {
            string unitText = "";

            // Dispatches on the measurement first, and each helper then reads m_unit, so the unit
            // index is always read in the context of the current measurement.
            switch (m_measurement)
            {
                case (int)Column1Index.Position:
                    unitText = ProcessPositionUnit();
                    break;

                case (int)Column1Index.Velocity:
                    unitText = ProcessVelocityUnit();
                    break;

                case (int)Column1Index.Acceleration:
                    unitText = ProcessAccelerationUnit();
                    break;

                case (int)Column1Index.AngularVelocity:
                    unitText = ProcessOmegaUnit();
                    break;

                case (int)Column1Index.AngularAcceleration:
                    unitText = ProcessAlphaUnit();
                    break;
            }

            return unitText;
        }

        /// <summary>
        /// GetForceTorqueUnitText
        /// </summary>
        /// <returns></returns>
        public string GetForceTorqueUnitText()
        {
            string unitText = "";

            // Force and torque share unit positions, so index 1 gives pound-force or inch
            // pound-force depending on the measurement.
            switch (m_measurement)
            {
                case 0: // force
                    unitText = ProcessForceUnit();
                    break;

                case 1: // torque
                    unitText = ProcessTorqueUnit();
                    break;
            }

            return unitText;
        }

        /// <summary>
        /// GetYAxisTitle
        /// </summary>
        /// <returns></returns>
        public string GetYAxisTitle()
        {
            // Builds "measurement (component) unit". Example in marker mode with Velocity,
            // Magnitude and unit 2: "Velocity (Magnitude) metre/s". An unmapped unit leaves a
            // trailing space, as in "Angular Velocity (X) " for unit 2.
            string measurementText = "";
            string componentText = "";
            string unitText = "";

            // get measurement text
            if (m_isForceTorque)
            {
                // The mode decides which pair of helpers runs; both modes share the component
                // text.
                measurementText = GetForceTorqueMeasurementText();
                unitText = GetForceTorqueUnitText();
            }
            else
            {
                measurementText = GetMeasurementText();
                unitText = GetUnitText();
            }

            // get component text
            componentText = GetComponentText();

            // return y-axis title
            return (measurementText + " (" + componentText + ") " + unitText);
        }

        /// <summary>
        /// ProcessPositionUnit
        /// </summary>
        private string ProcessPositionUnit()
        {
            string posUnit = "";

            // Indexes 0 to 2 give mm, inch and metre; the velocity and acceleration helpers below
            // use the same order.
            switch (m_unit)
            {
                case 0:
                    posUnit = "mm";
                    break;
                case 1:
                    posUnit = "inch";
                    break;
                case 2:
                    posUnit = "metre";
                    break;
            }
            return posUnit;
        }
        
        /// <summary>
        /// ProcessVelocityUnit
        /// </summary>
        private string ProcessVelocityUnit()
        {
            string velocityUnit = "";

            switch (m_unit)
            {
                case 0:
                    velocityUnit = "mm/s";
                    break;

                case 1:
                    velocityUnit = "inch/s";
                    break;

                case 2:
                    velocityUnit = "metre/s";
                    break;
            }

            return velocityUnit;
        }
        
        /// <summary>
        /// ProcessAccelerationUnit
        /// </summary>
        private string ProcessAccelerationUnit()
        {
            string acceUnit = "";

            switch (m_unit)
            {
                case 0:
                    acceUnit = "mm/s^2";
                    break;

                case 1:
                    acceUnit = "inch/s^2";
                    break;

                case 2:
                    acceUnit = "metre/s^2";
                    break;
            }

            return acceUnit;
        }
        
        /// <summary>
        /// ProcessOmegaUnit
        /// </summary>
        private string ProcessOmegaUnit()
        {
            string omegaUnit = "";

            // Angular units have only two entries, so an index of 2 carried over from a linear
            // measurement yields an empty string.
            switch (m_unit)
            {
                case 0:
                    omegaUnit = "deg/s";
                    break;

                case 1:
                    omegaUnit = "rad/s";
                    break;
            }

            return omegaUnit;
        }
        
        /// <summary>
        /// ProcessAlphaUnit
        /// </summary>
        private string ProcessAlphaUnit()
        {
            string alphaUnit = "";

            switch (m_unit)
            {
                case 0:
                    alphaUnit = "deg/s^2";
                    break;

                case 1:
                    alphaUnit = "rad/s^2";
                    break;
            }

            return alphaUnit;
        }
        
        /// <summary>
        /// ProcessForceUnit
        /// </summary>
        private string ProcessForceUnit()
        {
            string forceUnit = "";

            switch (m_unit)
            {
                case 0:
                    forceUnit = "newton";
                    break;
                case 1:
                    forceUnit = "pound-force";
                    break;
                case 2:
                    forceUnit = "dyne";
                    break;
            }

            return forceUnit;
        }
        
        /// <summary>
        /// ProcessTorqueUnit
        /// </summary>
        private string ProcessTorqueUnit()
        {
            string torqueUnit = "";

            // Positions match ProcessForceUnit, so the same unit index stays consistent when the
            // measurement switches between force and torque.
            switch (m_unit)
            {
                case 0:
                    torqueUnit = "newton metre";
                    break;
                case 1:
                    torqueUnit = "inch pound-force";
                    break;
                case 2:
                    torqueUnit = "dyne-cm";
                    break;
            }

            return torqueUnit;
        }

        #region freq list

        /// <summary>
        /// GetFrequencyValue
        /// </summary>
        /// <returns></returns>
        public int GetFrequencyValue()
        {
            int frequencyValue = 1;

            // An unknown index keeps the initial 1. Example: index 3 returns 10.
            switch (m_frequency)
            {
                case 0:
                    frequencyValue = 1;
                    break;

                case 1:
                    frequencyValue = 2;
                    break;

                case 2:
                    frequencyValue = 5;
                    break;

                case 3:
                    frequencyValue = 10;
                    break;

                case 4:
                    frequencyValue = 50;
                    break;
            }

            return frequencyValue;
        }

        #endregion
    }
}
