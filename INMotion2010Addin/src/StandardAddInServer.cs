using System;
using System.Windows;
using System.Runtime.InteropServices;
using Inventor;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections;
using INMotion2010Project;

namespace INMotion2010Addin
{
    /// <summary>
    /// This is the primary AddIn Server class that implements the ApplicationAddInServer interface
    /// that all Inventor AddIns are required to implement. The communication between Inventor and
    /// the AddIn is via the methods on this interface.
    /// </summary>
    [GuidAttribute("8f61d1ef-edfe-4ddd-904e-1c3f1ac12261")]
    public partial class StandardAddInServer : Inventor.ApplicationAddInServer
    {
        // Inventor application object.
        private Inventor.Application m_inventorApplication;

        // Addin CLSID string        
        private string m_addInCLSIDString;
        // Define Buttons
        //form buttons
        private INMotion2010Project.MotionBrowserShowButton m_motionBrowserShowButton;
        private INMotion2010Project.DeleteTracesButton m_deleteTracesButton;
        private INMotion2010Project.ShowSimulationAndPlaybackDeckButton m_showSimulationAndPlaybackButton;
        private INMotion2010Project.ShowGravitySettingsButton m_showGravitySettingsPanelButton;
        private INMotion2010Project.EditMarkerSizeButton m_editMarkerSizePanelButton;
        private INMotion2010Project.ShowINMotionHelpButton m_showINMotionHelpButton;
        private INMotion2010Project.ShowAboutINMotionButton m_showAboutINMotionButton;
        //AxJoint buttons
        private INMotion2010Project.SetRotationButton m_setRotationButton;
        private INMotion2010Project.ShowPlotButton m_showPlotButton;
        private INMotion2010Project.DeletePlotButton m_deletePlotButton;
        private INMotion2010Project.SetTranslationButton m_setTranslationButton;
        private INMotion2010Project.TraceSettingsButton m_traceSettingsButton;
        //PartFeature buttons
        private INMotion2010Project.ShowMarkerButton m_showMarkerButton;
        private INMotion2010Project.HideMarkerButton m_hideMarkerButton;
        //AxJointLoads buttons
        private INMotion2010Project.ShowForceTorqueGraphButton m_showForceTorqueGraphButton;
        private INMotion2010Project.AddJointForceButton m_addJointForceButton;
        private INMotion2010Project.AddJointLinearSpringButton m_addJointLinearSpringButton;
        private INMotion2010Project.AddJointLinearDamperButton m_addJointLinearDamperButton;
        private INMotion2010Project.AddJointTorqueButton m_addJointTorqueButton;
        private INMotion2010Project.AddJointRotarySpringButton m_addJointRotarySpringButton;
        private INMotion2010Project.AddJointRotaryDamperButton m_addJointRotaryDamperButton;
        private INMotion2010Project.DeleteDynamicPropertyButton m_deleteDynamicPropertyButton;
        //Motion browser node
        private INMotion2010Project.DeleteMotionButton m_deleteMotionButton;
        //Joint node
        private INMotion2010Project.AllowZRotationButton m_allowZRotationButton;
        //
        private UserInterfaceEvents m_userInterfaceEvents;
        private ApplicationEvents m_applicationEvents;

        // Command manager and user interface manager objects.        
        private Inventor.UserInterfaceManager m_userInterfaceManager;

        Inventor.Environment inMotionEnvironment = null;

        
        // Event delegates.        
        private Inventor.UserInterfaceEventsSink_OnResetCommandBarsEventHandler UserInterfaceEventsSink_OnResetCommandBarsEventDelegate;
        private Inventor.UserInterfaceEventsSink_OnResetRibbonInterfaceEventHandler UserInterfaceEventsSink_OnResetRibbonInterfaceEventDelegate;

        // Picture for environment
        private IPictureDisp m_iPictureDispINMotion = null; 
        private IPictureDisp m_iPictureDispINMotion32 = null; 
             

        // Comand bar for classic user interface style
        private CommandBar m_inMotionAddInCommandBar;

        // Ribbon Tab for ribbon user interface style
        private Inventor.RibbonTab m_inMotionRibbonTab;


        public StandardAddInServer()
        {
        }

        #region ApplicationAddInServer Members
        public void Activate(Inventor.ApplicationAddInSite addInSiteObject, bool firstTime)
        {            
                CheckVeldatixActivation(addInSiteObject,firstTime);
        }

        private void CheckVeldatixActivation(Inventor.ApplicationAddInSite addInSiteObject, bool firstTime)
        {
            DkBuild dkb = new DkBuild();
            bool b = dkb.CheckDreamKey();
            if (b == true)
            {
                LoadINMotionAddin(addInSiteObject, firstTime);
            }
            else
            {
                bool b2 = dreamKey.runDreamKey();
                if (b2 == true)
                {
                    LoadINMotionAddin(addInSiteObject, firstTime);
                }
            }
        }

