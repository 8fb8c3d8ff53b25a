using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace INMotion2010
{
    /// <summary>
    /// The assembly: ground body, and the container of parts, ground markers and elements.
    /// </summary>
    public class CSMAssembly : ICSMAssemblyDisp
    {
        #region member variables
        private INMotion2010Class m_engine;
        private List<CSMPart> m_parts = new List<CSMPart>();
        private List<CSMMarker> m_markers = new List<CSMMarker>();
        private List<CSMElement> m_elements = new List<CSMElement>();
        private Dictionary<string, CSMMarker> m_markerNames = new Dictionary<string, CSMMarker>();
        #endregion

        #region constructor
        internal CSMAssembly(INMotion2010Class _engine)
        {
            m_engine = _engine;
        }
        #endregion

        #region properties
        /// <summary>The engine that owns the assembly.</summary>
        internal INMotion2010Class Engine
        {
            get { return m_engine; }
        }

        /// <summary>Parts in creation order.</summary>
        internal List<CSMPart> Parts
        {
            get { return m_parts; }
        }

        /// <summary>Elements in creation order.</summary>
        internal List<CSMElement> Elements
        {
            get { return m_elements; }
        }
        #endregion

        #region methods
        /// <summary>Adds a part.</summary>
        public CSMPart AddPart()
        {
            CSMPart part = new CSMPart(this);
            m_parts.Add(part);
            return part;
        }

        /// <summary>Adds a ground marker (MFf relative to the global frame).</summary>
        public CSMMarker AddMarker()
        {
            CSMMarker marker = new CSMMarker(this, null);
            m_markers.Add(marker);
            return marker;
        }

        /// <summary>Adds a fixed joint.</summary>
        public CSMFixedJoint AddFixedJoint() { return AddChild(new CSMFixedJoint()); }

        /// <summary>Adds a revolute joint.</summary>
        public CSMRevoluteJoint AddRevoluteJoint() { return AddChild(new CSMRevoluteJoint()); }

        /// <summary>Adds a cylindrical joint.</summary>
        public CSMCylindricalJoint AddCylindricalJoint() { return AddChild(new CSMCylindricalJoint()); }

        /// <summary>Adds a planar joint.</summary>
        public CSMPlanarJoint AddPlanarJoint() { return AddChild(new CSMPlanarJoint()); }

        /// <summary>Adds a spherical joint.</summary>
        public CSMSphericalJoint AddSphericalJoint() { return AddChild(new CSMSphericalJoint()); }

        /// <summary>Adds a point-in-line joint.</summary>
        public CSMPointInLineJoint AddPointInLineJoint() { return AddChild(new CSMPointInLineJoint()); }

        /// <summary>Adds a point-in-plane joint.</summary>
        public CSMPointInPlaneJoint AddPointInPlaneJoint() { return AddChild(new CSMPointInPlaneJoint()); }

        /// <summary>Adds a line-in-plane joint.</summary>
        public CSMLineInPlaneJoint AddLineInPlaneJoint() { return AddChild(new CSMLineInPlaneJoint()); }

        /// <summary>Adds an angle joint.</summary>
        public CSMAngleJoint AddAngleJoint() { return AddChild(new CSMAngleJoint()); }

        /// <summary>Adds a general force/torque element.</summary>
        public CSMForceTorqueGeneral AddForceTorqueGeneral() { return AddChild(new CSMForceTorqueGeneral()); }

        /// <summary>Writes a text dump of the model to the trace output.</summary>
        public void DebugASM()
        {
            StringBuilder text = new StringBuilder("INMotion2010 model\n");
            foreach (CSMMarker marker in m_markers)
            {
                text.AppendLine("ground marker " + marker.FullName() + " " + Algebra.Format(marker.Frame));
            }
            foreach (CSMPart part in m_parts)
            {
                CSMMassMarker mass = part.MassMarker;
                text.AppendLine("part " + part.Name + " " + Algebra.Format(part.Frame) + (mass == null ? " no mass marker"
                    : " mass " + mass.Mass + " com " + Algebra.Format(mass.CentreOfMass) + " inertia " + Algebra.Format((double[])mass.IxxIyyIzzIxyIxzIyz)));
            }
            foreach (CSMElement element in m_elements)
            {
                text.AppendLine(element.Kind + " " + element.Name + " I=" + element.MarkerI + " J=" + element.MarkerJ);
            }
            Trace.Write(text.ToString());
        }

        /// <summary>Adds an element to the model and returns it.</summary>
        internal T AddChild<T>(T _element) where T : CSMElement
        {
            _element.m_engine = m_engine;
            m_elements.Add(_element);
            return _element;
        }

        /// <summary>Registers a marker under a unique name built from the base name.</summary>
        internal string RegisterMarkerName(CSMMarker _marker, string _baseName)
        {
            lock (m_markerNames)
            {
                string name = _baseName;
                for (int k = 2; m_markerNames.ContainsKey(name) && m_markerNames[name] != _marker; k++)
                {
                    name = _baseName + " #" + k;
                }
                m_markerNames[name] = _marker;
                return name;
            }
        }

        /// <summary>The marker registered under a full name, or null.</summary>
        internal CSMMarker FindMarker(string _fullName)
        {
            lock (m_markerNames)
            {
                CSMMarker marker;
                return m_markerNames.TryGetValue(_fullName ?? "", out marker) ? marker : null;
            }
        }
        #endregion
    }
}
