using System;
using Inventor;
using INMotion2010;
using System.Windows.Forms;

namespace INMotion2010Project
{
    //Wraps one assembly constraint and builds its solver joint
    public class ConstraintClass
    {
        int m_index;//from array index
        /// <summary>
        /// The constraint whose EntityOne and EntityTwo supply the geometry. It must be non-null,
        /// because the constructor reads its Name and every entity handler casts its entities.
        /// </summary>
        AssemblyConstraint m_constraint;
        /// <summary>
        /// Owner of entity one. Null means the entity's frame stays in the coordinates its geometry
        /// reports, and its markers are added to the assembly itself.
        /// </summary>
        OccurrenceClass m_occurrenceClass1;
        OccurrenceClass m_occurrenceClass2;
        /// <summary>
        /// Null until AddCorrespondingCADSMJoint runs one of the joint builders. A joint type that
        /// matches no builder leaves it unchanged.
        /// </summary>
        object m_CADSMJointObject;//can be RevoluteJoint or CylindricalJoint and so on.
        /// <summary>
        /// Its BrowserNodeDefinition label names every joint and marker created here, so it must be
        /// non-null before any solver object is added.
        /// </summary>
        BrowserNode m_browserNode;
        BrowserNode m_browserNode2;
        string m_jointName;
        /// <summary>
        /// Selects the joint builder in AddCorrespondingCADSMJoint. Values other than the eight
        /// handled there add no joint.
        /// </summary>
        string m_jointType;
        /// <summary>
        /// Selects the geometry handler for entity one, for example "Plane" or "Workpoint". It also
        /// decides the marker order in the point and line joint builders.
        /// </summary>
        string m_jointIdentifier1;
        string m_jointIdentifier2;
        INMotion2010.CSMMarker aJointMarker1;
        INMotion2010.CSMMarker aJointMarker2;
        string m_offset;
        /// <summary>
        /// Passed unchanged as the Angle of an angle joint. No unit conversion is applied to it
        /// here.
        /// </summary>
        double m_offsetValue;
        string m_constraintName;
        /// <summary>
        /// Frame of entity one, computed once in the constructor. It is expressed in its
        /// occurrence's local coordinates when an occurrence class was given, with lengths still in
        /// centimetres.
        /// </summary>
        Matrix m_marker1Transformationf;
        Matrix m_marker2Transformationf;
        MarkerClass m_entity1MarkerClass;
        MarkerClass m_entity2MarkerClass;
        /// <summary>
        /// Target of every Add call on the solver side. Only ConvertConstraintToCADSMJoint sets it.
        /// </summary>
        INMotion2010.CSMAssembly aAssembly;
        /// <summary>
        /// Factory for every matrix, vector and point built here. The constructor fills it before
        /// any frame is computed.
        /// </summary>
        TransientGeometry m_OTG;
        /// <summary>
        /// When non-null, a revolute or cylindrical joint gets a driven rotation built from it.
        /// </summary>
        RotationClass m_rotationClass;
        /// <summary>
        /// When non-null, a driven translation is added, but only for a cylindrical joint.
        /// </summary>
        TranslationClass m_translationClass;
        /// <summary>
        /// Each non-null property class adds one force or torque element with its own marker pair.
        /// Forces and linear springs and dampers are added only for cylindrical joints.
        /// </summary>
        ForcePropertyClass m_forcePropertyClass;
        TorquePropertyClass m_torquePropertyClass;
        LinearSpringPropertyClass m_linearSpringPropertyClass;
        LinearDamperPropertyClass m_linearDamperPropertyClass;
        RotarySpringPropertyClass m_rotarySpringPropertyClass;
        RotaryDamperPropertyClass m_rotaryDamperPropertyClass;
        GraphPlotDetailsClass m_graphPlotDetailsClass;
        /// <summary>
        /// Last motion created by AddRotationToJoint. It stays null when no rotation was added.
        /// </summary>
        INMotion2010.CSMRotationalMotion aRotationalMotion;
        INMotion2010.CSMTranslationalMotion aTranslationalMotion;
        /// <summary>
        /// When true, a revolute or cylindrical joint also gets an AllowZRotation element on its
        /// own marker pair.
        /// </summary>
        Boolean m_allowZRotation = false;

        /// <summary>
        /// Pi (Math.PI). It is used for the quadrant tests in
        /// GetAngleXForConstraintMarkers and for degree conversion.
        /// </summary>
        double m_PI = Math.PI;

        public int Index
        {
            get { return m_index; }
        }
        public AssemblyConstraint Constraint
        {
            get { return m_constraint; }
        }
        public OccurrenceClass OccurrenceClass1
        {
            get { return m_occurrenceClass1; }
            // Changing it after construction does not refresh Marker1Transformationf. Marker
            // creation in ConvertConstraintToCADSMJoint, however, uses the new value.
            set { m_occurrenceClass1 = value; }
        }
        public OccurrenceClass OccurrenceClass2
        {
            get { return m_occurrenceClass2; }
            set { m_occurrenceClass2 = value; }
        }
        public object CADSMJointObject
        {
            get { return m_CADSMJointObject; }
        }
        public BrowserNode BrowserNode
        {
            get { return m_browserNode; }
        }
        public BrowserNode BrowserNode2
        {
            get { return m_browserNode2; }
        }
        public string JointName
        {
            get { return m_jointName; }
        }
        public string JointIdentifier1
        {
            get { return m_jointIdentifier1; }
        }
        public string JointIdentifier2
        {
            get { return m_jointIdentifier2; }
        }
        public string JointType
        {
            get { return m_jointType; }
        }
        public string ConstraintName
        {
            get { return m_constraintName; }
            // Only the stored name changes. Force and AllowZRotation element names read
            // m_constraint.Name directly.
            set { m_constraintName = value; }
        }
        public RotationClass RotationClass
        {
            get { return m_rotationClass; }
            set { m_rotationClass = value; }
        }
        public TranslationClass TranslationClass
        {
            get { return m_translationClass; }
            set { m_translationClass = value; }
        }
        public ForcePropertyClass ForcePropertyClass
        {
            get { return m_forcePropertyClass; }
            set { m_forcePropertyClass = value; }
        }
        public TorquePropertyClass TorquePropertyClass
        {
            get { return m_torquePropertyClass; }
            set { m_torquePropertyClass = value; }
        }
        public LinearSpringPropertyClass LinearSpringPropertyClass
        {
            get { return m_linearSpringPropertyClass; }
            set { m_linearSpringPropertyClass = value; }
        }
        public LinearDamperPropertyClass LinearDamperPropertyClass
        {
            get { return m_linearDamperPropertyClass; }
            set { m_linearDamperPropertyClass = value; }
        }
        public RotarySpringPropertyClass RotarySpringPropertyClass
        {
            get { return m_rotarySpringPropertyClass; }
            set { m_rotarySpringPropertyClass = value; }
        }
        public RotaryDamperPropertyClass RotaryDamperPropertyClass
        {
            get { return m_rotaryDamperPropertyClass; }
            set { m_rotaryDamperPropertyClass = value; }
        }
        /// <summary>
        /// Read-only. It holds the frame computed at construction and is not refreshed when the
        /// geometry changes.
        /// </summary>
        public Matrix Marker1Transformationf
        {
            get { return m_marker1Transformationf; }
        }
        public Matrix Marker2Transformationf
        {
            get { return m_marker2Transformationf; }
        }
        public MarkerClass Entity1MarkerClass
        {
            get { return m_entity1MarkerClass; }
            set { m_entity1MarkerClass = value; }
        }
        public MarkerClass Entity2MarkerClass
        {
            get { return m_entity2MarkerClass; }
            set { m_entity2MarkerClass = value; }
        }
        public GraphPlotDetailsClass GraphPlotDetailsClass
        {
            // Stays null until GetGraphPlotDetailsClass creates the object.
            get { return m_graphPlotDetailsClass; }
        }
        public INMotion2010.CSMRotationalMotion CSMRotationalMotion
        {
            get { return aRotationalMotion; }
        }
        public INMotion2010.CSMTranslationalMotion CSMTranslationalMotion
        {
            get { return aTranslationalMotion; }
        }
        public Boolean AllowZRotation
        {
            get { return m_allowZRotation; }
            set { m_allowZRotation = value; }
        }

        /// <summary>
        /// Stores the inputs and computes both marker frames at once. _constraint must be non-null,
        /// and each identifier string must match its entity's actual type for that frame to be
        /// built.
        /// </summary>
        public ConstraintClass(int _index, AssemblyConstraint _constraint, OccurrenceClass _occurrenceClass1, OccurrenceClass _occurrenceClass2,
            BrowserNode _browserNode, BrowserNode _browserNode2,
            string _jointName, string _jointType, string _jointIdentifier1, 
            string _jointIdentifier2, string _offset, double _offsetValue)
        {
            m_index = _index;
            m_constraint = _constraint;
            m_occurrenceClass1 = _occurrenceClass1;
            m_occurrenceClass2 = _occurrenceClass2;
            m_browserNode = _browserNode;
            m_browserNode2 = _browserNode2;
            m_jointName = _jointName;
            m_jointType = _jointType;
            m_jointIdentifier1 = _jointIdentifier1;
            m_jointIdentifier2 = _jointIdentifier2;
            m_offset = _offset;
            m_offsetValue = _offsetValue;
            m_constraintName = m_constraint.Name;
            // Must come before SetEntityTransformationFandf, which builds every matrix through
            // this geometry factory.
            m_OTG = InventorButton.InventorApplication.TransientGeometry;
            SetEntityTransformationFandf();
        }