        // Create command manager command bar for clasic user interface 
        private void CreateINMotionCommandBarForClassicUI()
        {
            // Create IN-Motion Add In command bar for classic user interface
            try
            {
                m_inMotionAddInCommandBar = m_userInterfaceManager.CommandBars.Add("IN-Motion",
                    "INMotion2010:StandardAddInServer:MotionAddInCommandBar",
                     CommandBarTypeEnum.kRegularCommandBar,
                     m_addInCLSIDString);
                // Add button to command bar for form IN-Motion simulation and playback
                m_inMotionAddInCommandBar.Controls.AddButton(m_showSimulationAndPlaybackButton.ButtonDefinition);

                // Add button to command bar for form IN-Motion gravity settings
                m_inMotionAddInCommandBar.Controls.AddButton(m_showGravitySettingsPanelButton.ButtonDefinition);


                // Add button to command bar for form IN-Motion settings of markers

                m_inMotionAddInCommandBar.Controls.AddButton(m_editMarkerSizePanelButton.ButtonDefinition);


                // Add button to command bar for form IN-Motion motion browser show 
                m_inMotionAddInCommandBar.Controls.AddButton(m_motionBrowserShowButton.ButtonDefinition);


                // Add button to command bar for form IN-Motion delete traces
                m_inMotionAddInCommandBar.Controls.AddButton(m_deleteTracesButton.ButtonDefinition);


                // Add button to command bar for form IN-Motion help
                m_inMotionAddInCommandBar.Controls.AddButton(m_showINMotionHelpButton.ButtonDefinition);

                // Add button to command bar for form IN-Motion about
                m_inMotionAddInCommandBar.Controls.AddButton(m_showAboutINMotionButton.ButtonDefinition);
            }
            catch
            {
            }

        }

        //***************************************************
        // Implement a Deactivate method, which is called by Inventor
        // when the AddIn is unloaded. The AddIn will be unloaded either
        // manually by the user or when the Inventor session is terminated
        public void Deactivate()
        {
                if (m_userInterfaceManager == null) return;
                // If unloading happens while IN-Motion is the active environment, the browser pane
                // is restored first. Events, sessions and the application reference are released
                // in either case.
                if (m_userInterfaceManager.ActiveEnvironment.InternalName == "INxMotionEnvironment")
                {
                    InventorButton.GetMotionSessionClass().RestoreAssemblyModelBrowserPane();
                }
                try
                {

                    RemoveINMotionEnvironmentFromParallelEnvironments();

                    // Events are detached before the sessions are quit and the application is
                    // released, so no event can reach a handler whose objects are already
                    // gone.
                    m_userInterfaceEvents.OnResetCommandBars -= UserInterfaceEventsSink_OnResetCommandBarsEventDelegate;
                    m_userInterfaceEvents.OnResetRibbonInterface -= UserInterfaceEventsSink_OnResetRibbonInterfaceEventDelegate;
                    m_userInterfaceEvents.OnResetEnvironments -= UserInterfaceEvents_OnResetEnvironments;
                    m_userInterfaceEvents.OnEnvironmentChange -= m_userInterfaceEvents_OnEnvironmentChange;
                    m_applicationEvents.OnActivateDocument -= m_applicationEvents_OnActivateDocument;
                    m_applicationEvents.OnNewEditObject -= m_applicationEvents_OnNewEditObject;
                    m_applicationEvents.OnTerminateDocument -= m_applicationEvents_OnTerminateDocument;
                    m_applicationEvents.OnCloseDocument -= m_applicationEvents_OnCloseDocument;
                    m_applicationEvents.OnSaveDocument -= m_applicationEvents_OnSaveDocument;
                    m_userInputEvents.OnContextMenu -= m_userInputEvents_OnContextMenu;
                    
                    UserInterfaceEventsSink_OnResetCommandBarsEventDelegate = null;
                    UserInterfaceEventsSink_OnResetRibbonInterfaceEventDelegate = null;
                    m_userInterfaceEvents = null;
                    m_userInterfaceManager = null;
                    inMotionEnvironment = null;

                    // Release all handles.                        
                    foreach (MotionSessionClass myMotionSessionClass in InventorButton.MotionSessionClassList)
                    {
                        // Each session's CADSM is quit before the list is set to null. After
                        // this, InventorButton's static state holds no session.
                        myMotionSessionClass.QuitCADSM();
                    }
                    InventorButton.DeleteAVIDirectories();
                    InventorButton.MotionSessionClassList = null;
                    InventorButton.InventorApplication = null;
                    InventorButton.WindowsWrapperForForm = null;

                    // Release Inventor Application
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_inventorApplication);
                    m_inventorApplication = null;


                    // Force a garbage collection to insure all objects are freed.
                    System.GC.WaitForPendingFinalizers();
                    System.GC.Collect();

                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(e.ToString());
                }

        }

