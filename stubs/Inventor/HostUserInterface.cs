// Stand-in for the CAD host's user interface: command manager, button definitions, command bars, environments and ribbons.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Inventor
{
    #region Commands

    /// <summary>Command manager.</summary>
    public class HostCommandManager : CommandManager
    {
        /// <summary>All control definitions.</summary>
        public ControlDefinitions ControlDefinitions { get; } = new HostControlDefinitions();
        /// <summary>Command categories (none in this host).</summary>
        public CommandCategories CommandCategories { get; } = new HostCommandCategories();
        /// <summary>User input events.</summary>
        public UserInputEvents UserInputEvents { get; } = new HostUserInputEvents();
    }

    /// <summary>Command categories.</summary>
    public class HostCommandCategories : HostList<CommandCategory>, CommandCategories
    {
    }

    /// <summary>All control definitions.</summary>
    public class HostControlDefinitions : HostNamedList<ControlDefinition>, ControlDefinitions
    {
        internal HostControlDefinitions() : base(d => d.InternalName) { }

        /// <summary>Creates a button definition; throws on a duplicate internal name.</summary>
        public ButtonDefinition AddButtonDefinition(string DisplayName, string InternalName, CommandTypesEnum Classification, object ClientId,
            string DescriptionText, string ToolTipText, object StandardIcon, object LargeIcon, ButtonDisplayEnum ButtonDisplay) =>
            (ButtonDefinition)AddUnique(InternalName, new HostButtonDefinition(DisplayName, InternalName, DescriptionText, ToolTipText));

        internal void Remove(string _internalName) { m_items.RemoveAll(d => d.InternalName == _internalName); }
    }

    /// <summary>A button command.</summary>
    public class HostButtonDefinition : ButtonDefinition
    {
        internal HostButtonDefinition(string _displayName, string _internalName, string _description, string _toolTip)
        {
            DisplayName = _displayName;
            InternalName = _internalName;
            DescriptionText = _description;
            ToolTipText = _toolTip;
        }

        /// <summary>Raised by Execute.</summary>
        public event ButtonDefinitionSink_OnExecuteEventHandler OnExecute;
        /// <summary>Internal name.</summary>
        public string InternalName { get; }
        /// <summary>Display name.</summary>
        public string DisplayName { get; }
        /// <summary>Enabled state.</summary>
        public bool Enabled { get; set; } = true;
        /// <summary>Pressed state.</summary>
        public bool Pressed { get; set; }
        /// <summary>Description.</summary>
        public string DescriptionText { get; }
        /// <summary>Tooltip.</summary>
        public string ToolTipText { get; }
        /// <summary>Raises OnExecute.</summary>
        public void Execute() { OnExecute?.Invoke(new HostNameValueMap()); }
    }

    /// <summary>A list of control definitions.</summary>
    public class HostControlDefinitionsList : HostList<ControlDefinition>, ControlDefinitionsList
    {
        /// <summary>Adds a definition.</summary>
        public void Add(ControlDefinition ControlDefinition) { m_items.Add(ControlDefinition); }
    }

    #endregion

    #region Command bars

    /// <summary>Command bars.</summary>
    public class HostCommandBars : HostNamedList<CommandBar>, CommandBars
    {
        internal HostCommandBars() : base(b => b.InternalName) { }

        /// <summary>Adds a bar; throws on a duplicate internal name.</summary>
        public CommandBar Add(string DisplayName, string InternalName, CommandBarTypeEnum BarType = CommandBarTypeEnum.kRegularCommandBar, object ClientId = null) =>
            AddUnique(InternalName, new HostCommandBar(DisplayName, InternalName));
    }

    /// <summary>A command bar or menu.</summary>
    public class HostCommandBar : CommandBar
    {
        /// <summary>An empty bar.</summary>
        public HostCommandBar(string _displayName, string _internalName) { DisplayName = _displayName; InternalName = _internalName; }

        /// <summary>Internal name.</summary>
        public string InternalName { get; }
        /// <summary>Display name.</summary>
        public string DisplayName { get; }
        /// <summary>Its controls.</summary>
        public CommandBarControls Controls => Buttons;

        internal HostButtonList Buttons { get; } = new HostButtonList();
    }

    /// <summary>Buttons of a command bar or ribbon panel.</summary>
    public class HostButtonList : HostList<ButtonDefinition>, CommandBarControls, CommandControls
    {
        /// <summary>Adds a button, before the 1-based index Before when given.</summary>
        public object AddButton(ButtonDefinition ButtonDefinition, object Before = null)
        {
            m_items.Insert(Before is int i ? i - 1 : m_items.Count, ButtonDefinition);
            return ButtonDefinition;
        }

        /// <summary>Adds a button to a ribbon panel, before or after the target control when given.</summary>
        public object AddButton(ButtonDefinition ButtonDefinition, bool UseLargeIcon = false, bool ShowText = true,
            string TargetControlInternalName = "", bool InsertBeforeTargetControl = false)
        {
            int target = m_items.FindIndex(b => b.InternalName == TargetControlInternalName);
            return AddButton(ButtonDefinition, target < 0 ? (object)null : target + (InsertBeforeTargetControl ? 1 : 2));
        }
    }

    /// <summary>Command bars of a panel bar.</summary>
    public class HostCommandBarList : HostList<CommandBar>, CommandBarList
    {
        /// <summary>Adds a bar.</summary>
        public void Add(CommandBar CommandBar) { m_items.Add(CommandBar); }
    }

    /// <summary>The panel bar of an environment.</summary>
    public class HostPanelBar : PanelBarObject
    {
        /// <summary>Bars listed in the panel bar.</summary>
        public CommandBarList CommandBarList { get; } = new HostCommandBarList();
        /// <summary>Bar shown by default.</summary>
        public CommandBar DefaultCommandBar { get; set; }
    }

    #endregion

    #region Environments

    /// <summary>A user interface environment.</summary>
    public class HostEnvironment : Environment
    {
        #region Fields
        private readonly HostUserInterfaceManager m_manager;
        #endregion

        internal HostEnvironment(HostUserInterfaceManager _manager, string _displayName, string _internalName)
        {
            m_manager = _manager;
            DisplayName = _displayName;
            InternalName = _internalName;
        }

        /// <summary>Internal name.</summary>
        public string InternalName { get; }
        /// <summary>Display name.</summary>
        public string DisplayName { get; }
        /// <summary>Its HostPanelBar.</summary>
        public object PanelBar { get; } = new HostPanelBar();
        /// <summary>Menu bar.</summary>
        public CommandBar DefaultMenuBar { get; set; }
        /// <summary>Tool bar.</summary>
        public CommandBar DefaultToolBar { get; set; }
        /// <summary>string[] of tab internal names shown in this environment.</summary>
        public object AdditionalVisibleRibbonTabs { get; set; } = new string[0];
        /// <summary>Tab selected on entry.</summary>
        public string DefaultRibbonTab { get; set; } = "";
        /// <summary>Commands disabled here.</summary>
        public ControlDefinitionsList DisabledCommandList { get; } = new HostControlDefinitionsList();
        /// <summary>Removes the environment, its parallel entry and its control definition.</summary>
        public void Delete() { m_manager.Remove(this); }
    }

    /// <summary>All environments.</summary>
    public class HostEnvironments : HostNamedList<Environment>, Environments
    {
        #region Fields
        private readonly HostUserInterfaceManager m_manager;
        #endregion

        internal HostEnvironments(HostUserInterfaceManager _manager) : base(e => e.InternalName) { m_manager = _manager; }

        /// <summary>Adds an environment and a button definition of the same internal name that enters it; throws on a duplicate.</summary>
        public Environment Add(string DisplayName, string InternalName, object ClientId = null, object StandardIcon = null, object LargeIcon = null)
        {
            var environment = (HostEnvironment)AddUnique(InternalName, new HostEnvironment(m_manager, DisplayName, InternalName));
            var button = new HostButtonDefinition(DisplayName, InternalName, DisplayName, DisplayName);
            button.OnExecute += _context => m_manager.Host.ActivateEnvironment(InternalName);
            ((HostControlDefinitions)m_manager.Host.CommandManager.ControlDefinitions).AddUnique(InternalName, button);
            return environment;
        }
    }

    /// <summary>1-based list of environments.</summary>
    public class HostEnvironmentList : HostList<Environment>, EnvironmentList
    {
        /// <summary>Appends an environment.</summary>
        public void Add(Environment Environment) { m_items.Add(Environment); }
        /// <summary>Removes the 1-based entry.</summary>
        public void Remove(int Index) { m_items.RemoveAt(Index - 1); }
    }

    #endregion

    #region Ribbons

    /// <summary>Ribbons.</summary>
    public class HostRibbons : HostNamedList<Ribbon>, Ribbons
    {
        internal HostRibbons() : base(r => r.InternalName) { }
    }

    /// <summary>A ribbon.</summary>
    public class HostRibbon : Ribbon
    {
        internal HostRibbon(HostUserInterfaceManager _manager, string _internalName)
        {
            InternalName = _internalName;
            RibbonTabs = new HostRibbonTabs(_manager);
        }

        /// <summary>Internal name.</summary>
        public string InternalName { get; }
        /// <summary>Its tabs.</summary>
        public RibbonTabs RibbonTabs { get; }
    }

    /// <summary>Tabs of a ribbon; a missing name gives null.</summary>
    public class HostRibbonTabs : HostNamedList<RibbonTab>, RibbonTabs
    {
        #region Fields
        private readonly HostUserInterfaceManager m_manager;
        #endregion

        internal HostRibbonTabs(HostUserInterfaceManager _manager) : base(t => t.InternalName) { m_manager = _manager; }

        /// <summary>Tab by 1-based index or internal name; null when missing.</summary>
        public new RibbonTab this[object IndexOrInternalName] => Find(IndexOrInternalName);

        /// <summary>Adds a tab; throws on a duplicate internal name.</summary>
        public RibbonTab Add(string DisplayName, string InternalName, object ClientId, string TargetTab = "", bool InsertBeforeTargetTab = false, bool Contextual = false) =>
            AddUnique(InternalName, new HostRibbonTab(m_manager, DisplayName, InternalName, Contextual));
    }

    /// <summary>A ribbon tab.</summary>
    public class HostRibbonTab : RibbonTab
    {
        #region Fields
        private readonly HostUserInterfaceManager m_manager;
        #endregion

        internal HostRibbonTab(HostUserInterfaceManager _manager, string _displayName, string _internalName, bool _contextual)
        {
            m_manager = _manager;
            DisplayName = _displayName;
            InternalName = _internalName;
            Contextual = _contextual;
        }

        /// <summary>Internal name.</summary>
        public string InternalName { get; }
        /// <summary>Display name.</summary>
        public string DisplayName { get; }
        /// <summary>True when it is the default tab of the active environment.</summary>
        public bool Active => m_manager.ActiveEnvironment.DefaultRibbonTab == InternalName;
        /// <summary>Its panels.</summary>
        public RibbonPanels RibbonPanels { get; } = new HostRibbonPanels();

        internal bool Contextual { get; }
    }

    /// <summary>Panels of a tab.</summary>
    public class HostRibbonPanels : HostNamedList<RibbonPanel>, RibbonPanels
    {
        internal HostRibbonPanels() : base(p => p.InternalName) { }

        /// <summary>Adds a panel; throws on a duplicate internal name.</summary>
        public RibbonPanel Add(string DisplayName, string InternalName, object ClientId, string TargetPanel = "", bool InsertBeforeTargetPanel = false) =>
            AddUnique(InternalName, new HostRibbonPanel(DisplayName, InternalName));
    }

    /// <summary>A ribbon panel.</summary>
    public class HostRibbonPanel : RibbonPanel
    {
        internal HostRibbonPanel(string _displayName, string _internalName) { DisplayName = _displayName; InternalName = _internalName; }

        /// <summary>Internal name.</summary>
        public string InternalName { get; }
        /// <summary>Display name.</summary>
        public string DisplayName { get; }
        /// <summary>Its controls.</summary>
        public CommandControls CommandControls => Buttons;

        internal HostButtonList Buttons { get; } = new HostButtonList();
    }

    #endregion

    /// <summary>User interface manager: environments, ribbons and bars of the host.</summary>
    public class HostUserInterfaceManager : UserInterfaceManager
    {
        internal HostUserInterfaceManager(HostApplication _host, UserInterfaceStyleEnum _style)
        {
            Host = _host;
            InterfaceStyle = _style;
            Environments = new HostEnvironments(this);
            ActiveEnvironment = Environments.Add("Assembly", "AMxAssemblyEnvironment");
            ((HostRibbons)Ribbons).AddUnique("Assembly", new HostRibbon(this, "Assembly"));
        }

        /// <summary>The active environment.</summary>
        public Environment ActiveEnvironment { get; internal set; }
        /// <summary>Command bars.</summary>
        public CommandBars CommandBars { get; } = new HostCommandBars();
        /// <summary>Environments.</summary>
        public Environments Environments { get; }
        /// <summary>Interface style.</summary>
        public UserInterfaceStyleEnum InterfaceStyle { get; }
        /// <summary>Environments offered beside the assembly environment.</summary>
        public EnvironmentList ParallelEnvironments { get; } = new HostEnvironmentList();
        /// <summary>Ribbons.</summary>
        public Ribbons Ribbons { get; } = new HostRibbons();
        /// <summary>User interface events.</summary>
        public UserInterfaceEvents UserInterfaceEvents { get; } = new HostUserInterfaceEvents();

        internal HostApplication Host { get; }

        /// <summary>Enabled buttons of the active environment: its visible ribbon tabs (ribbon) or its panel bar's bars (classic).</summary>
        internal List<ButtonDefinition> VisibleButtons()
        {
            Environment active = ActiveEnvironment;
            IEnumerable<HostButtonList> lists;
            if (InterfaceStyle == UserInterfaceStyleEnum.kClassicInterface)
            {
                var panelBar = (HostPanelBar)active.PanelBar;
                lists = panelBar.CommandBarList.Cast<HostCommandBar>().Prepend((HostCommandBar)panelBar.DefaultCommandBar)
                    .Where(b => b != null).Select(b => b.Buttons);
            }
            else
            {
                var shown = new HashSet<string>((string[])active.AdditionalVisibleRibbonTabs) { active.DefaultRibbonTab };
                lists = Ribbons["Assembly"].RibbonTabs.Cast<HostRibbonTab>().Where(t => !t.Contextual || shown.Contains(t.InternalName))
                    .SelectMany(t => t.RibbonPanels.Cast<HostRibbonPanel>()).Select(p => p.Buttons);
            }
            var disabled = active.DisabledCommandList.Cast<ControlDefinition>().ToList();
            return lists.SelectMany(l => l.Cast<ButtonDefinition>()).Distinct().Where(b => !disabled.Contains(b)).ToList();
        }

        internal void Remove(HostEnvironment _environment)
        {
            ((HostEnvironments)Environments).m_items.Remove(_environment);
            ((HostEnvironmentList)ParallelEnvironments).m_items.Remove(_environment);
            ((HostControlDefinitions)Host.CommandManager.ControlDefinitions).Remove(_environment.InternalName);
        }
    }
}
