/*
 * Translation motion settings. Velocity and amplitude are converted with a factor of 1e-3 for
 * index 0 and 2.54e-2 for any other index. The offset is multiplied by π/180 for index 0.
 */
using System;
using Inventor;

namespace INMotion2010Project
{
    public class TranslationClass:MotionClass
    {
        #region "Constructor"
        public TranslationClass(ConstraintClass _constraintClass):base(_constraintClass)
        {
        }
        #endregion
        public override string GetNodeIdentifier()
        {
            return "Translation";
        }


        public double GetVelocityInSI()
        {
            double velocityInSI = 0;
            double velocity = m_constantValue;
            // Any nonzero index takes the 2.54e-2 branch. For example, 50 at index 0 gives 0.05,
            // and 2 at index 1 gives 0.0508.
            if (m_constantUnitIndex == 0)
            {
                velocityInSI = 1e-3 * velocity;
            }
            else
            {
                velocityInSI = 2.54e-2 * velocity;
            }
            return velocityInSI;
        }

        public double GetAmplitudeInSI()
        {
            double amplitudeInSI = 0;
            double amplitude = m_amplitudeValue;
            if (m_amplitudeUnitIndex == 0)
            {
                amplitudeInSI = 1e-3 * amplitude;
            }
            else
            {
                amplitudeInSI = 2.54e-2 * amplitude;
            }
            return amplitudeInSI;
        }

        public double GetOffsetRadians()
        {
            //Convert To Radians
            double offsetValue = m_offsetValue;
            // Index 0 multiplies the offset by π/180; any other index returns the stored value
            // unchanged.
            if (m_offsetUnitIndex == 0)
            {
                offsetValue *= (Math.PI / 180.00);
            }
            return offsetValue;
        }
    }
}
