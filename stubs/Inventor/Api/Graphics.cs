// Stand-in for the CAD host's client graphics and graphics data set interfaces (namespace Inventor).
using System.Collections;

namespace Inventor
{
    /// <summary>Client graphics of a document, by name.</summary>
    public interface ClientGraphicsCollection : IEnumerable
    {
        /// <summary>Number of client graphics.</summary>
        int Count { get; }
        /// <summary>Client graphics by 1-based index or id; throws when missing.</summary>
        ClientGraphics this[object IndexOrClientId] { get; }
        /// <summary>Adds client graphics; throws on a duplicate id.</summary>
        ClientGraphics Add(string ClientId);
    }

    /// <summary>A client graphics container.</summary>
    public interface ClientGraphics
    {
        /// <summary>Adds a node.</summary>
        GraphicsNode AddNode(int NodeId);
        /// <summary>Removes the container from its document.</summary>
        void Delete();
    }

    /// <summary>A graphics node.</summary>
    public interface GraphicsNode
    {
        /// <summary>Adds a line strip.</summary>
        LineStripGraphics AddLineStripGraphics();
        /// <summary>Removes the node.</summary>
        void Delete();
        /// <summary>Selectable.</summary>
        bool Selectable { get; set; }
        /// <summary>Visibility of all its primitives.</summary>
        bool Visible { get; set; }
    }

    /// <summary>A poly-line through a coordinate set.</summary>
    public interface LineStripGraphics
    {
        /// <summary>Drawn over model geometry.</summary>
        bool BurnThrough { get; set; }
        /// <summary>Colour (colour 1 is used).</summary>
        GraphicsColorSet ColorSet { get; set; }
        /// <summary>Points of the strip.</summary>
        GraphicsCoordinateSet CoordinateSet { get; set; }
        /// <summary>Line weight.</summary>
        double LineWeight { get; set; }
    }

    /// <summary>Graphics data sets of a document, by name.</summary>
    public interface GraphicsDataSetsCollection : IEnumerable
    {
        /// <summary>Number of data sets.</summary>
        int Count { get; }
        /// <summary>Data sets by 1-based index or id; throws when missing.</summary>
        GraphicsDataSets this[object IndexOrClientId] { get; }
        /// <summary>Adds data sets; throws on a duplicate id.</summary>
        GraphicsDataSets Add(string ClientId);
    }

    /// <summary>Colour and coordinate sets, enumerated mixed in creation order.</summary>
    public interface GraphicsDataSets : IEnumerable
    {
        /// <summary>Number of sets.</summary>
        int Count { get; }
        /// <summary>1-based item (GraphicsColorSet or GraphicsCoordinateSet).</summary>
        object this[int Index] { get; }
        /// <summary>New colour set; throws when a colour set has that id.</summary>
        GraphicsColorSet CreateColorSet(int Id);
        /// <summary>New coordinate set; throws when a coordinate set has that id.</summary>
        GraphicsCoordinateSet CreateCoordinateSet(int Id);
        /// <summary>Removes the container from its document.</summary>
        void Delete();
    }

    /// <summary>1-based list of colours.</summary>
    public interface GraphicsColorSet
    {
        /// <summary>Id within its data sets.</summary>
        int Id { get; }
        /// <summary>Number of colours.</summary>
        int Count { get; }
        /// <summary>Inserts a colour at the 1-based Index.</summary>
        void Add(int Index, byte Red, byte Green, byte Blue);
        /// <summary>Overwrites the colour at Index.</summary>
        void PutColor(int Index, byte Red, byte Green, byte Blue);
        /// <summary>Removes the set, freeing its id.</summary>
        void Delete();
    }

    /// <summary>1-based list of points.</summary>
    public interface GraphicsCoordinateSet
    {
        /// <summary>Id within its data sets.</summary>
        int Id { get; }
        /// <summary>Number of points.</summary>
        int Count { get; }
        /// <summary>Inserts a point at the 1-based Index.</summary>
        void Add(int Index, Point Point);
        /// <summary>Removes the point at Index; later points renumber.</summary>
        void Remove(int Index);
        /// <summary>Removes the set, freeing its id.</summary>
        void Delete();
    }
}