        public void ExecuteCommand(int commandID)
        {
            // Note:this method is now obsolete, you should use the 
            // ControlDefinition functionality for implementing commands.
        }

        public object Automation
        {
            // This property is provided to allow the AddIn to expose an API 
            // of its own to other programs. Typically, this  would be done by
            // implementing the AddIn's API interface in a class and returning 
            // that class object through this property.
            get
            {
                return null;
            }
        }

        #endregion

        #region Handle event after user interface created

        // Handler to create command bar for IN-Motion environment. 
        private void UserInterfaceEvents_OnResetCommandBars(Inventor.ObjectsEnumerator commandBars,
                    Inventor.NameValueMap context)
        {
            try
            {            
                // This event is fired after Inventor's user interface is created, 
                // however it is possible for it to be fired again(for complicated reasons),
                // so we need to check to make sure we don't create our command bar
                // multiple times.
                CommandBar commandBar;
                // Inventor collections are 1-based, so the loop runs from 1 through Count
                // inclusive.
                for (int i = 1; i <= commandBars.Count; i++)
                {
                    commandBar = (CommandBar)commandBars[i];
                    // Buttons are added only to the bar whose internal name matches the one
                    // CreateINMotionCommandBarForClassicUI used. The two strings must stay
                    // identical.
                    if (commandBar.InternalName ==
                              "INMotion2010:StandardAddInServer:MotionAddInCommandBar")
                    {
                        // Add button to command bar for form IN-Motion simulation and playback
                        commandBar.Controls.AddButton(m_showSimulationAndPlaybackButton.ButtonDefinition);

                        // Add button to command bar for form IN-Motion gravity settings
                        commandBar.Controls.AddButton(m_showGravitySettingsPanelButton.ButtonDefinition);

                        // Add button to command bar for form IN-Motion settings of markers
                        commandBar.Controls.AddButton(m_editMarkerSizePanelButton.ButtonDefinition);

                        // Add button to command bar for form IN-Motion motion browser show 
                        commandBar.Controls.AddButton(m_motionBrowserShowButton.ButtonDefinition);

                        // Add button to command bar for form IN-Motion delete traces
                        commandBar.Controls.AddButton(m_deleteTracesButton.ButtonDefinition);

                        // Add button to command bar for form IN-Motion help
                        commandBar.Controls.AddButton(m_showINMotionHelpButton.ButtonDefinition);

                        // Add button to command bar for form IN-Motion about
                        commandBar.Controls.AddButton(m_showAboutINMotionButton.ButtonDefinition);

                        // Returning after the first match keeps buttons from being added to any
                        // later bar with the same name.
                        return;
                    }

                } //for(int i=1; i<=commandBars.Count; i++)
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
            }
        }

        // Handler to create ribbon interface for IN-Motion environment. 
        private void UserInterfaceEvents_OnResetRibbonInterface(Inventor.NameValueMap context)
        {
            try
            {
                CreateINMotionRibbonInterface();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
            }
        }

        // Handler to add command bar to IN-Motion environment.
        private void UserInterfaceEvents_OnResetEnvironments(Inventor.ObjectsEnumerator environments,
                   Inventor.NameValueMap context)
        {
            // Add the IN-Motion environment command bar to the IN-Motion environment.
           try
            {
                Inventor.Environment environment;
                for (int i = 1; i <= environments.Count; i++)
                {
                    environment = (Inventor.Environment)environments[i];
                    // The internal name "INxMotionEnvironment" is the key shared by every method
                    // here. It must match the name given to Environments.Add.
                    if (environment.InternalName == "INxMotionEnvironment")
                    {
                        ((Inventor.PanelBarObject)environment.PanelBar).CommandBarList.Add(m_inventorApplication.UserInterfaceManager.CommandBars
                            ["INMotion2010:StandardAddInServer:MotionAddInCommandBar"]);
                        // Only the first matching environment gets the bar.
                        return; // The IN-Motion environment was already added.
                    }
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.ToString());
            }
        }

