/*
 * Hosts a protocol data-acquisition test as a snap-in: one docked pane supplies the UI, and this
 * class links that pane to the shared data-flow controller, the command manager and the stored
 * test description. When another test calls in, InitTestOnCall records the caller and its boolean
 * parameter, which picks the Lite or Pro naming, and reads or seeds the master run number.
 * DisplayFirstWindow then loads display preferences from the description's property map, preps the
 * configuration and loads the saved configs. UserPrefsChanged writes the same property keys back
 * and commits them, so the load and save key lists must stay matched. Starting and stopping data
 * flow both depend on the pane having a loaded task runner.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Base;
using DF;
using CommandManagement;
using UIHelpers;

namespace PDaqTest
{
    /// <summary>
    /// Test definition and snap-in in one control; the pane it creates gets this instance as its
    /// owner, and every UI action goes through that pane.
    /// </summary>
    [CompanyInfo(Name = "Evrelix, Inc.", Url = "www.Evrelix.example")]
	public class PDaqTestMain : TestDefinitionBase, IEMGSnapIn
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Built in InitializeComponent, docked to fill the control and exposed read-only through
        /// ConfigPane.
        /// </summary>
        private PDaqTestPane pdaqTestPane1;

		// IEMGSnapIn implementation
		private SnapInDescription				mDescription = new SnapInDescription("Protocol DAQ", "Collect biosignal with configurable experimental protocols.");

		//
		// Required Constructor
		//
		public PDaqTestMain() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			((IEMGSnapIn)this).Description.Icon = new Bitmap(64, 64);
		}
		//
		// Probably not needed, but keeps Main from being All-Purpose
		//
		/// <summary>
		/// Use this method to see a subsequent display pane. 
		/// </summary>
		public void SlideNextPane()
		{
			this.ConfigPane.SlideNextPane();
		}
		/// <summary>
		/// Use this method to see a previous display pane. 
		/// </summary>
		public void SlideLastPane()
		{
			this.ConfigPane.SlideLastPane();
		}
		//
		// Required Properties -- Self-explanatory.
		//
		public new PDaqTCD TCD
		{
			// The as-cast gives null when the base holds a descriptor of another type, so callers
			// here must handle a null TCD.
			get { return base.TCD as PDaqTCD; }
            set { base.TCD = value; }
		}

		//
		// Interface IEMGSnapIn -- Interface explains usage.
		//
		SnapInDescription IEMGSnapIn.Description
		{
			get { return mDescription; }
		}
        public PDaqTestPane ConfigPane
        {
            get
            {
                return this.pdaqTestPane1;
            }
        }

		//
		// Overrides
		//
		public override string GetDisplayName()
		{
			// CallingParam must already hold a boxed bool from InitTestOnCall; true selects the
			// Lite name, and any other type throws on the cast.
			if ((bool)CallingParam)
				return "Workflow Environment Lite";
			return "Workflow Environment Pro";
		}
		public override void InitUICommands()
		{
			base.InitUICommands ();
			// Registers this instance with the shared command manager; TakeDownUIAddInsOnUnload
			// removes it, so the two calls must stay paired.
			CommandManager theCM = CommandManager.Get ();
			theCM.AddCommandHandler (this);
		} 
		public override void ConnectCommands()
		{
			base.ConnectCommands ();
		} 
		public override void DisconnectCommands()
		{
			base.DisconnectCommands ();
		}
		public override bool WantCommands()
		{
			// Commands are routed here only while the configuration pane or a control on it has focus.
			return ConfigPane.ContainsFocus;
		}
		protected override void HandleCommandExecute (object sender, Command cmd)
		{
			base.HandleCommandExecute (sender, cmd);
		}
		protected override void HandleCommandUpdate (object sender, Command cmd)
		{
			base.HandleCommandUpdate (sender, cmd);
		}

		public override bool InitTestOnCall(TestDefinitionBase inCallingTest, object inParam)
		{
			// save the calling test (if any)
			CallingTest = inCallingTest;
			// Store the calling testDef's param
			Trace.Assert (inParam != null);
			// Kept for GetDisplayName and the breadcrumb choice below, both of which cast it to
			// bool.
			CallingParam = inParam;
			// Update our breadcrumb to show "we're it!"
			if ((bool)CallingParam)
				this.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Add(new Breadcrumb("Workflow Environment Lite", true));
			else
				this.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Add(new Breadcrumb("EMG Acquisition", true));


			// Makes this instance the data-flow controller's current test before plugins are
			// gathered and the test description is looked up.
			DFController.Get ().CurrentTest = this;

			GatherPlugins();
			// Get QName
			int masterRunNumber = 0;
			// The qualified name comes from the snap-in description, so the name and summary given
			// in mDescription decide which stored test description is found.
			mQualifiedTestName = DBTestDescription.MakeTestQualifiedName(((IEMGSnapIn)this).Description);
			mTestDescription = DB.Get().TestDescriptionCollection.FindItemByName (QualifiedTestName);

			// The stored run number is kept as text; a value int.Parse cannot read throws here and
			// stops the call.
			if ((TestDescription.Props.ContainsKey("MasterRunNum")))
			{
				masterRunNumber = int.Parse(TestDescription.Props["MasterRunNum"]);
			}
			else
			{
				// First run of this test: the counter starts at 1 and is added to the property map
				// so later calls find it.
				masterRunNumber = 1;
				TestDescription.Props.Add("MasterRunNum", masterRunNumber.ToString());
			}
			TestRunNum = masterRunNumber;
			
            return true;	// "everything worked"
		}
		public override void GatherPlugins()
		{
			base.GatherPlugins();
		}
		// called AFTER set up for DF refresh.
		public override void SetupUIAddInsOnLoad()
		{
			base.SetupUIAddInsOnLoad();
            // Each load makes a fresh preferences object, so any key missing from the property map
            // keeps that object's default rather than an earlier value.
            this.TestSpecificPrefs = new PDaqUserPrefs();
            PDaqUserPrefs uiPipelinePrefs = (PDaqUserPrefs)this.TestSpecificPrefs;
			if (TestDescription.Props.ContainsKey("PlotBGColor"))
			{
				uiPipelinePrefs.PlotBackgroundColor = System.Drawing.ColorTranslator.FromHtml(TestDescription.Props["PlotBGColor"]);
			}
			if (TestDescription.Props.ContainsKey("OperatorFontSize"))
			{
				uiPipelinePrefs.OperatorTextSize = int.Parse(TestDescription.Props["OperatorFontSize"]);
			}
			if (TestDescription.Props.ContainsKey("SubjectFontSize"))
			{
				uiPipelinePrefs.SubjectTextSize = int.Parse(TestDescription.Props["SubjectFontSize"]);
			}
			if (TestDescription.Props.ContainsKey("SubjectPlotThickness"))
			{
				uiPipelinePrefs.SubjectPlotThickness = int.Parse(TestDescription.Props["SubjectPlotThickness"]);
			}
			if (TestDescription.Props.ContainsKey("ConfigManagerSortColumn"))
			{
				uiPipelinePrefs.ConfigManagerSortColumn = int.Parse(TestDescription.Props["ConfigManagerSortColumn"]);
			}
			if (TestDescription.Props.ContainsKey("ConfigManagerSortOrder"))
			{
                // Sort order and view style are stored as the enum's integer value; for example, a
                // stored "2" becomes SortOrder.Descending.
                uiPipelinePrefs.ConfigManagerSortOrder = (System.Windows.Forms.SortOrder)int.Parse(TestDescription.Props["ConfigManagerSortOrder"]);
			}
			if (TestDescription.Props.ContainsKey("ConfigManagerViewStyle"))
			{
                uiPipelinePrefs.ConfigManagerViewStyle = (System.Windows.Forms.View)int.Parse(TestDescription.Props["ConfigManagerViewStyle"]);
			}
			if (TestDescription.Props.ContainsKey("SubjectDefaultAction"))
			{
				uiPipelinePrefs.SubjectDefaultAction = TestDescription.Props["SubjectDefaultAction"].ToString();
			}
		}
		public override void TakeDownUIAddInsOnUnload()
		{
			base.TakeDownUIAddInsOnUnload ();
			CommandManager theCM = CommandManager.Get ();
			// Undoes the handler registration made in InitUICommands.
			theCM.RemoveCommandHandler (this);
		}
		public override void UserPrefsChanged()
		{
			base.UserPrefsChanged();

            // Assumes SetupUIAddInsOnLoad has already set TestSpecificPrefs to a PDaqUserPrefs;
            // any other type makes this cast throw.
            PDaqUserPrefs uiPipelinePrefs = (PDaqUserPrefs)this.TestSpecificPrefs;

			if (TestDescription.Props.ContainsKey("PlotBGColor"))
			{
				// The colour is stored as an HTML colour string so that ColorTranslator.FromHtml
				// can read it back on load.
				TestDescription.Props["PlotBGColor"] = System.Drawing.ColorTranslator.ToHtml(uiPipelinePrefs.PlotBackgroundColor);
			}
			else
			{
				TestDescription.Props.Add("PlotBGColor", System.Drawing.ColorTranslator.ToHtml(uiPipelinePrefs.PlotBackgroundColor));
			}
			if (TestDescription.Props.ContainsKey("OperatorFontSize"))
			{
				TestDescription.Props["OperatorFontSize"] = uiPipelinePrefs.OperatorTextSize.ToString();
			}
			else
			{
				TestDescription.Props.Add("OperatorFontSize", uiPipelinePrefs.OperatorTextSize.ToString());
			}
			if (TestDescription.Props.ContainsKey("SubjectFontSize"))
			{
				TestDescription.Props["SubjectFontSize"] = uiPipelinePrefs.SubjectTextSize.ToString();
			}
			else
			{
				TestDescription.Props.Add("SubjectFontSize", uiPipelinePrefs.SubjectTextSize.ToString());
			}
			if (TestDescription.Props.ContainsKey("SubjectPlotThickness"))
			{
				TestDescription.Props["SubjectPlotThickness"] = uiPipelinePrefs.SubjectPlotThickness.ToString();
			}
			else
			{
				TestDescription.Props.Add("SubjectPlotThickness", uiPipelinePrefs.SubjectPlotThickness.ToString());
			}
			if (TestDescription.Props.ContainsKey("ConfigManagerSortColumn"))
			{
				TestDescription.Props["ConfigManagerSortColumn"] = uiPipelinePrefs.ConfigManagerSortColumn.ToString();
			}
			else
			{
				TestDescription.Props.Add("ConfigManagerSortColumn", uiPipelinePrefs.ConfigManagerSortColumn.ToString());
			}
			if (TestDescription.Props.ContainsKey("ConfigManagerSortOrder"))
			{
				TestDescription.Props["ConfigManagerSortOrder"] = ((int)uiPipelinePrefs.ConfigManagerSortOrder).ToString();
			}
			else
			{
				TestDescription.Props.Add("ConfigManagerSortOrder", ((int)uiPipelinePrefs.ConfigManagerSortOrder).ToString());
			}
			if (TestDescription.Props.ContainsKey("ConfigManagerViewStyle"))
			{
				TestDescription.Props["ConfigManagerViewStyle"] = ((int)uiPipelinePrefs.ConfigManagerViewStyle).ToString();
			}
			else
			{
				TestDescription.Props.Add("ConfigManagerViewStyle", ((int)uiPipelinePrefs.ConfigManagerViewStyle).ToString());
			}
			if (TestDescription.Props.ContainsKey("SubjectDefaultAction"))
			{
				TestDescription.Props["SubjectDefaultAction"] = uiPipelinePrefs.SubjectDefaultAction;
			}
			else
			{
				TestDescription.Props.Add("SubjectDefaultAction", uiPipelinePrefs.SubjectDefaultAction);
			}
			// Only this commit writes the property changes out, including any run-number entry
			// that InitTestOnCall added.
			TestDescription.CommitModifications();
		}

		public override void ReInitTestOnReturn(TestDefinitionBase inReturningTest, object inResult)
		{
			base.ReInitTestOnReturn (inReturningTest, inResult);
			// A null result skips everything, including the refresh of the configuration editor.
			if (inResult != null)
			{
				// Update DF's calibration data
				foreach (InputSubsystemBase currSS in DFController.Get().DFHardwareInputBlock.SubsystemList)
				{
					// Only subsystems of this type get their hardware configuration control
					// refreshed after the called test returns.
					if (currSS is TrignoAInSS)
					{
						((TrignoAInSS)currSS).HWControl.GetConfigControl(true);
					}
				}
				Sysout.Get().DisplayUserMessage(EMessageSeverity.INFO, "The Sensor calibration test returned status: " + inResult.ToString());
				if (inReturningTest.TestReturnStatus == ETestReturnStatus.SUCCESS)
				{
					// On success the returned test's result details must be a boxed long holding
					// the stored configuration's ID, which is used to restore this test's TCD.
					long tcdID = (long)inReturningTest.TestResultDetails;
					PDaqTCD restoredTCD = (PDaqTCD)RestoreConfigFromDB(tcdID);
					this.TCD = restoredTCD;
				}
				// Runs whether or not the called test succeeded, so the editor shows either the
				// restored TCD or the one already loaded.
				this.ConfigPane.ConfigEditor.PopulateUI();
			}
		}
		public override void DoingExit()
		{
			// Steps run in order, and the first exception skips the rest; it is reported as fatal
			// and not rethrown, so exit goes on.
			try
			{
				// Collect the edit results from the UI
				this.SaveUIToConfig();
				// Persist these settings
				this.DoSaveConfigAs();
				// Persist the UI config
				this.UserPrefsChanged();
			}
			catch (Exception ex)
			{
				Sysout.Get().DisplayUserMessage(EMessageSeverity.FATAL, "Error on application exit: " + ex.Message);
			}
		}

		public override bool DisplayFirstWindow()
		{
			// Running is blocked until the user chooses a configuration, and preferences are
			// loaded before PrepForConfig.
			base.DisplayFirstWindow();

			// User must select and EI or new Config before running
			ReadyToGo = false;            
                
			// refresh the UI (view) stuff
			SetupUIAddInsOnLoad();

            try
            {
                this.PrepForConfig();
            }
            catch (Exception ex)
            {
                Sysout.Get().DisplayUserMessage(EMessageSeverity.ERROR, "Unable to prep the test for configuration; test run terminated. " + ex.Message);
                // Rethrown after the message so that a failed prep never reaches LoadConfigs.
                throw;
            }

			// update the available configs
			this.ConfigPane.ConfigManager.LoadConfigs();

			return (true);
		}

		/// <summary>
		/// Compares up to three numeric parts split on '.' or ','; empty parts are dropped, missing
		/// parts count as 0 and extra parts are ignored. For example, "1,10" against "1.9.5" gives
		/// [1,10,0] and [1,9,5], so the result is 1.
		/// </summary>
		public static int CompareVersions(String strA, String strB)
		{
			char[] splitChars = new char[] {'.', ','};
			string[] arrA = strA.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
			string[] arrB = strB.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
			int[] valArrA = new int[3];
			int[] valArrB = new int[3];
			for (int i = 0; i < 3; i++)
			{
				if (i + 1 > arrA.Length)
				{
					valArrA[i] = 0;
				}
				else
				{
					// Convert.ToInt32 throws when a part is not a number, for example "1.2b".
					valArrA[i] = Convert.ToInt32(arrA[i]);
				}
				if (i + 1 > arrB.Length)
				{
					valArrB[i] = 0;
				}
				else
				{
					valArrB[i] = Convert.ToInt32(arrB[i]);
				}
			}
			return RecursiveCompareArrays(valArrA, valArrB, 0);
		}

		/// <summary>
		/// Walks the arrays from idx and returns -1 or 1 at the first differing element, or 0 once
		/// the last index matches; both arrays must have the same length.
		/// </summary>
		private static int RecursiveCompareArrays(int[] versionA, int[] versionB, int idx)
		{
			if (versionA[idx] < versionB[idx])
			{
				return -1;
			}
			else if (versionA[idx] > versionB[idx])
			{
				return 1;
			}
			else if (idx == versionA.Length -1)
			{
				return 0;
			}
			else
			{
				return RecursiveCompareArrays(versionA, versionB, idx + 1);
			}
		}

		public void CompleteOurConfigurationForDB(PipelineConfigurationCollection inPCC)
		{
			// Clears output mappings on this test's own TCD pipeline collection, not on the
			// collection passed in.
			TCD.PCC.ClearAllOutputMappings();
		}

        public override void FinishRestore(TestConfigurationDescriptor newTCD)
        {
            base.FinishRestore(newTCD);
        }

		public override void CancelDF()
		{
			base.CancelDF();
			DFController.Get().CancelDF ();
			DFController.Get().LeaveChartPlotterMode();
		}
		public override void StartDF()
		{
            // With no loaded task runner, start does nothing at all, and the base start is skipped
            // too.
            if (this.ConfigPane.LoadedTaskRunner != null)
			{
                try
                {
                    this.ConfigPane.LoadedTaskRunner.PreStartDF();
                }
                catch (OperationCanceledException)
                {
                    // The task runner can cancel start-up by throwing this; data flow then never
                    // starts.
                    return;
                }

				base.StartDF();
				// Chart plotter mode is entered only when the controller reports that data flow
				// actually started.
				if (DFController.Get().StartDF())
				{
					// make the UI adjustments...
					DFController.Get().EnterChartPlotterMode ();
				}
			}
		}
		public override void StopDF()
		{
            if (this.ConfigPane.LoadedTaskRunner != null)
			{
				// Stop has the same guard as start, so with no task runner the controller is never
				// told to stop.
				base.StopDF();
				DFController.Get().StopDF ();
				DFController.Get().LeaveChartPlotterMode();
			}
		}

		public override void HandleStoppedDF()
		{
			base.HandleStoppedDF();
			// Raised only after the base handling, and only when at least one handler is
			// subscribed.
			if (this.DataFlowStopped != null)
				DataFlowStopped(this, new EventArgs());
		}
		public event EventHandler DataFlowStopped;

		protected override bool SaveUIToConfig()
		{
			if (!base.SaveUIToConfig())
				return false;
				
			return true;
		}

		protected override void DoSaveConfigAs()
		{
			base.DoSaveConfigAs();
			// Saves this test's current TCD after the base save-as; SaveConfigToDB returns null
			// when TCD is null.
			SaveConfigToDB(TCD);
		}

		public override DBTestDescriptionConfig SaveConfigToDB(TestConfigurationDescriptor inTCD)
		{
			if (inTCD == null)
				return null;
			// Reached only when a descriptor was passed in but this test's own TCD is null, for
			// example when the base holds a descriptor that is not a PDaqTCD.
			if (TCD == null)
				throw(new Exception("No configuration data. (Does this configuration belong to this test?)"));

			// Output mappings are cleared before the base method stores the descriptor.
			CompleteOurConfigurationForDB (TCD.PCC);
			return base.SaveConfigToDB (inTCD);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose (disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pdaqTestPane1 = new PDaqTestPane(this);
            this.SuspendLayout();
            // 
            // pdaqTestPane1
            // 
            this.pdaqTestPane1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdaqTestPane1.Location = new System.Drawing.Point(0, 0);
            this.pdaqTestPane1.Name = "pdaqTestPane1";
            this.pdaqTestPane1.Size = new System.Drawing.Size(817, 437);
            this.pdaqTestPane1.TabIndex = 0;
            // 
            // PDaqTestMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.pdaqTestPane1);
            this.Size = new System.Drawing.Size(817, 437);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
