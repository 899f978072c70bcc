/*
 * Hosts the test workflow in a sliding panel below a breadcrumb bar. The first three panes are the
 * configuration manager, the configuration editor and the test run view, each built with the
 * shared main test object. SetLastControl replaces whatever follows them with one given control.
 * Other code reaches the panes through properties and moves between them with SlideNextPane and
 * SlideLastPane. Removed panes are queued and disposed on the next SetLastControl call or when
 * this pane is disposed.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDaqTest
{
	public class PDaqTestPane : System.Windows.Forms.UserControl
	{
		private PDaqTestMain mMainTest;
        /// <summary>
        /// Controls removed by SetLastControl that are still waiting to be disposed.
        /// </summary>
        private Queue<Control> mControlsPendingDispose = new Queue<Control>();

		public PDaqTestPane(PDaqTestMain mainTest) : base()
		{
			// Must be assigned before InitializeComponent, which passes mMainTest to the three
			// pane constructors.
			mMainTest = mainTest;	
			
            // Set before InitializeComponent, which then sets AutoScaleDimensions to 96 dpi.
            AutoScaleMode = AutoScaleMode.Dpi;
			
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

        public UIHelpers.BreadcrumbNavigationPanel BreadcrumbNavigator
        {
            get
            {
                return breadcrumbNavigationPanel1;
            }
        }

        public PDaqTestConfigManager ConfigManager
        {
            get
            {
                return pdaqTestConfigManager1;
            }
        }

        public PDaqTestConfigEditor ConfigEditor
        {
            get
            {
                return pdaqTestConfigEditor1;
            }
        }

        public PDaqTestRun TestRunPane
        {
            get
            {
                return pdaqTestRun1;
            }
        }

        /// <summary>
        /// Returns the first task runner found in the sliding panel, or null if none is there.
        /// </summary>
        public PDaqTaskRun.PDaqTaskRunner LoadedTaskRunner
        {
            get
            {
                foreach (Control c in slidingPanel1.Controls)
                {
                    if (c is PDaqTaskRun.PDaqTaskRunner)
                    {
                        return (PDaqTaskRun.PDaqTaskRunner)c;
                    }
                }
                return null;
            }
        }

        public Control CurrentPane
        {
            get
            {
                return slidingPanel1.CurrentControl;
            }
        }

        public bool DrawControls
        {
            get
            {
                return slidingPanel1.DrawControls;
            }
            set
            {
                slidingPanel1.DrawControls = value;
            }
        }

        public UIHelpers.SlidingPanel SlidingPanel
        {
            get
            {
                return slidingPanel1;
            }
        }

        public void SlideNextPane()
        {
            slidingPanel1.Next();
        }

        public void SlideLastPane()
        {
            slidingPanel1.Back();
        }

        /// <summary>
        /// A control removed by one call is disposed only by the next call, so it survives one more
        /// swap before it is released.
        /// </summary>
        public void SetLastControl(Control c)
        {
            // Clear out any stale controls that are queued for cleanup
            while (mControlsPendingDispose.Count > 0)
            {
                Control disposeMe = mControlsPendingDispose.Dequeue();
                disposeMe.Dispose();
            }

            // Remove all controls beyond the first three, which are config manager, config editor, and test runner
            while (slidingPanel1.Controls.Count > 3)
            {
                // Controls are taken from the end, so the three fixed panes at indices 0–2 are
                // never touched. Task runners are unhooked before they are queued.
                Control removeMe = slidingPanel1.Controls[slidingPanel1.Controls.Count - 1];
                slidingPanel1.Controls.RemoveAt(slidingPanel1.Controls.Count - 1);
                if (removeMe is PDaqTaskRun.PDaqTaskRunner)
                {
                    ((PDaqTaskRun.PDaqTaskRunner)removeMe).UnhookFromCommandsAndPipeline();
                }
                // Rather that disposing controls as we create them and risking disposing of a control that is still in use, we queue them for
                // later cleanup.
                mControlsPendingDispose.Enqueue(removeMe);
            }
            
            // Add and make visible the desired control
            slidingPanel1.Controls.Add(c);
            // Keeps the new control last in the collection, after the three fixed panes.
            slidingPanel1.Controls.SetChildIndex(c, slidingPanel1.Controls.Count - 1);

        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// controls removed by SetLastControl and not yet disposed
				while (mControlsPendingDispose.Count > 0)
				{
					mControlsPendingDispose.Dequeue().Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.slidingPanel1 = new UIHelpers.SlidingPanel();
            this.pdaqTestConfigManager1 = new PDaqTest.PDaqTestConfigManager(mMainTest);
            this.pdaqTestConfigEditor1 = new PDaqTest.PDaqTestConfigEditor(mMainTest);
            this.pdaqTestRun1 = new PDaqTest.PDaqTestRun(mMainTest);
            this.breadcrumbNavigationPanel1 = new UIHelpers.BreadcrumbNavigationPanel();
            this.slidingPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // slidingPanel1
            // 
            this.slidingPanel1.Controls.Add(this.pdaqTestConfigManager1);
            this.slidingPanel1.Controls.Add(this.pdaqTestConfigEditor1);
            this.slidingPanel1.Controls.Add(this.pdaqTestRun1);
            this.slidingPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slidingPanel1.DrawControls = true;
            this.slidingPanel1.Location = new System.Drawing.Point(0, 43);
            this.slidingPanel1.Name = "slidingPanel1";
            this.slidingPanel1.Size = new System.Drawing.Size(800, 321);
            this.slidingPanel1.TabIndex = 2;
            // 
            // pdaqTestConfigManager1
            // 
            this.pdaqTestConfigManager1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdaqTestConfigManager1.Location = new System.Drawing.Point(0, 0);
            this.pdaqTestConfigManager1.Name = "pdaqTestConfigManager1";
            this.pdaqTestConfigManager1.Padding = new System.Windows.Forms.Padding(10);
            this.pdaqTestConfigManager1.Size = new System.Drawing.Size(800, 337);
            this.pdaqTestConfigManager1.TabIndex = 1;
            // 
            // pdaqTestConfigEditor1
            // 
            this.pdaqTestConfigEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdaqTestConfigEditor1.IsQuickRun = false;
            this.pdaqTestConfigEditor1.Location = new System.Drawing.Point(722, 226);
            this.pdaqTestConfigEditor1.Name = "pdaqTestConfigEditor1";
            this.pdaqTestConfigEditor1.Padding = new System.Windows.Forms.Padding(10);
            this.pdaqTestConfigEditor1.Size = new System.Drawing.Size(512, 370);
            this.pdaqTestConfigEditor1.TabIndex = 2;
            // 
            // pdaqTestRun1
            // 
            this.pdaqTestRun1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdaqTestRun1.Location = new System.Drawing.Point(517, 168);
            this.pdaqTestRun1.Name = "pdaqTestRun1";
            this.pdaqTestRun1.Padding = new System.Windows.Forms.Padding(10);
            this.pdaqTestRun1.Size = new System.Drawing.Size(782, 381);
            this.pdaqTestRun1.TabIndex = 3;
            // 
            // breadcrumbNavigationPanel1
            // 
            this.breadcrumbNavigationPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.breadcrumbNavigationPanel1.Font = new System.Drawing.Font(System.Drawing.SystemFonts.MessageBoxFont.Name, 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.breadcrumbNavigationPanel1.Location = new System.Drawing.Point(0, 0);
            this.breadcrumbNavigationPanel1.MinimumSize = new System.Drawing.Size(5, 5);
            this.breadcrumbNavigationPanel1.Name = "breadcrumbNavigationPanel1";
            this.breadcrumbNavigationPanel1.Size = new System.Drawing.Size(800, 43);
            this.breadcrumbNavigationPanel1.TabIndex = 3;
            // 
            // PDaqTestPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.slidingPanel1);
            this.Controls.Add(this.breadcrumbNavigationPanel1);
            this.Name = "PDaqTestPane";
            this.Size = new System.Drawing.Size(800, 364);
            this.slidingPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        private System.ComponentModel.IContainer components;
        private PDaqTestConfigManager pdaqTestConfigManager1;
        private UIHelpers.SlidingPanel slidingPanel1;
        private PDaqTestConfigEditor pdaqTestConfigEditor1;
        private PDaqTestRun pdaqTestRun1;
        private UIHelpers.BreadcrumbNavigationPanel breadcrumbNavigationPanel1;

    }
}