        // Handler to test the environments.
        private void m_userInterfaceEvents_OnEnvironmentChange(Inventor.Environment Environment,
    Inventor.EnvironmentStateEnum EnvironmentState,
    Inventor.EventTimingEnum BeforeOrAfter,
    NameValueMap Context,
    out Inventor.HandlingCodeEnum HandlingCode)
        {
            // HandlingCode is always kEventNotHandled, so Inventor goes on with its own handling
            // of the environment change.
            HandlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;

            // Add IN-Motion menu when IN-Motion environment is activated.
            if (Environment.InternalName == "INxMotionEnvironment")
            {
                if (EnvironmentState == Inventor.EnvironmentStateEnum.kActivateEnvironment)
                {
                    if (BeforeOrAfter == Inventor.EventTimingEnum.kBefore)
                    {
                        if (m_inventorApplication != null)
                        {
                            // Check if this document is already pressent in List
                            MotionSessionClass MyMotionSessionClass = InventorButton.GetMotionSessionClass();
                            if (MyMotionSessionClass == null)
                            {
                                // Display splash form

                                InventorButton.SplashFormStart();

                                // Create Motion session class when activetd environment is IN-Motion


                                try
                                {
                                    MyMotionSessionClass = new MotionSessionClass(m_inventorApplication);
                                }
                                catch (Exception ee)
                                {
                                    System.Windows.Forms.MessageBox.Show(ee.ToString());
                                }

                                // If the constructor above threw, MyMotionSessionClass is still
                                // null here; it is then neither listed nor used.
                                if (MyMotionSessionClass != null)
                                {
                                    InventorButton.MotionSessionClassList.Add(MyMotionSessionClass);
                                    MyMotionSessionClass.UpdateMotionBrowser();
                                }

                            }
                            // Update Model Browser Pane through current motion session class

                            else
                            {                                
                                // An existing session is refreshed rather than rebuilt, because
                                // the assembly's occurrences and constraints may have changed
                                // while the environment was inactive.
                                MyMotionSessionClass.RefreshOccurrencesAndConstraintsNodes();
                            }
                            CheckAndAddINMotionEnvironmentInParallelEnvironments();
                        }
                    }
                    else
                    {
                        // Check command bar or ribbon tab
                        if (BeforeOrAfter == Inventor.EventTimingEnum.kAfter)
                        {
                            if (!CheckINMotionCommandBarOrRibbonTab())
                            {
                                // This is reached only when the ribbon tab or command bar is not
                                // active after activation. The session is assumed to exist here,
                                // since the kBefore branch created it.
                                MotionSessionClass MyMotionSessionClass = InventorButton.GetMotionSessionClass();
                                MyMotionSessionClass.RestoreAssemblyModelBrowserPane();
                            }
                        }
                    }
                }
                else
                {
                    //environment IN-Motion is suspended
                    if (EnvironmentState == Inventor.EnvironmentStateEnum.kSuspendEnvironment)
                    {
                        if (BeforeOrAfter == Inventor.EventTimingEnum.kBefore)
                        {
                            // When IN-Motion is suspended, the assembly browser pane is restored
                            // before the switch happens. GetMotionSessionClass must return a
                            // session here, or this throws inside the handler.
                            MotionSessionClass MyMotionSessionClass = InventorButton.GetMotionSessionClass();
                            MyMotionSessionClass.RestoreAssemblyModelBrowserPane();
                            
                        }
                       
                    }
                }
            }
        }

