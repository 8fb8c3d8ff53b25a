// Stand-in for the CAD host's client graphics (nodes, line strips) and graphics data sets (colour and coordinate sets), stored as data.
using System;
using System.Collections.Generic;

namespace Inventor
{
    #region Client graphics

    /// <summary>Client graphics of a document.</summary>
    public class HostClientGraphicsCollection : HostNamedList<ClientGraphics>, ClientGraphicsCollection
    {
        internal HostClientGraphicsCollection() : base(g => ((HostClientGraphics)g).ClientId) { }

        /// <summary>Adds client graphics; throws on a duplicate id.</summary>
        public ClientGraphics Add(string ClientId) => AddUnique(ClientId, new HostClientGraphics(this, ClientId));

        internal void Remove(HostClientGraphics _graphics) { m_items.Remove(_graphics); }
    }

    /// <summary>A client graphics container.</summary>
    public class HostClientGraphics : ClientGraphics
    {
        #region Fields
        private readonly HostClientGraphicsCollection m_owner;
        #endregion

        internal HostClientGraphics(HostClientGraphicsCollection _owner, string _clientId) { m_owner = _owner; ClientId = _clientId; }

        /// <summary>Adds a node.</summary>
        public GraphicsNode AddNode(int NodeId)
        {
            var node = new HostGraphicsNode(this);
            Nodes.Add(node);
            return node;
        }

        /// <summary>Removes the container from its document.</summary>
        public void Delete() { m_owner.Remove(this); }

        internal string ClientId { get; }
        internal List<HostGraphicsNode> Nodes { get; } = new List<HostGraphicsNode>();
    }

    /// <summary>A graphics node.</summary>
    public class HostGraphicsNode : GraphicsNode
    {
        #region Fields
        private readonly HostClientGraphics m_owner;
        #endregion

        internal HostGraphicsNode(HostClientGraphics _owner) { m_owner = _owner; }

        /// <summary>Adds a line strip.</summary>
        public LineStripGraphics AddLineStripGraphics()
        {
            var strip = new HostLineStripGraphics();
            Strips.Add(strip);
            return strip;
        }

        /// <summary>Removes the node.</summary>
        public void Delete() { m_owner.Nodes.Remove(this); }
        /// <summary>Selectable.</summary>
        public bool Selectable { get; set; } = true;
        /// <summary>Visibility.</summary>
        public bool Visible { get; set; } = true;

        internal List<HostLineStripGraphics> Strips { get; } = new List<HostLineStripGraphics>();
    }

    /// <summary>A poly-line through a coordinate set.</summary>
    public class HostLineStripGraphics : LineStripGraphics
    {
        /// <summary>Drawn over model geometry.</summary>
        public bool BurnThrough { get; set; }
        /// <summary>Colour set.</summary>
        public GraphicsColorSet ColorSet { get; set; }
        /// <summary>Coordinate set.</summary>
        public GraphicsCoordinateSet CoordinateSet { get; set; }
        /// <summary>Line weight.</summary>
        public double LineWeight { get; set; } = 1;
    }

    #endregion

    #region Graphics data sets

    /// <summary>Graphics data sets of a document.</summary>
    public class HostGraphicsDataSetsCollection : HostNamedList<GraphicsDataSets>, GraphicsDataSetsCollection
    {
        internal HostGraphicsDataSetsCollection() : base(d => ((HostGraphicsDataSets)d).ClientId) { }

        /// <summary>Adds data sets; throws on a duplicate id.</summary>
        public GraphicsDataSets Add(string ClientId) => AddUnique(ClientId, new HostGraphicsDataSets(this, ClientId));

        internal void Remove(HostGraphicsDataSets _sets) { m_items.Remove(_sets); }
    }

    /// <summary>Colour and coordinate sets in creation order; ids are unique per kind.</summary>
    public class HostGraphicsDataSets : HostList<object>, GraphicsDataSets
    {
        #region Fields
        private readonly HostGraphicsDataSetsCollection m_owner;
        #endregion

        internal HostGraphicsDataSets(HostGraphicsDataSetsCollection _owner, string _clientId) { m_owner = _owner; ClientId = _clientId; }

        /// <summary>New colour set; throws when a colour set has that id.</summary>
        public GraphicsColorSet CreateColorSet(int Id) => Create(new HostGraphicsColorSet(this, Id));

        /// <summary>New coordinate set; throws when a coordinate set has that id.</summary>
        public GraphicsCoordinateSet CreateCoordinateSet(int Id) => Create(new HostGraphicsCoordinateSet(this, Id));

        /// <summary>Removes the container from its document.</summary>
        public void Delete() { m_owner.Remove(this); }

        internal string ClientId { get; }

        private T Create<T>(T _set) where T : HostGraphicsDataSet
        {
            if (m_items.Exists(s => s is T && ((T)s).Id == _set.Id)) throw new ArgumentException("Data set id " + _set.Id + " is in use.");
            m_items.Add(_set);
            return _set;
        }
    }

    /// <summary>A 1-based list of items in a data set container.</summary>
    public abstract class HostGraphicsDataSet
    {
        #region Fields
        private readonly HostGraphicsDataSets m_owner;
        #endregion

        internal HostGraphicsDataSet(HostGraphicsDataSets _owner, int _id) { m_owner = _owner; Id = _id; }

        /// <summary>Id within its data sets.</summary>
        public int Id { get; }
        /// <summary>Removes the set, freeing its id.</summary>
        public void Delete() { m_owner.m_items.Remove(this); }
    }

    /// <summary>1-based list of colours.</summary>
    public class HostGraphicsColorSet : HostGraphicsDataSet, GraphicsColorSet
    {
        internal HostGraphicsColorSet(HostGraphicsDataSets _owner, int _id) : base(_owner, _id) { }

        /// <summary>Number of colours.</summary>
        public int Count => Colors.Count;
        /// <summary>Inserts a colour at Index.</summary>
        public void Add(int Index, byte Red, byte Green, byte Blue) { Colors.Insert(Index - 1, System.Drawing.Color.FromArgb(Red, Green, Blue)); }
        /// <summary>Overwrites the colour at Index.</summary>
        public void PutColor(int Index, byte Red, byte Green, byte Blue) { Colors[Index - 1] = System.Drawing.Color.FromArgb(Red, Green, Blue); }

        internal List<System.Drawing.Color> Colors { get; } = new List<System.Drawing.Color>();
    }

    /// <summary>1-based list of points.</summary>
    public class HostGraphicsCoordinateSet : HostGraphicsDataSet, GraphicsCoordinateSet
    {
        internal HostGraphicsCoordinateSet(HostGraphicsDataSets _owner, int _id) : base(_owner, _id) { }

        /// <summary>Number of points.</summary>
        public int Count => Points.Count;
        /// <summary>Inserts a copy of Point at Index.</summary>
        public void Add(int Index, Point Point) { Points.Insert(Index - 1, new[] { Point.X, Point.Y, Point.Z }); }
        /// <summary>Removes the point at Index; later points renumber.</summary>
        public void Remove(int Index) { Points.RemoveAt(Index - 1); }

        internal List<double[]> Points { get; } = new List<double[]>();
    }

    #endregion
}
