// Stand-in for the CAD host itself: the application object and the host-side driver used by the host window and tests.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Inventor
{
    /// <summary>The stand-in host application and its driver (what the host window does).</summary>
    public class HostApplication : Application
    {
        #region Fields
        private readonly HostApplicationEvents m_applicationEvents = new HostApplicationEvents();
        private readonly HostUserInterfaceManager m_userInterfaceManager;
        private readonly HostView m_view;
        private HostAssemblyDocument m_document;
        private System.Windows.Forms.Form m_mainFrame;
        private int m_mainFrameHandle;
        #endregion

        /// <summary>A host with no document, in the assembly environment.</summary>
        public HostApplication(UserInterfaceStyleEnum _style = UserInterfaceStyleEnum.kRibbonInterface)
        {
            m_userInterfaceManager = new HostUserInterfaceManager(this, _style);
            m_view = new HostView(this);
        }

        #region Application members
        /// <summary>The open assembly, null when none.</summary>
        public _Document ActiveDocument => m_document;
        /// <summary>The view.</summary>
        public View ActiveView => m_view;
        /// <summary>Command manager.</summary>
        public CommandManager CommandManager { get; } = new HostCommandManager();
        /// <summary>Handle of the host window, 0 when none is shown.</summary>
        public int MainFrameHWND => m_mainFrame == null || m_mainFrame.IsDisposed ? 0 : m_mainFrameHandle;
        /// <summary>Transaction manager.</summary>
        public TransactionManager TransactionManager { get; } = new HostTransactionManager();
        /// <summary>Transient geometry factory.</summary>
        public TransientGeometry TransientGeometry { get; } = new HostTransientGeometry();
        /// <summary>User interface manager.</summary>
        public UserInterfaceManager UserInterfaceManager => m_userInterfaceManager;
        /// <summary>Application events.</summary>
        public ApplicationEvents ApplicationEvents => m_applicationEvents;
        #endregion

        #region Driver
        /// <summary>Raised by View.Update.</summary>
        public event EventHandler ViewUpdated;

        /// <summary>The host window, once shown (gives MainFrameHWND).</summary>
        public System.Windows.Forms.Form MainFrame
        {
            set { m_mainFrame = value; m_mainFrameHandle = (int)value.Handle; }
        }

        /// <summary>Loads the file and makes it the active document (OnActivateDocument, then OnNewEditObject, each kBefore and kAfter).</summary>
        public AssemblyDocument OpenAssembly(string _fileName)
        {
            HostAssemblyDocument document = HostAssemblyFile.Load(_fileName);
            m_applicationEvents.RaiseActivateDocument(document, EventTimingEnum.kBefore);
            m_document = document;
            m_applicationEvents.RaiseActivateDocument(document, EventTimingEnum.kAfter);
            m_applicationEvents.RaiseNewEditObject(document, EventTimingEnum.kBefore);
            m_applicationEvents.RaiseNewEditObject(document, EventTimingEnum.kAfter);
            return document;
        }

        /// <summary>Switches the active environment; for each timing (kBefore, kAfter) the new one is activated, then the old one suspended.</summary>
        public void ActivateEnvironment(string _internalName)
        {
            Environment environment = m_userInterfaceManager.Environments[_internalName];
            Environment old = m_userInterfaceManager.ActiveEnvironment;
            if (environment == old) return;
            var events = (HostUserInterfaceEvents)m_userInterfaceManager.UserInterfaceEvents;
            events.RaiseEnvironmentChange(environment, EnvironmentStateEnum.kActivateEnvironment, EventTimingEnum.kBefore);
            events.RaiseEnvironmentChange(old, EnvironmentStateEnum.kSuspendEnvironment, EventTimingEnum.kBefore);
            m_userInterfaceManager.ActiveEnvironment = environment;
            events.RaiseEnvironmentChange(environment, EnvironmentStateEnum.kActivateEnvironment, EventTimingEnum.kAfter);
            events.RaiseEnvironmentChange(old, EnvironmentStateEnum.kSuspendEnvironment, EventTimingEnum.kAfter);
        }

        /// <summary>Buttons of the active environment's visible ribbon panels (ribbon) or command bars (classic), less its disabled commands.</summary>
        public List<ButtonDefinition> GetVisibleButtons() => m_userInterfaceManager.VisibleButtons();

        /// <summary>Executes the button definition of that internal name.</summary>
        public void ExecuteCommand(string _internalName) { ((ButtonDefinition)CommandManager.ControlDefinitions[_internalName]).Execute(); }

        /// <summary>Makes the node's definition the document's only selection.</summary>
        public void SelectNode(BrowserNode _node)
        {
            m_document.SelectSet.Clear();
            m_document.SelectSet.Select(_node.BrowserNodeDefinition);
        }

        /// <summary>Selects the node and returns the buttons that OnContextMenu handlers add, in order.</summary>
        public List<ButtonDefinition> ShowContextMenu(BrowserNode _node)
        {
            SelectNode(_node);
            var menu = new HostCommandBar("", "HostContextMenu");
            ((HostUserInputEvents)CommandManager.UserInputEvents).RaiseContextMenu(SelectionDeviceEnum.kBrowserSelection, menu);
            return menu.Buttons.Cast<ButtonDefinition>().ToList();
        }

        /// <summary>Writes the assembly file with its attribute sets, between OnSaveDocument kBefore and kAfter.</summary>
        public void SaveDocument()
        {
            m_applicationEvents.RaiseSaveDocument(m_document, EventTimingEnum.kBefore);
            HostAssemblyFile.Save(m_document);
            m_applicationEvents.RaiseSaveDocument(m_document, EventTimingEnum.kAfter);
        }

        /// <summary>Returns to the assembly environment and closes the document (OnCloseDocument and OnTerminateDocument).</summary>
        public void CloseDocument()
        {
            ActivateEnvironment("AMxAssemblyEnvironment");
            HostAssemblyDocument document = m_document;
            m_applicationEvents.RaiseCloseDocument(document, EventTimingEnum.kBefore);
            m_applicationEvents.RaiseTerminateDocument(document, EventTimingEnum.kBefore);
            m_document = null;
            m_applicationEvents.RaiseTerminateDocument(document, EventTimingEnum.kAfter);
            m_applicationEvents.RaiseCloseDocument(document, EventTimingEnum.kAfter);
        }

        /// <summary>Draws the view into _graphics of _size.</summary>
        public void Render(System.Drawing.Graphics _graphics, System.Drawing.Size _size) { m_view.Draw(_graphics, _size); }
        #endregion

        internal void RaiseViewUpdated() { ViewUpdated?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>A picture wrapping an image, for icons.</summary>
    public class PictureDisp : IPictureDisp
    {
        /// <summary>Wraps _image.</summary>
        public PictureDisp(System.Drawing.Image _image) { Image = _image; }
        /// <summary>The image.</summary>
        public System.Drawing.Image Image { get; }
    }
}
