using System.Windows.Forms;
using INMotion2010Project;


public class dreamKey
    {
        /// <summary>
        /// Returns true when use is allowed: a valid key, an active trial, or a successful
        /// activation during this call. The library is unloaded on every path.
        /// </summary>
        public static bool runDreamKey()
        {
           
            //system vars
            short slssReturn;
            bool blCheck = false;

            //dreamkey vars and customs
            short trials = 31;      //maximum number of times the software can be run
            short trialsLeft = 0;   //trials left

            short timeDays = 30;    //maximum amount of time the software can be used
            short timeDaysLeft = 0; //days left
            System.Windows.Forms.DialogResult slssCheckResults;
            bool blForm = true;
            string uri_Dreamkey = "www.veldatix.example";
            short slssExit = -100;
            bool blFC = false;	//result from function 
            slssCheckResults=System.Windows.Forms.DialogResult.OK;

            //Dreamkey object. Used to call external library
            DkBuild objDreamKey = new DkBuild();

            //load DreamKey library
            slssReturn = objDreamKey.loadDreamKey();
            // A non-positive result means the library did not load; the user is told and false is
            // returned.
            if (slssReturn > 0)
            {

				blCheck = objDreamKey.CheckDreamKey();
				if (blCheck)
				{
					//the user already holds a valid key
					blFC = true;
				}
				else
				{
					//Second chance. The user may have a trial license
					trialsLeft = objDreamKey.CheckTrialsLeft(trials);
					timeDaysLeft = objDreamKey.CheckTimeLeft("d", timeDays);
					
					// Both the run count and the day count must remain for the trial to allow use.
					if (timeDaysLeft > 0 && trialsLeft > 0 )
					{
						blFC = true;
						//user has trials left: show the trial form
						slssCheckResults = new VeldatixActivationCmdDlg(trialsLeft, timeDaysLeft, false){ShowInTaskbar = false}.ShowDialog();
						
						// No on the trial form lets the user continue the trial without being
						// asked for a key.
						if(slssCheckResults==System.Windows.Forms.DialogResult.No)
							blForm = false;
					}
					else if(timeDays>0 && trials > 0 )
					{
						//trial has run out: show the days form
						slssCheckResults = new VeldatixActivationCmdDlg(trialsLeft, timeDaysLeft, true){ShowInTaskbar = false}.ShowDialog();
						// When the trial is used up, Cancel ends without use and without the key
						// prompt.
						if(slssCheckResults==System.Windows.Forms.DialogResult.Cancel)
						{
							blFC = false;
							blForm = false;
						}
					}
					if(blForm)
					{
						do 
						{
							//prompt user for license key
							slssExit = objDreamKey.PromptDreamKey(uri_Dreamkey);
							// The prompt returns positive when a key was entered, 0 when
							// cancelled, and negative on error.
							if (slssExit > 0)
							{
								blFC = objDreamKey.CheckDreamKey();
								//re-evaluate our boolean
								if(blFC)
								{
									//Success!
									System.Windows.Forms.MessageBox.Show("Congratulations, the activation was successful, you may now use this software whenever you wish.", "Activation Successful", System.Windows.Forms.MessageBoxButtons.OK);
								}
								else
								{
									//the user supplied a bad activation code
									slssCheckResults =  System.Windows.Forms.MessageBox.Show("Sorry, The Activation Code was incorrect, click 'Retry' to try again or 'Cancel' to abort.", "Activation Failed", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Question);
								}
							}
							else if (slssExit == 0)
							{
								//user clicked cancel
								slssCheckResults = System.Windows.Forms.DialogResult.Cancel;

								System.Windows.Forms.MessageBox.Show("The software has not been activated. Next time you run this software follow the simple steps to activate it.", "Activation Cancelled", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
							}
							else 
							{
								//error while activating
								slssCheckResults = System.Windows.Forms.MessageBox.Show("Sorry, an error occurred while activating your software. Click 'Retry' to try again, if the problem persists restart your computer. Please notify us of this error, we apologise for any inconvenience.", "Activation Error", System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Hand);
							}

							// Leaves the loop once a key is accepted; otherwise it repeats until
							// the user cancels.
							if (blFC)
							{
								break;
							}
						}
						while (slssCheckResults!=System.Windows.Forms.DialogResult.Cancel);
						//repeat until activation is cancelled or the key is accepted
					}
				}
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Sorry, a problem occurred while attempting to activate this software. Please check that the DreamKey slss.dll is provided and is the correct version, we apologise for any inconvenience caused.", "Activation DLL Problem!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }	

            //free DreamKey library and store any session info
            objDreamKey.unloadDreamKey();

            return blFC;
        }
    }
