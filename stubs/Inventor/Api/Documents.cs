// Stand-in for the CAD host's document, assembly, browser, selection and attribute interfaces (namespace Inventor).
using System.Collections;

namespace Inventor
{
    #region Documents

    /// <summary>Kinds of document.</summary>
    public enum DocumentTypeEnum
    {
        /// <summary>Assembly.</summary>
        kAssemblyDocumentObject,
        /// <summary>Part.</summary>
        kPartDocumentObject
    }

    /// <summary>Base document type handed out by the application and its events.</summary>
    public interface _Document
    {
    }

    /// <summary>A document.</summary>
    public interface Document : _Document
    {
        /// <summary>Kind of document.</summary>
        DocumentTypeEnum DocumentType { get; }
        /// <summary>Full path of the file.</summary>
        string FullFileName { get; }
        /// <summary>Browser panes.</summary>
        BrowserPanes BrowserPanes { get; }
        /// <summary>Selection.</summary>
        SelectSet SelectSet { get; }
        /// <summary>Attribute sets stored with the document.</summary>
        AttributeSets AttributeSets { get; }
    }

    /// <summary>An assembly document.</summary>
    public interface AssemblyDocument : Document
    {
        /// <summary>Occurrences, constraints, graphics and mass properties.</summary>
        AssemblyComponentDefinition ComponentDefinition { get; }
        /// <summary>Graphics data sets of the document.</summary>
        GraphicsDataSetsCollection GraphicsDataSetsCollection { get; }
    }

    /// <summary>A part document.</summary>
    public interface PartDocument : Document
    {
        /// <summary>Graphics and mass properties.</summary>
        PartComponentDefinition ComponentDefinition { get; }
        /// <summary>Graphics data sets of the document.</summary>
        GraphicsDataSetsCollection GraphicsDataSetsCollection { get; }
    }

    #endregion

    #region Component definitions and occurrences

    /// <summary>Definition behind an occurrence.</summary>
    public interface ComponentDefinition
    {
        /// <summary>The AssemblyDocument or PartDocument.</summary>
        object Document { get; }
    }

    /// <summary>Definition of an assembly.</summary>
    public interface AssemblyComponentDefinition : ComponentDefinition
    {
        /// <summary>Client graphics.</summary>
        ClientGraphicsCollection ClientGraphicsCollection { get; }
        /// <summary>Mass properties.</summary>
        MassProperties MassProperties { get; }
        /// <summary>Top-level occurrences in file order.</summary>
        ComponentOccurrences Occurrences { get; }
        /// <summary>Constraints in file order.</summary>
        AssemblyConstraints Constraints { get; }
    }

    /// <summary>Definition of a part.</summary>
    public interface PartComponentDefinition : ComponentDefinition
    {
        /// <summary>Client graphics.</summary>
        ClientGraphicsCollection ClientGraphicsCollection { get; }
        /// <summary>Mass properties in the part's own frame.</summary>
        MassProperties MassProperties { get; }
    }

    /// <summary>An occurrence in an assembly.</summary>
    public interface ComponentOccurrence
    {
        /// <summary>Occurrence name.</summary>
        string Name { get; }
        /// <summary>Its definition.</summary>
        ComponentDefinition Definition { get; }
        /// <summary>True when fixed in place.</summary>
        bool Grounded { get; }
        /// <summary>Visibility.</summary>
        bool Visible { get; set; }
        /// <summary>Mass properties; CenterOfMass in assembly coordinates.</summary>
        MassProperties MassProperties { get; }
        /// <summary>Owning sub-assembly occurrence, null at top level.</summary>
        ComponentOccurrence ParentOccurrence { get; }
        /// <summary>Child occurrences (sub-assemblies).</summary>
        ComponentOccurrencesEnumerator SubOccurrences { get; }
        /// <summary>Placement in the assembly: get returns a copy, set copies in.</summary>
        Matrix Transformation { get; set; }
    }

    /// <summary>1-based list of occurrences.</summary>
    public interface ComponentOccurrencesEnumerator : IEnumerable
    {
        /// <summary>Number of occurrences.</summary>
        int Count { get; }
        /// <summary>1-based item.</summary>
        ComponentOccurrence this[int Index] { get; }
    }

    /// <summary>1-based list of an assembly's top-level occurrences.</summary>
    public interface ComponentOccurrences : IEnumerable
    {
        /// <summary>Number of occurrences.</summary>
        int Count { get; }
        /// <summary>1-based item.</summary>
        ComponentOccurrence this[int Index] { get; }
    }

