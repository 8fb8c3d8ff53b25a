// Stand-in for the CAD host's command, environment, ribbon and command bar interfaces (namespace Inventor).
using System.Collections;

namespace Inventor
{
    #region Enums

    /// <summary>How a button shows its text.</summary>
    public enum ButtonDisplayEnum
    {
        /// <summary>Text in learning mode.</summary>
        kDisplayTextInLearningMode,
        /// <summary>Always text.</summary>
        kAlwaysDisplayText,
        /// <summary>Icon only.</summary>
        kNoTextWithIcon
    }

    /// <summary>Classification of a command.</summary>
    public enum CommandTypesEnum
    {
        /// <summary>Changes shape.</summary>
        kShapeEditCmdType,
        /// <summary>Queries only.</summary>
        kQueryOnlyCmdType,
        /// <summary>Changes no shape.</summary>
        kNonShapeEditCmdType
    }

    /// <summary>Kinds of command bar.</summary>
    public enum CommandBarTypeEnum
    {
        /// <summary>Regular bar.</summary>
        kRegularCommandBar
    }

    /// <summary>User interface styles.</summary>
    public enum UserInterfaceStyleEnum
    {
        /// <summary>Menus and command bars.</summary>
        kClassicInterface,
        /// <summary>Ribbon.</summary>
        kRibbonInterface
    }

    /// <summary>States of an environment change.</summary>
    public enum EnvironmentStateEnum
    {
        /// <summary>Becomes active.</summary>
        kActivateEnvironment,
        /// <summary>Stops being active.</summary>
        kSuspendEnvironment
    }

    /// <summary>Where a context menu was asked for.</summary>
    public enum SelectionDeviceEnum
    {
        /// <summary>Graphics window.</summary>
        kGraphicsWindowSelection,
        /// <summary>Browser.</summary>
        kBrowserSelection
    }

    #endregion

    #region Commands

    /// <summary>Named values passed with events.</summary>
    public interface NameValueMap
    {
        /// <summary>Number of values.</summary>
        int Count { get; }
        /// <summary>Value by name; throws when missing.</summary>
        object get_Value(string Name);
    }

    /// <summary>1-based list of objects.</summary>
    public interface ObjectsEnumerator : IEnumerable
    {
        /// <summary>Number of objects.</summary>
        int Count { get; }
        /// <summary>1-based item.</summary>
        object this[int Index] { get; }
    }

    /// <summary>Picture handle (icons).</summary>
    public interface IPictureDisp
    {
    }

    /// <summary>Command manager.</summary>
    public interface CommandManager
    {
        /// <summary>All control definitions.</summary>
        ControlDefinitions ControlDefinitions { get; }
        /// <summary>Command categories.</summary>
        CommandCategories CommandCategories { get; }
        /// <summary>User input events.</summary>
        UserInputEvents UserInputEvents { get; }
    }

    /// <summary>A command.</summary>
    public interface ControlDefinition
    {
        /// <summary>Internal name.</summary>
        string InternalName { get; }
        /// <summary>Display name.</summary>
        string DisplayName { get; }
        /// <summary>Enabled state.</summary>
        bool Enabled { get; set; }
    }

    /// <summary>A button command.</summary>
    public interface ButtonDefinition : ControlDefinition
    {
        /// <summary>Raised when the button is executed.</summary>
        event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;
        /// <summary>Executes the button (raises OnExecute).</summary>
        void Execute();
        /// <summary>Pressed state.</summary>
        bool Pressed { get; set; }
        /// <summary>Description.</summary>
        string DescriptionText { get; }
        /// <summary>Tooltip.</summary>
        string ToolTipText { get; }
    }

