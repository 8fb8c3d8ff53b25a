// Stand-in for the CAD host's browser panes and nodes, selection set and attribute sets.
using System;
using System.Collections.Generic;

namespace Inventor
{
    #region Browser

    /// <summary>Browser panes of a document.</summary>
    public class HostBrowserPanes : HostNamedList<BrowserPane>, BrowserPanes
    {
        internal HostBrowserPanes() : base(p => p.InternalName) { }

        /// <summary>The pane shown.</summary>
        public BrowserPane ActivePane { get; internal set; }

        /// <summary>Adds a tree pane; throws on a duplicate internal name.</summary>
        public BrowserPane AddTreeBrowserPane(string Name, string InternalName, BrowserNodeDefinition TopNodeDefinition) =>
            AddUnique(InternalName, new HostBrowserPane(this, Name, InternalName, TopNodeDefinition));

        /// <summary>A new client node definition.</summary>
        public ClientBrowserNodeDefinition CreateBrowserNodeDefinition(string Label, int Id, object Icon) =>
            new HostBrowserNodeDefinition(Label, Id);

        internal void Remove(HostBrowserPane _pane)
        {
            m_items.Remove(_pane);
            if (ActivePane == _pane) ActivePane = Count > 0 ? this[1] : null;
        }
    }

    /// <summary>A browser pane.</summary>
    public class HostBrowserPane : BrowserPane
    {
        #region Fields
        private readonly HostBrowserPanes m_panes;
        #endregion

        internal HostBrowserPane(HostBrowserPanes _panes, string _name, string _internalName, BrowserNodeDefinition _top)
        {
            m_panes = _panes;
            Name = _name;
            InternalName = _internalName;
            TopNode = new HostBrowserNode(null, (HostBrowserNodeDefinition)_top);
        }

        /// <summary>Display name.</summary>
        public string Name { get; }
        /// <summary>Internal name.</summary>
        public string InternalName { get; }
        /// <summary>Top node.</summary>
        public BrowserNode TopNode { get; }
        /// <summary>Visibility of the pane's tab.</summary>
        public bool Visible { get; set; } = true;
        /// <summary>Makes it the active pane.</summary>
        public void Activate() { m_panes.ActivePane = this; }
        /// <summary>Removes the pane.</summary>
        public void Delete() { m_panes.Remove(this); }
    }

    /// <summary>A browser node.</summary>
    public class HostBrowserNode : BrowserNode
    {
        #region Fields
        private readonly HostBrowserNodes m_children = new HostBrowserNodes();
        private readonly HostBrowserNode m_parent;
        private readonly HostBrowserNodeDefinition m_definition;
        #endregion

        internal HostBrowserNode(HostBrowserNode _parent, HostBrowserNodeDefinition _definition)
        {
            m_parent = _parent;
            m_definition = _definition;
            _definition.Nodes.Add(this);
        }

        /// <summary>Its definition.</summary>
        public BrowserNodeDefinition BrowserNodeDefinition => m_definition;
        /// <summary>Child nodes.</summary>
        public BrowserNodesEnumerator BrowserNodes => m_children;
        /// <summary>Parent node, null for the top node.</summary>
        public BrowserNode Parent => m_parent;
        /// <summary>Expanded state.</summary>
        public bool Expanded { get; set; } = true;

        /// <summary>Adds a child node.</summary>
        public BrowserNode AddChild(BrowserNodeDefinition BrowserNodeDefinition)
        {
            var node = new HostBrowserNode(this, (HostBrowserNodeDefinition)BrowserNodeDefinition);
            m_children.m_items.Add(node);
            return node;
        }

        /// <summary>Removes the node and its children.</summary>
        public void Delete()
        {
            foreach (HostBrowserNode child in m_children.m_items.ToArray()) child.Delete();
            m_definition.Nodes.Remove(this);
            m_parent?.m_children.m_items.Remove(this);
        }
    }

    /// <summary>1-based list of nodes.</summary>
    public class HostBrowserNodes : HostList<BrowserNode>, BrowserNodesEnumerator
    {
    }

    /// <summary>Label and tooltip of nodes (host nodes have Id 0).</summary>
    public class HostBrowserNodeDefinition : ClientBrowserNodeDefinition
    {
        internal HostBrowserNodeDefinition(string _label, int _id) { Label = _label; Id = _id; }

        /// <summary>Label.</summary>
        public string Label { get; set; }
        /// <summary>Tooltip.</summary>
        public string ToolTipText { get; set; } = "";
        /// <summary>Client id.</summary>
        public int Id { get; }
        /// <summary>Removes the definition's nodes.</summary>
        public void Delete() { foreach (HostBrowserNode node in Nodes.ToArray()) node.Delete(); }

        internal List<HostBrowserNode> Nodes { get; } = new List<HostBrowserNode>();
    }

    #endregion

    #region Selection

    /// <summary>The document's selection.</summary>
    public class HostSelectSet : HostList<object>, SelectSet
    {
        /// <summary>Adds an object.</summary>
        public void Select(object Entity) { m_items.Add(Entity); }
        /// <summary>Empties the selection.</summary>
        public void Clear() { m_items.Clear(); }
    }

    #endregion

    #region Attributes

    /// <summary>Attribute sets of a document.</summary>
    public class HostAttributeSets : HostNamedList<AttributeSet>, AttributeSets
    {
        internal HostAttributeSets() : base(s => s.Name) { }

        /// <summary>Adds a set; throws on a duplicate name.</summary>
        public AttributeSet Add(string AttributeSetName, bool CopyWithOwner = false) =>
            AddUnique(AttributeSetName, new HostAttributeSet(this, AttributeSetName));

        internal void Remove(AttributeSet _set) { m_items.Remove(_set); }
    }

    /// <summary>A named set of attributes.</summary>
    public class HostAttributeSet : HostNamedList<Attribute>, AttributeSet
    {
        #region Fields
        private readonly HostAttributeSets m_sets;
        #endregion

        internal HostAttributeSet(HostAttributeSets _sets, string _name) : base(a => a.Name) { m_sets = _sets; Name = _name; }

        /// <summary>Set name.</summary>
        public string Name { get; }
        /// <summary>Adds an attribute; throws on a duplicate name.</summary>
        public Attribute Add(string AttributeName, ValueTypeEnum ValueType, object Value) =>
            AddUnique(AttributeName, new HostAttribute(AttributeName, ValueType, Value));
        /// <summary>Removes the set from its document.</summary>
        public void Delete() { m_sets.Remove(this); }
    }

    /// <summary>A named value.</summary>
    public class HostAttribute : Attribute
    {
        internal HostAttribute(string _name, ValueTypeEnum _type, object _value) { Name = _name; ValueType = _type; Value = _value; }

        /// <summary>Name.</summary>
        public string Name { get; }
        /// <summary>Value.</summary>
        public object Value { get; set; }
        /// <summary>Value type.</summary>
        public ValueTypeEnum ValueType { get; }
    }

    #endregion
}
