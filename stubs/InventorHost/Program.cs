// Stand-in for the CAD host program: opens an assembly file, loads the add-in by path and shows the host window.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Inventor;

namespace InventorHost
{
    /// <summary>InventorHost.exe ASSEMBLY_FILE.</summary>
    public static class Program
    {
        /// <summary>Opens the assembly, activates the add-in found beside the program (if any), runs the window, then deactivates the add-in.</summary>
        [STAThread]
        public static void Main(string[] _args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            var host = new HostApplication();
            // The window exists before the add-in loads: its dialogs take it as their owner.
            var window = new HostForm(host);
            host.MainFrame = window;
            if (_args.Length > 0) host.OpenAssembly(_args[0]);
            string addInPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "INMotion2010Addin.dll");
            ApplicationAddInServer addIn = null;
            if (File.Exists(addInPath))
            {
                Type server = Assembly.LoadFrom(addInPath).GetTypes().First(t => typeof(ApplicationAddInServer).IsAssignableFrom(t) && !t.IsAbstract);
                addIn = (ApplicationAddInServer)Activator.CreateInstance(server);
                addIn.Activate(new AddInSite(host), true);
            }
            System.Windows.Forms.Application.Run(window);
            addIn?.Deactivate();
        }
    }

    /// <summary>What the host hands to the add-in.</summary>
    public class AddInSite : ApplicationAddInSite
    {
        /// <summary>A site for _application.</summary>
        public AddInSite(Inventor.Application _application) { Application = _application; }
        /// <summary>The host application.</summary>
        public Inventor.Application Application { get; }
    }
}
