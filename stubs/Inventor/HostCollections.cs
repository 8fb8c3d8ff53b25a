// Stand-in for the CAD host's collection objects: 1-based lists, lists by name and name/value maps.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Inventor
{
    /// <summary>A 1-based list.</summary>
    public class HostList<T> : IEnumerable
    {
        #region Fields
        internal readonly List<T> m_items = new List<T>();
        #endregion

        /// <summary>Number of items.</summary>
        public int Count => m_items.Count;

        /// <summary>1-based item.</summary>
        public T this[int Index] => m_items[Index - 1];

        /// <summary>Enumerates the items in order.</summary>
        public IEnumerator GetEnumerator() => m_items.GetEnumerator();
    }

    /// <summary>A 1-based list whose items are also found by name; a missing name throws.</summary>
    public class HostNamedList<T> : HostList<T> where T : class
    {
        #region Fields
        private readonly Func<T, string> m_nameOf;
        #endregion

        internal HostNamedList(Func<T, string> _nameOf) { m_nameOf = _nameOf; }

        /// <summary>Item by 1-based index or name.</summary>
        public T this[object IndexOrName]
        {
            get
            {
                T item = Find(IndexOrName);
                if (item == null) throw new ArgumentException("No item '" + IndexOrName + "'.");
                return item;
            }
        }

        /// <summary>True when an item has that name.</summary>
        public bool get_NameIsUsed(string _name) => Find(_name) != null;

        internal T Find(object _indexOrName)
        {
            if (_indexOrName is int index) return index >= 1 && index <= m_items.Count ? m_items[index - 1] : null;
            return m_items.Find(i => m_nameOf(i) == (string)_indexOrName);
        }

        internal T AddUnique(string _name, T _item)
        {
            if (Find(_name) != null) throw new ArgumentException("'" + _name + "' already exists.");
            m_items.Add(_item);
            return _item;
        }
    }

    /// <summary>Named values passed with events.</summary>
    public class HostNameValueMap : NameValueMap
    {
        #region Fields
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
        #endregion

        /// <summary>A map of name/value pairs given in turn.</summary>
        public HostNameValueMap(params object[] _pairs)
        {
            for (int i = 0; i + 1 < _pairs.Length; i += 2) m_values[(string)_pairs[i]] = _pairs[i + 1];
        }

        /// <summary>Number of values.</summary>
        public int Count => m_values.Count;

        /// <summary>Value by name; throws when missing.</summary>
        public object get_Value(string Name) => m_values[Name];
    }

    /// <summary>1-based list of objects handed to event handlers.</summary>
    public class HostObjects : HostList<object>, ObjectsEnumerator
    {
        internal HostObjects(IEnumerable _items) { foreach (object item in _items) m_items.Add(item); }
    }
}
