using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Resources;

using Inventor;
using Microsoft.Win32;

namespace INMotion2010Project
{
    public abstract partial class InventorButton
    {
        #region instance vars

        /// <summary>
        /// Reference to the Inventor Application object.
        /// </summary>
        protected static Inventor.Application m_inventorApplication;
        /// <summary>
        /// Reference to Inventor ControlDefinition object associated with
        /// this class.
        /// </summary>
        protected ButtonDefinition m_buttonDefinition;

        /// <summary>
        /// Client specific GUID string.
        /// </summary>
        protected static string m_clientId;

        /// <summary>
        /// WinForm handle for command dialog.
        /// </summary>
        protected static WindowsWrapperForForm m_windowsWrapperForForm;

        /// <summary>
        /// One entry per open assembly, matched by the document's full file name; shared by every
        /// button, so it must be created by InstantiateMotionClassList before any lookup.
        /// </summary>
        protected static List<MotionSessionClass> m_motionSessionClassList;

        /// <summary>
        /// Set per button from the shared list; it is reassigned on each execute, so it can point
        /// at the session of a different document than the last one shown.
        /// </summary>
        protected MotionSessionClass m_motionSessionClass;

        /// <summary>
        /// Reference to button's event delegates.
        /// </summary>
        private ButtonDefinitionSink_OnExecuteEventHandler ButtonDefinition_OnExecuteEventDelegate = null;
        #endregion


        #region Properties

        public static Inventor.Application InventorApplication
        {
            get { return m_inventorApplication; }
            set { m_inventorApplication = value; }
        }

        public ButtonDefinition ButtonDefinition
        {
            get {return m_buttonDefinition;}
        }

        public static string ClientId
        {
            get { return m_clientId; }
            set { m_clientId = value; }
        }

        public static WindowsWrapperForForm WindowsWrapperForForm
        {
            get { return m_windowsWrapperForForm; }
            set { m_windowsWrapperForForm = value; }
        }

        public static List<MotionSessionClass> MotionSessionClassList
        {
            get { return m_motionSessionClassList; }
            set { m_motionSessionClassList = value; }
        }

        public MotionSessionClass MotionSessionClass
        {
            get { return m_motionSessionClass; }
        }

        #endregion

        // If the command is executed, this method is called.
        protected abstract void ButtonDefinition_OnExecute(NameValueMap context);

        public static void InstantiateMotionClassList()
        {
            m_motionSessionClassList = new List<MotionSessionClass>();
        }

        public void SetMotionSessionClass()
        {
            m_motionSessionClass = GetMotionSessionClass();
        }

        /// <summary>
        /// This gets the MotionSessionClass classs based on the filepath of 
        /// the Inventor assembly document.
        /// </summary>
        /// <returns></returns>
        public static MotionSessionClass GetMotionSessionClass()
        {
            // The cast throws if the active document is not an assembly, and a null active
            // document fails on the file name read below.
            AssemblyDocument invAssyDoc = (AssemblyDocument)m_inventorApplication.ActiveDocument;
            MotionSessionClass motionSessionClass = null;
            // No break: if two entries share a file name, the last one in the list wins. Null is
            // returned when no session matches, and callers dereference the result without
            // checking.
            foreach (MotionSessionClass m in m_motionSessionClassList)
            {
                if (m.DocumentName == invAssyDoc.FullFileName)
                {
                    motionSessionClass = m;
                }
            }
            return motionSessionClass;
        }

        /// <summary>
        /// This removes the CADSM session and removes the motion session class from the collection.
        /// </summary>
        /// <param name="_motionSessionClass"></param>
        public static void RemoveMotionSessionClass(MotionSessionClass _motionSessionClass)
        {
            // Only a session that still holds a CADSM instance is quit; the entry is removed from
            // the list either way.
            if (_motionSessionClass.CADSMClass != null)
            {
                _motionSessionClass.QuitCADSM();
            }
            m_motionSessionClassList.Remove(_motionSessionClass);
        }

        /// <summary>
        /// This method opens up the windows form with modal set to false.
        /// </summary>
        /// <param name="_cmdDlg"></param>
        protected void ShowCommandDialog(Form _cmdDlg)
        {
            if (_cmdDlg != null)
            {
                // Show is non-modal, so this method returns at once and the dialog stays open
                // alongside the Inventor window, owned by the wrapper handle.
                _cmdDlg.Activate();
                _cmdDlg.ShowInTaskbar = false;
                _cmdDlg.Show(m_windowsWrapperForForm);
            }
        }

        /// <summary>
        /// This method opens up the windows form with modal set to true.
        /// </summary>
        /// <param name="_cmdDlg"></param>
        protected void ShowCommandDialogModal(Form _cmdDlg)
        {
            if (_cmdDlg != null)
            {
                _cmdDlg.Activate();
                _cmdDlg.ShowInTaskbar = false;
                // ShowDialog blocks until the dialog closes, so the caller can read DialogResult
                // right after this returns.
                _cmdDlg.ShowDialog(m_windowsWrapperForForm);
            }
        }

