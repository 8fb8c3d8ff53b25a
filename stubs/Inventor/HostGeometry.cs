// Stand-in for the CAD host's analytic geometry (planes, cylinders, cones, spheres, circles, arcs, lines) and their evaluators.
using System;

namespace Inventor
{
    /// <summary>Evaluator of a surface or curve given as a function of its parameters.</summary>
    public class HostEvaluator : SurfaceEvaluator, CurveEvaluator
    {
        #region Fields
        private readonly Func<double[], double[]> m_pointAt;
        #endregion

        internal HostEvaluator(Func<double[], double[]> _pointAt) { m_pointAt = _pointAt; }

        /// <summary>Points receives x, y, z of the point at Params.</summary>
        public void GetPointAtParam(ref double[] Params, ref double[] Points)
        {
            double[] p = m_pointAt(Params);
            Array.Copy(p, Points, 3);
        }
    }

    /// <summary>Shared construction of analytic geometry: a point, an axis and a basis across the axis.</summary>
    public abstract class HostAxisGeometry
    {
        #region Fields
        /// <summary>Root, base, centre or start point.</summary>
        protected readonly double[] m_p;
        /// <summary>Unit axis, normal or direction.</summary>
        protected readonly double[] m_a;
        /// <summary>Unit vectors across the axis: m_u, m_v, m_a right-handed.</summary>
        protected readonly double[] m_u, m_v;
        #endregion

        /// <summary>Geometry through _p about the direction _a.</summary>
        protected HostAxisGeometry(double[] _p, double[] _a)
        {
            m_p = _p;
            m_a = new HostUnitVector(_a).ToArray();
            // The global axis least aligned with the axis gives a fixed first direction across it.
            int k = Math.Abs(m_a[0]) <= Math.Abs(m_a[1]) && Math.Abs(m_a[0]) <= Math.Abs(m_a[2]) ? 0 : Math.Abs(m_a[1]) <= Math.Abs(m_a[2]) ? 1 : 2;
            double[] e = new double[3];
            e[k] = 1;
            m_u = new HostUnitVector(Add(e, m_a, -m_a[k])).ToArray();
            m_v = new[] { m_a[1] * m_u[2] - m_a[2] * m_u[1], m_a[2] * m_u[0] - m_a[0] * m_u[2], m_a[0] * m_u[1] - m_a[1] * m_u[0] };
        }

        /// <summary>_a + _s·_b.</summary>
        protected static double[] Add(double[] _a, double[] _b, double _s) =>
            new[] { _a[0] + _s * _b[0], _a[1] + _s * _b[1], _a[2] + _s * _b[2] };

        /// <summary>m_p + _r(cos t·u + sin t·v) + _h·a.</summary>
        protected double[] Around(double _t, double _r, double _h) =>
            Add(Add(Add(m_p, m_u, _r * Math.Cos(_t)), m_v, _r * Math.Sin(_t)), m_a, _h);

        /// <summary>m_p as a point.</summary>
        protected Point P => new HostPoint(m_p[0], m_p[1], m_p[2]);

        /// <summary>m_a as a unit vector.</summary>
        protected UnitVector A => new HostUnitVector(m_a);
    }

    /// <summary>Plane: point(u, v) = root + u·U + v·V.</summary>
    public class HostPlane : HostAxisGeometry, Plane
    {
        /// <summary>Plane through _root with _normal.</summary>
        public HostPlane(double[] _root, double[] _normal) : base(_root, _normal) { }
        /// <summary>Root point.</summary>
        public Point RootPoint => P;
        /// <summary>Normal.</summary>
        public UnitVector Normal => A;
        /// <summary>Evaluator.</summary>
        public SurfaceEvaluator Evaluator => new HostEvaluator(uv => Add(Add(m_p, m_u, uv[0]), m_v, uv[1]));
    }

    /// <summary>Cylinder: point(u, v) = base + r(cos u·U + sin u·V) + v·axis.</summary>
    public class HostCylinder : HostAxisGeometry, Cylinder
    {
        /// <summary>Cylinder about the axis through _base.</summary>
        public HostCylinder(double[] _base, double[] _axis, double _radius) : base(_base, _axis) { Radius = _radius; }
        /// <summary>Base point.</summary>
        public Point BasePoint => P;
        /// <summary>Axis.</summary>
        public UnitVector AxisVector => A;
        /// <summary>Radius.</summary>
        public double Radius { get; }
        /// <summary>Evaluator.</summary>
        public SurfaceEvaluator Evaluator => new HostEvaluator(uv => Around(uv[0], Radius, uv[1]));
    }

