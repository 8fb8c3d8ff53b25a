// Stand-in for the CAD host's event sources: application, user interface and user input events, raised by the host driver.
namespace Inventor
{
    /// <summary>Application events.</summary>
    public class HostApplicationEvents : ApplicationEvents
    {
        /// <summary>A document becomes active.</summary>
        public event ApplicationEventsSink_OnActivateDocumentEventHandler OnActivateDocument;
        /// <summary>A new object is being edited.</summary>
        public event ApplicationEventsSink_OnNewEditObjectEventHandler OnNewEditObject;
        /// <summary>A document is released.</summary>
        public event ApplicationEventsSink_OnTerminateDocumentEventHandler OnTerminateDocument;
        /// <summary>A document is closed.</summary>
        public event ApplicationEventsSink_OnCloseDocumentEventHandler OnCloseDocument;
        /// <summary>A document is saved.</summary>
        public event ApplicationEventsSink_OnSaveDocumentEventHandler OnSaveDocument;

        internal void RaiseActivateDocument(_Document _document, EventTimingEnum _timing) =>
            OnActivateDocument?.Invoke(_document, _timing, new HostNameValueMap(), out _);

        internal void RaiseNewEditObject(object _editObject, EventTimingEnum _timing) =>
            OnNewEditObject?.Invoke(_editObject, _timing, new HostNameValueMap("ActiveDocument", _editObject), out _);

        internal void RaiseTerminateDocument(Document _document, EventTimingEnum _timing) =>
            OnTerminateDocument?.Invoke(_document, _document.FullFileName, _timing, new HostNameValueMap(), out _);

        internal void RaiseCloseDocument(Document _document, EventTimingEnum _timing) =>
            OnCloseDocument?.Invoke(_document, _document.FullFileName, _timing, new HostNameValueMap(), out _);

        internal void RaiseSaveDocument(_Document _document, EventTimingEnum _timing) =>
            OnSaveDocument?.Invoke(_document, _timing, new HostNameValueMap(), out _);
    }

    #pragma warning disable 67 // the reset events are for subscribers; this host does not reset its interface
    /// <summary>User interface events.</summary>
    public class HostUserInterfaceEvents : UserInterfaceEvents
    {
        /// <summary>Command bars are reset (not raised by this host).</summary>
        public event UserInterfaceEventsSink_OnResetCommandBarsEventHandler OnResetCommandBars;
        /// <summary>The ribbon is reset (not raised by this host).</summary>
        public event UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler OnResetRibbonInterface;
        /// <summary>Environments are reset (not raised by this host).</summary>
        public event UserInterfaceEventsSink_OnResetEnvironmentsEventHandler OnResetEnvironments;
        /// <summary>The active environment changes.</summary>
        public event UserInterfaceEventsSink_OnEnvironmentChangeEventHandler OnEnvironmentChange;

        internal void RaiseEnvironmentChange(Environment _environment, EnvironmentStateEnum _state, EventTimingEnum _timing) =>
            OnEnvironmentChange?.Invoke(_environment, _state, _timing, new HostNameValueMap(), out _);
    }

    #pragma warning restore 67

    /// <summary>User input events.</summary>
    public class HostUserInputEvents : UserInputEvents
    {
        /// <summary>A context menu is about to show.</summary>
        public event UserInputEventsSink_OnContextMenuEventHandler OnContextMenu;

        internal void RaiseContextMenu(SelectionDeviceEnum _device, CommandBar _commandBar) =>
            OnContextMenu?.Invoke(_device, new HostNameValueMap(), _commandBar);
    }
}
