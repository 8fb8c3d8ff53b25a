/*
 * Wraps one simulation frame's force and torque readings, kept with the frame index and time, and
 * exposes each component or a combined magnitude. The component getters and
 * GetMeasurementComponentValue all read the array passed to the constructor by ForceTorqueIndex
 * position. The F and T cases go through GetMagnitude to get a Euclidean norm.
 */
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

       private Array m_forceTorqueArray = new double[5];

        /// <summary>
        /// Stores the caller's array reference rather than a copy, so later changes to that array
        /// show in every getter; its elements must be boxed doubles or the casts throw.
        /// </summary>
        public SimulationForceTorqueOutputClass(int _frameIndex, double _presentTime, Array _forceTorqueArray)
        {
            m_frameIndex = _frameIndex;
            m_presentTime = _presentTime;
            m_forceTorqueArray = _forceTorqueArray;
        }

        public double GetForceX()
        {
            return (double)m_forceTorqueArray.GetValue((int)ForceTorqueIndex.Fx);
        }

        public double GetForceY()
        {
            return (double)m_forceTorqueArray.GetValue((int)ForceTorqueIndex.Fy);
        }

        public double GetForceZ()
        {
            return (double)m_forceTorqueArray.GetValue((int)ForceTorqueIndex.Fz);
        }

        public double GetTorqueX()
        { 
            return (double)m_forceTorqueArray.GetValue((int)ForceTorqueIndex.Tx); 
        }

        public double GetTorqueY()
        {
            return (double)m_forceTorqueArray.GetValue((int)ForceTorqueIndex.Ty);
        }

        public double GetTorqueZ()
        {
            return (double)m_forceTorqueArray.GetValue((int)ForceTorqueIndex.Tz);
        }

        public double GetMeasurementComponentValue(int _arrayIndex)
        {
            double result = 0;

            // Indices below F are read as raw components; a negative index makes GetValue throw.
            if (_arrayIndex < (int)ForceTorqueIndex.F)
            {
                result = (double)m_forceTorqueArray.GetValue(_arrayIndex);
            }
            else
            {
                // Any index at or above F that matches neither F nor T leaves the result at 0.
                switch (_arrayIndex)
                {
                    case (int)ForceTorqueIndex.F:
                        result = GetMagnitude((int)ForceTorqueIndex.Fx, (int)ForceTorqueIndex.Fy, (int)ForceTorqueIndex.Fz);
                        break;
                    case (int)ForceTorqueIndex.T:
                        result = GetMagnitude((int)ForceTorqueIndex.Tx, (int)ForceTorqueIndex.Ty, (int)ForceTorqueIndex.Tz);
                        break;
                }
            }

            // Rounded to ten decimal places; for example, force components 3, 4 and 0 give 5.
            return Math.Round(result, 10);
        }

        private double GetMagnitude(int _x, int _y, int _z)
        {
            double x = (double)m_forceTorqueArray.GetValue(_x);
            double y = (double)m_forceTorqueArray.GetValue(_y);
            double z = (double)m_forceTorqueArray.GetValue(_z);

            // Euclidean norm: components 1, 2 and 2 give sqrt(9) = 3.
            return Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2) + Math.Pow(z, 2));
        }
    }
}
