using System;

namespace INMotion2010Project
{
    /// <summary>
    /// simulation marker class
    /// </summary>
    public class SimulationMarkerClass
    {
        /// <summary>
        /// Layout of the 28 values is given in GetMeasurementComponentValue; the first 16 form the
        /// 4x4 transform.
        /// </summary>
        private System.Array m_fullTransformArray = new double[28];
        private System.Array m_positionTransformArray = new double[16];

        private int m_frameIndex;           // frame index
        
        private double m_presentTime;       // time from the beginning of the simulation

        /// <summary>
        /// position transform array of double[16]
        /// </summary>
        public System.Array PositionTransformArray
        {
            get { return m_positionTransformArray; }
        }

        /// <summary>
        /// index of the frame
        /// </summary>
        public int FrameIndex
        {
            get { return m_frameIndex; }
        }
    
        /// <summary>
        /// time from the beginning of the simulation
        /// </summary>
        public double PresentTime
        {
            get { return m_presentTime; }
        }

        /// <summary>
        /// constructor taking it three arguments
        /// </summary>
        /// <param name="_frameIndex">frame index</param>
        /// <param name="_presentTime">present time</param>
        /// <param name="_fullTransformArray">double[28] full transform array</param>
        public SimulationMarkerClass(int _frameIndex, double _presentTime, System.Array _fullTransformArray)
        {
            m_frameIndex = _frameIndex;
            m_presentTime = _presentTime;

            // Stores the caller's array by reference; only the first 16 values are copied into the
            // position array.
            m_fullTransformArray = _fullTransformArray;
            
            System.Array.Copy(m_fullTransformArray, 0, m_positionTransformArray, 0, 16);
        }

        /// <summary>
        /// GetPositionX
        /// </summary>
        /// <returns></returns>
        public double GetPositionX()
        {
            // Elements 3, 7 and 11 are the translation column of the row-major 4x4 transform.
            return (double)m_fullTransformArray.GetValue((int)FourByFourIndex.X);
        }

        /// <summary>
        /// GetPositionY
        /// </summary>
        /// <returns></returns>
        public double GetPositionY()
        {
            return (double)m_fullTransformArray.GetValue((int)FourByFourIndex.Y);
        }

        /// <summary>
        /// GetPositionZ
        /// </summary>
        /// <returns></returns>
        public double GetPositionZ()
        {
            return (double)m_fullTransformArray.GetValue((int)FourByFourIndex.Z);
        }
    
        /// <summary>
        /// get measurement component specified by the measurement array index
        /// </summary>
        /// <param name="_arrayIndex"> 0-27 components; 0-11 transform elements, 12-15 the fixed bottom row (0, 0, 0, 1),
        ///                                            16-18 velocity elements,
        ///                                            19-21 angular velocity elements
        ///                                            22-24 acceleration elements
        ///                                            25-27 alpha elements
        ///                            28-32 magnitudes</param>
        /// <returns>double</returns>
        public double GetMeasurementComponentValue(int _arrayIndex)
        {
            double measurementComponentValue = 0.0;
            
            // simple elements
            if (_arrayIndex < (int)FourByFourIndex.Magnitude)
            {
                measurementComponentValue = (double)m_fullTransformArray.GetValue(_arrayIndex);
            }
                // magnitudes
            else
            {
                switch (_arrayIndex)
                {
                    case (int)FourByFourIndex.Magnitude: // position
                        measurementComponentValue = GetMagnitude((int)FourByFourIndex.X, (int)FourByFourIndex.Y, (int)FourByFourIndex.Z);
                        break;

                    case (int)FourByFourIndex.VelocityMagnitude: // velocity
                        measurementComponentValue = GetMagnitude((int)VelocityAccelerationIndex.XVelocity, (int)VelocityAccelerationIndex.YVelocity, (int)VelocityAccelerationIndex.ZVelocity);
                        break;

                    case (int)FourByFourIndex.AccelerationMagnitude: // acceleration
                        measurementComponentValue = GetMagnitude((int)VelocityAccelerationIndex.XAcceleration, (int)VelocityAccelerationIndex.YAcceleration, (int)VelocityAccelerationIndex.ZAcceleration);
                        break;

                    case (int)FourByFourIndex.AngularVelocityMagnitude: // angular velocity
                        measurementComponentValue = GetMagnitude((int)VelocityAccelerationIndex.XAngVelocity, (int)VelocityAccelerationIndex.YAngVelocity, (int)VelocityAccelerationIndex.ZAngVelocity);
                        break;

                    case (int)FourByFourIndex.AngularAccelerationMagnitude:  // angular Acceleration
                        measurementComponentValue = GetMagnitude((int)VelocityAccelerationIndex.XAngAcceleration, (int)VelocityAccelerationIndex.YAngAcceleration, (int)VelocityAccelerationIndex.ZAngAcceleration);
                        break;
                }
            }

            return measurementComponentValue;
        }

        /// <summary>
        /// GetMagnitude
        /// </summary>
        /// <param name="_x"></param>
        /// <param name="_y"></param>
        /// <param name="_z"></param>
        /// <returns></returns>
        private double GetMagnitude(int _x, int _y, int _z)
        {
            double x = (double)m_fullTransformArray.GetValue(_x);
            double y = (double)m_fullTransformArray.GetValue(_y);
            double z = (double)m_fullTransformArray.GetValue(_z);

            return Math.Sqrt(Math.Pow(x, 2.0) + Math.Pow(y, 2.0) + Math.Pow(z, 2.0));
        }
    }
}
