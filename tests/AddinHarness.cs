using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Inventor;
using INMotion2010Addin;
using INMotion2010Project;
using Xunit;

// The add-in keeps its session list and host application in statics, and Windows Forms is
// single-threaded: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace INMotion2010.Tests
{
    /// <summary>
    /// Starts the host stand-in on a copy of a sample assembly and loads the add-in behind the licence
    /// check, as PLAN.md says tests do: LoadINMotionAddin is called by reflection, then the host side is
    /// driven as its window does.
    /// </summary>
    public sealed class AddinHarness : IDisposable
    {
        #region Data
        /// <summary>Internal name of the IN-Motion environment.</summary>
        public const string Environment = "INxMotionEnvironment";
        /// <summary>Prefix of every button's internal name.</summary>
        public const string Command = "INMotion2010:StandardAddInServer:";

        private readonly string m_folder;
        #endregion

        #region Constructor
        /// <summary>Opens a copy of the sample, loads the add-in and, if asked, enters IN-Motion.</summary>
        public AddinHarness(string _sample, bool _enter = true,
            UserInterfaceStyleEnum _style = UserInterfaceStyleEnum.kRibbonInterface)
        {
            m_folder = Path.Combine(Path.GetTempPath(), "inmotion-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_folder);
            FileName = Path.Combine(m_folder, _sample);
            System.IO.File.Copy(Path.Combine(SampleFolder, _sample), FileName);
            Application = new HostApplication(_style);
            // The host's window exists before add-ins load: dialogs take it as their owner.
            Application.MainFrame = new Form();
            Document = Application.OpenAssembly(FileName);
            Server = new StandardAddInServer();
            typeof(StandardAddInServer).GetMethod("LoadINMotionAddin", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Server, new object[] { new InventorHost.AddInSite(Application), true });
            if (_enter)
            {
                Application.ActivateEnvironment(Environment);
                WaitForSplash();
            }
        }
        #endregion

        #region Properties
        /// <summary>Folder of the host example's sample assemblies.</summary>
        public static string SampleFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(AddinHarness).Assembly.Location), "samples"); }
        }
        public HostApplication Application { get; private set; }
        public AssemblyDocument Document { get; private set; }
        public StandardAddInServer Server { get; private set; }
        public string FileName { get; private set; }
        /// <summary>The session of the open assembly, as the buttons find it.</summary>
        public MotionSessionClass Session
        {
            get { return InventorButton.GetMotionSessionClass(); }
        }
        #endregion

        #region Host side
        /// <summary>Every node of the active browser pane, depth first.</summary>
        public List<BrowserNode> Nodes()
        {
            List<BrowserNode> nodes = new List<BrowserNode>();
            AddNodes(Document.BrowserPanes.ActivePane.TopNode, nodes);
            return nodes;
        }
        private static void AddNodes(BrowserNode _node, List<BrowserNode> _nodes)
        {
            _nodes.Add(_node);
            foreach (BrowserNode child in _node.BrowserNodes)
            {
                AddNodes(child, _nodes);
            }
        }
        /// <summary>The first node of the active pane with this label.</summary>
        public BrowserNode Node(string _label)
        {
            return Nodes().First(n => n.BrowserNodeDefinition.Label == _label);
        }
        /// <summary>Selects a node and executes a button, as the context menu does.</summary>
        public void Execute(BrowserNode _node, string _button)
        {
            if (_node != null)
            {
                Application.SelectNode(_node);
            }
            Application.ExecuteCommand(Command + _button);
        }
        /// <summary>
        /// Runs an action that opens a modal window and answers each new window with the given action
        /// from a timer on the same thread, so that no run waits for a click. Forms of other threads (the
        /// splash) are left alone: under Mono, reading them from here can crash the test host.
        /// </summary>
        public static void Answer(Action _action, Action<Form> _answer)
        {
            List<Form> before = System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!before.Contains(form) && !form.InvokeRequired && form.Visible)
                        {
                            before.Add(form);
                            _answer(form);
                        }
                    }
                };
                timer.Start();
                _action();
            }
        }
        /// <summary>Processes window messages until the condition holds or the time runs out.</summary>
        public static bool Pump(Func<bool> _until, int _milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(_milliseconds);
            while (!_until())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }
        /// <summary>Finds a control of an open form by name.</summary>
        public static T Control<T>(Form _form, string _name) where T : System.Windows.Forms.Control
        {
            return (T)_form.Controls.Find(_name, true).First();
        }
        #endregion

        #region IDisposable
        /// <summary>Leaves the environment, closes the document and removes the copy.</summary>
        public void Dispose()
        {
            foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
            if (Application.ActiveDocument != null)
            {
                Application.CloseDocument();
            }
            try { Directory.Delete(m_folder, true); } catch (IOException) { }
        }
        #endregion

        #region Splash
        /// <summary>
        /// Waits (at most 5 s) for the splash that entering IN-Motion shows on its own thread to close
        /// itself: under Mono, drawing on two threads at once crashes the test host.
        /// </summary>
        public static void WaitForSplash()
        {
            ((System.Threading.Thread)typeof(InventorButton).GetField("m_splashThread", BindingFlags.NonPublic | BindingFlags.Static)
                .GetValue(null))?.Join(5000);
        }
        #endregion
    }
}
