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

        /// <summary>
        /// Unit index 0 means degrees and is converted here. Any other index is taken as already in
        /// radians. For example, 180 becomes π, about 3.1416.
        /// </summary>
        public double GetConstantRotationRadiansPerSec()
        {
            //Convert To Radians
            double _constantValue = m_constantValue;
            if (m_constantUnitIndex == 0)
            {
                _constantValue *= (Math.PI / 180.00);
            }
            return _constantValue;
        }

        /// <summary>
        /// Same unit rule as the constant rate: index 0 is degrees, anything else is returned
        /// unchanged.
        /// </summary>
        public double GetAmplitudeRadians()
        {
            //Convert To Radians
            double _amplitudeValue = m_amplitudeValue;
            if (m_amplitudeUnitIndex == 0)
            {
                _amplitudeValue *= (Math.PI / 180.00);
            }
            return _amplitudeValue;
        }

        public double GetOffsetRadians()
        {
            //Convert To Radians
            double _offsetValue = m_offsetValue;
            if (m_offsetUnitIndex == 0)
            {
                _offsetValue *= (Math.PI / 180.00);
            }
            return _offsetValue;
        }
    }
}