    /// <summary>Mass properties.</summary>
    public interface MassProperties
    {
        /// <summary>Mass (kg).</summary>
        double Mass { get; }
        /// <summary>Centre of mass (cm).</summary>
        Point CenterOfMass { get; }
        /// <summary>Moments of inertia about the centre of mass in the part's axes (kg·cm²).</summary>
        void XYZMomentsOfInertia(out double Ixx, out double Iyy, out double Izz, out double Ixy, out double Iyz, out double Ixz);
    }

    #endregion

    #region Constraints

    /// <summary>Kinds of assembly object.</summary>
    public enum ObjectTypeEnum
    {
        /// <summary>Mate constraint.</summary>
        kMateConstraintObject,
        /// <summary>Flush constraint.</summary>
        kFlushConstraintObject,
        /// <summary>Angle constraint.</summary>
        kAngleConstraintObject,
        /// <summary>Insert constraint.</summary>
        kInsertConstraintObject,
        /// <summary>Tangent constraint.</summary>
        kTangentConstraintObject
    }

    /// <summary>A model parameter.</summary>
    public interface Parameter
    {
        /// <summary>Value (double; cm or radians).</summary>
        object Value { get; set; }
        /// <summary>Expression text.</summary>
        string Expression { get; }
    }

    /// <summary>An assembly constraint.</summary>
    public interface AssemblyConstraint
    {
        /// <summary>Constraint name.</summary>
        string Name { get; }
        /// <summary>Kind of constraint.</summary>
        ObjectTypeEnum Type { get; }
        /// <summary>Suppression.</summary>
        bool Suppressed { get; set; }
        /// <summary>First entity (Face, Edge, WorkPlane, WorkAxis or WorkPoint).</summary>
        object EntityOne { get; }
        /// <summary>Second entity.</summary>
        object EntityTwo { get; }
        /// <summary>Occurrence of the first entity, null for the assembly.</summary>
        ComponentOccurrence OccurrenceOne { get; }
        /// <summary>Occurrence of the second entity, null for the assembly.</summary>
        ComponentOccurrence OccurrenceTwo { get; }
        /// <summary>Offset (cm) of mate/flush/insert/tangent; null otherwise.</summary>
        Parameter Offset { get; }
        /// <summary>Angle (radians) of an angle constraint; null otherwise.</summary>
        Parameter Angle { get; }
    }

    /// <summary>1-based list of constraints.</summary>
    public interface AssemblyConstraints : IEnumerable
    {
        /// <summary>Number of constraints.</summary>
        int Count { get; }
        /// <summary>1-based item.</summary>
        AssemblyConstraint this[int Index] { get; }
    }

    #endregion

    #region Attributes

    /// <summary>Value types of attributes.</summary>
    public enum ValueTypeEnum
    {
        /// <summary>String.</summary>
        kStringType,
        /// <summary>Double.</summary>
        kDoubleType,
        /// <summary>Integer.</summary>
        kIntegerType
    }

    /// <summary>Attribute sets of a document.</summary>
    public interface AttributeSets : IEnumerable
    {
        /// <summary>Number of sets.</summary>
        int Count { get; }
        /// <summary>Set by 1-based index or name; throws when missing.</summary>
        AttributeSet this[object IndexOrName] { get; }
        /// <summary>Adds a set; throws on a duplicate name.</summary>
        AttributeSet Add(string AttributeSetName, bool CopyWithOwner = false);
        /// <summary>True when a set of that name exists.</summary>
        bool get_NameIsUsed(string AttributeSetName);
    }

    /// <summary>A named set of attributes.</summary>
    public interface AttributeSet : IEnumerable
    {
        /// <summary>Set name.</summary>
        string Name { get; }
        /// <summary>Number of attributes.</summary>
        int Count { get; }
        /// <summary>Attribute by 1-based index or name; throws when missing.</summary>
        Attribute this[object IndexOrName] { get; }
        /// <summary>Adds an attribute; throws on a duplicate name.</summary>
        Attribute Add(string AttributeName, ValueTypeEnum ValueType, object Value);
        /// <summary>True when an attribute of that name exists.</summary>
        bool get_NameIsUsed(string AttributeName);
        /// <summary>Removes the set from its document.</summary>
        void Delete();
    }