        // Handler to add or remove IN-Motion environment when a document is activated
        //
        private void m_applicationEvents_OnActivateDocument(
    Inventor._Document DocumentObject,
    Inventor.EventTimingEnum BeforeOrAfter,
    Inventor.NameValueMap Context,
    out Inventor.HandlingCodeEnum HandlingCode)
        {
            // Check it is assembly document

            if (((Inventor.Document)DocumentObject).DocumentType
                == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
            {
                // IN-Motion is offered as a parallel environment only while an assembly document
                // is active. Part and drawing documents have it removed.
                CheckAndAddINMotionEnvironmentInParallelEnvironments();
            }
            else
            {
                RemoveINMotionEnvironmentFromParallelEnvironments();
            }
            // HandlingCode is set last. An exception before this line would leave the out
            // parameter unset, but both calls above swallow their own exceptions.
            HandlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;

        }

        void m_applicationEvents_OnNewEditObject(object EditObject,
    Inventor.EventTimingEnum BeforeOrAfter,
    Inventor.NameValueMap Context,
    out Inventor.HandlingCodeEnum HandlingCode)
        {
            HandlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;
            if (BeforeOrAfter == Inventor.EventTimingEnum.kAfter)
            {
                try
                {
                    // The environment stays offered only when the edit target is the active
                    // top-level assembly. A cast failure, such as in-place editing of a part,
                    // lands in the catch and removes it.
                    AssemblyDocument AssDocA =
                   (AssemblyDocument)Context.get_Value("ActiveDocument");
                    AssemblyDocument AssDocB = (AssemblyDocument)EditObject;
                    if (AssDocA == AssDocB)
                    {
                        CheckAndAddINMotionEnvironmentInParallelEnvironments();
                    }
                    else
                    {
                        RemoveINMotionEnvironmentFromParallelEnvironments();
                    }
                }
                catch
                {
                    RemoveINMotionEnvironmentFromParallelEnvironments();
                }

            }
        }

        private void RemoveINMotionEnvironmentFromParallelEnvironments()
        {
            try
            {

            EnvironmentList parallelEnvironmentList;
            parallelEnvironmentList =m_userInterfaceManager.ParallelEnvironments;

            for (int i = 1; i <= parallelEnvironmentList.Count; i++)
            {
                if (parallelEnvironmentList[i].InternalName == "INxMotionEnvironment")
                {
                    // Removing by index inside an ascending loop shifts later entries down one
                    // place, so the entry right after a removed one is skipped. Only one IN-Motion
                    // entry is expected here, so this matters only if it was added twice.
                    m_userInterfaceManager.ParallelEnvironments.Remove(i);
                }
            }
            }
            catch
            {
            }
        }


        // Handler to remove the motion session of an assembly document that is terminated

        private void m_applicationEvents_OnTerminateDocument(
            _Document DocumentObject,
            string FullDocumentName,
            Inventor.EventTimingEnum BeforeOrAfter,
            NameValueMap Context,
            out Inventor.HandlingCodeEnum HandlingCode)
        {
            HandlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;
            if (((Inventor.Document)DocumentObject).DocumentType
                == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
            {
                if (BeforeOrAfter == Inventor.EventTimingEnum.kBefore)
                {
                    // Remove the motion session of the terminated document
                    foreach (MotionSessionClass motionSession in InventorButton.MotionSessionClassList.ToArray())
                    {
                        try
                        {
                            // Sessions are matched by full file name, so an unsaved document or
                            // two sessions with the same name can match the wrong entry or none.
                            // Any exception on a session is swallowed and the loop goes on.
                            if (motionSession.DocumentName
                            == ((Inventor.Document)DocumentObject).FullFileName)
                            {
                                InventorButton.RemoveMotionSessionClass(motionSession);
                            }
                        }
                        catch
                        {
                        }

                    }

                }
            }
        }

        private void m_applicationEvents_OnCloseDocument(
   _Document DocumentObject,
   string FullDocumentName,
   Inventor.EventTimingEnum BeforeOrAfter,
   NameValueMap Context,
   out Inventor.HandlingCodeEnum HandlingCode)
        {
            HandlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;
            if (((Inventor.Document)DocumentObject).DocumentType
                == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
            {
                if (BeforeOrAfter == Inventor.EventTimingEnum.kBefore)
                {
                    // Remove the motion session of the closed document
                    foreach (MotionSessionClass motionSession in InventorButton.MotionSessionClassList.ToArray())
                    {
                        try
                        {
                            if (motionSession.DocumentName
                            == ((Inventor.Document)DocumentObject).FullFileName)
                            {
                                InventorButton.RemoveMotionSessionClass(motionSession);
                            }
                        }
                        catch
                        {
                        }

                    }

                }
            }
        }

        // Handler to saving IN-Motion data in document
        private void m_applicationEvents_OnSaveDocument(
            _Document DocumentObject,
            Inventor.EventTimingEnum BeforeOrAfter,
            NameValueMap Context,
            out Inventor.HandlingCodeEnum HandlingCode)
        {
            HandlingCode = Inventor.HandlingCodeEnum.kEventNotHandled;
            if (((Inventor.Document)DocumentObject).DocumentType
                == Inventor.DocumentTypeEnum.kAssemblyDocumentObject)
            {
                if (BeforeOrAfter == Inventor.EventTimingEnum.kBefore)
                {
                    try
                    {
                        // Get active motion session class from IN-Motion class list
                        //
                        MotionSessionClass MyMotionSessionClass = InventorButton.GetMotionSessionClass();
                        // Saving is skipped when the active document has no motion session. The
                        // session's data is written before the save so that it is stored with the
                        // document.
                        if (MyMotionSessionClass != null)
                        {
                            MyMotionSessionClass.SaveINMotionData();
                        }
                    }
                    catch
                    {

                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns command bar for IN-Motion commands 
        /// </summary>
        private Inventor.CommandBar GetMotionAddInCommandBar()
        {
            Inventor.CommandBar commandBar = null;

            Inventor.CommandBars commandBars = this.m_userInterfaceManager.CommandBars;
            for (int i = 1; i <= commandBars.Count; i++)
            {
                if (commandBars[i].InternalName ==
                      "INMotion2010:StandardAddInServer:MotionAddInCommandBar")
                {
                    // This command bar already exists,  
                    commandBar = commandBars[i];
                }

            }
            return commandBar;
        }

        /// <summary>
        /// Create ribbon interface for IN-Motion intertface style 
        /// </summary>
        private void CreateINMotionRibbonInterface()
        {            
            //*******************************************************
            //Code to create IN-Motion ribbon interface
            //*******************************************************
            // Create IN-Motion environemnt
            try
            {
                Environments environments =
                    m_userInterfaceManager.Environments;

                // Create IN-Motion environmnent
                try
                {
                    // Environments.Add throws if an environment with this internal name already
                    // exists, for example after a ribbon reset. The catch deletes that environment
                    // and adds it again.
                    inMotionEnvironment = environments.Add("IN-Motion",
                    "INxMotionEnvironment",
                     m_addInCLSIDString,
                         m_iPictureDispINMotion,
                        m_iPictureDispINMotion32);       
                }
                catch
                {
                    // If this second Add also throws, the outer catch ends ribbon setup silently
                    // and leaves no tab or buttons.
                    m_userInterfaceManager.Environments["INxMotionEnvironment"].Delete();
                    inMotionEnvironment = environments.Add("IN-Motion",
               "INxMotionEnvironment",
                m_addInCLSIDString,
                    m_iPictureDispINMotion,
                   m_iPictureDispINMotion32);                  
                }

                // Get MotionAddInRibbon
                Inventor.Ribbon MotionAddInRibbon =
                    this.m_userInterfaceManager.Ribbons["Assembly"];


                // Create IN-Motion ribbon tab and get tab object
                // 
                m_inMotionRibbonTab =
                    MotionAddInRibbon.RibbonTabs.Add("IN-Motion",
                        "INMotion2010:StandardAddInServer:INMotionRibbonTab",
                        m_addInCLSIDString, "", false, true);

                
                // Create INMotion ribbon panel and get panel object
                Inventor.RibbonPanel MotionRibbonPanel = m_inMotionRibbonTab.RibbonPanels.Add("IN-Motion",
                         "INMotion2010:StandardAddInServer:INMotionRibbonPanel", m_addInCLSIDString, "", false);

                // Add button to ribbon panel for form IN-Motion simulation and playback
                MotionRibbonPanel.CommandControls.AddButton(m_showSimulationAndPlaybackButton.ButtonDefinition,
                    true, true, "", false);

                // Add the other buttons to ribbon panel
                MotionRibbonPanel.CommandControls.AddButton(m_showGravitySettingsPanelButton.ButtonDefinition,
                    false, true, "", false);

                MotionRibbonPanel.CommandControls.AddButton(m_editMarkerSizePanelButton.ButtonDefinition,
                    false, true, "", false);

                MotionRibbonPanel.CommandControls.AddButton(m_motionBrowserShowButton.ButtonDefinition,
                    false, true, "", false);

                MotionRibbonPanel.CommandControls.AddButton(m_deleteTracesButton.ButtonDefinition,
                    false, true, "", false);

                MotionRibbonPanel.CommandControls.AddButton(m_showINMotionHelpButton.ButtonDefinition,
                    false, true, "", false);

                MotionRibbonPanel.CommandControls.AddButton(m_showAboutINMotionButton.ButtonDefinition,
                    false, true, "", false);

                // Make ribbon visible with parent IN-Motion environment
                string[] additionalRibbonTabsArray = { "INMotion2010:StandardAddInServer:INMotionRibbonTab" };
                // The tab is shown only through AdditionalVisibleRibbonTabs and DefaultRibbonTab.
                // The IDs in both must equal the tab's internal name.
                inMotionEnvironment.AdditionalVisibleRibbonTabs = additionalRibbonTabsArray;

                //Set default ribbon tab when environment is activated
                inMotionEnvironment.DefaultRibbonTab = "INMotion2010:StandardAddInServer:INMotionRibbonTab";

                // Add INMotion environment in parallel with assembly environment
                CheckAndAddINMotionEnvironmentInParallelEnvironments();
                // Disable button from other environments except assembly environment

                ControlDefinition CtrlDef;


                // The control definition for the environment is looked up by the environment's
                // internal name.
                CtrlDef = this.m_inventorApplication.CommandManager.ControlDefinitions
                    ["INxMotionEnvironment"];

                Environments inventorEnvironments = m_userInterfaceManager.Environments;
                for (int i = 1; i <= inventorEnvironments.Count; i++)
                {
                    // The IN-Motion command is disabled in every environment except the assembly
                    // environment, so it can only be started from assembly mode.
                    if(inventorEnvironments[i].InternalName != "AMxAssemblyEnvironment")
                    {
                        // No duplicate check is made. Running this again, for example after a
                        // later ribbon reset, adds the definition to each list again.
                        inventorEnvironments[i].DisabledCommandList.Add(CtrlDef);
                    }
                }

            }
            catch
            {
            }

        }

        // Check if Command bar or MotionAddInRibbonTab is active
        bool CheckINMotionCommandBarOrRibbonTab()
        {
            bool IsActive = true;
            if (m_userInterfaceManager.InterfaceStyle == UserInterfaceStyleEnum.kClassicInterface)
            {
                // In classic style the command bar is counted as active whenever it was created.
                // Its visibility is not checked.
                if (this.m_inMotionAddInCommandBar == null)
                {
                    IsActive = false;
                }
            }
            else
            {
                IsActive = CheckINMotionRibbonTab();
            }
            return IsActive;
        }

        // Check if MotionAddInRibbonTab is active
        bool CheckINMotionRibbonTab()
        {
            bool IsActive = true;

            Inventor.Ribbon MotionAddInRibbon =
               this.m_userInterfaceManager.Ribbons["Assembly"];

            // The tab is looked up by the same internal name used in
            // CreateINMotionRibbonInterface.
            Inventor.RibbonTab mRibbonTab = MotionAddInRibbon.RibbonTabs["INMotion2010:StandardAddInServer:INMotionRibbonTab"];
            if (mRibbonTab == null)
            {
                IsActive = false;
            }
            else
            {
                IsActive = mRibbonTab.Active;
            }
            return IsActive;
        }


        // Add environment in user interface manager
        private void CreateINMotionEnvironment()
        {
            try
            {
                Inventor.Environment defaultEnvironment =
            this.m_userInterfaceManager.Environments["AMxAssemblyEnvironment"];

                try
                {
                    inMotionEnvironment = this.m_userInterfaceManager.Environments.Add("IN-Motion",
                    "INxMotionEnvironment",
                     m_addInCLSIDString,
                         m_iPictureDispINMotion,
                        m_iPictureDispINMotion32);
                }
                catch
                {
                    // If the environment already exists, Add throws and inMotionEnvironment may
                    // still be null. The next line then throws, and the outer catch skips setting
                    // up the panel bar.
                    CheckAndAddINMotionEnvironmentInParallelEnvironments();
                }

                ((Inventor.PanelBarObject)inMotionEnvironment.PanelBar).DefaultCommandBar = m_inMotionAddInCommandBar;
                inMotionEnvironment.DefaultMenuBar = defaultEnvironment.DefaultMenuBar;
                inMotionEnvironment.DefaultToolBar = defaultEnvironment.DefaultToolBar;

                CheckAndAddINMotionEnvironmentInParallelEnvironments();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Check if IN-Motion environment exist 
        /// </summary>
        /// <returns></returns>
        private bool CheckINMotionEnvironment()
        {

            // This local hides the field with the same name, so this check never changes the
            // field.
            Inventor.Environment inMotionEnvironment = null;


            // Get environments collection from user interface manager.            
            Inventor.Environments environments;
            environments = this.m_userInterfaceManager.Environments;


            // Get IN-Motion environment from environment collection.
            for (int i = 1; i <= environments.Count; i++)
            {
                if (environments[i].InternalName == "INxMotionEnvironment")
                {
                    inMotionEnvironment = environments[i];
                }
            }
            if (inMotionEnvironment != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Check IN-Motion environment in parallel environments and adds IN-Motion environment if it is not added or 
        /// it is deleeted for some reason
        /// </summary>
        private void CheckAndAddINMotionEnvironmentInParallelEnvironments()
        {
            try
            {
                Inventor.Environment inMotionEnvironment = null;

                // Get environments collection from user interface manager.            
                Inventor.EnvironmentList parallelEnvironmentList;
                parallelEnvironmentList = this.m_userInterfaceManager.ParallelEnvironments;


                // Get IN-Motion environment from environment collection.
                for (int i = 1; i <= parallelEnvironmentList.Count; i++)
                {
                    if (parallelEnvironmentList[i].InternalName == "INxMotionEnvironment")
                    {
                        inMotionEnvironment = parallelEnvironmentList[i];
                    }
                }
                // The environment is added to the parallel list only when it is missing, so
                // calling this repeatedly does not add duplicates.
                if (inMotionEnvironment == null)
                {
                    // The indexer throws when the environment has not been created yet. The catch
                    // then leaves the parallel list unchanged.
                    this.inMotionEnvironment = this.m_userInterfaceManager.Environments["INxMotionEnvironment"];
                    this.m_userInterfaceManager.ParallelEnvironments.Add(this.inMotionEnvironment);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Return the context menu command category for context menu
        /// </summary>
        private Inventor.CommandCategory GetContextMenuCategory()
        {
            Inventor.CommandCategories commandCategories;
            commandCategories = this.m_inventorApplication.CommandManager.CommandCategories;
            System.Collections.IEnumerator commandCategoriesEnumerator;
            commandCategoriesEnumerator = commandCategories.GetEnumerator();
            Inventor.CommandCategory contextMenuCategory = null;
            while (commandCategoriesEnumerator.MoveNext())
            {
                Inventor.CommandCategory category = (Inventor.CommandCategory)commandCategoriesEnumerator.Current;
                // The last category with this internal name wins. Null is returned when none
                // matches.
                if (category.InternalName == "fwxcontextmenucategory")
                {
                    contextMenuCategory = category;
                }
            }

            return contextMenuCategory;

        }

        /// <summary>
        /// Register addin server on DLL 
        /// </summary>
        /// <param name="t"></param>
        [ComRegisterFunctionAttribute]
        public static void Register(Type t)
        {
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot;
            Microsoft.Win32.RegistryKey guidKey = null;
            Microsoft.Win32.RegistryKey implKey = null;
            try
            {
                // Create the necessary keys.
                guidKey = regKey.CreateSubKey("CLSID\\" + AddInGuid(t));
                guidKey.SetValue(null, "INMotion2010Addin");

                // This tells Inventor that this add-in is a Inventor Standard Add-in.
                implKey = guidKey.CreateSubKey("Implemented Categories\\{39AD2B5C-7A29-11D6-8E0A-0010B541CAA8}");
                implKey.Close();

                //Here is some other information that you might want to add.  These values
                //are not read, but will show up in Windows Explorer
                implKey = guidKey.CreateSubKey("Settings");
                implKey.SetValue("AddInType", "Standard");
                // LoadOnStartUp is set to "1", so Inventor loads the add-in when it starts.
                implKey.SetValue("LoadOnStartUp", "1");
                implKey.SetValue("SupportedSoftwareVersionEqualTo", "14..");
                implKey.SetValue("Version", 0x0);
                implKey.Close();

                //Open the description Key
                implKey = guidKey.CreateSubKey("Description");
                implKey.SetValue(null, "Motion and Dynamic Simulation Addin for Autodesk Inventor");
            }
            catch
            {
                // Any failure while registering fails an assertion rather than throwing.
                // Registration can therefore end half-written.
                System.Diagnostics.Trace.Assert(false);
            }
            finally
            {
                // Every key opened here, including the ClassesRoot root key, is closed in finally
                // whether or not writing succeeded.
                if (implKey != null)
                    implKey.Close();
                if (guidKey != null)
                    guidKey.Close();
                if (regKey != null)
                    regKey.Close();
            }
        }

        /// <summary>
        /// Unregister DLL addin server
        /// </summary>
        /// <param name="t"></param>
        [ComUnregisterFunctionAttribute]
        public static void Unregister(Type t)
        {
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot;
            Microsoft.Win32.RegistryKey guidKey = null;

            try
            {
                regKey = Microsoft.Win32.Registry.ClassesRoot;
                // OpenSubKey returns null when the key is absent. The next call then throws, and
                // the catch ignores it, so unregistering something not registered does nothing.
                guidKey = regKey.OpenSubKey("CLSID\\" + AddInGuid(t), true);
                guidKey.SetValue("", "");
                // Each DeleteSubKeyTree throws if its key is missing, which skips the deletes
                // after it. The CLSID key itself is kept with an empty default value.
                guidKey.DeleteSubKeyTree("Implemented Categories\\{39AD2B5C-7A29-11D6-8E0A-0010B541CAA8}");
                guidKey.DeleteSubKeyTree("Settings");
                guidKey.DeleteSubKeyTree("Description");

            }
            catch
            {
                // Just ignore
            }
            finally
            {
                if (guidKey != null)
                    guidKey.Close();
                if (regKey != null)
                    regKey.Close();
            }

        }

        /// <summary>
        /// Return the guid of the type in braces
        /// </summary>
        /// <param name="t"></param>
        private static string AddInGuid(Type t)
        {
            string guidString = "";
            try
            {
                object[] attributes = t.GetCustomAttributes(typeof(GuidAttribute), false);
                // This relies on the type having a GuidAttribute. Without one, attributes[0]
                // throws and the empty string is returned.
                GuidAttribute guidAttribute = (GuidAttribute)attributes[0];
                // The GUID is put in braces, giving "{8f61d1ef-edfe-4ddd-904e-1c3f1ac12261}" for
                // this class, as registry CLSID keys expect.
                guidString = "{" + guidAttribute.Value.ToString() + "}";
            }
            catch
            {
            }
            return guidString;
        }

    }
}
