/*
 * Builds the add-in's interface when the host loads it, then fills the browser's context menu on
 * each right-click. LoadINMotionAddin first sets InventorButton's shared statics: application,
 * client id, motion class list and main-window wrapper. It then creates seven form buttons and
 * seventeen node buttons, all with one client id and one name prefix. It builds the command bar
 * and environment, or the ribbon, only on a first load, and finally subscribes the host events.
 * Each browser right-click then runs m_userInputEvents_OnContextMenu, which asks
 * GetContextMenuButtons for the buttons that fit the selected node and adds their definitions to
 * the host's menu.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Inventor;
using INMotion2010Project;

namespace INMotion2010Addin
{
    /// <summary>
    /// Loading part of the add-in server: creates the buttons, the environment and its command bar
    /// or ribbon, hooks the host events and offers the node buttons in the browser's context menu.
    /// Runs only after the licence check in Activate has passed.
    /// </summary>
    public partial class StandardAddInServer
    {
        // User input events, for the context menu of the motion browser.
        private UserInputEvents m_userInputEvents;

        /// <summary>
        /// Sets up the add-in: application, button statics, the 24 buttons, events and, on the first
        /// load, the command bar (classic style) or the ribbon.
        /// </summary>
        private void LoadINMotionAddin(Inventor.ApplicationAddInSite addInSiteObject, bool firstTime)
        {
            m_inventorApplication = addInSiteObject.Application;
            // AddInGuid yields the add-in class id as a string; that one string becomes
            // InventorButton.ClientId and the clientId argument of every button below.
            m_addInCLSIDString = AddInGuid(typeof(StandardAddInServer));

            InventorButton.InventorApplication = m_inventorApplication;
            InventorButton.ClientId = m_addInCLSIDString;
            InventorButton.InstantiateMotionClassList();
            // The host's main frame handle is cast to IntPtr and wrapped once, then shared with
            // all buttons through a static.
            InventorButton.WindowsWrapperForForm = new WindowsWrapperForForm((IntPtr)m_inventorApplication.MainFrameHWND);

            m_userInterfaceManager = m_inventorApplication.UserInterfaceManager;
            m_userInterfaceEvents = m_userInterfaceManager.UserInterfaceEvents;
            m_applicationEvents = m_inventorApplication.ApplicationEvents;
            // These events objects are fetched once and kept in fields; every subscription at the
            // end of the method goes through them.
            m_userInputEvents = m_inventorApplication.CommandManager.UserInputEvents;

            // Icons and environment pictures are blank placeholders.
            Bitmap bitmap16 = new Bitmap(16, 16);
            Bitmap bitmap32 = new Bitmap(32, 32);
            // Form buttons get the two bitmaps, node buttons get these icons made from the same
            // blank bitmaps, so both sets carry 16- and 32-pixel images.
            Icon icon16 = Icon.FromHandle(bitmap16.GetHicon());
            Icon icon32 = Icon.FromHandle(bitmap32.GetHicon());
            // The bitmaps are also converted to IPictureDisp, the picture type the host's COM
            // interface uses, and stored in fields.
            m_iPictureDispINMotion = InventorButton.ConvertImageToIPictureDisp(bitmap16);
            m_iPictureDispINMotion32 = InventorButton.ConvertImageToIPictureDisp(bitmap32);

            // All 24 buttons share these settings: non-shape-edit command type, text always shown,
            // one prefix and the client id. With the prefix, the Delete Traces button's internal
            // name becomes "INMotion2010:StandardAddInServer:DeleteTracesButton".
            CommandTypesEnum cmdType = CommandTypesEnum.kNonShapeEditCmdType;
            ButtonDisplayEnum display = ButtonDisplayEnum.kAlwaysDisplayText;
            string prefix = "INMotion2010:StandardAddInServer:";
            string id = m_addInCLSIDString;

            // form buttons (command bar and ribbon)
            m_motionBrowserShowButton = new MotionBrowserShowButton("Motion Browser", prefix + "MotionBrowserShowButton", cmdType, id,
                "Rebuilds the occurrence and joint nodes of the IN-Motion browser", "Refresh Motion Browser", bitmap16, bitmap32, display);
            m_deleteTracesButton = new DeleteTracesButton("Delete Traces", prefix + "DeleteTracesButton", cmdType, id,
                "Deletes the traces of all markers", "Delete Traces", bitmap16, bitmap32, display);
            m_showSimulationAndPlaybackButton = new ShowSimulationAndPlaybackDeckButton("Simulate", prefix + "ShowSimulationAndPlaybackDeckButton", cmdType, id,
                "Opens the simulation and playback deck", "Simulation and Playback", bitmap16, bitmap32, display);
            m_showGravitySettingsPanelButton = new ShowGravitySettingsButton("Gravity", prefix + "ShowGravitySettingsButton", cmdType, id,
                "Sets the gravity of the simulation", "Gravity Settings", bitmap16, bitmap32, display);
            m_editMarkerSizePanelButton = new EditMarkerSizeButton("Marker Size", prefix + "EditMarkerSizeButton", cmdType, id,
                "Sets the length and thickness of the markers", "Marker Size", bitmap16, bitmap32, display);
            m_showINMotionHelpButton = new ShowINMotionHelpButton("Help", prefix + "ShowINMotionHelpButton", cmdType, id,
                "Opens the IN-Motion help", "IN-Motion Help", bitmap16, bitmap32, display);
            m_showAboutINMotionButton = new ShowAboutINMotionButton("About", prefix + "ShowAboutINMotionButton", cmdType, id,
                "Shows the IN-Motion version", "About IN-Motion", bitmap16, bitmap32, display);

            // node buttons (context menu of the motion browser)
            m_setRotationButton = new SetRotationButton("Set Rotation", prefix + "SetRotationButton", cmdType, id,
                "Imposes a rotation on the joint", "Set Rotation", icon16, icon32, display);
            // Node buttons are never placed on the bar or ribbon here; they appear only when
            // GetContextMenuButtons picks them for a selected node.
            m_showPlotButton = new ShowPlotButton("Show Plot", prefix + "ShowPlotButton", cmdType, id,
                "Plots the marker's motion", "Show Plot", icon16, icon32, display);
            m_deletePlotButton = new DeletePlotButton("Delete Plot", prefix + "DeletePlotButton", cmdType, id,
                "Deletes the marker's plot", "Delete Plot", icon16, icon32, display);
            m_setTranslationButton = new SetTranslationButton("Set Translation", prefix + "SetTranslationButton", cmdType, id,
                "Imposes a translation on the joint", "Set Translation", icon16, icon32, display);
            m_traceSettingsButton = new TraceSettingsButton("Trace Settings", prefix + "TraceSettingsButton", cmdType, id,
                "Sets the marker's trace", "Trace Settings", icon16, icon32, display);
            m_showMarkerButton = new ShowMarkerButton("Show Marker", prefix + "ShowMarkerButton", cmdType, id,
                "Shows the marker", "Show Marker", icon16, icon32, display);
            m_hideMarkerButton = new HideMarkerButton("Hide Marker", prefix + "HideMarkerButton", cmdType, id,
                "Hides the marker", "Hide Marker", icon16, icon32, display);
            m_showForceTorqueGraphButton = new ShowForceTorqueGraphButton("Force/Torque Graph", prefix + "ShowForceTorqueGraphButton", cmdType, id,
                "Plots the force and torque of the joint, motion or load", "Force/Torque Graph", icon16, icon32, display);
            m_addJointForceButton = new AddJointForceButton("Force", prefix + "AddJointForceButton", cmdType, id,
                "Adds or edits a force on the joint", "Joint Force", icon16, icon32, display);
            m_addJointLinearSpringButton = new AddJointLinearSpringButton("Linear Spring", prefix + "AddJointLinearSpringButton", cmdType, id,
                "Adds or edits a linear spring on the joint", "Linear Spring", icon16, icon32, display);
            m_addJointLinearDamperButton = new AddJointLinearDamperButton("Linear Damper", prefix + "AddJointLinearDamperButton", cmdType, id,
                "Adds or edits a linear damper on the joint", "Linear Damper", icon16, icon32, display);
            m_addJointTorqueButton = new AddJointTorqueButton("Torque", prefix + "AddJointTorqueButton", cmdType, id,
                "Adds or edits a torque on the joint", "Joint Torque", icon16, icon32, display);
            m_addJointRotarySpringButton = new AddJointRotarySpringButton("Rotary Spring", prefix + "AddJointRotarySpringButton", cmdType, id,
                "Adds or edits a rotary spring on the joint", "Rotary Spring", icon16, icon32, display);
            m_addJointRotaryDamperButton = new AddJointRotaryDamperButton("Rotary Damper", prefix + "AddJointRotaryDamperButton", cmdType, id,
                "Adds or edits a rotary damper on the joint", "Rotary Damper", icon16, icon32, display);
            m_deleteDynamicPropertyButton = new DeleteDynamicPropertyButton("Delete Load", prefix + "DeleteDynamicPropertyButton", cmdType, id,
                "Deletes the selected force, torque, spring or damper", "Delete Load", icon16, icon32, display);
            m_deleteMotionButton = new DeleteMotionButton("Delete Motion", prefix + "DeleteMotionButton", cmdType, id,
                "Deletes the selected imposed motion", "Delete Motion", icon16, icon32, display);
            // Allow Z Rotation is offered only on revolute and cylindrical joint nodes, as
            // GetContextMenuButtons decides.
            m_allowZRotationButton = new AllowZRotationButton("Allow Z Rotation", prefix + "AllowZRotationButton", cmdType, id,
                "Switches the joint's Allow Z Rotation element on or off", "Allow Z Rotation", icon16, icon32, display);

            // When firstTime is false, no command bar, environment or ribbon is built here, but
            // the buttons are still recreated and the events still hooked.
            if (firstTime)
            {
                // The interface style chooses the builder: the classic style gets a command bar
                // plus an environment, and any other style gets the ribbon.
                if (m_userInterfaceManager.InterfaceStyle == UserInterfaceStyleEnum.kClassicInterface)
                {
                    // The environment reads the command bar, so the bar comes first.
                    CreateINMotionCommandBarForClassicUI();
                    CreateINMotionEnvironment();
                }
                else
                {
                    CreateINMotionRibbonInterface();
                }
            }

            // Events; the two reset delegates are kept in the fields that Deactivate detaches.
            UserInterfaceEventsSink_OnResetCommandBarsEventDelegate = new UserInterfaceEventsSink_OnResetCommandBarsEventHandler(UserInterfaceEvents_OnResetCommandBars);
            m_userInterfaceEvents.OnResetCommandBars += UserInterfaceEventsSink_OnResetCommandBarsEventDelegate;
            UserInterfaceEventsSink_OnResetRibbonInterfaceEventDelegate = new UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler(UserInterfaceEvents_OnResetRibbonInterface);
            m_userInterfaceEvents.OnResetRibbonInterface += UserInterfaceEventsSink_OnResetRibbonInterfaceEventDelegate;
            // These handlers are attached by method group, with no delegate kept in a field.
            m_userInterfaceEvents.OnResetEnvironments += UserInterfaceEvents_OnResetEnvironments;
            m_userInterfaceEvents.OnEnvironmentChange += m_userInterfaceEvents_OnEnvironmentChange;

            m_applicationEvents.OnActivateDocument += m_applicationEvents_OnActivateDocument;
            m_applicationEvents.OnNewEditObject += m_applicationEvents_OnNewEditObject;
            m_applicationEvents.OnTerminateDocument += m_applicationEvents_OnTerminateDocument;
            m_applicationEvents.OnCloseDocument += m_applicationEvents_OnCloseDocument;
            m_applicationEvents.OnSaveDocument += m_applicationEvents_OnSaveDocument;

            // The context-menu handler is hooked last, after every button it can add has been
            // assigned.
            m_userInputEvents.OnContextMenu += m_userInputEvents_OnContextMenu;
        }

        #region Context menu

        /// <summary>
        /// Adds the buttons that suit the selected node of the IN-Motion browser pane to the context
        /// menu. Other panes, graphics-window selections and nodes without a match add nothing.
        /// </summary>
        private void m_userInputEvents_OnContextMenu(SelectionDeviceEnum SelectionDevice, NameValueMap AdditionalInfo, CommandBar CommandBar)
        {
            try
            {
                // The pane test reads the active document's active browser pane, so right-clicks
                // in other panes or in the graphics window change nothing. Any exception while
                // reading the document or pane falls to the catch.
                if (SelectionDevice == SelectionDeviceEnum.kBrowserSelection
                    && ((Inventor.Document)m_inventorApplication.ActiveDocument).BrowserPanes.ActivePane.InternalName == "INMotionBrowserPane")
                {
                    MotionSessionClass motionSessionClass = InventorButton.GetMotionSessionClass();
                    // GetSelectedNodeDefinition and the lookups inside GetContextMenuButtons can
                    // fail when nothing suitable is selected; the catch below handles that.
                    foreach (InventorButton button in GetContextMenuButtons(motionSessionClass, motionSessionClass.GetSelectedNodeDefinition()))
                    {
                        // Definitions are added in the order of the returned list; an empty list
                        // leaves the host's menu as it was.
                        CommandBar.Controls.AddButton(button.ButtonDefinition);
                    }
                }
            }
            catch
            {
                // No session or no node selected: the menu stays as the host made it.
            }
        }

        /// <summary>
        /// Chooses the context-menu buttons for a motion-browser node:
        /// motion and load nodes (by tooltip) get their edit button, their delete button and the
        /// force/torque graph; marker nodes get show or hide, plot, delete plot and trace settings;
        /// joint nodes get the motions and loads their joint type takes (revolute: rotation side,
        /// cylindrical: both sides, as ConstraintClass builds them), Allow Z Rotation and the graph.
        /// </summary>
        private List<InventorButton> GetContextMenuButtons(MotionSessionClass _motionSessionClass, BrowserNodeDefinition _nodeDefinition)
        {
            // The list stays empty when the node is not a motion, load, marker or joint node, and
            // the caller then adds nothing.
            List<InventorButton> buttons = new List<InventorButton>();
            InventorButton editButton = null;
            // Delete Load is the default delete button; only the two motion tooltips replace it
            // with Delete Motion.
            InventorButton deleteButton = m_deleteDynamicPropertyButton;
            // The tooltip text identifies the node kind, compared exactly with these eight
            // strings; any other text leaves editButton null and passes on to the marker and joint
            // lookups.
            switch (_nodeDefinition.ToolTipText)
            {
                case "Rotation": editButton = m_setRotationButton; deleteButton = m_deleteMotionButton; break;
                case "Translation": editButton = m_setTranslationButton; deleteButton = m_deleteMotionButton; break;
                case "Force": editButton = m_addJointForceButton; break;
                case "Torque": editButton = m_addJointTorqueButton; break;
                case "Linear Spring": editButton = m_addJointLinearSpringButton; break;
                case "Linear Damper": editButton = m_addJointLinearDamperButton; break;
                case "Rotary Spring": editButton = m_addJointRotarySpringButton; break;
                case "Rotary Damper": editButton = m_addJointRotaryDamperButton; break;
            }
            if (editButton != null)
            {
                // For example, a "Linear Spring" node yields Linear Spring, Delete Load and
                // Force/Torque Graph, and a "Rotation" node yields Set Rotation, Delete Motion and
                // Force/Torque Graph.
                buttons.AddRange(new InventorButton[] { editButton, deleteButton, m_showForceTorqueGraphButton });
                return buttons;
            }

            // The marker lookup runs before the joint lookup, so a node that resolves to a marker
            // never gets joint buttons.
            MarkerClass markerClass = _motionSessionClass.GetMarkerClassFromBrowserNodeDefinition(_nodeDefinition);
            if (markerClass != null)
            {
                // Only the button that flips the marker's current IsShowMarker state is offered.
                // The cast gives the conditional a common type, since the two button classes
                // differ.
                buttons.Add(markerClass.IsShowMarker ? (InventorButton)m_hideMarkerButton : m_showMarkerButton);
                buttons.AddRange(new InventorButton[] { m_showPlotButton, m_deletePlotButton, m_traceSettingsButton });
                return buttons;
            }

            ConstraintClass constraintClass = _motionSessionClass.GetConstraintClassFromNodeDefinition(_nodeDefinition);
            if (constraintClass != null)
            {
                // Joint types are compared as exact strings; any type other than these two gets
                // only the Force/Torque Graph.
                bool isCylindrical = constraintClass.JointType == "Cylindrical";
                if (isCylindrical || constraintClass.JointType == "Revolute")
                {
                    // A revolute joint gets six buttons: Set Rotation, Torque, Rotary Spring,
                    // Rotary Damper, Allow Z Rotation and the graph. A cylindrical joint gets ten,
                    // adding Set Translation after Set Rotation and adding Force, Linear Spring
                    // and Linear Damper after Rotary Damper.
                    buttons.Add(m_setRotationButton);
                    if (isCylindrical) buttons.Add(m_setTranslationButton);
                    buttons.AddRange(new InventorButton[] { m_addJointTorqueButton, m_addJointRotarySpringButton, m_addJointRotaryDamperButton });
                    if (isCylindrical) buttons.AddRange(new InventorButton[] { m_addJointForceButton, m_addJointLinearSpringButton, m_addJointLinearDamperButton });
                    buttons.Add(m_allowZRotationButton);
                }
                buttons.Add(m_showForceTorqueGraphButton);
            }
            // Reached with the joint list or, when no lookup matched, with an empty list.
            return buttons;
        }

        #endregion
    }
}