    /// <summary>A named value.</summary>
    public interface Attribute
    {
        /// <summary>Attribute name.</summary>
        string Name { get; }
        /// <summary>Value.</summary>
        object Value { get; set; }
        /// <summary>Value type.</summary>
        ValueTypeEnum ValueType { get; }
    }

    #endregion

    #region Selection and browser

    /// <summary>The document's selection, 1-based.</summary>
    public interface SelectSet : IEnumerable
    {
        /// <summary>Number of selected objects.</summary>
        int Count { get; }
        /// <summary>1-based item; throws when out of range.</summary>
        object this[int Index] { get; }
        /// <summary>Adds an object to the selection.</summary>
        void Select(object Entity);
        /// <summary>Empties the selection.</summary>
        void Clear();
    }

    /// <summary>Browser panes of a document.</summary>
    public interface BrowserPanes : IEnumerable
    {
        /// <summary>Number of panes.</summary>
        int Count { get; }
        /// <summary>Pane by 1-based index or internal name; throws when missing.</summary>
        BrowserPane this[object IndexOrInternalName] { get; }
        /// <summary>The pane shown.</summary>
        BrowserPane ActivePane { get; }
        /// <summary>Adds a tree pane whose top node has TopNodeDefinition.</summary>
        BrowserPane AddTreeBrowserPane(string Name, string InternalName, BrowserNodeDefinition TopNodeDefinition);
        /// <summary>A new client node definition.</summary>
        ClientBrowserNodeDefinition CreateBrowserNodeDefinition(string Label, int Id, object Icon);
    }

    /// <summary>A browser pane.</summary>
    public interface BrowserPane
    {
        /// <summary>Display name.</summary>
        string Name { get; }
        /// <summary>Internal name.</summary>
        string InternalName { get; }
        /// <summary>Top node.</summary>
        BrowserNode TopNode { get; }
        /// <summary>Makes it the active pane.</summary>
        void Activate();
        /// <summary>Visibility of the pane's tab.</summary>
        bool Visible { get; set; }
        /// <summary>Removes the pane.</summary>
        void Delete();
    }

    /// <summary>A node of a browser pane.</summary>
    public interface BrowserNode
    {
        /// <summary>Its definition.</summary>
        BrowserNodeDefinition BrowserNodeDefinition { get; }
        /// <summary>Adds a child node.</summary>
        BrowserNode AddChild(BrowserNodeDefinition BrowserNodeDefinition);
        /// <summary>Child nodes.</summary>
        BrowserNodesEnumerator BrowserNodes { get; }
        /// <summary>Parent node, null for the top node.</summary>
        BrowserNode Parent { get; }
        /// <summary>Removes the node and its children.</summary>
        void Delete();
        /// <summary>Expanded state.</summary>
        bool Expanded { get; set; }
    }

    /// <summary>1-based list of nodes.</summary>
    public interface BrowserNodesEnumerator : IEnumerable
    {
        /// <summary>Number of nodes.</summary>
        int Count { get; }
        /// <summary>1-based item.</summary>
        BrowserNode this[int Index] { get; }
    }

    /// <summary>Label and tooltip of a node.</summary>
    public interface BrowserNodeDefinition
    {
        /// <summary>Label.</summary>
        string Label { get; set; }
        /// <summary>Tooltip.</summary>
        string ToolTipText { get; set; }
        /// <summary>Removes the definition and its nodes.</summary>
        void Delete();
    }

    /// <summary>Node definition created by an add-in.</summary>
    public interface ClientBrowserNodeDefinition : BrowserNodeDefinition
    {
        /// <summary>Client id.</summary>
        int Id { get; }
    }

    #endregion

    #region Transactions and view

    /// <summary>An open transaction.</summary>
    public interface Transaction
    {
        /// <summary>Ends it.</summary>
        void End();
    }

    /// <summary>Transaction manager.</summary>
    public interface TransactionManager
    {
        /// <summary>Starts a transaction on a document.</summary>
        Transaction StartTransaction(_Document Document, string DisplayName);
    }

    /// <summary>The active 3-D view.</summary>
    public interface View
    {
        /// <summary>Redraws the view.</summary>
        void Update();
        /// <summary>Writes the view as an image file (BMP or PNG by extension).</summary>
        void SaveAsBitmap(string FullFileName, int Width, int Height);
        /// <summary>Width in pixels.</summary>
        int Width { get; }
        /// <summary>Height in pixels.</summary>
        int Height { get; }
    }

    #endregion
}