        //Set both marker frames, then move them into their occurrence's local frame
        private void SetEntityTransformationFandf()
        {
            try
            {
                m_marker1Transformationf = m_OTG.CreateMatrix();
                m_marker2Transformationf = m_OTG.CreateMatrix();
                // Each frame starts in the coordinates the entity's geometry reports. The
                // occurrence steps below then express it relative to its owning occurrence.
                m_marker1Transformationf = GetEntityTransformationFFromIdentifier(m_jointIdentifier1, 1);
                m_marker2Transformationf = GetEntityTransformationFFromIdentifier(m_jointIdentifier2, 2);
                // A null occurrence class leaves the frame as it is.
                if (m_occurrenceClass1 != null)
                {
                    GetCommonEntityTransformationf(ref m_marker1Transformationf, m_occurrenceClass1.Occurrence);
                }
                if (m_occurrenceClass2 != null)
                {
                    GetCommonEntityTransformationf(ref m_marker2Transformationf, m_occurrenceClass2.Occurrence);
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a null from a failed entity cast, is shown in a message
                // box and the constructor still returns. A frame may then be left at the matrix
                // created just before the failure.
                MessageBox.Show(e.ToString());
            }
            
        }

        /// <summary>
        /// Entity1MarkerClass and Entity2MarkerClass must be assigned beforehand, since both
        /// receive a marker here. Each call adds a new marker pair and a new joint to the assembly.
        /// </summary>
        public void ConvertConstraintToCADSMJoint(INMotion2010.CSMAssembly _aAssembly)
        {
            // Stored first because markers for entities without an occurrence, or on a grounded
            // occurrence, are added to this assembly.
            aAssembly = _aAssembly;
            aJointMarker1 = GetJointMarkerCommon(m_jointIdentifier1, 1, m_occurrenceClass1, "MarkerI");
            aJointMarker2 = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "MarkerJ");
            m_entity1MarkerClass.CADSMMarker = aJointMarker1;
            m_entity2MarkerClass.CADSMMarker = aJointMarker2;
            // Runs last because every joint builder reads the two markers' FullName.
            AddCorrespondingCADSMJoint();
        }

        #region Set/Get the TransformationF for the entities of the Constraints

        /// <summary>
        /// Dispatches on the identifier string and returns the entity's frame, rebuilt from its
        /// current geometry on each call with lengths in centimetres. An unknown identifier returns
        /// the matrix from CreateMatrix unchanged. Example: "Cyl" with entity 2 reads EntityTwo as
        /// a Face and builds a frame on its cylinder's base point and axis.
        /// </summary>
        private Matrix GetEntityTransformationFFromIdentifier(string _jointIdentifier, int _entityIdentifier)
        {
            Matrix entityTransformationF = m_OTG.CreateMatrix();
            switch (_jointIdentifier)
            {
                case "Plane":
                    entityTransformationF = ProcessPlaneEntity(_entityIdentifier);
                    break;
                case "Cyl":
                    entityTransformationF = ProcessCylEntity(_entityIdentifier);
                    break;
                case "Sph":
                    entityTransformationF = ProcessSphEntity(_entityIdentifier);
                    break;
                case "EdgeCircular":
                    entityTransformationF = ProcessEdgeCircularEntity(_entityIdentifier);
                    break;
                case "EdgeLinear":
                    entityTransformationF = ProcessEdgeLinearEntity(_entityIdentifier);
                    break;
                case "Workplane":
                    entityTransformationF = ProcessWorkPlaneEntity(_entityIdentifier);
                    break;
                case "Workaxis":
                    entityTransformationF = ProcessWorkAxisEntity(_entityIdentifier);
                    break;
                case "Workpoint":
                    entityTransformationF = ProcessWorkPointEntity(_entityIdentifier);
                    break;
                case "Cone":
                    entityTransformationF = ProcessConeEntity(_entityIdentifier);
                    break;
                default:
                    break;
            }
            return entityTransformationF;
        }


