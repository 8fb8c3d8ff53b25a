// Stand-in for the CAD host's transient geometry and B-rep entity interfaces (namespace Inventor).
namespace Inventor
{
    #region Transient math

    /// <summary>A 3-D point (cm).</summary>
    public interface Point
    {
        /// <summary>X coordinate.</summary>
        double X { get; }
        /// <summary>Y coordinate.</summary>
        double Y { get; }
        /// <summary>Z coordinate.</summary>
        double Z { get; }
        /// <summary>In place: p = M·p.</summary>
        void TransformBy(Matrix Matrix);
    }

    /// <summary>A mutable 3-D vector.</summary>
    public interface Vector
    {
        /// <summary>X component.</summary>
        double X { get; }
        /// <summary>Y component.</summary>
        double Y { get; }
        /// <summary>Z component.</summary>
        double Z { get; }
        /// <summary>In place: this += Vector.</summary>
        void AddVector(Vector Vector);
        /// <summary>Unsigned angle to Vector in radians, 0..π.</summary>
        double AngleTo(Vector Vector);
        /// <summary>New vector this × Vector.</summary>
        Vector CrossProduct(Vector Vector);
        /// <summary>In place: scales to length 1.</summary>
        void Normalize();
        /// <summary>In place: multiplies by Scale.</summary>
        void ScaleBy(double Scale);
    }

    /// <summary>A unit direction.</summary>
    public interface UnitVector
    {
        /// <summary>X component.</summary>
        double X { get; }
        /// <summary>Y component.</summary>
        double Y { get; }
        /// <summary>Z component.</summary>
        double Z { get; }
        /// <summary>A new mutable vector with the same components.</summary>
        Vector AsVector();
    }

    /// <summary>4×4 homogeneous transform: axes in columns 1-3, translation in column 4, cells 1-based.</summary>
    public interface Matrix
    {
        /// <summary>Cell (Row, Column), 1-based.</summary>
        double get_Cell(int Row, int Column);
        /// <summary>Sets cell (Row, Column), 1-based.</summary>
        void set_Cell(int Row, int Column, double Value);
        /// <summary>Column 4 as a new vector.</summary>
        Vector Translation { get; }
        /// <summary>Fresh copies of the origin (column 4) and the axes (columns 1-3).</summary>
        void GetCoordinateSystem(out Point Origin, out Vector XAxis, out Vector YAxis, out Vector ZAxis);
        /// <summary>Columns 1-3 from the axes, column 4 from the origin.</summary>
        void SetCoordinateSystem(Point Origin, Vector XAxis, Vector YAxis, Vector ZAxis);
        /// <summary>Row-major copy: MatrixData[(r-1)*4+(c-1)] = Cell(r,c).</summary>
        void GetMatrixData(ref double[] MatrixData);
        /// <summary>Overwrites all 16 cells from row-major data.</summary>
        void PutMatrixData(ref double[] MatrixData);
        /// <summary>In place inverse.</summary>
        void Invert();
        /// <summary>In place: this = this × Matrix.</summary>
        void PostMultiplyBy(Matrix Matrix);
        /// <summary>In place: this = Matrix × this.</summary>
        void TransformBy(Matrix Matrix);
        /// <summary>Column 4 = Translation; rotation reset to identity when ResetRotation.</summary>
        void SetTranslation(Vector Translation, bool ResetRotation = false);
    }

    /// <summary>Factory of new transient objects.</summary>
    public interface TransientGeometry
    {
        /// <summary>A new identity matrix.</summary>
        Matrix CreateMatrix();
        /// <summary>A new vector.</summary>
        Vector CreateVector(double XCoord = 0, double YCoord = 0, double ZCoord = 0);
        /// <summary>A new point.</summary>
        Point CreatePoint(double XCoord = 0, double YCoord = 0, double ZCoord = 0);
    }

    #endregion

    #region Analytic geometry

    /// <summary>Evaluator of a surface: (u, v) to a point.</summary>
    public interface SurfaceEvaluator
    {
        /// <summary>Params = {u, v}; Points receives x, y, z.</summary>
        void GetPointAtParam(ref double[] Params, ref double[] Points);
    }

    /// <summary>Evaluator of a curve: t to a point.</summary>
    public interface CurveEvaluator
    {
        /// <summary>Params = {t}; Points receives x, y, z.</summary>
        void GetPointAtParam(ref double[] Params, ref double[] Points);
    }

    /// <summary>Infinite plane.</summary>
    public interface Plane
    {
        /// <summary>Point on the plane.</summary>
        Point RootPoint { get; }
        /// <summary>Plane normal.</summary>
        UnitVector Normal { get; }
        /// <summary>Evaluator: root + u·U + v·V.</summary>
        SurfaceEvaluator Evaluator { get; }
    }

