using System;
using Inventor;

namespace INMotion2010Project
{
    /// <summary>
    /// Class containing information about an occurrence
    /// </summary>
    public class SimulationOccurrenceClass
    {
        /// <summary>
        /// Layout as used below: indices 0-15 hold the 4x4 transform, 16-18 velocity, 19-21
        /// rotational velocity, 22-24 acceleration, 25-27 rotational acceleration.
        /// </summary>
        private double[] m_fullTransformArray = new double[28];
        private double[] m_positionTransformArray = new double[16];
        private int m_occurrenceIndex;

        public SimulationOccurrenceClass(double[] _fullTransformArray, int _occurrenceIndex)
        {
            m_occurrenceIndex = _occurrenceIndex;

            // The caller's array is kept by reference, not copied, so later changes to it show up
            // in every value read here.
            m_fullTransformArray = _fullTransformArray;

            // Copy the pure 4x4 transformation matrix at the start of m_fullTransformArray into
            // m_positionTransformArray. The rest of the array contains velocity and acceleration
            // data that would confuse matching a position update.
            Array.Copy(m_fullTransformArray, 0, m_positionTransformArray, 0, 16);
        }

        public int OccurrenceIndex
        {
            get { return m_occurrenceIndex; }
        }

        public double[] PositionTransformArray
        {
            get { return m_positionTransformArray; }
        }

        /// <summary>
        ///Returns the specified transform value
        /// </summary>
        /// <returns>
        /// Returns a double containing the specified transform value
        /// </returns>
        public double GetMeasurementComponentValue(int _arrayIndex)
        {
            double transformArrayComponent = 0;
            if (_arrayIndex < (int)FourByFourIndex.Magnitude)
            {
                // Indices 0-27 read the stored array directly; a negative index throws instead of
                // returning zero.
                transformArrayComponent = m_fullTransformArray[_arrayIndex];
            }
            else
            {
                // Indices 28-32 are derived magnitudes; any other index falls through every case
                // and returns 0.
                switch (_arrayIndex)
                {
                    //Position Magnitude
                    case (int)FourByFourIndex.Magnitude:
                        // Uses the translation column of the transform, so this is the distance
                        // from the origin, e.g. (3, 4, 0) gives 5.
                        transformArrayComponent = GetMagnitude((int)FourByFourIndex.X, (int)FourByFourIndex.Y, (int)FourByFourIndex.Z);
                        break;

                    //Velocity Magnitude
                    case (int)FourByFourIndex.VelocityMagnitude:
                        transformArrayComponent = GetMagnitude((int)VelocityAccelerationIndex.XVelocity, (int)VelocityAccelerationIndex.YVelocity, (int)VelocityAccelerationIndex.ZVelocity);
                        break;

                    //Acceleration Magnitude
                    case (int)FourByFourIndex.AccelerationMagnitude:
                        // Acceleration is read from 22-24, after the angular velocity at 19-21,
                        // so the case order does not follow the array order.
                        transformArrayComponent = GetMagnitude((int)VelocityAccelerationIndex.XAcceleration, (int)VelocityAccelerationIndex.YAcceleration, (int)VelocityAccelerationIndex.ZAcceleration);
                        break;

                    //Rotational Velocity Magnitude
                    case (int)FourByFourIndex.AngularVelocityMagnitude:
                        transformArrayComponent = GetMagnitude((int)VelocityAccelerationIndex.XAngVelocity, (int)VelocityAccelerationIndex.YAngVelocity, (int)VelocityAccelerationIndex.ZAngVelocity);
                        break;

                    //Rotational Accel. Magnitude
                    case (int)FourByFourIndex.AngularAccelerationMagnitude:
                        transformArrayComponent = GetMagnitude((int)VelocityAccelerationIndex.XAngAcceleration, (int)VelocityAccelerationIndex.YAngAcceleration, (int)VelocityAccelerationIndex.ZAngAcceleration);
                        break;
                }
            }

            return transformArrayComponent;
        }

        /// <summary>
        ///Returns the position of the occurrence
        /// </summary>
        /// <returns>
        /// Returns a double containing the position of the occurrence on the X-axis
        /// </returns>
        public double GetPositionX()
        {
            //The X position is the fourth element in the pure 4x4 transform (index 3)
            return m_fullTransformArray[(int)FourByFourIndex.X];
        }

        //Returns the position of the occurrence on the Y-axis
        public double GetPositionY()
        {
            //The Y position is the eighth element in the pure 4x4 transform (index 7)
            return m_fullTransformArray[(int)FourByFourIndex.Y];
        }

        //Returns the position of the occurrence on the Z-axis
        public double GetPositionZ()
        {
            //The Z position is the twelfth element in the pure 4x4 transform (index 11)
            return m_fullTransformArray[(int)FourByFourIndex.Z];
        }

        /// <summary>
        ///Returns the magnitude specified by the indices passed from the full occurrence
        //  transform array
        /// </summary>
        /// <returns>
        /// Returns a double containing the specified magnitude of a transform, velocity,
        /// or acceleration
        /// </returns>
        private double GetMagnitude(int _x, int _y, int _z)
        {
            //Store the values from the array in local variables
            double x = m_fullTransformArray[_x];
            double y = m_fullTransformArray[_y];
            double z = m_fullTransformArray[_z];

            //Calculate the magnitude
            return Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2) + Math.Pow(z, 2));
        }
    }
}
