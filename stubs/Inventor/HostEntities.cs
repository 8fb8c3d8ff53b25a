// Stand-in for the CAD host's B-rep entities in assembly context (faces, edges, work features), which follow their occurrence.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Inventor
{
    /// <summary>An entity stored in its occurrence's frame and handed out in assembly coordinates at the current pose.</summary>
    public abstract class HostEntity
    {
        #region Fields
        /// <summary>Slot layouts by kind: p point (3 numbers), d direction (3), s scalar (1).</summary>
        internal static readonly Dictionary<string, string> Layouts = new Dictionary<string, string>
        {
            { "plane", "pd" }, { "cylinder", "pds" }, { "cone", "pdss" }, { "sphere", "ps" }, { "circle", "pds" },
            { "arc", "pdsss" }, { "line", "pp" }, { "workplane", "pd" }, { "workaxis", "pd" }, { "workpoint", "p" }
        };
        private readonly string m_kind;
        private readonly List<double[]> m_slots = new List<double[]>();
        private readonly HostOccurrence m_occurrence;
        #endregion

        /// <summary>The entity of _kind with numbers _values in assembly coordinates at the occurrence's current pose.</summary>
        protected HostEntity(string _kind, double[] _values, HostOccurrence _occurrence)
        {
            m_kind = _kind;
            m_occurrence = _occurrence;
            Matrix toLocal = Placement();
            toLocal.Invert();
            int n = 0;
            foreach (char slot in Layouts[_kind])
            {
                double[] v = _values.Skip(n).Take(slot == 's' ? 1 : 3).ToArray();
                n += v.Length;
                m_slots.Add(slot == 's' ? v : ((HostMatrix)toLocal).Apply(v, slot == 'p' ? 1 : 0));
            }
        }

        /// <summary>The entity for a file line's kind and numbers.</summary>
        internal static object Create(string _kind, double[] _values, HostOccurrence _occurrence)
        {
            switch (_kind)
            {
                case "plane": case "cylinder": case "cone": case "sphere": return new HostFace(_kind, _values, _occurrence);
                case "workplane": return new HostWorkPlane(_kind, _values, _occurrence);
                case "workaxis": return new HostWorkAxis(_kind, _values, _occurrence);
                case "workpoint": return new HostWorkPoint(_kind, _values, _occurrence);
                default: return new HostEdge(_kind, _values, _occurrence);
            }
        }

        /// <summary>Kind as in the file.</summary>
        internal string Kind => m_kind;

        /// <summary>Slot _i in assembly coordinates at the current pose (angles in radians).</summary>
        protected double[] Slot(int _i)
        {
            char slot = Layouts[m_kind][_i];
            if (slot == 's') return m_slots[_i];
            return ((HostMatrix)Placement()).Apply(m_slots[_i], slot == 'p' ? 1 : 0);
        }

        /// <summary>The entity's points in assembly coordinates at the current pose.</summary>
        internal IEnumerable<double[]> Points() => Enumerable.Range(0, m_slots.Count).Where(i => Layouts[m_kind][i] == 'p').Select(Slot);

        /// <summary>Scalar slot _i; angles (degrees in the file) in radians.</summary>
        protected double Scalar(int _i, bool _angle = false) => _angle ? m_slots[_i][0] * Math.PI / 180 : m_slots[_i][0];

        private Matrix Placement() => m_occurrence != null ? m_occurrence.Transformation : new HostMatrix();
    }

    /// <summary>Face with a plane, cylinder, cone or sphere.</summary>
    public class HostFace : HostEntity, Face
    {
        internal HostFace(string _kind, double[] _values, HostOccurrence _occurrence) : base(_kind, _values, _occurrence) { }

        /// <summary>Plane, Cylinder, Cone or Sphere.</summary>
        public object Geometry
        {
            get
            {
                switch (Kind)
                {
                    case "plane": return new HostPlane(Slot(0), Slot(1));
                    case "cylinder": return new HostCylinder(Slot(0), Slot(1), Scalar(2));
                    case "cone": return new HostCone(Slot(0), Slot(1), Scalar(2), Scalar(3, true));
                    default: return new HostSphere(Slot(0), Scalar(1));
                }
            }
        }

        /// <summary>Always false: the file gives the face's own normal.</summary>
        public bool IsParamReversed => false;
    }

    /// <summary>Edge with a circle, arc or line segment.</summary>
    public class HostEdge : HostEntity, Edge
    {
        internal HostEdge(string _kind, double[] _values, HostOccurrence _occurrence) : base(_kind, _values, _occurrence) { }

        /// <summary>Kind of Geometry.</summary>
        public CurveTypeEnum GeometryType =>
            Kind == "circle" ? CurveTypeEnum.kCircleCurve : Kind == "arc" ? CurveTypeEnum.kCircularArcCurve : CurveTypeEnum.kLineSegmentCurve;

        /// <summary>Circle, Arc3d or LineSegment.</summary>
        public object Geometry
        {
            get
            {
                switch (Kind)
                {
                    case "circle": return new HostCircle(Slot(0), Slot(1), Scalar(2));
                    case "arc": return new HostCircle(Slot(0), Slot(1), Scalar(2), Scalar(3, true), Scalar(4, true) - Scalar(3, true));
                    default: return new HostLine(Slot(0), Slot(1));
                }
            }
        }

        /// <summary>Evaluator of the curve.</summary>
        public CurveEvaluator Evaluator => Geometry is HostLine line ? line.Evaluator : ((HostCircle)Geometry).Evaluator;
    }

    /// <summary>Work plane.</summary>
    public class HostWorkPlane : HostEntity, WorkPlane
    {
        internal HostWorkPlane(string _kind, double[] _values, HostOccurrence _occurrence) : base(_kind, _values, _occurrence) { }
        /// <summary>Its plane.</summary>
        public Plane Plane => new HostPlane(Slot(0), Slot(1));
    }

    /// <summary>Work axis.</summary>
    public class HostWorkAxis : HostEntity, WorkAxis
    {
        internal HostWorkAxis(string _kind, double[] _values, HostOccurrence _occurrence) : base(_kind, _values, _occurrence) { }
        /// <summary>Its line, from the root point one unit along the direction.</summary>
        public Line Line
        {
            get
            {
                double[] p = Slot(0), d = Slot(1);
                return new HostLine(p, new[] { p[0] + d[0], p[1] + d[1], p[2] + d[2] });
            }
        }
    }

    /// <summary>Work point.</summary>
    public class HostWorkPoint : HostEntity, WorkPoint
    {
        internal HostWorkPoint(string _kind, double[] _values, HostOccurrence _occurrence) : base(_kind, _values, _occurrence) { }
        /// <summary>Its point.</summary>
        public Point Point { get { double[] p = Slot(0); return new HostPoint(p[0], p[1], p[2]); } }
    }
}