    /// <summary>All control definitions, by 1-based index or internal name.</summary>
    public interface ControlDefinitions : IEnumerable
    {
        /// <summary>Number of definitions.</summary>
        int Count { get; }
        /// <summary>Definition by 1-based index or internal name; throws when missing.</summary>
        ControlDefinition this[object IndexOrInternalName] { get; }
        /// <summary>Creates a button definition; throws on a duplicate internal name.</summary>
        ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName, CommandTypesEnum Classification, object ClientId,
            string DescriptionText, string ToolTipText, object StandardIcon, object LargeIcon, ButtonDisplayEnum ButtonDisplay);
    }

    /// <summary>A list of control definitions.</summary>
    public interface ControlDefinitionsList : IEnumerable
    {
        /// <summary>Number of definitions.</summary>
        int Count { get; }
        /// <summary>Adds a definition.</summary>
        void Add(ControlDefinition ControlDefinition);
    }

    /// <summary>Command categories.</summary>
    public interface CommandCategories : IEnumerable
    {
        /// <summary>Number of categories.</summary>
        int Count { get; }
    }

    /// <summary>A command category.</summary>
    public interface CommandCategory
    {
        /// <summary>Internal name.</summary>
        string InternalName { get; }
    }

    #endregion

    #region Command bars

    /// <summary>Command bars, by 1-based index or internal name.</summary>
    public interface CommandBars : IEnumerable
    {
        /// <summary>Number of bars.</summary>
        int Count { get; }
        /// <summary>Bar by 1-based index or internal name; throws when missing.</summary>
        CommandBar this[object IndexOrInternalName] { get; }
        /// <summary>Adds a bar; throws on a duplicate internal name.</summary>
        CommandBar Add(string DisplayName, string InternalName, CommandBarTypeEnum BarType = CommandBarTypeEnum.kRegularCommandBar, object ClientId = null);
    }

    /// <summary>A command bar or menu.</summary>
    public interface CommandBar
    {
        /// <summary>Internal name.</summary>
        string InternalName { get; }
        /// <summary>Display name.</summary>
        string DisplayName { get; }
        /// <summary>Its controls.</summary>
        CommandBarControls Controls { get; }
    }

    /// <summary>Controls of a command bar.</summary>
    public interface CommandBarControls : IEnumerable
    {
        /// <summary>Number of controls.</summary>
        int Count { get; }
        /// <summary>Adds a button (before the 1-based index Before when given).</summary>
        object AddButton(ButtonDefinition ButtonDefinition, object Before = null);
    }

    /// <summary>List of command bars of a panel bar.</summary>
    public interface CommandBarList : IEnumerable
    {
        /// <summary>Number of bars.</summary>
        int Count { get; }
        /// <summary>Adds a bar.</summary>
        void Add(CommandBar CommandBar);
    }

    /// <summary>The panel bar of an environment (classic style).</summary>
    public interface PanelBarObject
    {
        /// <summary>Bars listed in the panel bar.</summary>
        CommandBarList CommandBarList { get; }
        /// <summary>Bar shown by default.</summary>
        CommandBar DefaultCommandBar { get; set; }
    }

    #endregion

    #region Environments

    /// <summary>A user interface environment.</summary>
    public interface Environment
    {
        /// <summary>Internal name.</summary>
        string InternalName { get; }
        /// <summary>Display name.</summary>
        string DisplayName { get; }
        /// <summary>Its PanelBarObject.</summary>
        object PanelBar { get; }
        /// <summary>Menu bar.</summary>
        CommandBar DefaultMenuBar { get; set; }
        /// <summary>Tool bar.</summary>
        CommandBar DefaultToolBar { get; set; }
        /// <summary>string[] of ribbon tab internal names shown in this environment.</summary>
        object AdditionalVisibleRibbonTabs { get; set; }
        /// <summary>Internal name of the tab active on entry.</summary>
        string DefaultRibbonTab { get; set; }
        /// <summary>Commands disabled in this environment.</summary>
        ControlDefinitionsList DisabledCommandList { get; }
        /// <summary>Removes the environment.</summary>
        void Delete();
    }

    /// <summary>All environments, by 1-based index or internal name.</summary>
    public interface Environments : IEnumerable
    {
        /// <summary>Number of environments.</summary>
        int Count { get; }
        /// <summary>Environment by 1-based index or internal name; throws when missing.</summary>
        Environment this[object IndexOrInternalName] { get; }
        /// <summary>Adds an environment and a control definition of the same internal name; throws on a duplicate.</summary>
        Environment Add(string DisplayName, string InternalName, object ClientId = null, object StandardIcon = null, object LargeIcon = null);
    }

    /// <summary>A 1-based list of environments.</summary>
    public interface EnvironmentList : IEnumerable
    {
        /// <summary>Number of environments.</summary>
        int Count { get; }
        /// <summary>1-based item.</summary>
        Environment this[int Index] { get; }
        /// <summary>Appends an environment.</summary>
        void Add(Environment Environment);
        /// <summary>Removes the 1-based entry; later entries shift down.</summary>
        void Remove(int Index);
    }

    #endregion

    #region Ribbons

    /// <summary>Ribbons by name ("Assembly").</summary>
    public interface Ribbons : IEnumerable
    {
        /// <summary>Number of ribbons.</summary>
        int Count { get; }
        /// <summary>Ribbon by 1-based index or name; throws when missing.</summary>
        Ribbon this[object IndexOrName] { get; }
    }

    /// <summary>A ribbon.</summary>
    public interface Ribbon
    {
        /// <summary>Internal name.</summary>
        string InternalName { get; }
        /// <summary>Its tabs.</summary>
        RibbonTabs RibbonTabs { get; }
    }

    /// <summary>Tabs of a ribbon.</summary>
    public interface RibbonTabs : IEnumerable
    {
        /// <summary>Number of tabs.</summary>
        int Count { get; }
        /// <summary>Tab by 1-based index or internal name; null when missing.</summary>
        RibbonTab this[object IndexOrInternalName] { get; }
        /// <summary>Adds a tab; throws on a duplicate internal name.</summary>
        RibbonTab Add(string DisplayName, string InternalName, object ClientId, string TargetTab = "", bool InsertBeforeTargetTab = false, bool Contextual = false);
    }

    /// <summary>A ribbon tab.</summary>
    public interface RibbonTab
    {
        /// <summary>Internal name.</summary>
        string InternalName { get; }
        /// <summary>Display name.</summary>
        string DisplayName { get; }
        /// <summary>True when it is the selected tab of the active environment.</summary>
        bool Active { get; }
        /// <summary>Its panels.</summary>
        RibbonPanels RibbonPanels { get; }
    }

    /// <summary>Panels of a tab.</summary>
    public interface RibbonPanels : IEnumerable
    {
        /// <summary>Number of panels.</summary>
        int Count { get; }
        /// <summary>Adds a panel; throws on a duplicate internal name.</summary>
        RibbonPanel Add(string DisplayName, string InternalName, object ClientId, string TargetPanel = "", bool InsertBeforeTargetPanel = false);
    }

    /// <summary>A ribbon panel.</summary>
    public interface RibbonPanel
    {
        /// <summary>Internal name.</summary>
        string InternalName { get; }
        /// <summary>Display name.</summary>
        string DisplayName { get; }
        /// <summary>Its controls.</summary>
        CommandControls CommandControls { get; }
    }

    /// <summary>Controls of a ribbon panel.</summary>
    public interface CommandControls : IEnumerable
    {
        /// <summary>Number of controls.</summary>
        int Count { get; }
        /// <summary>Adds a button.</summary>
        object AddButton(ButtonDefinition ButtonDefinition, bool UseLargeIcon = false, bool ShowText = true, string TargetControlInternalName = "", bool InsertBeforeTargetControl = false);
    }

    /// <summary>User interface manager.</summary>
    public interface UserInterfaceManager
    {
        /// <summary>The active environment.</summary>
        Environment ActiveEnvironment { get; }
        /// <summary>Command bars.</summary>
        CommandBars CommandBars { get; }
        /// <summary>Environments.</summary>
        Environments Environments { get; }
        /// <summary>Interface style.</summary>
        UserInterfaceStyleEnum InterfaceStyle { get; }
        /// <summary>Environments offered beside the assembly environment.</summary>
        EnvironmentList ParallelEnvironments { get; }
        /// <summary>Ribbons.</summary>
        Ribbons Ribbons { get; }
        /// <summary>User interface events.</summary>
        UserInterfaceEvents UserInterfaceEvents { get; }
    }

    #endregion
}
