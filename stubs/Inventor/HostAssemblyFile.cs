// Stand-in for the CAD host's assembly file: reads the plain text format of shared/PLAN.md into the document model and writes it back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Inventor
{
    /// <summary>Reads and writes assembly files (lengths cm, angles degrees, mass kg, inertia kg·cm²).</summary>
    public static class HostAssemblyFile
    {
        #region Fields
        /// <summary>Number of values after each keyword of a part or subassembly line.</summary>
        private static readonly Dictionary<string, int> s_keywords = new Dictionary<string, int>
        {
            { "grounded", 0 }, { "in", 1 }, { "origin", 3 }, { "axes", 6 }, { "mass", 1 }, { "com", 3 }, { "inertia", 6 }
        };
        private static readonly Dictionary<string, ObjectTypeEnum> s_kinds = new Dictionary<string, ObjectTypeEnum>
        {
            { "mate", ObjectTypeEnum.kMateConstraintObject }, { "flush", ObjectTypeEnum.kFlushConstraintObject },
            { "angle", ObjectTypeEnum.kAngleConstraintObject }, { "insert", ObjectTypeEnum.kInsertConstraintObject },
            { "tangent", ObjectTypeEnum.kTangentConstraintObject }
        };
        private static readonly Regex s_attribute = new Regex(@"^\s*attribute\s+(\S+)\s+(\S+) ?(.*)$");
        #endregion

        /// <summary>Loads _fileName with its "Model" browser pane active.</summary>
        public static HostAssemblyDocument Load(string _fileName)
        {
            string fullName = Path.GetFullPath(_fileName);
            string folder = Path.GetDirectoryName(fullName);
            var document = new HostAssemblyDocument(fullName);
            var occurrences = new Dictionary<string, HostOccurrence>();
            string[] lines = File.ReadAllLines(fullName);
            for (int n = 0; n < lines.Length; n++)
            {
                try
                {
                    Match attribute = s_attribute.Match(lines[n]);
                    if (attribute.Success)
                    {
                        string setName = attribute.Groups[1].Value;
                        AttributeSet set = document.AttributeSets.get_NameIsUsed(setName) ? document.AttributeSets[setName] : document.AttributeSets.Add(setName);
                        // Each attribute is read back as a kStringType string, whatever type it
                        // had when added, and Save writes doubles with the round-trip format so
                        // the text parses back to the same number. Inventor keeps an attribute's
                        // value type when a document is saved and reopened.
                        set.Add(attribute.Groups[2].Value, ValueTypeEnum.kStringType, Unescape(attribute.Groups[3].Value));
                        continue;
                    }
                    document.ModelLines.Add(lines[n]);
                    var tokens = new Queue<string>(lines[n].Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
                    if (tokens.Count == 0) continue;
                    string item = tokens.Dequeue();
                    if (item == "part" || item == "subassembly") ReadOccurrence(item == "part", tokens, document, occurrences, folder);
                    else if (item == "constraint") ReadConstraint(tokens, document, occurrences);
                    else throw new FormatException("unknown item '" + item + "'");
                }
                catch (Exception e) when (e is FormatException || e is KeyNotFoundException || e is InvalidOperationException || e is ArgumentException)
                {
                    throw new FormatException(fullName + "(" + (n + 1) + "): " + e.Message, e);
                }
            }
            BuildModelPane(document);
            return document;
        }

        /// <summary>Writes the document's file: its model lines as read, then its attribute sets.</summary>
        public static void Save(HostAssemblyDocument _document)
        {
            var lines = new List<string>(_document.ModelLines);
            foreach (AttributeSet set in _document.AttributeSets)
                foreach (Attribute attribute in set)
                    lines.Add("attribute " + set.Name + " " + attribute.Name + " " + Escape(
                        attribute.Value is IFormattable f ? f.ToString(attribute.Value is double ? "R" : null, CultureInfo.InvariantCulture) : Convert.ToString(attribute.Value)));
            File.WriteAllLines(_document.FullFileName, lines);
        }

        #region Reading

        private static void ReadOccurrence(bool _isPart, Queue<string> _tokens, HostAssemblyDocument _document,
            Dictionary<string, HostOccurrence> _occurrences, string _folder)
        {
            string name = _tokens.Dequeue();
            var values = new Dictionary<string, string[]>();
            while (_tokens.Count > 0)
            {
                string keyword = _tokens.Dequeue();
                values[keyword] = Enumerable.Range(0, s_keywords[keyword]).Select(i => _tokens.Dequeue()).ToArray();
            }
            HostOccurrence parent = values.ContainsKey("in") ? _occurrences[values["in"][0]] : null;
            HostDocument definitionDocument;
            if (_isPart)
            {
                var mass = new MassData { Mass = Numbers(values, "mass", 0)[0], Com = Numbers(values, "com", 0, 0, 0) };
                double[] i = Numbers(values, "inertia", 0, 0, 0, 0, 0, 0);
                mass.Inertia = new[,] { { i[0], i[3], i[5] }, { i[3], i[1], i[4] }, { i[5], i[4], i[2] } };
                definitionDocument = new HostPartDocument(Path.Combine(_folder, name + ".ipt"), mass);
            }
            else definitionDocument = new HostAssemblyDocument(Path.Combine(_folder, name + ".iam"));
            double[] origin = Numbers(values, "origin", 0, 0, 0), axes = Numbers(values, "axes", 1, 0, 0, 0, 1, 0);
            Vector x = new HostVector(axes[0], axes[1], axes[2]), y = new HostVector(axes[3], axes[4], axes[5]);
            x.Normalize();
            Vector z = x.CrossProduct(y);
            z.Normalize();
            Matrix placement = new HostMatrix();
            placement.SetCoordinateSystem(new HostPoint(origin[0], origin[1], origin[2]), x, z.CrossProduct(x), z);
            var occurrence = new HostOccurrence(name, values.ContainsKey("grounded"), definitionDocument.Definition, parent, placement);
            _occurrences.Add(name, occurrence);
            (parent != null ? parent.Definition : _document.Definition).OccurrenceList.m_items.Add(occurrence);
        }

        private static void ReadConstraint(Queue<string> _tokens, HostAssemblyDocument _document, Dictionary<string, HostOccurrence> _occurrences)
        {
            ObjectTypeEnum type = s_kinds[_tokens.Dequeue()];
            string name = _tokens.Dequeue();
            HostOccurrence occurrenceOne = ReadOccurrenceName(_tokens, _occurrences);
            object entityOne = ReadEntity(_tokens, occurrenceOne);
            HostOccurrence occurrenceTwo = ReadOccurrenceName(_tokens, _occurrences);
            object entityTwo = ReadEntity(_tokens, occurrenceTwo);
            double value = 0;
            if (_tokens.Count > 0)
            {
                string keyword = _tokens.Dequeue();
                value = Number(_tokens.Dequeue()) * (keyword == "angle" ? Math.PI / 180 : 1);
                if (keyword != "angle" && keyword != "offset" || _tokens.Count > 0) throw new FormatException("unexpected '" + keyword + "'");
            }
            _document.Definition.ConstraintList.m_items.Add(new HostConstraint(type, name, occurrenceOne, entityOne, occurrenceTwo, entityTwo, value));
        }

        private static HostOccurrence ReadOccurrenceName(Queue<string> _tokens, Dictionary<string, HostOccurrence> _occurrences)
        {
            string name = _tokens.Dequeue();
            return name == "-" ? null : _occurrences[name];
        }

        private static object ReadEntity(Queue<string> _tokens, HostOccurrence _occurrence)
        {
            string kind = _tokens.Dequeue();
            int count = HostEntity.Layouts[kind].Sum(slot => slot == 's' ? 1 : 3);
            return HostEntity.Create(kind, Enumerable.Range(0, count).Select(i => Number(_tokens.Dequeue())).ToArray(), _occurrence);
        }

        private static double[] Numbers(Dictionary<string, string[]> _values, string _keyword, params double[] _default) =>
            _values.ContainsKey(_keyword) ? _values[_keyword].Select(Number).ToArray() : _default;

        private static double Number(string _text) => double.Parse(_text, NumberStyles.Float, CultureInfo.InvariantCulture);

        #endregion

        /// <summary>Fills the "Model" pane: the occurrences (sub-assembly children below theirs), then a "Constraints" folder.</summary>
        private static void BuildModelPane(HostAssemblyDocument _document)
        {
            BrowserPanes panes = _document.BrowserPanes;
            BrowserPane model = panes.AddTreeBrowserPane("Model", "AmBrowserArrangement",
                panes.CreateBrowserNodeDefinition(Path.GetFileName(_document.FullFileName), 0, null));
            AddOccurrenceNodes(panes, model.TopNode, _document.Definition.OccurrenceList);
            BrowserNode constraints = model.TopNode.AddChild(panes.CreateBrowserNodeDefinition("Constraints", 0, null));
            foreach (AssemblyConstraint constraint in _document.Definition.ConstraintList)
                constraints.AddChild(panes.CreateBrowserNodeDefinition(constraint.Name, 0, null));
            model.Activate();
        }

        private static void AddOccurrenceNodes(BrowserPanes _panes, BrowserNode _parent, HostOccurrences _occurrences)
        {
            foreach (HostOccurrence occurrence in _occurrences)
                AddOccurrenceNodes(_panes, _parent.AddChild(_panes.CreateBrowserNodeDefinition(occurrence.Name, 0, null)), occurrence.Definition.OccurrenceList);
        }

        private static string Escape(string _value) => _value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");

        private static string Unescape(string _value) =>
            Regex.Replace(_value, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value);
    }
}
