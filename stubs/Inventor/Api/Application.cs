// Stand-in for the CAD host's application and add-in interfaces (namespace Inventor).
namespace Inventor
{
    /// <summary>The host application.</summary>
    public interface Application
    {
        /// <summary>The active document, null when none.</summary>
        _Document ActiveDocument { get; }
        /// <summary>The active view (one object for the session).</summary>
        View ActiveView { get; }
        /// <summary>Command manager.</summary>
        CommandManager CommandManager { get; }
        /// <summary>Handle of the host window, 0 when none is shown.</summary>
        int MainFrameHWND { get; }
        /// <summary>Transaction manager.</summary>
        TransactionManager TransactionManager { get; }
        /// <summary>Transient geometry factory.</summary>
        TransientGeometry TransientGeometry { get; }
        /// <summary>User interface manager.</summary>
        UserInterfaceManager UserInterfaceManager { get; }
        /// <summary>Application events.</summary>
        ApplicationEvents ApplicationEvents { get; }
    }

    /// <summary>Implemented by an add-in.</summary>
    public interface ApplicationAddInServer
    {
        /// <summary>Loads the add-in.</summary>
        void Activate(ApplicationAddInSite AddInSiteObject, bool FirstTime);
        /// <summary>Unloads the add-in.</summary>
        void Deactivate();
        /// <summary>Obsolete command entry.</summary>
        void ExecuteCommand(int CommandID);
        /// <summary>The add-in's own API.</summary>
        object Automation { get; }
    }

    /// <summary>What the host hands to an add-in.</summary>
    public interface ApplicationAddInSite
    {
        /// <summary>The host application.</summary>
        Application Application { get; }
    }
}
