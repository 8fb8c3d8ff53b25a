// Stand-in for the CAD host's documents, component definitions, occurrences, mass properties and constraints.
using System;
using System.Collections.Generic;

namespace Inventor
{
    #region Documents

    /// <summary>What assembly and part documents share.</summary>
    public abstract class HostDocument : Document
    {
        /// <summary>A document for _fullFileName.</summary>
        protected HostDocument(string _fullFileName, HostComponentDefinition _definition)
        {
            FullFileName = _fullFileName;
            Definition = _definition;
            _definition.Document = this;
            BrowserPanes = new HostBrowserPanes();
        }

        /// <summary>Kind of document.</summary>
        public abstract DocumentTypeEnum DocumentType { get; }
        /// <summary>Full path of the file.</summary>
        public string FullFileName { get; }
        /// <summary>Browser panes.</summary>
        public BrowserPanes BrowserPanes { get; }
        /// <summary>Selection.</summary>
        public SelectSet SelectSet { get; } = new HostSelectSet();
        /// <summary>Attribute sets.</summary>
        public AttributeSets AttributeSets { get; } = new HostAttributeSets();
        /// <summary>Graphics data sets.</summary>
        public GraphicsDataSetsCollection GraphicsDataSetsCollection { get; } = new HostGraphicsDataSetsCollection();

        internal HostComponentDefinition Definition { get; }
    }

    /// <summary>An assembly document.</summary>
    public class HostAssemblyDocument : HostDocument, AssemblyDocument
    {
        /// <summary>An empty assembly for _fullFileName.</summary>
        public HostAssemblyDocument(string _fullFileName) : base(_fullFileName, new HostComponentDefinition(null)) { }
        /// <summary>Assembly.</summary>
        public override DocumentTypeEnum DocumentType => DocumentTypeEnum.kAssemblyDocumentObject;
        /// <summary>Occurrences, constraints, graphics and mass properties.</summary>
        public AssemblyComponentDefinition ComponentDefinition => Definition;
        /// <summary>The file's lines other than attributes, written back on save.</summary>
        internal List<string> ModelLines { get; } = new List<string>();
    }

    /// <summary>A part document.</summary>
    public class HostPartDocument : HostDocument, PartDocument
    {
        /// <summary>A part for _fullFileName with its mass data.</summary>
        public HostPartDocument(string _fullFileName, MassData _mass) : base(_fullFileName, new HostComponentDefinition(_mass)) { }
        /// <summary>Part.</summary>
        public override DocumentTypeEnum DocumentType => DocumentTypeEnum.kPartDocumentObject;
        /// <summary>Graphics and mass properties.</summary>
        public PartComponentDefinition ComponentDefinition => Definition;
    }

    #endregion

    #region Definitions and occurrences

    /// <summary>Mass, centre of mass and inertia tensor about it (kg, cm, kg·cm²) in some frame.</summary>
    public class MassData
    {
        /// <summary>Mass.</summary>
        public double Mass;
        /// <summary>Centre of mass.</summary>
        public double[] Com = new double[3];
        /// <summary>Inertia tensor about the centre of mass, [Ixx Ixy Ixz; Ixy Iyy Iyz; Ixz Iyz Izz].</summary>
        public double[,] Inertia = new double[3, 3];

        /// <summary>The same body seen in the frame where _frame places its own.</summary>
        internal MassData Placed(Matrix _frame)
        {
            var r = new double[3, 3];
            for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) r[i, j] = _frame.get_Cell(i + 1, j + 1);
            var placed = new MassData { Mass = Mass, Com = ((HostMatrix)_frame).Apply(Com, 1) };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    for (int k = 0; k < 3; k++)
                        for (int l = 0; l < 3; l++) placed.Inertia[i, j] += r[i, k] * Inertia[k, l] * r[j, l];
            return placed;
        }