        private void SetTransformationFFromIdentifier(string _jointIdentifier, int _entityIdentifier)
        {
            switch (_jointIdentifier)
            {
                case "Plane":
                    ProcessPlaneEntity(_entityIdentifier);
                    break;
                case "Cyl":
                    ProcessCylEntity(_entityIdentifier);
                    break;
                case "Sph":
                    ProcessSphEntity(_entityIdentifier);
                    break;
                case "EdgeCircular":
                    ProcessEdgeCircularEntity(_entityIdentifier);
                    break;
                case "EdgeLinear":
                    ProcessEdgeLinearEntity(_entityIdentifier);
                    break;
                case "Workplane":
                    ProcessWorkPlaneEntity(_entityIdentifier);
                    break;
                case "Workaxis":
                    ProcessWorkAxisEntity(_entityIdentifier);
                    break;
                case "Workpoint":
                    ProcessWorkPointEntity(_entityIdentifier);
                    break;
                case "Cone":
                    ProcessConeEntity(_entityIdentifier);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Entity 1 reads EntityOne and any other number reads EntityTwo; the same holds for every
        /// handler below. The entity must be a Face with planar geometry, otherwise the as-cast
        /// gives null and the next member access throws.
        /// </summary>
        private Matrix ProcessPlaneEntity(int _entityIdentifier)
        {
            Matrix entityTransformationF = m_OTG.CreateMatrix();
            Face face = null;
            if (_entityIdentifier == 1)
            {
                face = m_constraint.EntityOne as Face;
                // IsParamReversed is passed so that the frame's z follows the face's orientation
                // rather than the bare plane normal.
                entityTransformationF = GetPlaneSurfaceMarkerTransformationF(face.Geometry as Plane, face.IsParamReversed);
            }
            else
            {
                face = m_constraint.EntityTwo as Face;
                entityTransformationF = GetPlaneSurfaceMarkerTransformationF(face.Geometry as Plane, face.IsParamReversed);
            }
            return entityTransformationF;
        }
        /// <summary>
        /// Same pattern for cylindrical faces. The cylinder's base point and axis give the origin
        /// and z.
        /// </summary>
        private Matrix ProcessCylEntity(int _entityIdentifier)
        {
            Matrix entityTransformationF = m_OTG.CreateMatrix();
            Face face = null;
            if (_entityIdentifier == 1)
            {
                face = m_constraint.EntityOne as Face;
                entityTransformationF = GetCylindricalSurfaceMarkerTransformationF(face.Geometry as Cylinder);
            }
            else
            {
                face = m_constraint.EntityTwo as Face;
                entityTransformationF = GetCylindricalSurfaceMarkerTransformationF(face.Geometry as Cylinder);
            }
            return entityTransformationF;
        }
        /// <summary>
        /// Same pattern for conical faces, using the cone's base point and axis.
        /// </summary>
        private Matrix ProcessConeEntity(int _entityIdentifier)
        {
            Matrix entityTransformationF = m_OTG.CreateMatrix();
            Face face = null;
            if (_entityIdentifier == 1)
            {
                face = m_constraint.EntityOne as Face;
                entityTransformationF = GetConicalSurfaceMarkerTransformationF(face.Geometry as Cone);
            }
            else
            {
                face = m_constraint.EntityTwo as Face;
                entityTransformationF = GetConicalSurfaceMarkerTransformationF(face.Geometry as Cone);
            }
            return entityTransformationF;
        }

        /// <summary>
        /// Same pattern for spherical faces. The frame is centred on the sphere's centre.
        /// </summary>
        private Matrix ProcessSphEntity(int _entityIdentifier)
        {
            Matrix entityTransformationF = m_OTG.CreateMatrix();
            Face face = null;
            if (_entityIdentifier == 1)
            {
                face = m_constraint.EntityOne as Face;
                entityTransformationF = GetSphericalSurfaceMarkerTransformationF(face.Geometry as Sphere);
            }
            else
            {
                face = m_constraint.EntityTwo as Face;
                entityTransformationF = GetSphericalSurfaceMarkerTransformationF(face.Geometry as Sphere);
            }
            return entityTransformationF;
        }
        /// <summary>
        /// Full circles and arcs come back as different geometry types, so each has its own
        /// builder. Any other curve type returns the default matrix unchanged.
        /// </summary>
        private Matrix ProcessEdgeCircularEntity(int _entityIdentifier)
        {
            Matrix entityTransformationF = m_OTG.CreateMatrix();
            Edge edge = null;
            if (_entityIdentifier == 1)
            {
                edge = m_constraint.EntityOne as Edge;
                if (edge.GeometryType == CurveTypeEnum.kCircleCurve)
                {
                    entityTransformationF = GetEdgeCircularMarkerTransformationF(edge.Geometry as Circle);
                }
                else if (edge.GeometryType == CurveTypeEnum.kCircularArcCurve)
                {
                    entityTransformationF = GetEdgeCircularArc3dMarkerTransformationF(edge.Geometry as Arc3d);
                }
                
            }
            else
            {
                edge = m_constraint.EntityTwo as Edge;
                if (edge.GeometryType == CurveTypeEnum.kCircleCurve)
                {
                    entityTransformationF = GetEdgeCircularMarkerTransformationF(edge.Geometry as Circle);
                }
                else if (edge.GeometryType == CurveTypeEnum.kCircularArcCurve)
                {
                    entityTransformationF = GetEdgeCircularArc3dMarkerTransformationF(edge.Geometry as Arc3d);
                }
            }
            return entityTransformationF;
        }
        /// <summary>
        /// The edge itself is passed, not its geometry, because the edge's evaluator supplies the
        /// two sample points.
        /// </summary>
        private Matrix ProcessEdgeLinearEntity(int _entityIdentifier)
        {
            Matrix entityTransformationF = m_OTG.CreateMatrix();
            Edge edge = null;
            if (_entityIdentifier == 1)
            {
                edge = m_constraint.EntityOne as Edge;
                entityTransformationF = GetEdgeLinearMarkerTransformationF(edge);
            }
            else
            {
                edge = m_constraint.EntityTwo as Edge;
                entityTransformationF = GetEdgeLinearMarkerTransformationF(edge);
            }
            return entityTransformationF;
        }
        /// <summary>
        /// Only the work plane's Plane geometry is used: its root point and normal. The in-plane
        /// axes are chosen by GetCommonNormalRootPointTransformationF.
        /// </summary>
        private Matrix ProcessWorkPlaneEntity(int _entityIdentifier)
        {
            Matrix entityTransformationF = m_OTG.CreateMatrix();
            WorkPlane workPlane = null;
            if (_entityIdentifier == 1)
            {
                workPlane = m_constraint.EntityOne as WorkPlane;
                entityTransformationF = GetWorkPlaneMarkerTransformationF(workPlane.Plane);
            }
            else
            {
                workPlane = m_constraint.EntityTwo as WorkPlane;
                entityTransformationF = GetWorkPlaneMarkerTransformationF(workPlane.Plane);
            }
            return entityTransformationF;
        }

        /// <summary>
        /// The work axis's root point becomes the origin and its direction becomes z.
        /// </summary>
        private Matrix ProcessWorkAxisEntity(int _entityIdentifier)
        {
            Matrix entityTransformationF = m_OTG.CreateMatrix();
            WorkAxis workAxis = null;
            if (_entityIdentifier == 1)
            {
                workAxis = m_constraint.EntityOne as WorkAxis;
                entityTransformationF = GetWorkAxisMarkerTransformationF(workAxis.Line);
            }
            else
            {
                workAxis = m_constraint.EntityTwo as WorkAxis;
                entityTransformationF = GetWorkAxisMarkerTransformationF(workAxis.Line);
            }
            return entityTransformationF;
        }

        private Matrix ProcessWorkPointEntity(int _entityIdentifier)
        {
            Matrix entityTransformationF = m_OTG.CreateMatrix();
            WorkPoint workPoint = null;
            if (_entityIdentifier == 1)
            {
                workPoint = m_constraint.EntityOne as WorkPoint;
                // Work points take their orientation from the owning occurrence, or the
                // assembly's axes when the occurrence class is null.
                entityTransformationF = GetWorkPointMarkerTransformationF(workPoint.Point, m_occurrenceClass1?.Occurrence);
            }
            else
            {
                workPoint = m_constraint.EntityTwo as WorkPoint;
                entityTransformationF = GetWorkPointMarkerTransformationF(workPoint.Point, m_occurrenceClass2?.Occurrence);
            }
            return entityTransformationF;
        }
        /// <summary>
        /// The origin is the plane's root point and z is its unit normal, flipped when the face
        /// parametrisation is reversed. x points from the root point to the surface point at
        /// parameters (0, 1). That point lies in the plane, so x is perpendicular to z and the
        /// frame completes with y = z × x.
        /// </summary>
        private Matrix GetPlaneSurfaceMarkerTransformationF(Inventor.Plane entity, bool _isParamReversed)
        {
            Point entity_MainPoint = entity.RootPoint;
            Vector entity_z = entity.Normal.AsVector();
            if (_isParamReversed)
            {
                entity_z.ScaleBy(-1);
            }
            SurfaceEvaluator entity_SurfaceEvaluator = entity.Evaluator;
            // The evaluator takes a two-element (u, v) array and writes the 3D point into a
            // three-element array. Both arrays are passed by ref, as the method's signature
            // requires.
            double[] paramPoint = new double[2];
            paramPoint.SetValue(0.0, 0);
            paramPoint.SetValue(1.0, 1);
            double[] entity_ParamPoint = new double[3];
            entity_SurfaceEvaluator.GetPointAtParam(ref paramPoint, ref entity_ParamPoint);
            return GetCommonEntityTransformationF(entity_MainPoint, entity_ParamPoint, entity_z);
        }
        /// <summary>
        /// The origin is the base point and z is the axis direction. x points from the base point
        /// toward the surface point at parameters (0, 0).
        /// </summary>
        private Matrix GetCylindricalSurfaceMarkerTransformationF(Inventor.Cylinder entity)
        {
            Point entity_MainPoint = entity.BasePoint;
            Vector entity_z = entity.AxisVector.AsVector();
            SurfaceEvaluator entity_SurfaceEvaluator = entity.Evaluator;
            double[] paramPoint = new double[2];
            paramPoint.SetValue(0.0, 0);
            paramPoint.SetValue(0.0, 1);
            double[] entity_ParamPoint = new double[3];
            entity_SurfaceEvaluator.GetPointAtParam(ref paramPoint, ref entity_ParamPoint);
            return GetCommonEntityTransformationF(entity_MainPoint, entity_ParamPoint, entity_z);
        }
        /// <summary>
        /// Same construction as for the cylinder, using the cone's base point, axis and the surface
        /// point at parameters (0, 0).
        /// </summary>
        private Matrix GetConicalSurfaceMarkerTransformationF(Inventor.Cone entity)
        {
            Point entity_MainPoint = entity.BasePoint;
            Vector entity_z = entity.AxisVector.AsVector();
            SurfaceEvaluator entity_SurfaceEvaluator = entity.Evaluator;
            double[] paramPoint = new double[2];
            paramPoint.SetValue(0.0, 0);
            paramPoint.SetValue(0.0, 1);
            double[] entity_ParamPoint = new double[3];
            entity_SurfaceEvaluator.GetPointAtParam(ref paramPoint, ref entity_ParamPoint);
            return GetCommonEntityTransformationF(entity_MainPoint, entity_ParamPoint, entity_z);
        }

        /// <summary>
        /// The origin is the centre. Both remaining axes come from directions to two evaluated
        /// surface points rather than from an axis, so the frame is orthonormal only when those two
        /// directions are perpendicular.
        /// </summary>
        private Matrix GetSphericalSurfaceMarkerTransformationF(Inventor.Sphere entity)
        {
            Point entity_MainPoint = entity.CenterPoint;
            SurfaceEvaluator entity_SurfaceEvaluator = entity.Evaluator;
            double[] paramPoint = new double[2];
            paramPoint.SetValue(0.0, 0);
            paramPoint.SetValue(0.0, 1);
            double[] entity_ParamPoint = new double[3];
            entity_SurfaceEvaluator.GetPointAtParam(ref paramPoint, ref entity_ParamPoint);

            // Direction from the centre to the first sample point, normalised to unit length
            // below.
            double pointFirstx = (double)entity_ParamPoint.GetValue(0) - entity_MainPoint.X;
            double pointFirsty = (double)entity_ParamPoint.GetValue(1) - entity_MainPoint.Y;
            double pointFirstz = (double)entity_ParamPoint.GetValue(2) - entity_MainPoint.Z;
            Vector pointFirst = m_OTG.CreateVector(pointFirstx, pointFirsty, pointFirstz);
            pointFirst.Normalize();

            double[] paramPointSecond = new double[2];
            paramPointSecond.SetValue(1.570796327, 0);
            paramPointSecond.SetValue(0.0, 1);
            double[] entity_ParamPointSecond = new double[3];
            // Second sample point on the sphere. Only its first parameter differs from the first
            // sample.
            entity_SurfaceEvaluator.GetPointAtParam(ref paramPointSecond, ref entity_ParamPointSecond);

            double pointSecondx = (double)entity_ParamPointSecond.GetValue(0) - entity_MainPoint.X;
            double pointSecondy = (double)entity_ParamPointSecond.GetValue(1) - entity_MainPoint.Y;
            double pointSecondz = (double)entity_ParamPointSecond.GetValue(2) - entity_MainPoint.Z;
            Vector pointSecond = m_OTG.CreateVector(pointSecondx, pointSecondy, pointSecondz);
            pointSecond.Normalize();

            // The order of this cross product sets the handedness. Here y = second × first.
            Vector entity_y = pointSecond.CrossProduct(pointFirst);
            // Normalised because the two sample directions need not be perpendicular, which would
            // leave the cross product shorter than unit length.
            entity_y.Normalize();

            Matrix entityTransformationf = m_OTG.CreateMatrix();
            // SetCoordinateSystem takes the origin followed by the x, y and z axes. That gives x =
            // first direction, y = their normal and z = second direction.
            entityTransformationf.SetCoordinateSystem(entity_MainPoint, pointFirst, entity_y, pointSecond);
            return entityTransformationf;
        }
        /// <summary>
        /// The origin is the circle centre and z is its unit normal. x points from the centre to
        /// the point at parameter 0, and y = z × x. Both inputs are unit length and perpendicular,
        /// so y comes out unit length without normalising. Example: centre (0,0,0), normal (0,0,1)
        /// and start point (5,0,0) give x (1,0,0) and y (0,1,0).
        /// </summary>
        private Matrix GetEdgeCircularMarkerTransformationF(Circle circle)
        {
            #region Set Point 1
            Point entity_MainPoint = circle.Center;
            Vector entity_z = circle.Normal.AsVector();

            CurveEvaluator entity_CircleEvaluator = circle.Evaluator;
            double[] paramPoint = new double[1];
            paramPoint.SetValue(0.0, 0);
            double[] entity_ParamPoint = new double[3];
            entity_CircleEvaluator.GetPointAtParam(ref paramPoint, ref entity_ParamPoint);
            double entity_ParamPointXDifference = (double)entity_ParamPoint.GetValue(0) - entity_MainPoint.X;
            double entity_ParamPointYDifference = (double)entity_ParamPoint.GetValue(1) - entity_MainPoint.Y;
            double entity_ParamPointZDifference = (double)entity_ParamPoint.GetValue(2) - entity_MainPoint.Z;
            Vector entity_ParamPointVector = m_OTG.CreateVector(entity_ParamPointXDifference,
                                                         entity_ParamPointYDifference, entity_ParamPointZDifference);
            entity_ParamPointVector.Normalize();
            #endregion

            #region Set Point 2
            Vector entity_y = entity_z.CrossProduct(entity_ParamPointVector);
            #endregion

            Matrix entityTransformationf = m_OTG.CreateMatrix();
            entityTransformationf.SetCoordinateSystem(entity_MainPoint, entity_ParamPointVector, entity_y, entity_z);
            return entityTransformationf;
        }

        /// <summary>
        /// Same construction for arcs. The point at parameter 0 fixes x.
        /// </summary>
        private Matrix GetEdgeCircularArc3dMarkerTransformationF(Arc3d _arc3d)
        {
            #region Set Point 1
            Point entity_MainPoint = _arc3d.Center;
            Vector entity_z = _arc3d.Normal.AsVector();

            CurveEvaluator entity_ArcEvaluator = _arc3d.Evaluator;
            double[] paramPoint = new double[1];
            paramPoint.SetValue(0.0, 0);
            double[] entity_ParamPoint = new double[3];
            entity_ArcEvaluator.GetPointAtParam(ref paramPoint, ref entity_ParamPoint);
            double entity_ParamPointXDifference = (double)entity_ParamPoint.GetValue(0) - entity_MainPoint.X;
            double entity_ParamPointYDifference = (double)entity_ParamPoint.GetValue(1) - entity_MainPoint.Y;
            double entity_ParamPointZDifference = (double)entity_ParamPoint.GetValue(2) - entity_MainPoint.Z;
            Vector entity_ParamPointVector = m_OTG.CreateVector(entity_ParamPointXDifference,
                                                         entity_ParamPointYDifference, entity_ParamPointZDifference);
            entity_ParamPointVector.Normalize();
            #endregion

            #region Set Point 2
            Vector entity_y = entity_z.CrossProduct(entity_ParamPointVector);
            #endregion

            Matrix entityTransformationf = m_OTG.CreateMatrix();
            entityTransformationf.SetCoordinateSystem(entity_MainPoint, entity_ParamPointVector, entity_y, entity_z);
            return entityTransformationf;
        }
        /// <summary>
        /// The origin is the edge point at parameter 0, and z is the normalised direction to the
        /// point at parameter 1. The rest of the frame is completed from z alone, so x and y relate
        /// to the edge only by being perpendicular to it.
        /// </summary>
        private Matrix GetEdgeLinearMarkerTransformationF(Edge edgeLinear)
        {
            #region Set Point 1=edgeLinear MainPoint
            CurveEvaluator entity_EdgeLinearEvaluator = edgeLinear.Evaluator;
            double[] paramPoint = new double[1];
            paramPoint.SetValue(0.0, 0);
            double[] entity_MainPoint = new double[3];
            entity_EdgeLinearEvaluator.GetPointAtParam(ref paramPoint, ref entity_MainPoint);
            // Converted to a Point because GetCommonNormalRootPointTransformationF takes the
            // origin as a Point.
            Point edgeLinear_MainPoint = m_OTG.CreatePoint((double)entity_MainPoint.GetValue(0), (double)entity_MainPoint.GetValue(1), (double)entity_MainPoint.GetValue(2));

            double[] paramPointSecond = new double[1];
            paramPointSecond.SetValue(1.0, 0);
            double[] entity_ParamPointSecond = new double[3];
            entity_EdgeLinearEvaluator.GetPointAtParam(ref paramPointSecond, ref entity_ParamPointSecond);
            double entity_ParamPointXDifference = (double)entity_ParamPointSecond.GetValue(0) - (double)entity_MainPoint.GetValue(0);
            double entity_ParamPointYDifference = (double)entity_ParamPointSecond.GetValue(1) - (double)entity_MainPoint.GetValue(1);
            double entity_ParamPointZDifference = (double)entity_ParamPointSecond.GetValue(2) - (double)entity_MainPoint.GetValue(2);
            Vector entity_ParamPointSecondVector = m_OTG.CreateVector(entity_ParamPointXDifference,
                                                          entity_ParamPointYDifference, entity_ParamPointZDifference);
            entity_ParamPointSecondVector.Normalize();
            #endregion

            return GetCommonNormalRootPointTransformationF(entity_ParamPointSecondVector, edgeLinear_MainPoint);
        }
        private Matrix GetWorkPlaneMarkerTransformationF(Inventor.Plane entity)
        {
            Point entity_MainPoint = entity.RootPoint;
            Vector entity_Vector = entity.Normal.AsVector();
            return GetCommonNormalRootPointTransformationF(entity_Vector, entity_MainPoint);
        }
        private Matrix GetWorkAxisMarkerTransformationF(Line line)
        {
            Point entity_MainPoint = line.RootPoint;
            Vector entity_Vector = line.Direction.AsVector();
            return GetCommonNormalRootPointTransformationF(entity_Vector, entity_MainPoint);
        }
        /// <summary>
        /// The point's coordinates become the translation. The rotation part comes from the
        /// occurrence's transformation, or from a new matrix for an entity of the assembly.
        /// </summary>
        private Matrix GetWorkPointMarkerTransformationF(Point point, ComponentOccurrence occurrence)
        {
            Vector entity_Vector = m_OTG.CreateVector(point.X, point.Y, point.Z);
            Matrix entityTransformationf;
            if (occurrence == null)//Constant part

            {
                entityTransformationf = m_OTG.CreateMatrix();
            }
            else
            {
                entityTransformationf = occurrence.Transformation;
            }
            // The false argument leaves the rotation part of the matrix as it is.
            entityTransformationf.SetTranslation(entity_Vector, false);
            
            return entityTransformationf;
        }

        #endregion

        #region Add CADSMJoints

        /// <summary>
        /// Public, but it needs aAssembly and both joint markers, which only
        /// ConvertConstraintToCADSMJoint sets. Each call adds one more joint, and an unmatched type
        /// adds nothing.
        /// </summary>
        public void AddCorrespondingCADSMJoint()
        {
            switch (m_jointType)
            {
                case "Revolute":
                    AddRevoluteJoint();
                    break;
                case "Cylindrical":
                    AddCylindricalJoint();
                    break;
                case "Planar":
                    AddPlanarJoint();
                    break;
                case "Spherical":
                    AddSphericalJoint();
                    break;
                case "PointInLine":
                    AddPointInLineJoint();
                    break;
                case "PointInPlane":
                    AddPointInPlaneJoint();
                    break;
                case "LineInPlane":
                    AddLineInPlaneJoint();
                    break;
                case "Angle":
                    AddAngleJoint();
                    break;
                default:
                    break;
            }
        }
        private void AddRevoluteJoint()
        {
            INMotion2010.CSMRevoluteJoint aRevoluteJoint = aAssembly.AddRevoluteJoint();
            aRevoluteJoint.Name = this.m_browserNode.BrowserNodeDefinition.Label;
            aRevoluteJoint.MarkerI = aJointMarker1.FullName();
            aRevoluteJoint.MarkerJ = aJointMarker2.FullName();
            m_CADSMJointObject = aRevoluteJoint;
            if (m_rotationClass != null)
            {
                AddRotationToJoint(aRevoluteJoint);
            }
            if (m_torquePropertyClass != null)
            {
                AddTorque();
            }
            if (m_rotarySpringPropertyClass != null)
            {
                AddRotarySpring();
            }
            if (m_rotaryDamperPropertyClass != null)
            {
                AddRotaryDamper();
            }
            if (m_allowZRotation)
            {
                AddAllowZRotationJoint(aRevoluteJoint);
            }
        }
        /// <summary>
        /// A cylindrical joint accepts a driven rotation and a driven translation plus all six
        /// force-style elements, added in the order below. Each element gets its own new marker
        /// pair.
        /// </summary>
        private void AddCylindricalJoint()
        {
            INMotion2010.CSMCylindricalJoint aCylindricalJoint = aAssembly.AddCylindricalJoint();
            aCylindricalJoint.Name = this.m_browserNode.BrowserNodeDefinition.Label;
            aCylindricalJoint.MarkerI = aJointMarker1.FullName();
            aCylindricalJoint.MarkerJ = aJointMarker2.FullName();
            m_CADSMJointObject = aCylindricalJoint;
            if (m_rotationClass != null)
            {
                AddRotationToJoint(aCylindricalJoint);
            }
            if (m_translationClass != null)
            {
                AddTranslationToJoint(aCylindricalJoint);
            }
            if (m_forcePropertyClass != null)
            {
                AddForce();
            }
            if (m_linearSpringPropertyClass != null)
            {
                AddLinearSpring();
            }
            if (m_linearDamperPropertyClass != null)
            {
                AddLinearDamper();
            }
            if (m_torquePropertyClass != null)
            {
                AddTorque();
            }
            if (m_rotarySpringPropertyClass != null)
            {
                AddRotarySpring();
            }
            if (m_rotaryDamperPropertyClass != null)
            {
                AddRotaryDamper();
            }
            if (m_allowZRotation)
            {
                AddAllowZRotationJoint(aCylindricalJoint);
            }
        }
        private void AddPlanarJoint()
        {
            INMotion2010.CSMPlanarJoint aPlanarJoint = aAssembly.AddPlanarJoint();
            aPlanarJoint.Name = this.m_browserNode.BrowserNodeDefinition.Label;
            // The offset is the gap from marker I's origin to marker J's origin along marker I's
            // z, in metres. An exact 0.0 leaves the joint's own offset untouched.
            double aOffset = GetDistanceZForConstraintMarkers();
            if (aOffset != 0.0)
            {
                aPlanarJoint.Offset = aOffset;
            }
            aPlanarJoint.MarkerI = aJointMarker1.FullName();
            aPlanarJoint.MarkerJ = aJointMarker2.FullName();
            m_CADSMJointObject = aPlanarJoint;
        }
        /// <summary>
        /// A spherical joint takes only the two markers, in order.
        /// </summary>
        private void AddSphericalJoint()
        {
            INMotion2010.CSMSphericalJoint aSphericalJoint = aAssembly.AddSphericalJoint();
            aSphericalJoint.Name = this.m_browserNode.BrowserNodeDefinition.Label;
            aSphericalJoint.MarkerI = aJointMarker1.FullName();
            aSphericalJoint.MarkerJ = aJointMarker2.FullName();
            m_CADSMJointObject = aSphericalJoint;
        }
        private void AddPointInLineJoint()
        {
            INMotion2010.CSMPointInLineJoint aPointInLineJoint = aAssembly.AddPointInLineJoint();
            aPointInLineJoint.Name = this.m_browserNode.BrowserNodeDefinition.Label;
            // When the first entity is point-like (Workpoint or Sph), the markers are swapped so
            // the point's marker becomes MarkerJ. Example: identifiers "Workpoint" and "Workaxis"
            // give MarkerI from the axis and MarkerJ from the point.
            if (m_jointIdentifier1 == "Workpoint" || m_jointIdentifier1 == "Sph")
            {
                aPointInLineJoint.MarkerI = aJointMarker2.FullName();
                aPointInLineJoint.MarkerJ = aJointMarker1.FullName();
            }
            else
            {
                aPointInLineJoint.MarkerI = aJointMarker1.FullName();
                aPointInLineJoint.MarkerJ = aJointMarker2.FullName();
            }
            m_CADSMJointObject = aPointInLineJoint;
        }
        private void AddPointInPlaneJoint()
        {
            INMotion2010.CSMPointInPlaneJoint aPointInPlaneJoint = aAssembly.AddPointInPlaneJoint();
            aPointInPlaneJoint.Name = this.m_browserNode.BrowserNodeDefinition.Label;
            // Same swap rule as the point-in-line joint, so a point-like first entity ends up as
            // MarkerJ.
            if (m_jointIdentifier1 == "Workpoint" || m_jointIdentifier1 == "Sph")
            {
                aPointInPlaneJoint.MarkerI = aJointMarker2.FullName();
                aPointInPlaneJoint.MarkerJ = aJointMarker1.FullName();
            }
            else
            {
                aPointInPlaneJoint.MarkerI = aJointMarker1.FullName();
                aPointInPlaneJoint.MarkerJ = aJointMarker2.FullName();
            }
            m_CADSMJointObject = aPointInPlaneJoint;
        }
        private void AddLineInPlaneJoint()
        {
            INMotion2010.CSMLineInPlaneJoint aLineInPlaneJoint = aAssembly.AddLineInPlaneJoint();
            aLineInPlaneJoint.Name = this.m_browserNode.BrowserNodeDefinition.Label;
            // When the first entity is line-like (Workaxis, EdgeLinear, Cyl or Cone), the markers
            // are swapped. The line's marker then becomes MarkerJ and the other entity's marker
            // becomes MarkerI.
            if (m_jointIdentifier1 == "Workaxis" || m_jointIdentifier1 == "EdgeLinear" || m_jointIdentifier1 == "Cyl" || m_jointIdentifier1=="Cone")
            {
                aLineInPlaneJoint.MarkerI = aJointMarker2.FullName();
                aLineInPlaneJoint.MarkerJ = aJointMarker1.FullName();
            }
            else
            {
                aLineInPlaneJoint.MarkerI = aJointMarker1.FullName();
                aLineInPlaneJoint.MarkerJ = aJointMarker2.FullName();
            }
            m_CADSMJointObject = aLineInPlaneJoint;
        }
        private void AddAngleJoint()
        {
            INMotion2010.CSMAngleJoint aAngleJoint = aAssembly.AddAngleJoint();
            aAngleJoint.Name = this.m_browserNode.BrowserNodeDefinition.Label;
            aAngleJoint.MarkerI = aJointMarker1.FullName();
            aAngleJoint.MarkerJ = aJointMarker2.FullName();
            // The offset value goes in unchanged, so it must already be in the units the Angle
            // property expects.
            aAngleJoint.Angle = m_offsetValue;
            m_CADSMJointObject = aAngleJoint;
        }
        /// <summary>
        /// Builds the rotation as an expression string. A constant rate gives "rate*time +angleX";
        /// oscillation gives "amplitude*sin(2*pi*frequency*time-phase) +angleX". angleX is the
        /// present signed angle between the two markers' x axes. Example: rate 0.5 and angleX -0.4
        /// give -0.4 at time 0 and 0.1 at time 1, with numbers formatted by GetValidString.
        /// </summary>
        private void AddRotationToJoint(INMotion2010.CSMRevoluteJoint aJoint)
        {
            double aAngleX = GetAngleXForConstraintMarkers();
            INMotion2010.CSMRotationalMotion aRotationI = null;
            if (m_rotationClass.OscillationBool == false)
            {
                double aRotation = m_rotationClass.GetConstantRotationRadiansPerSec();
                aRotationI = aJoint.AddRotation();
                aRotationI.Rotation = InventorButton.GetValidString(aRotation) + "*time +" + InventorButton.GetValidString(aAngleX);
            }
            else//Oscillatory
            {
                double aFrequency = m_rotationClass.Frequency;
                double aAmplitude = m_rotationClass.GetAmplitudeRadians();
                double aPhasePhi = m_rotationClass.GetOffsetRadians();
                aRotationI = aJoint.AddRotation();
                aRotationI.Rotation = InventorButton.GetValidString(aAmplitude) + "*sin(2*pi*" + InventorButton.GetValidString(aFrequency) + "*time-" + InventorButton.GetValidString(aPhasePhi) + ") +" + InventorButton.GetValidString(aAngleX);
            }
            // Only the latest rotation is kept in the field.
            aRotationalMotion = aRotationI;
        }

        /// <summary>
        /// Returns a signed angle in radians between entity one's x axis and entity two's x axis,
        /// both rebuilt from the geometry. AngleTo gives only a magnitude from 0 to π. The sign
        /// comes from x1's angle to y2, and the sign test flips when the z axes are not parallel.
        /// </summary>
        public double GetAngleXForConstraintMarkers()
        {
            Matrix tp1 = GetEntityTransformationFFromIdentifier(m_jointIdentifier1, 1);
            Matrix tp2 = GetEntityTransformationFFromIdentifier(m_jointIdentifier2, 2);
            Vector vectorX1 = GetVectorForTransformationF(tp1, 0);//tp1 x Vector
            Vector vectorZ1 = GetVectorForTransformationF(tp1, 2);//tp1 z Vector
            Vector vectorX2 = GetVectorForTransformationF(tp2, 0);
            Vector vectorY2 = GetVectorForTransformationF(tp2, 1);
            Vector vectorZ2 = GetVectorForTransformationF(tp2, 2);
            double vectorXToXAngle = vectorX1.AngleTo(vectorX2);
            double vectorXToYAngle = vectorX1.AngleTo(vectorY2);
            double vectorZToZAngle = vectorZ1.AngleTo(vectorZ2);
            double rotateX;
            // A z–z angle under 0.1 radians, about 5.7°, counts as parallel.
            if (vectorZToZAngle < 0.1)//Inventor converges to zero if two magnitudes are same.
            {
                // With parallel z axes, x1 pointing away from y2 (90° to 180°) keeps the raw
                // angle. Otherwise x2 lies on the negative side and the angle is negated. Example:
                // an x–x angle of 0.4 on the other side gives -0.4.
                if (vectorXToYAngle >= m_PI / 2 && vectorXToYAngle < m_PI)
                {
                    rotateX = vectorXToXAngle;
                }
                else
                {
                    rotateX = -vectorXToXAngle;
                }
            }
            else
            {
                // For z axes that are not parallel, such as opposite normals at π, the test
                // inverts: x1 within 90° of y2 keeps the raw angle. Example: an x–x angle of 0.4
                // with an x–y angle of 0.3 gives 0.4, and with an x–y angle of 2.0 gives -0.4.
                if (vectorXToYAngle < m_PI / 2 && vectorXToYAngle >= 0.0)
                {
                    rotateX = vectorXToXAngle;
                }
                else
                {
                    rotateX = -vectorXToXAngle;
                }
            }
            return rotateX;
        }
        /// <summary>
        /// Unsigned angle between the two z axes, from 0 to π, with no threshold or sign applied.
        /// </summary>
        public double GetAngleZForConstraintMarkers()
        {
            Matrix tp1 = GetEntityTransformationFFromIdentifier(m_jointIdentifier1, 1);
            Matrix tp2 = GetEntityTransformationFFromIdentifier(m_jointIdentifier2, 2);
            Vector vectorZ1 = GetVectorForTransformationF(tp1, 2);//tp1 z Vector
            Vector vectorZ2 = GetVectorForTransformationF(tp2, 2);
            return vectorZ1.AngleTo(vectorZ2);
        }

        /// <summary>
        /// Builds the same expressions as the revolute overload. The two joint types are separate
        /// classes, so each needs its own overload.
        /// </summary>
        private void AddRotationToJoint(INMotion2010.CSMCylindricalJoint aJoint)
        {
            double aAngleX = GetAngleXForConstraintMarkers();
            INMotion2010.CSMRotationalMotion aRotationI = null;
            if (m_rotationClass.OscillationBool == false)
            {
                double aRotation = m_rotationClass.GetConstantRotationRadiansPerSec();
                aRotationI = aJoint.AddRotation();
                aRotationI.Rotation = InventorButton.GetValidString(aRotation) + "*time +" + InventorButton.GetValidString(aAngleX);
            }
            else//Oscillatory
            {
                double aFrequency = m_rotationClass.Frequency;
                double aAmplitude = m_rotationClass.GetAmplitudeRadians();
                double aPhasePhi = m_rotationClass.GetOffsetRadians();
                aRotationI = aJoint.AddRotation();
                aRotationI.Rotation = InventorButton.GetValidString(aAmplitude) + "*sin(2*pi*" + InventorButton.GetValidString(aFrequency) + "*time-" + InventorButton.GetValidString(aPhasePhi) + ") +" + InventorButton.GetValidString(aAngleX);
            }
            aRotationalMotion = aRotationI;
        }
        /// <summary>
        /// Mirrors the rotation expressions, but the constant term is the present gap along marker
        /// I's z, in metres. Example: velocity 0.02 and offset 0.03 give 0.03 at time 0 and 0.05 at
        /// time 1.
        /// </summary>
        private void AddTranslationToJoint(INMotion2010.CSMCylindricalJoint aJoint)
        {
            double aOffsetZ = GetDistanceZForConstraintMarkers();
            INMotion2010.CSMTranslationalMotion aTranslationI = null;
            if (m_translationClass.OscillationBool == false)
            {
                double aVelocity = m_translationClass.GetVelocityInSI();
                aTranslationI = aJoint.AddTranslation();
                aTranslationI.Translation = InventorButton.GetValidString(aVelocity) + "*time +" + InventorButton.GetValidString(aOffsetZ);
            }
            else//Oscillatory
            {
                double aFrequency = m_translationClass.Frequency;
                double aAmplitude = m_translationClass.GetAmplitudeInSI();
                double aPhasePhi = m_translationClass.GetOffsetRadians();
                aTranslationI = aJoint.AddTranslation();
                aTranslationI.Translation = InventorButton.GetValidString(aAmplitude) + "*sin(2*pi*" + InventorButton.GetValidString(aFrequency) + "*time-" + InventorButton.GetValidString(aPhasePhi) + ") +" + InventorButton.GetValidString(aOffsetZ);
            }
            aTranslationalMotion = aTranslationI;
        }
        /// <summary>
        /// Adds a general force element on its own marker pair, labelled ForceI and ForceJ, at the
        /// same entity frames as the joint markers. The property class's equation drives the z
        /// force on I. The created element is handed back to the property class for later access.
        /// </summary>
        private void AddForce()
        {
            INMotion2010.CSMMarker aMarkerI = GetJointMarkerCommon(m_jointIdentifier1, 1, m_occurrenceClass1, "ForceI");
            INMotion2010.CSMMarker aMarkerJ = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "ForceJ");

            INMotion2010.CSMForceTorqueGeneral aForceTorqueGeneral = aAssembly.AddForceTorqueGeneral();
            aForceTorqueGeneral.MarkerI = aMarkerI.FullName();
            aForceTorqueGeneral.MarkerJ = aMarkerJ.FullName();
            aForceTorqueGeneral.Name = m_constraint.Name + " (Force)";  // name the force/torque element anything you want 

            aForceTorqueGeneral.ForcezOnI = m_forcePropertyClass.GetForceTorqueGeneralEquation(); // name the force equation 
            m_forcePropertyClass.ForceTorqueGeneral = aForceTorqueGeneral;
        }

        /// <summary>
        /// Like AddForce, but with TorqueI and TorqueJ markers, and the equation drives the z
        /// torque on I.
        /// </summary>
        private void AddTorque()
        {
            INMotion2010.CSMMarker aMarkerI = GetJointMarkerCommon(m_jointIdentifier1, 1, m_occurrenceClass1, "TorqueI");
            INMotion2010.CSMMarker aMarkerJ = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "TorqueJ");

            INMotion2010.CSMForceTorqueGeneral aForceTorqueGeneral = aAssembly.AddForceTorqueGeneral();
            aForceTorqueGeneral.MarkerI = aMarkerI.FullName();
            aForceTorqueGeneral.MarkerJ = aMarkerJ.FullName();
            aForceTorqueGeneral.Name = m_constraint.Name + " (Torque)";  // name the force/torque element anything you want 
            aForceTorqueGeneral.TorquezOnI = m_torquePropertyClass.GetForceTorqueGeneralEquation(); // name the force equation 
            m_torquePropertyClass.ForceTorqueGeneral = aForceTorqueGeneral;
        }
        /// <summary>
        /// Like AddForce, with LinearSpringI and LinearSpringJ markers. The spring equation drives
        /// the z force on I.
        /// </summary>
        private void AddLinearSpring()
        {
            INMotion2010.CSMMarker aMarkerI = GetJointMarkerCommon(m_jointIdentifier1, 1, m_occurrenceClass1, "LinearSpringI");
            INMotion2010.CSMMarker aMarkerJ = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "LinearSpringJ");

