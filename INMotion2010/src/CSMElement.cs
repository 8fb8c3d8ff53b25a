using System;

namespace INMotion2010
{
    /// <summary>
    /// Base of every two-marker model element (joints, motions, force elements, AllowZRotation):
    /// a name, the full names of marker I and marker J, and the per-frame force/torque output.
    /// </summary>
    public abstract class CSMElement
    {
        #region member variables
        private string m_name = "";
        private string m_markerI = "";
        private string m_markerJ = "";
        /// <summary>The engine that owns the element.</summary>
        internal INMotion2010Class m_engine;
        /// <summary>Marker I resolved at the start of a run.</summary>
        internal CSMMarker m_resolvedI;
        /// <summary>Marker J resolved at the start of a run.</summary>
        internal CSMMarker m_resolvedJ;
        /// <summary>Slot of this element's force/torque in the frame records (-1 = none).</summary>
        internal int m_outputIndex = -1;
        /// <summary>Last value of angleIJz for this element, to keep it continuous over turns.</summary>
        internal double m_lastAngle = double.NaN;
        #endregion

        #region properties
        /// <summary>Element name (used in messages and the model dump).</summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value ?? ""; }
        }

        /// <summary>Full name of marker I (from CSMMarker.FullName()).</summary>
        public string MarkerI
        {
            get { return m_markerI; }
            set { m_markerI = value ?? ""; }
        }

        /// <summary>Full name of marker J (from CSMMarker.FullName()).</summary>
        public string MarkerJ
        {
            get { return m_markerJ; }
            set { m_markerJ = value ?? ""; }
        }
        #endregion

        #region methods
        /// <summary>
        /// Force and torque [Fx Fy Fz Tx Ty Tz] that the element applies to marker I's part, at marker
        /// I's origin, in global axes (N, N·m), at a frame (1-based); a fresh array, zeros when the
        /// frame does not exist.
        /// </summary>
        public double[] ForceTorqueData(short _frame)
        {
            return m_engine.GetForceTorque(m_outputIndex, _frame);
        }

        /// <summary>
        /// Resolves the marker names (and compiles expressions) before a run; returns an error text
        /// or null.
        /// </summary>
        internal virtual string Prepare(CSMAssembly _assembly)
        {
            m_resolvedI = _assembly.FindMarker(m_markerI);
            m_resolvedJ = _assembly.FindMarker(m_markerJ);
            if (m_resolvedI == null)
            {
                return "marker I '" + m_markerI + "' not found";
            }
            return m_resolvedJ == null ? "marker J '" + m_markerJ + "' not found" : null;
        }

        /// <summary>The element's force/torque output at the solver's current state.</summary>
        internal virtual double[] Output(DynamicSolver _solver)
        {
            return _solver.Reaction(this);
        }

        /// <summary>Adds the element's constraint equations at the solver's current state.</summary>
        internal virtual void AddEquations(DynamicSolver _solver)
        {
        }

        /// <summary>Adds the element's applied loads at the solver's current state.</summary>
        internal virtual void AddLoads(DynamicSolver _solver)
        {
        }

        /// <summary>Kind of the element for messages and the model dump.</summary>
        internal string Kind
        {
            get { return GetType().Name.Substring(3); }
        }
        #endregion
    }
}