        public ConstraintClass GetCurrentConstraintClassOfSelectedNode()
        {
            AssemblyDocument invAssyDoc = (AssemblyDocument)m_inventorApplication.ActiveDocument;
            ConstraintClass constraintClass = null;

            SelectSet selectSet = invAssyDoc.SelectSet;
            // The select set is 1-based; an empty selection throws here, and a selected item that
            // is not a browser node definition fails the cast.
            BrowserNodeDefinition selectedNodeDefinition = (BrowserNodeDefinition)selectSet[1];
            m_motionSessionClass = GetMotionSessionClass();
            // Matching is by browser label, so two constraints sharing a label resolve to the last
            // one; null is returned when none match.
            foreach (ConstraintClass d in m_motionSessionClass.ConstraintClassList)
            {
                if (d.BrowserNode.BrowserNodeDefinition.Label == selectedNodeDefinition.Label)
                {
                    constraintClass = d;
                }
            }
            return constraintClass;
        }

        private static SplashScreenCmdDlg m_splashForm = null;
        private static Thread m_splashThread;

        /// <summary>
        /// This is a specific method for the thread.
        /// </summary>
        private static void SplashForm()
        {
            m_splashForm = null;
            m_splashForm = new SplashScreenCmdDlg();
            m_splashForm.ShowInTaskbar = false;
            // Runs on its own thread, so this modal loop does not block the add-in; it ends only
            // when the thread is aborted or the dialog closes itself. The form is disposed either
            // way.
            try
            {
                m_splashForm.ShowDialog(WindowsWrapperForForm);
            }
            finally
            {
                m_splashForm.Dispose();
            }
        }

        /// <summary>
        /// This closes the splash form and stops the thread.
        /// </summary>
        public static void SplashFormClose()
        {
            // Throws if SplashFormStart has not run first, since the thread field is still null.
            m_splashThread.Abort();
            // Blocks the calling thread for two seconds after the abort request.
            System.Threading.Thread.Sleep(2000);
        }

        /// <summary>
        /// This method runs the splash form in a new thread.
        /// </summary>
        public static void SplashFormStart()
        {
            m_splashThread = null;
            m_splashThread = new Thread(new ThreadStart(InventorButton.SplashForm));
            m_splashThread.Start();
        }

        public static string GetAVIDir()
        {
            string aviDir = "";
            aviDir = "C:\\INMotionAVI";
            try
            {
                RegistryKey regKeyInventorAddin = Registry.LocalMachine;
                regKeyInventorAddin = regKeyInventorAddin.OpenSubKey("SOFTWARE\\INMotion2010");
                if (regKeyInventorAddin != null)
                {
                    // A registry key without an InstallDir value throws here, and the catch then
                    // creates and returns the fallback folder.
                    aviDir = regKeyInventorAddin.GetValue("InstallDir").ToString() + "\\INMotionAVI";
                    regKeyInventorAddin.Close();
                    // A missing install-based folder is not created; the fallback path is used and
                    // created instead.
                    if (System.IO.Directory.Exists(aviDir) == false)
                    {
                        aviDir = "C:\\INMotionAVI";
                        System.IO.Directory.CreateDirectory(aviDir);
                    }
                }
                else
                {
                    System.IO.Directory.CreateDirectory(aviDir);
                }
            }
            catch 
            {
                System.IO.Directory.CreateDirectory(aviDir);
            }
            return aviDir;
        }

        public static string GetInstallDir()
        {
            // Returns an empty string when the key or the value is missing, so callers must handle
            // an empty path.
            string installDir = "";
            try
            {
                RegistryKey regKeyInventorAddin = Registry.LocalMachine;
                regKeyInventorAddin = regKeyInventorAddin.OpenSubKey("SOFTWARE\\INMotion2010");
                if (regKeyInventorAddin != null)
                {
                    installDir = regKeyInventorAddin.GetValue("InstallDir").ToString();
                    regKeyInventorAddin.Close();
                }
            }
            catch
            {
            }
            return installDir;
        }

        /// <summary>
        /// A method call to delete both the exe directory and avi file directory.
        /// </summary>
        public static void DeleteAVIDirectories()
        {   
            string aviDir = GetAVIDir();
            try{
                // Only subfolders are deleted; files directly in the folder stay. Each failed
                // delete is ignored so the rest still run.
                string[] subDirectories = System.IO.Directory.GetDirectories(aviDir); //C:\INMotionAVI
                for (int i = 0; i < subDirectories.Length; i++)
                {
                    try{
                        System.IO.Directory.Delete(subDirectories[i], true);
                    }
                    catch{
                    }
                }
            }
            catch{
            }
        }

        public static bool ValidatePositiveFloatInput(string input)
        {
            try
            {
                // Parsing uses the current culture, so the decimal separator the user must type
                // depends on the Windows locale; an empty or null string returns false.
                float value = float.Parse(input);
                // Zero is rejected. So is NaN, since every comparison with NaN is false.
                if (!(value > 0.0)) return false;
            }
            catch
            {
                return false;
            }
            return true;
        }

        public static bool ValidateFloatInput(string input)
        {
            try
            {
                float value = float.Parse(input);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public static bool ValidateNonNegativeFloatInput(string input)
        {
            try
            {
                float value = float.Parse(input);
                // Zero is accepted here, unlike ValidatePositiveFloatInput; NaN is not.
                if (!(value >= 0)) return false;
            }
            catch
            {
                return false;
            }
            return true;
        }

        public static double ConvertDegreeToRadians( double _degree) {
            // For example, 90 degrees gives about 1.5708 radians.
            return _degree * (Math.PI/180.0);
        }

        public static string GetValidString(double _input) {
            // The invariant culture always writes a period as the decimal separator, so the solver
            // gets "0.5" even on a comma locale.
            string valueString = _input.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (valueString.Contains(",")) valueString.Replace(",", ".");
            return valueString;
        }

        public static string GetINMotionVersion()
        {
            return "1.0";
        }
    }
}
