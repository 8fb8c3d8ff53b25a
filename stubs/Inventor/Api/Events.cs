// Stand-in for the CAD host's event sources, delegates and event enums (namespace Inventor).
namespace Inventor
{
    /// <summary>Before or after the host's action.</summary>
    public enum EventTimingEnum
    {
        /// <summary>Before.</summary>
        kBefore,
        /// <summary>After.</summary>
        kAfter
    }

    /// <summary>What a handler did with an event.</summary>
    public enum HandlingCodeEnum
    {
        /// <summary>Host goes on.</summary>
        kEventNotHandled,
        /// <summary>Handled.</summary>
        kEventHandled,
        /// <summary>Cancelled.</summary>
        kEventCanceled
    }

    /// <summary>OnActivateDocument handler.</summary>
    public delegate void ApplicationEventsSink_OnActivateDocumentEventHandler(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    /// <summary>OnNewEditObject handler.</summary>
    public delegate void ApplicationEventsSink_OnNewEditObjectEventHandler(object EditObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    /// <summary>OnTerminateDocument handler.</summary>
    public delegate void ApplicationEventsSink_OnTerminateDocumentEventHandler(_Document DocumentObject, string FullDocumentName, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    /// <summary>OnCloseDocument handler.</summary>
    public delegate void ApplicationEventsSink_OnCloseDocumentEventHandler(_Document DocumentObject, string FullDocumentName, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    /// <summary>OnSaveDocument handler.</summary>
    public delegate void ApplicationEventsSink_OnSaveDocumentEventHandler(_Document DocumentObject, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    /// <summary>OnResetCommandBars handler.</summary>
    public delegate void UserInterfaceEventsSink_OnResetCommandBarsEventHandler(ObjectsEnumerator CommandBars, NameValueMap Context);
    /// <summary>OnResetRibbonInterface handler.</summary>
    public delegate void UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler(NameValueMap Context);
    /// <summary>OnResetEnvironments handler.</summary>
    public delegate void UserInterfaceEventsSink_OnResetEnvironmentsEventHandler(ObjectsEnumerator Environments, NameValueMap Context);
    /// <summary>OnEnvironmentChange handler.</summary>
    public delegate void UserInterfaceEventsSink_OnEnvironmentChangeEventHandler(Environment Environment, EnvironmentStateEnum EnvironmentState, EventTimingEnum BeforeOrAfter, NameValueMap Context, out HandlingCodeEnum HandlingCode);
    /// <summary>OnContextMenu handler: adds buttons to CommandBar.</summary>
    public delegate void UserInputEventsSink_OnContextMenuEventHandler(SelectionDeviceEnum SelectionDevice, NameValueMap AdditionalInfo, CommandBar CommandBar);
    /// <summary>ButtonDefinition.OnExecute handler.</summary>
    public delegate void ButtonDefinitionSink_OnExecuteEventHandler(NameValueMap Context);

    /// <summary>Application events.</summary>
    public interface ApplicationEvents
    {
        /// <summary>A document becomes active.</summary>
        event ApplicationEventsSink_OnActivateDocumentEventHandler OnActivateDocument;
        /// <summary>A new object is being edited.</summary>
        event ApplicationEventsSink_OnNewEditObjectEventHandler OnNewEditObject;
        /// <summary>A document is released.</summary>
        event ApplicationEventsSink_OnTerminateDocumentEventHandler OnTerminateDocument;
        /// <summary>A document is closed.</summary>
        event ApplicationEventsSink_OnCloseDocumentEventHandler OnCloseDocument;
        /// <summary>A document is saved.</summary>
        event ApplicationEventsSink_OnSaveDocumentEventHandler OnSaveDocument;
    }

    /// <summary>User interface events.</summary>
    public interface UserInterfaceEvents
    {
        /// <summary>Command bars are reset.</summary>
        event UserInterfaceEventsSink_OnResetCommandBarsEventHandler OnResetCommandBars;
        /// <summary>The ribbon is reset.</summary>
        event UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler OnResetRibbonInterface;
        /// <summary>Environments are reset.</summary>
        event UserInterfaceEventsSink_OnResetEnvironmentsEventHandler OnResetEnvironments;
        /// <summary>The active environment changes.</summary>
        event UserInterfaceEventsSink_OnEnvironmentChangeEventHandler OnEnvironmentChange;
    }

    /// <summary>User input events.</summary>
    public interface UserInputEvents
    {
        /// <summary>A context menu is about to show.</summary>
        event UserInputEventsSink_OnContextMenuEventHandler OnContextMenu;
    }
}