        /// <summary>The rigid union of _parts (same frame), inertia moved to the common centre of mass.</summary>
        internal static MassData Combine(IEnumerable<MassData> _parts)
        {
            var sum = new MassData();
            var list = new List<MassData>(_parts);
            foreach (MassData p in list)
            {
                sum.Mass += p.Mass;
                for (int i = 0; i < 3; i++) sum.Com[i] += p.Mass * p.Com[i];
            }
            for (int i = 0; i < 3 && sum.Mass > 0; i++) sum.Com[i] /= sum.Mass;
            foreach (MassData p in list)
            {
                double[] d = { p.Com[0] - sum.Com[0], p.Com[1] - sum.Com[1], p.Com[2] - sum.Com[2] };
                double dd = d[0] * d[0] + d[1] * d[1] + d[2] * d[2];
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++) sum.Inertia[i, j] += p.Inertia[i, j] + p.Mass * ((i == j ? dd : 0) - d[i] * d[j]);
            }
            return sum;
        }
    }

    /// <summary>Mass properties.</summary>
    public class HostMassProperties : MassProperties
    {
        #region Fields
        private readonly MassData m_data;
        #endregion

        internal HostMassProperties(MassData _data) { m_data = _data; }

        /// <summary>Mass (kg).</summary>
        public double Mass => m_data.Mass;
        /// <summary>Centre of mass (cm).</summary>
        public Point CenterOfMass => new HostPoint(m_data.Com[0], m_data.Com[1], m_data.Com[2]);
        /// <summary>Inertia tensor entries about the centre of mass (kg·cm²).</summary>
        public void XYZMomentsOfInertia(out double Ixx, out double Iyy, out double Izz, out double Ixy, out double Iyz, out double Ixz)
        {
            double[,] t = m_data.Inertia;
            Ixx = t[0, 0]; Iyy = t[1, 1]; Izz = t[2, 2]; Ixy = t[0, 1]; Iyz = t[1, 2]; Ixz = t[0, 2];
        }
    }

    /// <summary>Definition of a part (own mass data) or an assembly (its occurrences and constraints).</summary>
    public class HostComponentDefinition : AssemblyComponentDefinition, PartComponentDefinition
    {
        #region Fields
        private readonly MassData m_partMass;
        #endregion

        internal HostComponentDefinition(MassData _partMass) { m_partMass = _partMass; }

        /// <summary>The HostAssemblyDocument or HostPartDocument.</summary>
        public object Document { get; internal set; }
        /// <summary>Client graphics.</summary>
        public ClientGraphicsCollection ClientGraphicsCollection { get; } = new HostClientGraphicsCollection();
        /// <summary>Mass properties in the definition's own frame.</summary>
        public MassProperties MassProperties => new HostMassProperties(MassInOwnFrame());
        /// <summary>Occurrences directly in this definition, in file order.</summary>
        public ComponentOccurrences Occurrences => OccurrenceList;
        /// <summary>Constraints, in file order.</summary>
        public AssemblyConstraints Constraints => ConstraintList;

        internal HostOccurrences OccurrenceList { get; } = new HostOccurrences();
        internal HostConstraints ConstraintList { get; } = new HostConstraints();

        /// <summary>Part: its own data. Assembly: the union of its occurrences placed in its frame.</summary>
        internal MassData MassInOwnFrame()
        {
            if (m_partMass != null) return m_partMass;
            var placed = new List<MassData>();
            foreach (HostOccurrence o in OccurrenceList.m_items) placed.Add(o.Definition.MassInOwnFrame().Placed(o.LocalTransformation));
            return MassData.Combine(placed);
        }
    }

    /// <summary>An occurrence; its placement is kept relative to its parent occurrence.</summary>
    public class HostOccurrence : ComponentOccurrence
    {
        #region Fields
        private Matrix m_local;
        #endregion

        internal HostOccurrence(string _name, bool _grounded, HostComponentDefinition _definition, HostOccurrence _parent, Matrix _transformation)
        {
            Name = _name;
            Grounded = _grounded;
            Definition = _definition;
            Parent = _parent;
            Transformation = _transformation;
        }

        /// <summary>Occurrence name.</summary>
        public string Name { get; }
        /// <summary>Its definition.</summary>
        ComponentDefinition ComponentOccurrence.Definition => Definition;
        /// <summary>Fixed in place.</summary>
        public bool Grounded { get; }
        /// <summary>Visibility.</summary>
        public bool Visible { get; set; } = true;
        /// <summary>Mass properties, centre of mass and inertia in assembly axes.</summary>
        public MassProperties MassProperties => new HostMassProperties(Definition.MassInOwnFrame().Placed(Transformation));
        /// <summary>Owning sub-assembly occurrence, null at top level.</summary>
        public ComponentOccurrence ParentOccurrence => Parent;
        /// <summary>Child occurrences.</summary>
        public ComponentOccurrencesEnumerator SubOccurrences => Definition.OccurrenceList;

        /// <summary>Placement in the assembly: get returns a copy; set copies in and throws for a non-rigid matrix.</summary>
        public Matrix Transformation
        {
            get
            {
                Matrix m = new HostMatrix(m_local);
                if (Parent != null) m.TransformBy(Parent.Transformation);
                return m;
            }
            set
            {
                if (!((HostMatrix)value).IsRigid()) throw new ArgumentException("The matrix is not a rigid transformation.");
                Matrix m = new HostMatrix(value);
                if (Parent != null)
                {
                    Matrix toParent = Parent.Transformation;
                    toParent.Invert();
                    m.TransformBy(toParent);
                }
                m_local = m;
            }
        }

        internal HostComponentDefinition Definition { get; }
        internal HostOccurrence Parent { get; }
        internal Matrix LocalTransformation => new HostMatrix(m_local);
    }

    /// <summary>1-based list of occurrences.</summary>
    public class HostOccurrences : HostList<ComponentOccurrence>, ComponentOccurrences, ComponentOccurrencesEnumerator
    {
    }

    #endregion

    #region Constraints

    /// <summary>A parameter with a double value.</summary>
    public class HostParameter : Parameter
    {
        #region Fields
        private readonly string m_unit;
        #endregion

        internal HostParameter(double _value, string _unit) { Value = _value; m_unit = _unit; }

        /// <summary>Value (double).</summary>
        public object Value { get; set; }
        /// <summary>Value with its unit (cm or rad).</summary>
        public string Expression => Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture) + " " + m_unit;
    }

    /// <summary>An assembly constraint.</summary>
    public class HostConstraint : AssemblyConstraint
    {
        internal HostConstraint(ObjectTypeEnum _type, string _name, HostOccurrence _occurrenceOne, object _entityOne,
            HostOccurrence _occurrenceTwo, object _entityTwo, double _value)
        {
            Type = _type;
            Name = _name;
            OccurrenceOne = _occurrenceOne;
            EntityOne = _entityOne;
            OccurrenceTwo = _occurrenceTwo;
            EntityTwo = _entityTwo;
            if (_type == ObjectTypeEnum.kAngleConstraintObject) Angle = new HostParameter(_value, "rad");
            else Offset = new HostParameter(_value, "cm");
        }

        /// <summary>Name.</summary>
        public string Name { get; }
        /// <summary>Kind.</summary>
        public ObjectTypeEnum Type { get; }
        /// <summary>Suppression.</summary>
        public bool Suppressed { get; set; }
        /// <summary>First entity.</summary>
        public object EntityOne { get; }
        /// <summary>Second entity.</summary>
        public object EntityTwo { get; }
        /// <summary>Occurrence of the first entity, null for the assembly.</summary>
        public ComponentOccurrence OccurrenceOne { get; }
        /// <summary>Occurrence of the second entity, null for the assembly.</summary>
        public ComponentOccurrence OccurrenceTwo { get; }
        /// <summary>Offset (cm), null for angle constraints.</summary>
        public Parameter Offset { get; }
        /// <summary>Angle (radians), null unless an angle constraint.</summary>
        public Parameter Angle { get; }
    }

    /// <summary>1-based list of constraints.</summary>
    public class HostConstraints : HostList<AssemblyConstraint>, AssemblyConstraints
    {
    }

    #endregion
}
