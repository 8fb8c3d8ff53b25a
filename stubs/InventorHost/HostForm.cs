// Stand-in for the CAD host's main window: environment and command buttons, the active browser pane, the view and a File menu.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Inventor;

namespace InventorHost
{
    /// <summary>The host window; it polls the host twice a second and rebuilds what changed.</summary>
    public class HostForm : Form
    {
        #region Fields
        private readonly HostApplication m_host;
        private readonly FlowLayoutPanel m_environmentBar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly FlowLayoutPanel m_commandBar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly TreeView m_tree = new TreeView { Dock = DockStyle.Left, Width = 260, ShowNodeToolTips = true, HideSelection = false };
        private readonly PictureBox m_view = new PictureBox { Dock = DockStyle.Fill };
        private string m_environmentKey, m_commandKey, m_treeKey;
        #endregion

        /// <summary>The window of _host.</summary>
        public HostForm(HostApplication _host)
        {
            m_host = _host;
            Text = "Inventor host stand-in";
            Size = new Size(1200, 800);
            var menu = new MenuStrip();
            var file = new ToolStripMenuItem("File");
            file.DropDownItems.Add("Save", null, (s, e) => m_host.SaveDocument());
            file.DropDownItems.Add("Close", null, (s, e) => { m_host.CloseDocument(); m_view.Invalidate(); });
            menu.Items.Add(file);
            Controls.AddRange(new Control[] { m_view, m_tree, m_commandBar, m_environmentBar, menu });
            MainMenuStrip = menu;
            m_view.Paint += (s, e) => m_host.Render(e.Graphics, m_view.ClientSize);
            m_view.Resize += (s, e) => m_view.Invalidate();
            m_host.ViewUpdated += (s, e) => { if (IsHandleCreated) BeginInvoke((Action)m_view.Invalidate); };
            m_tree.AfterSelect += (s, e) => { if (e.Action != TreeViewAction.Unknown) m_host.SelectNode((BrowserNode)e.Node.Tag); };
            m_tree.NodeMouseClick += (s, e) => { if (e.Button == MouseButtons.Right) ShowContextMenu(e.Node, e.Location); };
            FormClosing += (s, e) => { if (m_host.ActiveDocument != null) m_host.CloseDocument(); };
            // The window polls, so changes to environments, buttons or the browser show up at the
            // next half-second tick or after a click made here, not at once as in Inventor.
            var timer = new Timer { Interval = 500, Enabled = true };
            timer.Tick += (s, e) => RefreshWindow();
            RefreshWindow();
        }

        /// <summary>Rebuilds the environment row, the command buttons and the tree where they changed.</summary>
        private void RefreshWindow()
        {
            UserInterfaceManager ui = m_host.UserInterfaceManager;
            var environments = new List<Inventor.Environment> { ui.Environments["AMxAssemblyEnvironment"] };
            environments.AddRange(ui.ParallelEnvironments.Cast<Inventor.Environment>());
            Rebuild(m_environmentBar, ref m_environmentKey, environments.Select(env => new Button
            {
                Text = env.DisplayName, AutoSize = true, Tag = env.InternalName,
                Font = new Font(Font, env == ui.ActiveEnvironment ? FontStyle.Bold : FontStyle.Regular)
            }), b => m_host.ActivateEnvironment((string)b.Tag), ui.ActiveEnvironment.InternalName);
            // Commands form one flat row of buttons, with no ribbon tabs or panels as Inventor
            // arranges them.
            Rebuild(m_commandBar, ref m_commandKey, m_host.GetVisibleButtons().Select(d => new Button
            {
                Text = d.DisplayName, AutoSize = true, Tag = d.InternalName, Enabled = d.Enabled
            }), b => m_host.ExecuteCommand((string)b.Tag), "");
            var document = (Document)m_host.ActiveDocument;
            BrowserPane pane = document?.BrowserPanes.ActivePane;
            string treeKey = pane == null ? "" : pane.InternalName + Describe(pane.TopNode);
            if (treeKey == m_treeKey) return;
            m_treeKey = treeKey;
            m_tree.Nodes.Clear();
            // Only the active pane is shown, with no way to switch to the document's other browser
            // panes as Inventor offers.
            if (pane != null) m_tree.Nodes.Add(ToTreeNode(pane.TopNode));
            m_tree.ExpandAll();
        }

        private void Rebuild(FlowLayoutPanel _panel, ref string _key, IEnumerable<Button> _buttons, Action<Button> _click, string _extraKey)
        {
            List<Button> buttons = _buttons.ToList();
            string key = _extraKey + string.Join("|", buttons.Select(b => b.Tag + ":" + b.Text + b.Enabled));
            if (key == _key) return;
            _key = key;
            _panel.Controls.Clear();
            foreach (Button button in buttons)
            {
                button.Click += (s, e) => { _click(button); RefreshWindow(); };
                _panel.Controls.Add(button);
            }
        }

        private static string Describe(BrowserNode _node) =>
            "(" + _node.BrowserNodeDefinition.Label + "/" + _node.BrowserNodeDefinition.ToolTipText +
            string.Concat(_node.BrowserNodes.Cast<BrowserNode>().Select(Describe)) + ")";

        private static TreeNode ToTreeNode(BrowserNode _node)
        {
            var treeNode = new TreeNode(_node.BrowserNodeDefinition.Label,
                _node.BrowserNodes.Cast<BrowserNode>().Select(ToTreeNode).ToArray()) { Tag = _node, ToolTipText = _node.BrowserNodeDefinition.ToolTipText };
            return treeNode;
        }

        private void ShowContextMenu(TreeNode _treeNode, System.Drawing.Point _location)
        {
            m_tree.SelectedNode = _treeNode;
            var menu = new ContextMenuStrip();
            foreach (ButtonDefinition button in m_host.ShowContextMenu((BrowserNode)_treeNode.Tag))
                menu.Items.Add(button.DisplayName, null, (s, e) => { button.Execute(); RefreshWindow(); }).Enabled = button.Enabled;
            if (menu.Items.Count > 0) menu.Show(m_tree, _location);
        }
    }
}
