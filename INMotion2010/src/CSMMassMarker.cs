using System;

namespace INMotion2010
{
    /// <summary>
    /// Mass data of a part: centre of mass in the part frame (axes parallel to the part frame), mass
    /// and inertia about the centre of mass in the part axes.
    /// </summary>
    public class CSMMassMarker
    {
        #region member variables
        private string m_name = "";
        private double[] m_rFfF = new double[3];
        private double m_mass;
        private double[] m_inertia = new double[6];
        #endregion

        #region properties
        /// <summary>Marker name.</summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value ?? ""; }
        }

        /// <summary>Centre of mass in the part frame (m), 3 values; copied when set.</summary>
        public Array rFfF
        {
            get { return (double[])m_rFfF.Clone(); }
            set { m_rFfF = Algebra.ToDoubles(value, 3); }
        }

        /// <summary>Mass (kg).</summary>
        public double Mass
        {
            get { return m_mass; }
            set { m_mass = value; }
        }

        /// <summary>Inertia about the centre of mass in part axes (kg·m²): Ixx, Iyy, Izz, Ixy, Ixz, Iyz; copied when set.</summary>
        public Array IxxIyyIzzIxyIxzIyz
        {
            get { return (double[])m_inertia.Clone(); }
            set { m_inertia = Algebra.ToDoubles(value, 6); }
        }
        #endregion

        #region internal
        /// <summary>Centre of mass in the part frame.</summary>
        internal double[] CentreOfMass
        {
            get { return m_rFfF; }
        }

        /// <summary>Inertia tensor (row-major 3x3) about the centre of mass in part axes.</summary>
        internal double[] InertiaTensor
        {
            get
            {
                double[] i = m_inertia;
                return new double[] { i[0], i[3], i[4], i[3], i[1], i[5], i[4], i[5], i[2] };
            }
        }
        #endregion
    }
}
