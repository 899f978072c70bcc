namespace PDaqTest
{
    partial class ProtocolDetailsPane
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolDetailsPane));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.taskSettingsView1 = new PDaqTest.PDaqUI.TaskSettingsView();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.protocolTasks = new PDaqTest.PDaqUI.ProtocolSequenceView();
            this.label2 = new System.Windows.Forms.Label();
            this.linkLabelSuggest = new System.Windows.Forms.LinkLabel();
            this.ultraExpandableGroupBox1 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            this.availibleTasks = new PDaqTest.PDaqUI.ProtocolSequenceView();
            this.informationFlyout1 = new UIHelpers.InformationFlyout();
            this.informationFlyout2 = new UIHelpers.InformationFlyout();
            this.imageListTaskIcons = new System.Windows.Forms.ImageList(this.components);
            this.RightclickMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.taskDuplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).BeginInit();
            this.ultraExpandableGroupBox1.SuspendLayout();
            this.ultraExpandableGroupBoxPanel1.SuspendLayout();
            this.RightclickMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.taskSettingsView1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(797, 517);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // taskSettingsView1
            // 
            this.taskSettingsView1.AssociatedSequenceView = null;
            this.taskSettingsView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taskSettingsView1.HostedControl = null;
            this.taskSettingsView1.Location = new System.Drawing.Point(0, 250);
            this.taskSettingsView1.Margin = new System.Windows.Forms.Padding(0);
            this.taskSettingsView1.Name = "taskSettingsView1";
            this.taskSettingsView1.Size = new System.Drawing.Size(797, 267);
            this.taskSettingsView1.TabIndex = 1;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 7;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.protocolTasks, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.linkLabelSuggest, 6, 0);
            this.tableLayoutPanel2.Controls.Add(this.ultraExpandableGroupBox1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.informationFlyout1, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.informationFlyout2, 2, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(797, 250);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.label3, 2);
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(194, 22);
            this.label3.TabIndex = 5;
            this.label3.Text = "Available Workflow Templates:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // protocolTasks
            // 
            this.protocolTasks.AssociatedSettingsView = null;
            this.protocolTasks.AutoFitWidth = false;
            this.protocolTasks.AutoScroll = true;
            this.protocolTasks.AutoScrollMinSize = new System.Drawing.Size(16, 30);
            this.protocolTasks.BackgroundText = "";
            this.protocolTasks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tableLayoutPanel2.SetColumnSpan(this.protocolTasks, 6);
            this.protocolTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.protocolTasks.DrawBackText = false;
            this.protocolTasks.DrawConnections = true;
            this.protocolTasks.DrawLinkIcons = true;
            this.protocolTasks.ItemSize = new System.Drawing.Size(100, 70);
            this.protocolTasks.ItemSpacing = 16;
            this.protocolTasks.Location = new System.Drawing.Point(20, 147);
            this.protocolTasks.Margin = new System.Windows.Forms.Padding(0);
            this.protocolTasks.Name = "protocolTasks";
            this.protocolTasks.SelectedIndex = -1;
            this.protocolTasks.Size = new System.Drawing.Size(777, 103);
            this.protocolTasks.TabIndex = 1;
            this.protocolTasks.SelectedIndexChanged += new System.ComponentModel.CancelEventHandler(this.protocolTasks_SelectedIndexChanged);
            this.protocolTasks.DragDrop += new System.Windows.Forms.DragEventHandler(this.protocolTasks_DragDrop);
            this.protocolTasks.DragEnter += new System.Windows.Forms.DragEventHandler(this.protocolTasks_DragEnter);
            this.protocolTasks.DragOver += new System.Windows.Forms.DragEventHandler(this.protocolTasks_DragOver);
            this.protocolTasks.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.allTasks_GiveFeedback);
            this.protocolTasks.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.protocolTasks_QueryContinueDrag);
            this.protocolTasks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.protocolTasks_MouseDown);
            this.protocolTasks.MouseMove += new System.Windows.Forms.MouseEventHandler(this.protocolTasks_mouseDrag);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.label2, 2);
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(3, 125);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(194, 22);
            this.label2.TabIndex = 4;
            this.label2.Text = "Workflow Designer:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // linkLabelSuggest
            // 
            this.linkLabelSuggest.AutoSize = true;
            this.linkLabelSuggest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkLabelSuggest.Location = new System.Drawing.Point(537, 0);
            this.linkLabelSuggest.Name = "linkLabelSuggest";
            this.linkLabelSuggest.Size = new System.Drawing.Size(257, 22);
            this.linkLabelSuggest.TabIndex = 8;
            this.linkLabelSuggest.TabStop = true;
            this.linkLabelSuggest.Text = "Don't see what you need? Suggest a new template...";
            this.linkLabelSuggest.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabelSuggest.VisitedLinkColor = System.Drawing.Color.Blue;
            this.linkLabelSuggest.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSuggest_LinkClicked);
            // 
            // ultraExpandableGroupBox1
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.ultraExpandableGroupBox1, 7);
            this.ultraExpandableGroupBox1.Controls.Add(this.ultraExpandableGroupBoxPanel1);
            this.ultraExpandableGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBox1.ExpandedSize = new System.Drawing.Size(791, 97);
            this.ultraExpandableGroupBox1.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.LeftOutsideBorder;
            this.ultraExpandableGroupBox1.Location = new System.Drawing.Point(3, 25);
            this.ultraExpandableGroupBox1.Name = "ultraExpandableGroupBox1";
            this.ultraExpandableGroupBox1.Size = new System.Drawing.Size(791, 97);
            this.ultraExpandableGroupBox1.TabIndex = 9;
            this.ultraExpandableGroupBox1.Text = "Show/Hide";
            this.ultraExpandableGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
            this.ultraExpandableGroupBox1.ExpandedStateChanged += new System.EventHandler(this.ultraExpandableGroupBox1_ExpandedStateChanged);
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            this.ultraExpandableGroupBoxPanel1.Controls.Add(this.availibleTasks);
            this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(19, 2);
            this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(770, 93);
            this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // availibleTasks
            // 
            this.availibleTasks.AssociatedSettingsView = null;
            this.availibleTasks.AutoFitWidth = false;
            this.availibleTasks.AutoScroll = true;
            this.availibleTasks.AutoScrollMinSize = new System.Drawing.Size(16, 18);
            this.availibleTasks.BackColor = System.Drawing.Color.White;
            this.availibleTasks.BackgroundText = "";
            this.availibleTasks.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.availibleTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.availibleTasks.DrawBackText = false;
            this.availibleTasks.DrawConnections = false;
            this.availibleTasks.DrawLinkIcons = false;
            this.availibleTasks.ItemSize = new System.Drawing.Size(90, 70);
            this.availibleTasks.ItemSpacing = 16;
            this.availibleTasks.Location = new System.Drawing.Point(0, 0);
            this.availibleTasks.Name = "availibleTasks";
            this.availibleTasks.SelectedIndex = -1;
            this.availibleTasks.Size = new System.Drawing.Size(770, 93);
            this.availibleTasks.TabIndex = 2;
            this.availibleTasks.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.allTasks_GiveFeedback);
            this.availibleTasks.MouseDown += new System.Windows.Forms.MouseEventHandler(this.availibleTasks_MouseDown);
            // 
            // informationFlyout1
            // 
            this.informationFlyout1.FlyoutText = "These tasks make up your library of workflow templates.  Drag them into the lower areaa to design an experimental workflow.";
            this.informationFlyout1.Location = new System.Drawing.Point(203, 3);
            this.informationFlyout1.Name = "informationFlyout1";
            this.informationFlyout1.Size = new System.Drawing.Size(16, 16);
            this.informationFlyout1.TabIndex = 6;
            // 
            // informationFlyout2
            // 
            this.informationFlyout2.FlyoutText = "These are the tasks in your experiment.  The order shows how your experiment will proceed.  Click on a task to change it's settings.";
            this.informationFlyout2.Location = new System.Drawing.Point(203, 128);
            this.informationFlyout2.Name = "informationFlyout2";
            this.informationFlyout2.Size = new System.Drawing.Size(16, 16);
            this.informationFlyout2.TabIndex = 7;
            // 
            // imageListTaskIcons
            // 
            this.imageListTaskIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTaskIcons.ImageStream")));
            this.imageListTaskIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTaskIcons.Images.SetKeyName(0, "simple_plot.png");
            this.imageListTaskIcons.Images.SetKeyName(1, "setupandverifyaux.png");
            this.imageListTaskIcons.Images.SetKeyName(2, "offset_compensate.png");
            this.imageListTaskIcons.Images.SetKeyName(3, "mvc_force.png");
            this.imageListTaskIcons.Images.SetKeyName(4, "mvc_rms.png");
            this.imageListTaskIcons.Images.SetKeyName(5, "mvc_fixed.png");
            this.imageListTaskIcons.Images.SetKeyName(6, "trajectory.png");
            this.imageListTaskIcons.Images.SetKeyName(7, "bar_feedback.png");
            this.imageListTaskIcons.Images.SetKeyName(8, "test_export.png");
            // 
            // RightclickMenuStrip
            // 
            this.RightclickMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.taskDuplicateToolStripMenuItem});
            this.RightclickMenuStrip.Name = "RightclickMenuStrip";
            this.RightclickMenuStrip.Size = new System.Drawing.Size(151, 26);
            // 
            // taskDuplicateToolStripMenuItem
            // 
            this.taskDuplicateToolStripMenuItem.Name = "taskDuplicateToolStripMenuItem";
            this.taskDuplicateToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.taskDuplicateToolStripMenuItem.Text = "Task Duplicate";
            this.taskDuplicateToolStripMenuItem.Click += new System.EventHandler(this.taskDuplicateToolStripMenuItem_Click);
            // 
            // ProtocolDetailsPane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ProtocolDetailsPane";
            this.Size = new System.Drawing.Size(797, 517);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).EndInit();
            this.ultraExpandableGroupBox1.ResumeLayout(false);
            this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            this.RightclickMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private PDaqTest.PDaqUI.ProtocolSequenceView protocolTasks;
        private PDaqTest.PDaqUI.ProtocolSequenceView availibleTasks;
        private System.Windows.Forms.ImageList imageListTaskIcons;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private UIHelpers.InformationFlyout informationFlyout1;
        private UIHelpers.InformationFlyout informationFlyout2;
        private PDaqTest.PDaqUI.TaskSettingsView taskSettingsView1;
        private System.Windows.Forms.LinkLabel linkLabelSuggest;
        private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox1;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
        private System.Windows.Forms.ContextMenuStrip RightclickMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem taskDuplicateToolStripMenuItem;
    }
}
