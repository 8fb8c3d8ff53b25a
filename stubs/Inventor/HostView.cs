// Stand-in for the CAD host's graphics view, transactions and plain renderer (oblique projection of occurrence origins and client graphics line strips).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Inventor
{
    /// <summary>The view: Update repaints the host window, SaveAsBitmap writes the same drawing to a file.</summary>
    public class HostView : View
    {
        #region Fields
        /// <summary>Oblique projection: z recedes at 45° with half scale.</summary>
        private static readonly double s_receding = 0.5 * Math.Sqrt(0.5);
        private readonly HostApplication m_host;
        private HostAssemblyDocument m_fittedDocument;
        private RectangleF m_fit;
        #endregion

        internal HostView(HostApplication _host) { m_host = _host; }

        /// <summary>Width in pixels of saved images.</summary>
        public int Width => 800;
        /// <summary>Height in pixels of saved images.</summary>
        public int Height => 600;

        /// <summary>Raises HostApplication.ViewUpdated.</summary>
        public void Update() { m_host.RaiseViewUpdated(); }

        /// <summary>Writes the drawing as PNG (".png") or BMP (otherwise).</summary>
        public void SaveAsBitmap(string FullFileName, int Width, int Height)
        {
            using (var bitmap = new Bitmap(Width, Height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap)) Draw(graphics, new Size(Width, Height));
                // Only a ".png" name gets PNG data; any other extension, ".jpg" included, gets BMP
                // data, whereas Inventor chooses the image format from the extension.
                bitmap.Save(FullFileName, Path.GetExtension(FullFileName).ToLowerInvariant() == ".png" ? ImageFormat.Png : ImageFormat.Bmp);
            }
        }

        /// <summary>Draws each occurrence's origin axes and name and every client graphics line strip, fitted to the assembly.</summary>
        internal void Draw(Graphics _graphics, Size _size)
        {
            _graphics.Clear(Color.White);
            var document = (HostAssemblyDocument)m_host.ActiveDocument;
            if (document == null) return;
            if (m_fittedDocument != document) Fit(document);
            float scale = Math.Min(_size.Width / m_fit.Width, _size.Height / m_fit.Height);
            Func<double[], PointF> toScreen = p =>
            {
                PointF q = Project(p);
                return new PointF(_size.Width / 2f + (q.X - (m_fit.Left + m_fit.Width / 2)) * scale, _size.Height / 2f - (q.Y - (m_fit.Top + m_fit.Height / 2)) * scale);
            };
            DrawGraphics(_graphics, document.Definition.ClientGraphicsCollection, new HostMatrix(), toScreen);
            float axis = 0.06f * Math.Max(m_fit.Width, m_fit.Height);
            // Occurrences appear only as red, green and blue origin axes with their name, and no
            // part geometry is drawn; Inventor shows the parts' own geometry and no name labels.
            using (var font = new Font(FontFamily.GenericSansSerif, 9))
                foreach (HostOccurrence occurrence in AllOccurrences(document.Definition).Where(o => o.Visible))
                {
                    Matrix placement = occurrence.Transformation;
                    DrawGraphics(_graphics, occurrence.Definition.ClientGraphicsCollection, placement, toScreen);
                    double[] origin = ((HostMatrix)placement).Apply(new double[3], 1);
                    Color[] colors = { Color.Red, Color.Green, Color.Blue };
                    for (int i = 0; i < 3; i++)
                        using (var pen = new Pen(colors[i]))
                        {
                            double[] tip = new double[3];
                            tip[i] = axis;
                            _graphics.DrawLine(pen, toScreen(origin), toScreen(((HostMatrix)placement).Apply(tip, 1)));
                        }
                    _graphics.DrawString(occurrence.Name, font, Brushes.Black, toScreen(origin));
                }
        }

        private static void DrawGraphics(Graphics _graphics, ClientGraphicsCollection _collection, Matrix _placement, Func<double[], PointF> _toScreen)
        {
            foreach (HostClientGraphics clientGraphics in _collection)
                foreach (HostGraphicsNode node in clientGraphics.Nodes.Where(n => n.Visible))
                    foreach (HostLineStripGraphics strip in node.Strips.Where(s => s.CoordinateSet != null))
                    {
                        List<double[]> points = ((HostGraphicsCoordinateSet)strip.CoordinateSet).Points;
                        var colorSet = (HostGraphicsColorSet)strip.ColorSet;
                        if (points.Count < 2) continue;
                        // A strip takes one pen colour from the first entry of its colour set, so
                        // per-item or per-vertex colours set through Inventor's colour binding all
                        // show as that one colour here.
                        using (var pen = new Pen(colorSet != null && colorSet.Count > 0 ? colorSet.Colors[0] : Color.Black, (float)Math.Max(1, strip.LineWeight)))
                            _graphics.DrawLines(pen, points.Select(p => _toScreen(((HostMatrix)_placement).Apply(p, 1))).ToArray());
                    }
        }

        /// <summary>Fits the projection to the occurrence origins, centres of mass and constraint entity points at the current pose.</summary>
        private void Fit(HostAssemblyDocument _document)
        {
            var points = new List<double[]> { new double[3] };
            foreach (HostOccurrence occurrence in AllOccurrences(_document.Definition))
            {
                points.Add(((HostMatrix)occurrence.Transformation).Apply(new double[3], 1));
                points.Add(((HostPoint)occurrence.MassProperties.CenterOfMass).ToArray());
            }
            foreach (AssemblyConstraint constraint in _document.Definition.ConstraintList)
                points.AddRange(new[] { constraint.EntityOne, constraint.EntityTwo }.Cast<HostEntity>().SelectMany(e => e.Points()));
            PointF[] projected = points.Select(Project).ToArray();
            float left = projected.Min(p => p.X), right = projected.Max(p => p.X), bottom = projected.Min(p => p.Y), top = projected.Max(p => p.Y);
            float size = Math.Max(10, Math.Max(right - left, top - bottom)) * 1.4f;
            m_fit = new RectangleF((left + right - size) / 2, (bottom + top - size) / 2, size, size);
            m_fittedDocument = _document;
        }

        /// <summary>
        /// The projection is a fixed oblique one with no camera, so the rotation, zoom or
        /// perspective that Inventor's view camera applies has no effect here.
        /// </summary>
        private static PointF Project(double[] _p) => new PointF((float)(_p[0] - s_receding * _p[2]), (float)(_p[1] - s_receding * _p[2]));

        private static IEnumerable<HostOccurrence> AllOccurrences(HostComponentDefinition _definition) =>
            _definition.OccurrenceList.m_items.Cast<HostOccurrence>().SelectMany(o => new[] { o }.Concat(AllOccurrences(o.Definition)));
    }

    /// <summary>Transaction manager; transactions are plain markers.</summary>
    public class HostTransactionManager : TransactionManager
    {
        /// <summary>Starts a transaction.</summary>
        public Transaction StartTransaction(_Document Document, string DisplayName) => new HostTransaction();
    }

    /// <summary>An open transaction.</summary>
    public class HostTransaction : Transaction
    {
        /// <summary>Ends it.</summary>
        public void End() { }
    }
}
