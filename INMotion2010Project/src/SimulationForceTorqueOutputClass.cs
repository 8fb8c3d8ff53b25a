using System;

namespace INMotion2010Project
{
	public class SimulationForceTorqueOutputClass
    {
        private int m_frameIndex;
        public int FrameIndex
        {
            get 
            {
                return m_frameIndex; 
            }
        }

        private double m_presentTime;
        public double PresentTime
        {
            get
            {
                return m_presentTime;
            }
        }

       /// <summary>
       /// Replaced by the constructor's array, so this default is never read.
       /// </summary>
       private Array m_forceTorqueArray = new double[5];

        /// <summary>
        /// The array is stored as given, so later changes by the caller show through here.
        /// </summary>
        public SimulationForceTorqueOutputClass(int _frameIndex, double _presentTime, Array _forceTorqueArray)
        {
            m_frameIndex = _frameIndex;
            m_presentTime = _presentTime;
            m_forceTorqueArray = _forceTorqueArray;
        }

        public double GetForceX()
        {
            return (double)m_forceTorqueArray.GetValue(0);
        }

        public double GetForceY()
        {
            return (double)m_forceTorqueArray.GetValue(1);
        }

        public double GetForceZ()
        {
            return (double)m_forceTorqueArray.GetValue(2);
        }

        public double GetTorqueX()
        { 
            return (double)m_forceTorqueArray.GetValue(3); 
        }

        public double GetTorqueY()
        {
            return (double)m_forceTorqueArray.GetValue(4);
        }

        public double GetTorqueZ()
        {
            return (double)m_forceTorqueArray.GetValue(5);
        }

        /// <summary>
        /// Indices 0 to 5 return a single component, 6 the force magnitude and 7 the torque
        /// magnitude; any other index returns 0.
        /// </summary>
        public double GetMeasurementComponentValue(int _arrayIndex)
        {
            double result = 0;

            // A negative index also takes this branch and reaches GetValue directly.
            if (_arrayIndex < 6)
            {
                result = (double)m_forceTorqueArray.GetValue(_arrayIndex);
            }
            else
            {
                switch (_arrayIndex)
                {
                    case 6:
                        result = GetMagnitude(0, 1, 2);
                        break;
                    case 7:
                        result = GetMagnitude(3, 4, 5);
                        break;
                }
            }

            // Rounds to ten decimals, so 1.00000000004 returns 1.
            return Math.Round(result, 10);
        }

        /// <summary>
        /// Euclidean length of three components, e.g. 3, 4 and 12 give 13.
        /// </summary>
        private double GetMagnitude(int _x, int _y, int _z)
        {
            double var_x = (double)m_forceTorqueArray.GetValue(_x);
            double var_y = (double)m_forceTorqueArray.GetValue(_y);
            double var_z = (double)m_forceTorqueArray.GetValue(_z);

            double _result = Math.Sqrt(Math.Pow(var_x, 2) + Math.Pow(var_y, 2) + Math.Pow(var_z, 2));

            return _result;
        }
    }
}