    /// <summary>Cylinder surface.</summary>
    public interface Cylinder
    {
        /// <summary>Point on the axis.</summary>
        Point BasePoint { get; }
        /// <summary>Axis direction.</summary>
        UnitVector AxisVector { get; }
        /// <summary>Radius (cm).</summary>
        double Radius { get; }
        /// <summary>Evaluator: u angle, v along the axis.</summary>
        SurfaceEvaluator Evaluator { get; }
    }

    /// <summary>Cone surface.</summary>
    public interface Cone
    {
        /// <summary>Point on the axis where the radius is Radius.</summary>
        Point BasePoint { get; }
        /// <summary>Axis direction.</summary>
        UnitVector AxisVector { get; }
        /// <summary>Radius at the base point (cm).</summary>
        double Radius { get; }
        /// <summary>Half angle (radians).</summary>
        double HalfAngle { get; }
        /// <summary>Evaluator: u angle, v along the axis.</summary>
        SurfaceEvaluator Evaluator { get; }
    }

    /// <summary>Sphere surface.</summary>
    public interface Sphere
    {
        /// <summary>Centre.</summary>
        Point CenterPoint { get; }
        /// <summary>Radius (cm).</summary>
        double Radius { get; }
        /// <summary>Evaluator: u longitude, v latitude.</summary>
        SurfaceEvaluator Evaluator { get; }
    }

    /// <summary>Full circle.</summary>
    public interface Circle
    {
        /// <summary>Centre.</summary>
        Point Center { get; }
        /// <summary>Normal of the circle's plane.</summary>
        UnitVector Normal { get; }
        /// <summary>Radius (cm).</summary>
        double Radius { get; }
        /// <summary>Evaluator: t angle.</summary>
        CurveEvaluator Evaluator { get; }
    }

    /// <summary>Circular arc.</summary>
    public interface Arc3d
    {
        /// <summary>Centre.</summary>
        Point Center { get; }
        /// <summary>Normal of the arc's plane.</summary>
        UnitVector Normal { get; }
        /// <summary>Radius (cm).</summary>
        double Radius { get; }
        /// <summary>Start angle (radians).</summary>
        double StartAngle { get; }
        /// <summary>Sweep angle (radians).</summary>
        double SweepAngle { get; }
        /// <summary>Evaluator: t angle from the start point.</summary>
        CurveEvaluator Evaluator { get; }
    }

    /// <summary>Infinite line.</summary>
    public interface Line
    {
        /// <summary>Point on the line.</summary>
        Point RootPoint { get; }
        /// <summary>Direction.</summary>
        UnitVector Direction { get; }
    }

    /// <summary>Bounded line segment.</summary>
    public interface LineSegment
    {
        /// <summary>Start point.</summary>
        Point StartPoint { get; }
        /// <summary>End point.</summary>
        Point EndPoint { get; }
        /// <summary>Direction from start to end.</summary>
        UnitVector Direction { get; }
    }

    /// <summary>Kinds of curve geometry of an edge.</summary>
    public enum CurveTypeEnum
    {
        /// <summary>Circle.</summary>
        kCircleCurve,
        /// <summary>Circular arc.</summary>
        kCircularArcCurve,
        /// <summary>Line segment.</summary>
        kLineSegmentCurve
    }

    #endregion

    #region Entities

    /// <summary>B-rep face in assembly context.</summary>
    public interface Face
    {
        /// <summary>Plane, Cylinder, Cone or Sphere.</summary>
        object Geometry { get; }
        /// <summary>True when the face normal is opposite to the geometry's.</summary>
        bool IsParamReversed { get; }
    }

    /// <summary>B-rep edge in assembly context.</summary>
    public interface Edge
    {
        /// <summary>Kind of Geometry.</summary>
        CurveTypeEnum GeometryType { get; }
        /// <summary>Circle, Arc3d or LineSegment (which is also a Line).</summary>
        object Geometry { get; }
        /// <summary>Evaluator of the edge curve (lines: t=0 start, t=1 end).</summary>
        CurveEvaluator Evaluator { get; }
    }

    /// <summary>Work plane.</summary>
    public interface WorkPlane
    {
        /// <summary>Its plane.</summary>
        Plane Plane { get; }
    }

    /// <summary>Work axis.</summary>
    public interface WorkAxis
    {
        /// <summary>Its line.</summary>
        Line Line { get; }
    }

    /// <summary>Work point.</summary>
    public interface WorkPoint
    {
        /// <summary>Its point.</summary>
        Point Point { get; }
    }

    #endregion
}
