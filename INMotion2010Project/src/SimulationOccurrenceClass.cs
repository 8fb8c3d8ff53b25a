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
        /// acceleration, 22-24 rotational velocity, 25-27 rotational acceleration.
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
            if (_arrayIndex < 28)
            {
                // Indices 0-27 read the stored array directly; a negative index throws instead of
                // returning zero.
                transformArrayComponent = Convert.ToDouble(m_fullTransformArray.GetValue(_arrayIndex));
            }
            else
            {
                // Indices 28-32 are derived magnitudes; any other index falls through every case
                // and returns 0.
                switch (_arrayIndex)
                {
                    //Position Magnitude
                    case 28:
                        // Uses the translation column of the transform, so this is the distance
                        // from the origin, e.g. (3, 4, 0) gives 5.
                        transformArrayComponent = GetMagnitude(3, 7, 11);
                        break;

                    //Velocity Magnitude
                    case 29:
                        transformArrayComponent = GetMagnitude(16, 17, 18);
                        break;

                    //Rotational Velocity Magnitude
                    case 30:
                        // Rotational velocity is read from 22-24, after the linear acceleration,
                        // so the case order does not follow the array order.
                        transformArrayComponent = GetMagnitude(22, 23, 24);
                        break;

                    //Acceleration Magnitude
                    case 31:
                        transformArrayComponent = GetMagnitude(19, 20, 21);
                        break;

                    //Rotational Accel. Magnitude
                    case 32:
                        transformArrayComponent = GetMagnitude(25, 26, 27);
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
            return Convert.ToDouble(m_fullTransformArray.GetValue(3));
        }

        //Returns the position of the occurrence on the Y-axis
        public double GetPositionY()
        {
            //The Y position is the eighth element in the pure 4x4 transform (index 7)
            return Convert.ToDouble(m_fullTransformArray.GetValue(7));
        }

        //Returns the position of the occurrence on the Z-axis
        public double GetPositionZ()
        {
            //The Z position is the twelfth element in the pure 4x4 transform (index 11)
            return Convert.ToDouble(m_fullTransformArray.GetValue(11));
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
            double x = Convert.ToDouble(m_fullTransformArray.GetValue(_x));
            double y = Convert.ToDouble(m_fullTransformArray.GetValue(_y));
            double z = Convert.ToDouble(m_fullTransformArray.GetValue(_z));

            //Calculate the magnitude
            return Math.Sqrt(Math.Pow(x, 2) + Math.Pow(y, 2) + Math.Pow(z, 2));
        }
    }
}