            INMotion2010.CSMForceTorqueGeneral aForceTorqueGeneral = aAssembly.AddForceTorqueGeneral();
            aForceTorqueGeneral.MarkerI = aMarkerI.FullName();
            aForceTorqueGeneral.MarkerJ = aMarkerJ.FullName();
            aForceTorqueGeneral.Name = m_constraint.Name + " (LinearSpring)";  // name the force/torque element anything you want 
            aForceTorqueGeneral.ForcezOnI = m_linearSpringPropertyClass.GetForceTorqueGeneralEquation(); // name the force equation 
            m_linearSpringPropertyClass.ForceTorqueGeneral = aForceTorqueGeneral;
        }

        /// <summary>
        /// Like AddTorque, with RotarySpringI and RotarySpringJ markers. The spring equation drives
        /// the z torque on I.
        /// </summary>
        private void AddRotarySpring()
        {
            INMotion2010.CSMMarker aMarkerI = GetJointMarkerCommon(m_jointIdentifier1, 1, m_occurrenceClass1, "RotarySpringI");
            INMotion2010.CSMMarker aMarkerJ = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "RotarySpringJ");

            INMotion2010.CSMForceTorqueGeneral aForceTorqueGeneral = aAssembly.AddForceTorqueGeneral();
            aForceTorqueGeneral.MarkerI = aMarkerI.FullName();
            aForceTorqueGeneral.MarkerJ = aMarkerJ.FullName();
            aForceTorqueGeneral.Name = m_constraint.Name + " (RotarySpring)";  // name the force/torque element anything you want 
            aForceTorqueGeneral.TorquezOnI = m_rotarySpringPropertyClass.GetForceTorqueGeneralEquation(); // name the force equation 
            m_rotarySpringPropertyClass.ForceTorqueGeneral = aForceTorqueGeneral;
        }

        /// <summary>
        /// Like AddForce, with LinearDamperI and LinearDamperJ markers. The damper equation drives
        /// the z force on I.
        /// </summary>
        private void AddLinearDamper()
        {
            INMotion2010.CSMMarker aMarkerI = GetJointMarkerCommon(m_jointIdentifier1, 1, m_occurrenceClass1, "LinearDamperI");
            INMotion2010.CSMMarker aMarkerJ = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "LinearDamperJ");

            INMotion2010.CSMForceTorqueGeneral aForceTorqueGeneral = aAssembly.AddForceTorqueGeneral();
            aForceTorqueGeneral.MarkerI = aMarkerI.FullName();
            aForceTorqueGeneral.MarkerJ = aMarkerJ.FullName();
            aForceTorqueGeneral.Name = m_constraint.Name + " (LinearDamper)";  // name the force/torque element anything you want 
            aForceTorqueGeneral.ForcezOnI = m_linearDamperPropertyClass.GetForceTorqueGeneralEquation(); // name the force equation 
            m_linearDamperPropertyClass.ForceTorqueGeneral = aForceTorqueGeneral;
        }

        /// <summary>
        /// Like AddTorque, with RotaryDamperI and RotaryDamperJ markers. The damper equation drives
        /// the z torque on I.
        /// </summary>
        private void AddRotaryDamper()
        {
            INMotion2010.CSMMarker aMarkerI = GetJointMarkerCommon(m_jointIdentifier1, 1, m_occurrenceClass1, "RotaryDamperI");
            INMotion2010.CSMMarker aMarkerJ = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "RotaryDamperJ");

            INMotion2010.CSMForceTorqueGeneral aForceTorqueGeneral = aAssembly.AddForceTorqueGeneral();
            aForceTorqueGeneral.MarkerI = aMarkerI.FullName();
            aForceTorqueGeneral.MarkerJ = aMarkerJ.FullName();
            aForceTorqueGeneral.Name = m_constraint.Name + " (RotaryDamper)";  // name the force/torque element anything you want 
            aForceTorqueGeneral.TorquezOnI = m_rotaryDamperPropertyClass.GetForceTorqueGeneralEquation(); // name the force equation 
            m_rotaryDamperPropertyClass.ForceTorqueGeneral = aForceTorqueGeneral;
        }
        /// <summary>
        /// The AllowZRotation element is created through the joint itself, on a separate marker
        /// pair labelled AllowZRotationI and AllowZRotationJ.
        /// </summary>
        private void AddAllowZRotationJoint(INMotion2010.CSMRevoluteJoint aJoint)
        {
            INMotion2010.CSMMarker aMarkerI = GetJointMarkerCommon(m_jointIdentifier1, 1, m_occurrenceClass1, "AllowZRotationI");
            INMotion2010.CSMMarker aMarkerJ = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "AllowZRotationJ");

            INMotion2010.CSMAllowZRotation aAllowZRotation = aJoint.AllowZRotation();
            aAllowZRotation.MarkerI = aMarkerI.FullName();
            aAllowZRotation.MarkerJ = aMarkerJ.FullName();
            aAllowZRotation.Name = m_constraint.Name + " (AllowZRotation)";
        }

        /// <summary>
        /// Same as the revolute overload, for a cylindrical joint.
        /// </summary>
        private void AddAllowZRotationJoint(INMotion2010.CSMCylindricalJoint aJoint)
        {
            INMotion2010.CSMMarker aMarkerI = GetJointMarkerCommon(m_jointIdentifier1, 1, m_occurrenceClass1, "AllowZRotationI");
            INMotion2010.CSMMarker aMarkerJ = GetJointMarkerCommon(m_jointIdentifier2, 2, m_occurrenceClass2, "AllowZRotationJ");

            INMotion2010.CSMAllowZRotation aAllowZRotation = aJoint.AllowZRotation();
            aAllowZRotation.MarkerI = aMarkerI.FullName();
            aAllowZRotation.MarkerJ = aMarkerJ.FullName();
            aAllowZRotation.Name = m_constraint.Name + " (AllowZRotation)";
        }
        #region Z distance between the markers
        /// <summary>
        /// Difference of the two frame origins' global z coordinates, converted from centimetres to
        /// metres. Unlike GetDistanceZForConstraintMarkers, it ignores how the frames are oriented.
        /// Example: origins at z 5 cm and 2 cm give 0.03.
        /// </summary>
        public double GetGlobalDistanceZForConstraintMarkers()
        {
            Matrix tp1 = GetEntityTransformationFFromIdentifier(m_jointIdentifier1, 1);
            Matrix tp2 = GetEntityTransformationFFromIdentifier(m_jointIdentifier2, 2);
            return (tp1.Translation.Z - tp2.Translation.Z) * 0.01;
        }
        /// <summary>
        /// Expresses frame two in frame one. Inverting frame one and multiplying by frame two gives
        /// a matrix whose translation is origin two measured along frame one's axes. Its z part,
        /// times 0.01, is the signed gap along frame one's z in metres. Example: frame one at the
        /// origin with z up and frame two at (1, 2, 3) cm give 0.03.
        /// </summary>
        public double GetDistanceZForConstraintMarkers()
        {
            Matrix tp1 = GetEntityTransformationFFromIdentifier(m_jointIdentifier1, 1);
            Matrix tp2 = GetEntityTransformationFFromIdentifier(m_jointIdentifier2, 2);
            tp1.Invert();
            tp1.PostMultiplyBy(tp2);
            return tp1.Translation.Z * 0.01;
        }
        #endregion

        /// <summary>
        /// Re-expresses a frame in an occurrence's local coordinates by applying the inverse of the
        /// occurrence's placement. The matrix is changed in place, and the ref parameter carries
        /// the result to the caller. Example: an occurrence moved by (10, 0, 0) cm turns a frame at
        /// (12, 0, 0) into one at (2, 0, 0).
        /// </summary>
        private void GetCommonEntityTransformationf(ref Matrix _entityTransformationF, ComponentOccurrence _occurrence)
        {
            Matrix targetOccurrenceTransformation = m_OTG.CreateMatrix();
            targetOccurrenceTransformation = _occurrence.Transformation;
            targetOccurrenceTransformation.Invert();
            _entityTransformationF.TransformBy(targetOccurrenceTransformation);
        }

        /// <summary>
        /// Adds a marker to the given part, with its frame in the part's local coordinates. Only
        /// the translation column is scaled, in cells 1-4, 2-4 and 3-4 of the 1-based 4×4 matrix,
        /// since rotation has no units. Example: (12, 0, -4) cm becomes (0.12, 0, -0.04). The
        /// passed matrix is changed in place.
        /// </summary>
        private INMotion2010.CSMMarker GetJointMarker(INMotion2010.CSMPart part, Matrix constraintMarkerTransformationf, string _label)
        {
            //*** INVENTOR API USES CM WHEREAS INMOTION USES M. HENCE THE CONVERSION BELOW ***//

            double mx = constraintMarkerTransformationf.Translation.X * 0.01;
            double my = constraintMarkerTransformationf.Translation.Y * 0.01;
            double mz = constraintMarkerTransformationf.Translation.Z * 0.01;

            constraintMarkerTransformationf.set_Cell(1, 4, mx);
            constraintMarkerTransformationf.set_Cell(2, 4, my);
            constraintMarkerTransformationf.set_Cell(3, 4, mz);
            INMotion2010.CSMMarker aMarker = part.AddMarker();
            aMarker.Name = this.m_browserNode.BrowserNodeDefinition.Label + ":" + _label;
            // The 16 values are read out with GetMatrixData and handed to the marker's MFf.
            double[] matrixData = new double[16];
            constraintMarkerTransformationf.GetMatrixData(ref matrixData);
            aMarker.MFf = matrixData;
            return aMarker;

        }
        /// <summary>
        /// Same centimetre-to-metre scaling as GetJointMarker. The marker is added to the assembly,
        /// and its frame stays in the coordinates it was given in.
        /// </summary>
        private INMotion2010.CSMMarker GetJointMarkerForAssembly(Matrix _entityTransformationF, string _label)
        {
            double mx = _entityTransformationF.Translation.X * 0.01;
            double my = _entityTransformationF.Translation.Y * 0.01;
            double mz = _entityTransformationF.Translation.Z * 0.01;

            _entityTransformationF.set_Cell(1, 4, mx);
            _entityTransformationF.set_Cell(2, 4, my);
            _entityTransformationF.set_Cell(3, 4, mz);
            INMotion2010.CSMMarker aMarker = aAssembly.AddMarker();
            aMarker.Name = this.m_browserNode.BrowserNodeDefinition.Label + ":" +_label;
            double[] matrixData = new double[16];
            _entityTransformationF.GetMatrixData(ref matrixData);//constraint Tranformation ground wrt Absolute
            aMarker.MFf = matrixData;
            return aMarker;
        }

        /// <summary>
        /// Chooses where the marker lives. With no occurrence class or a grounded occurrence, the
        /// frame stays as computed and the marker goes on the assembly. Otherwise the frame is
        /// moved into the occurrence's local coordinates and the marker goes on the occurrence
        /// class's CADSMPart, which must then be set.
        /// </summary>
        private INMotion2010.CSMMarker GetJointMarkerCommon(string _jointIdentifier, int _entityIdentifier, OccurrenceClass _occurrenceClass, string _label)
        {
            INMotion2010.CSMMarker aMarker = null;
            Matrix entityTransformationF = m_OTG.CreateMatrix();
            entityTransformationF = GetEntityTransformationFFromIdentifier(_jointIdentifier, _entityIdentifier);
            if (_occurrenceClass == null)
            {
                aMarker = GetJointMarkerForAssembly(entityTransformationF, _label);
            }
            else if (_occurrenceClass.Occurrence != null && _occurrenceClass.Occurrence.Grounded == true)
            {
                aMarker = GetJointMarkerForAssembly(entityTransformationF, _label);
            }
            else
            {
                // This branch also runs when an occurrence class has a null Occurrence. The
                // transform step here needs that occurrence to be non-null.
                GetCommonEntityTransformationf(ref entityTransformationF, _occurrenceClass.Occurrence);
                aMarker = GetJointMarker(_occurrenceClass.CADSMPart, entityTransformationF, _label);
            }
            return aMarker;
        }

        #endregion
        #region Matrix, Vector Transformations

        /// <summary>
        /// The origin is entity_MainPoint, and z is used as given, without normalising. x is the
        /// unit direction from the main point to the evaluated point, and y = z × x, normalised.
        /// Example: main point (0,0,0), evaluated point (2,0,0) and z (0,0,1) give x (1,0,0) and y
        /// (0,1,0).
        /// </summary>
        private Matrix GetCommonEntityTransformationF(Point entity_MainPoint, Array entity_ParamPoint, Vector entity_z)
        {
            double vPointFirstx = (double)entity_ParamPoint.GetValue(0) - entity_MainPoint.X;
            double vPointFirsty = (double)entity_ParamPoint.GetValue(1) - entity_MainPoint.Y;
            double vPointFirstz = (double)entity_ParamPoint.GetValue(2) - entity_MainPoint.Z;
            Vector pointFirst = m_OTG.CreateVector(vPointFirstx, vPointFirsty, vPointFirstz);
            pointFirst.Normalize();

            Vector entity_y = entity_z.CrossProduct(pointFirst);
            entity_y.Normalize();

            Matrix entityTransformationf = m_OTG.CreateMatrix();
            entityTransformationf.SetCoordinateSystem(entity_MainPoint, pointFirst, entity_y, entity_z);
            return entityTransformationf;
        }

        /// <summary>
        /// Completes a frame from a single z direction. An axis fairly far from z gives y = z × a,
        /// normalised, and x = y × z. The result is orthonormal when z is a unit vector.
        /// </summary>
        private Matrix GetCommonNormalRootPointTransformationF(Vector vectorZ, Point entity_MainPoint)
        {
            // Example: z (0,0,1) picks (1,0,0). That gives y = z × (1,0,0) = (0,1,0) and x = y × z
            // = (1,0,0).
            Vector orthogonalVector = GetOrthogonalVector(vectorZ.X, vectorZ.Y, vectorZ.Z);
            Vector vectorY = vectorZ.CrossProduct(orthogonalVector);
            vectorY.Normalize();
            Vector vectorX = vectorY.CrossProduct(vectorZ);

            Matrix entityTransformationf = m_OTG.CreateMatrix();
            entityTransformationf.SetCoordinateSystem(entity_MainPoint, vectorX, vectorY, vectorZ);
            return entityTransformationf;
        }

        /// <summary>
        /// Reads only the x axis out of the frame.
        /// </summary>
        private Vector GetVectorXForTransformationF(Matrix _entityTransformationF)
        {
            Point origin;
            Vector VectorX, VectorY, VectorZ;
            _entityTransformationF.GetCoordinateSystem(out origin, out VectorX, out VectorY, out VectorZ);
            return VectorX;
        }

        /// <summary>
        /// The values 0, 1 and 2 select the x, y and z axes. Any other value returns null.
        /// </summary>
        private Vector GetVectorForTransformationF(Matrix _entityTransformationF, int _identifier)
        {
            Vector VectorReturn = null;
            Point origin;
            Vector VectorX, VectorY, VectorZ;
            _entityTransformationF.GetCoordinateSystem(out origin, out VectorX, out VectorY, out VectorZ);
            if (_identifier == 0)
            {
                VectorReturn = VectorX;
            }
            else if (_identifier == 1)
            {
                VectorReturn = VectorY;
            }
            else if (_identifier == 2)
            {
                VectorReturn = VectorZ;
            }
            return VectorReturn;
        }

        /// <summary>
        /// Returns the unit coordinate axis for the input's smallest absolute component, which is
        /// not itself orthogonal to the input. Ties go to x, then y. That axis is the one least
        /// aligned with the input, so crossing the two gives a usable perpendicular. Example: (0.6,
        /// -0.8, 0) picks (0, 0, 1).
        /// </summary>
        private Vector GetOrthogonalVector(double vectorZx, double vectorZy, double vectorZz)
        {
            // Signs are dropped so the comparisons below rank the components by magnitude only.
            if (vectorZx < 0.0)
            {
                vectorZx *= -1;
            }
            if (vectorZy < 0.0)
            {
                vectorZy *= -1;
            }
            if (vectorZz < 0.0)
            {
                vectorZz *= -1;
            }
            Vector orthogonalVector = null;
            if (vectorZx <= vectorZy && vectorZx <= vectorZz)
            {
                orthogonalVector = m_OTG.CreateVector(1.0, 0.0, 0.0);
            }
            else if (vectorZy <= vectorZx && vectorZy <= vectorZz)
            {
                orthogonalVector = m_OTG.CreateVector(0.0, 1.0, 0.0);
            }
            else
            {
                orthogonalVector = m_OTG.CreateVector(0.0, 0.0, 1.0);
            }
            return orthogonalVector;
        }

        private double ConvertDegreeToRadians(string _degree)
        {
            return Convert.ToDouble(_degree) * (Math.PI / 180);
        }

        /// <summary>
        /// Example: π/2 radians gives 90 degrees.
        /// </summary>
        private double ConvertRadiansToDegrees(double _radians)
        {
            return _radians * (180 / m_PI);
        }

        /// <summary>
        /// Copies all 16 cells of the 1-based 4×4 matrix into a new matrix. Later in-place changes
        /// such as Invert or set_Cell then leave the input untouched.
        /// </summary>
        private Matrix CopyTransformation(Matrix _input)
        {
            Matrix tempMatrix = m_OTG.CreateMatrix();
            for (int i = 1; i < 5; i++)
            {
                for (int j = 1; j < 5; j++)
                {
                    tempMatrix.set_Cell(i, j, _input.get_Cell(i, j));
                }
            }
            return tempMatrix;
        }

       

        #endregion

        /// <summary>
        /// Creates the plot details once, passing this constraint and the "Constraint" tag. Later
        /// calls return the same object.
        /// </summary>
        public GraphPlotDetailsClass GetGraphPlotDetailsClass()
        {
            if (m_graphPlotDetailsClass == null)
            {
                m_graphPlotDetailsClass = new GraphPlotDetailsClass(this, "Constraint");
            }
            return m_graphPlotDetailsClass;
        }

    }
}