    /// <summary>Cone: point(u, v) = base + (r + v·tan h)(cos u·U + sin u·V) + v·axis.</summary>
    public class HostCone : HostAxisGeometry, Cone
    {
        /// <summary>Cone about the axis through _base with radius _radius there.</summary>
        public HostCone(double[] _base, double[] _axis, double _radius, double _halfAngle) : base(_base, _axis) { Radius = _radius; HalfAngle = _halfAngle; }
        /// <summary>Base point.</summary>
        public Point BasePoint => P;
        /// <summary>Axis.</summary>
        public UnitVector AxisVector => A;
        /// <summary>Radius at the base point.</summary>
        public double Radius { get; }
        /// <summary>Half angle (radians).</summary>
        public double HalfAngle { get; }
        /// <summary>Evaluator.</summary>
        public SurfaceEvaluator Evaluator => new HostEvaluator(uv => Around(uv[0], Radius + uv[1] * Math.Tan(HalfAngle), uv[1]));
    }

    /// <summary>Sphere: point(u, v) = centre + r(cos v cos u, cos v sin u, sin v) in global axes.</summary>
    public class HostSphere : HostAxisGeometry, Sphere
    {
        /// <summary>Sphere about _center.</summary>
        public HostSphere(double[] _center, double _radius) : base(_center, new double[] { 0, 0, 1 }) { Radius = _radius; }
        /// <summary>Centre.</summary>
        public Point CenterPoint => P;
        /// <summary>Radius.</summary>
        public double Radius { get; }
        /// <summary>Evaluator.</summary>
        public SurfaceEvaluator Evaluator => new HostEvaluator(uv => new[] {
            m_p[0] + Radius * Math.Cos(uv[1]) * Math.Cos(uv[0]), m_p[1] + Radius * Math.Cos(uv[1]) * Math.Sin(uv[0]), m_p[2] + Radius * Math.Sin(uv[1]) });
    }

    /// <summary>Circle and arc: point(t) = centre + r(cos(s + t)·U + sin(s + t)·V), s the start angle (0 for a circle).</summary>
    public class HostCircle : HostAxisGeometry, Circle, Arc3d
    {
        /// <summary>Circle or arc about _center in the plane normal to _normal.</summary>
        public HostCircle(double[] _center, double[] _normal, double _radius, double _startAngle = 0, double _sweepAngle = 2 * Math.PI)
            : base(_center, _normal) { Radius = _radius; StartAngle = _startAngle; SweepAngle = _sweepAngle; }
        /// <summary>Centre.</summary>
        public Point Center => P;
        /// <summary>Normal.</summary>
        public UnitVector Normal => A;
        /// <summary>Radius.</summary>
        public double Radius { get; }
        /// <summary>Start angle (radians).</summary>
        public double StartAngle { get; }
        /// <summary>Sweep angle (radians).</summary>
        public double SweepAngle { get; }
        /// <summary>Evaluator.</summary>
        public CurveEvaluator Evaluator => new HostEvaluator(t => Around(StartAngle + t[0], Radius, 0));
    }

    /// <summary>Line segment (also a Line): point(t) = start + t·(end − start).</summary>
    public class HostLine : Line, LineSegment
    {
        #region Fields
        private readonly double[] m_start, m_end;
        #endregion

        /// <summary>Segment from _start to _end.</summary>
        public HostLine(double[] _start, double[] _end) { m_start = _start; m_end = _end; }
        /// <summary>Start point.</summary>
        public Point RootPoint => StartPoint;
        /// <summary>Start point.</summary>
        public Point StartPoint => new HostPoint(m_start[0], m_start[1], m_start[2]);
        /// <summary>End point.</summary>
        public Point EndPoint => new HostPoint(m_end[0], m_end[1], m_end[2]);
        /// <summary>Direction start to end.</summary>
        public UnitVector Direction => new HostUnitVector(new[] { m_end[0] - m_start[0], m_end[1] - m_start[1], m_end[2] - m_start[2] });
        /// <summary>Evaluator.</summary>
        public CurveEvaluator Evaluator => new HostEvaluator(t => new[] {
            m_start[0] + t[0] * (m_end[0] - m_start[0]), m_start[1] + t[0] * (m_end[1] - m_start[1]), m_start[2] + t[0] * (m_end[2] - m_start[2]) });
    }
}
