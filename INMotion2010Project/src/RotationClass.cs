/*
 * Rotation motion settings: a value entered with unit index 0 is converted from degrees to
 * radians, and a value with any other index is returned unchanged.
 */
using System;
using Inventor;

namespace INMotion2010Project
{
    public class RotationClass:MotionClass
    {
  

        #region "Constructor"
        public RotationClass(ConstraintClass _constraintClass):base(_constraintClass)
        {
        }
        #endregion
        public override string GetNodeIdentifier()
        {
            return "Rotation";
        }

        public double GetConstantRotationRadiansPerSec()
        {
            //Convert To Radians
            double constantValue = m_constantValue;
            // Example: 90 with index 0 gives 90 * π/180 ≈ 1.5708, while the same 90 with index 1
            // stays 90.
            if (m_constantUnitIndex == 0)
            {
                constantValue *= (Math.PI / 180.00);
            }
            return constantValue;
        }

        /// <summary>
        /// The amplitude and offset below follow the same rule, each with its own unit index.
        /// </summary>
        public double GetAmplitudeRadians()
        {
            //Convert To Radians
            double amplitudeValue = m_amplitudeValue;
            if (m_amplitudeUnitIndex == 0)
            {
                amplitudeValue *= (Math.PI / 180.00);
            }
            return amplitudeValue;
        }

        public double GetOffsetRadians()
        {
            //Convert To Radians
            double offsetValue = m_offsetValue;
            if (m_offsetUnitIndex == 0)
            {
                offsetValue *= (Math.PI / 180.00);
            }
            return offsetValue;
        }
    }
}
