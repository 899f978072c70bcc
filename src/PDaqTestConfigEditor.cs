/*
 * A user control for editing a test configuration: a tree on the left and one swappable settings
 * pane on the right. The main constructor builds four fixed root nodes (people, hardware, sensors,
 * protocol), creates the right-side panes and loads sensor options from an embedded XML resource.
 * Selecting a node first writes the current pane values back to the main test's configuration data
 * with a fast update, then puts the matching pane into panel1. PopulateUI rebuilds the sensor and
 * task branches from that data and restores the selection. Back and Next do a full save, slide the
 * main test to another pane and dispose the panes; PopulateUI() and PopulateTCD recreate them
 * before use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Base;

namespace PDaqTest
{
    public partial class PDaqTestConfigEditor : UserControl
    {
        /// <summary>
        /// Filled from the assembly's embedded SensorOptions.xml by the main constructor; the
        /// parameterless constructor leaves it null.
        /// </summary>
        public DataSet dsSensorOptions;
        /// <summary>
        /// Rendered label bitmaps keyed by "text,bounds,font,hot". The control owns them and
        /// disposes all of them when the cache passes 100 entries.
        /// </summary>
        private Dictionary<string, Bitmap> treeNodeCache = new Dictionary<string, Bitmap>();

        /// <summary>
        /// Created on first draw and then reused for the control's lifetime. The selected font is a
        /// bold copy of the tree font and the hot font is an underlined copy.
        /// </summary>
        private Font textFontNormal;
        private Font textFontSelected;
        private Font textFontHot;

        /// <summary>
        /// Created only when null by ConstructRightSidePanes, and disposed and nulled by
        /// DestroyRightSidePanes. At most one of them is in panel1 at a time.
        /// </summary>
        private SensorAddPane sensorAddPane;
        private ADCardPane adCardPane;
        private SubjectOperatorPane subjectOperatorPane;
        private ProtocolDetailsPane protocolDetailsPane;

        /// <summary>
        /// Made by BuildTree. The children of sensors and protocol are rebuilt from the
        /// configuration data by PopulateUI and PopulateTreeTasks.
        /// </summary>
        private TCERootNode hardware;
        public TCERootNode sensors;
        private TCERootNode protocol;
        private TCERootNode people;

        /// <summary>
        /// Gives access to the configuration data (TCD), the config pane and the slide navigation.
        /// mIsQuickRun backs IsQuickRun.
        /// </summary>
        private PDaqTestMain mMainTest;
        private bool mIsQuickRun = false;

        /// <summary>
        /// Leaves mMainTest, the root nodes, the panes and dsSensorOptions unset.
        /// </summary>
        public PDaqTestConfigEditor()
        {
            InitializeComponent();
        }

        public PDaqTestConfigEditor(PDaqTestMain mainTest)
        {
            this.mMainTest = mainTest;
            InitializeComponent();
            
            // Only the label text is owner-drawn. The tree still draws images, lines and expanders
            // itself, and treeView1_DrawNode paints each label.
            treeView1.DrawMode = TreeViewDrawMode.OwnerDrawText;
            treeView1.DrawNode += treeView1_DrawNode;
            treeView1.Resize += treeView1_Resize;
            // BuildTree runs before the panes exist. The panes are built afterwards with the same
            // main test.
            BuildTree();
            ConstructRightSidePanes();

            System.Reflection.Assembly assembly = this.GetType().Assembly;
            this.dsSensorOptions = new DataSet();

            // The resource name is the assembly's simple name followed by ".SensorOptions.xml".
            // The stream is disposed once ReadXml has consumed it.
            using (System.IO.Stream sensorDefinitionsStream = assembly.GetManifestResourceStream(assembly.GetName().Name + ".SensorOptions.xml"))
            {
                this.dsSensorOptions.ReadXml(sensorDefinitionsStream);
            }

        }

        /// <summary>
        /// Each pane is created only if its field is null, so repeated calls keep existing panes
        /// and their state. The sensor add pane is given AddSensor as its callback for adding
        /// sensors.
        /// </summary>
        private void ConstructRightSidePanes()
        {
            if (subjectOperatorPane == null)
                subjectOperatorPane = new SubjectOperatorPane(mMainTest);

            if (adCardPane == null)
                adCardPane = new ADCardPane(mMainTest);

            if (protocolDetailsPane == null)
                protocolDetailsPane = new ProtocolDetailsPane(mMainTest);

            if (sensorAddPane == null)
                sensorAddPane = new SensorAddPane(AddSensor, mMainTest);
        }

        /// <summary>
        /// Disposes and nulls all four panes, so the next ConstructRightSidePanes call builds fresh
        /// ones. It is called from Back and Next after the slide, and expects all four panes to
        /// exist.
        /// </summary>
        private void DestroyRightSidePanes()
        {
            subjectOperatorPane.Dispose();
            adCardPane.Dispose();
            protocolDetailsPane.Dispose();
            sensorAddPane.Dispose();

            subjectOperatorPane = null;
            adCardPane = null;
            protocolDetailsPane = null;
            sensorAddPane = null;

            GC.Collect();
        }

        /// <summary>
        /// The width of each drawn label depends on the tree's width, so a resize repaints every
        /// label.
        /// </summary>
        private void treeView1_Resize(object sender, EventArgs e)
        {
            treeView1.Invalidate();
        }

        /// <summary>
        /// Picks a font from the node state, works out a text rectangle clipped to the tree's right
        /// edge, then draws a cached bitmap of the label, rendering that bitmap first if the cache
        /// has no entry for it.
        /// </summary>
        private void treeView1_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            Graphics gfx = e.Graphics;
            // Selected and Hot are bit flags in e.State, so they are tested by masking.
            bool selected = ((e.State & TreeNodeStates.Selected) != 0);
            bool isHot = ((e.State & TreeNodeStates.Hot) != 0);

            if (textFontNormal == null)
                textFontNormal = treeView1.Font;

            Font font = treeView1.Font;

            // Hot is checked after selected, so a hovered node that is also selected gets the
            // underlined font, not the bold one.
            if (selected)
            {
                if (textFontSelected == null)
                    textFontSelected = new Font(font, font.Style | FontStyle.Bold);

                font = textFontSelected;
            }

            if (isHot)
            {
                // The hot font is derived from the tree's own font, not the current one, so it is
                // not bold when the first hot draw happened on a selected node.
                if (textFontHot == null)
                    textFontHot = new Font(treeView1.Font, treeView1.Font.Style | FontStyle.Underline);

                font = textFontHot;
            }

            Rectangle rect = e.Bounds;
            // The bounds are stretched to the tree's right edge so that the text width can be
            // capped at the visible space.
            rect.Width = treeView1.Width - rect.Left;

            // Width is the measured text width plus 10 px, capped at the space to the right edge.
            // Example: text measuring 80 px at left 40 in a 100 px tree gives min(90, 60) = 60 px,
            // and ellipsis trimming shortens the label.
            Rectangle rectText = new Rectangle(rect.Location, new Size((int)(gfx.MeasureString(e.Node.Text, font).Width + 10), rect.Height));
            rectText.Width = Math.Min(rectText.Width, rect.Width);

            // A node partly scrolled above the top, or with no width left, gives a negative or
            // empty rectangle. A Bitmap of zero size throws, so such nodes are skipped.
            if (rectText.X < 0 || rectText.Y < 0 || rectText.Height <= 0 || rectText.Width <= 0)
                return;

            // Text is centred vertically, left aligned, and trimmed with an ellipsis when too
            // wide.
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Near;
            sf.Trimming = StringTrimming.EllipsisCharacter;

            // The two branches differ only in brush: HotTrack when hovered, ControlText otherwise.
            // The isHot part of the key keeps the two renderings apart even when text, bounds and
            // font match.
            if (isHot)
            {
                if (!treeNodeCache.ContainsKey(e.Node.Text + "," + rectText.ToString() + "," + font.ToString() + "," + isHot.ToString()))
                {
                    // The bitmap covers the label area, so it is filled with the Control colour to
                    // match the tree's BackColor set in the designer.
                    Bitmap bmp = new Bitmap(rectText.Width, rectText.Height);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.FillRectangle(SystemBrushes.Control, 0, 0, bmp.Width, bmp.Height);
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                        // With LineAlignment Center, a y of half the height centres the text on
                        // the bitmap's midline.
                        g.DrawString(e.Node.Text, font, SystemBrushes.HotTrack, 0, rectText.Height / 2, sf);
                    }
                    treeNodeCache.Add(e.Node.Text + "," + rectText.ToString() + "," + font.ToString() + "," + isHot.ToString(), bmp);
                }
            }
            else
            {
                if (!treeNodeCache.ContainsKey(e.Node.Text + "," + rectText.ToString() + "," + font.ToString() + "," + isHot.ToString()))
                {
                    Bitmap bmp = new Bitmap(rectText.Width, rectText.Height);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.FillRectangle(SystemBrushes.Control, 0, 0, bmp.Width, bmp.Height);
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                        g.DrawString(e.Node.Text, font, SystemBrushes.ControlText, 0, rectText.Height / 2, sf);
                    }
                    treeNodeCache.Add(e.Node.Text + "," + rectText.ToString() + "," + font.ToString() + "," + isHot.ToString(), bmp);
                }
            }
            sf.Dispose();

            // The lookup key must be built exactly as in the branches above. If it were not, this
            // indexer would find no entry.
            gfx.DrawImage(treeNodeCache[e.Node.Text + "," + rectText.ToString() + "," + font.ToString() + "," + isHot.ToString()], rectText.X, rectText.Y);

            // The cache is cleared wholesale once it passes 100 entries rather than evicted
            // piecemeal, so heavy hovering over many nodes rebuilds bitmaps; the bitmaps are
            // disposed as they are cleared.
            if (treeNodeCache.Count > 100)
            {
                foreach (Bitmap cached in treeNodeCache.Values)
                    cached.Dispose();
                treeNodeCache.Clear();
            } // end if
        }

        // The details pane is WPF; creating it here alone lets the rest of the tree work where WPF can't load.
        private UserControl MakeSensorDetailsPane(TCESensorNode node)
        {
            try
            {
                // The details pane type is named only inside NewSensorDetailsPane. A failure to
                // load it therefore occurs when that method is compiled on this call, inside this
                // try.
                return NewSensorDetailsPane(node);
            }
            catch (TypeLoadException)
            {
                // The pane's WPF parts can't load on this system: an empty pane stands in its place.
                return new UserControl();
            }
        }

        /// <summary>
        /// Kept as its own method so that the pane type is resolved when this method is
        /// just-in-time compiled, not when MakeSensorDetailsPane is.
        /// </summary>
        private UserControl NewSensorDetailsPane(TCESensorNode node)
        {
            return new SensorDetailsPaneAvanti(mMainTest, node);
        }

        public void PopulateUI()
        {
            // The panes may have been disposed by Back or Next, so they are rebuilt before
            // PopulateUI(null) uses them.
            ConstructRightSidePanes();
            PopulateUI(null);
            // Setting SelectedNode to the node already selected raises no AfterSelect, so the
            // handler is called directly to refresh the right pane.
            treeView1_AfterSelect(this, new TreeViewEventArgs(treeView1.SelectedNode));
        }

        /// <summary>
        /// Populate check boxes and stuff with current configuration settings
        /// </summary>
        public void PopulateUI(DF.SensorBase returnToAddedSensor)
        {
            // Cuts the breadcrumb trail to its first entry, then appends an entry for the current
            // configuration.
            mMainTest.ConfigPane.BreadcrumbNavigator.SetSize(1);
            mMainTest.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Add(new UIHelpers.Breadcrumb("Configuration: " + mMainTest.TCD.Name, true));
            // Removed before it is added, so repeated populates keep a single subscription; the
            // back and next handlers remove it.
            mMainTest.ConfigPane.BreadcrumbNavigator.BackClick -= buttonBack_Click;
            mMainTest.ConfigPane.BreadcrumbNavigator.BackClick += buttonBack_Click;
            mMainTest.ConfigPane.BreadcrumbNavigator.Invalidate();
            // Shows the subject and operator stored in the configuration data.
            subjectOperatorPane.SubjectSelector.SelectedUser = mMainTest.TCD.Subject;
            subjectOperatorPane.OperatorSelector.SelectedUser = mMainTest.TCD.Operator;
            
            adCardPane.PopulateUI();
            
            // Refreshes the sensor references before the sensor list is read below.
            mMainTest.TCD.PCC.RefreshSensorRefs();
            // Saved before sensors.Nodes.Clear discards the old sensor nodes, so the selection can
            // be matched to the rebuilt ones.
            TreeNode treeNode = treeView1.SelectedNode;

            // Remove the "Feedback Trace" Sensor if it exists. Only used in reconciliation and
            // should not be recorded in Configuration
            foreach (DF.SensorBase feedbackSens in mMainTest.TCD.PCC.Sensors.FindAll(x => x.UserAssignedName == "Feedback Trace"))
                mMainTest.TCD.PCC.RemoveSensor(feedbackSens);

            // Populate the dynamic sensor branch
            sensors.Nodes.Clear();
            // The add node is always child 0, with one node per sensor after it in PCC order. Code
            // that uses sensors.Nodes[0] relies on this order.
            sensors.Nodes.Add(new TCESensorNode()); // Append "Add New Sensor" Node
            foreach (DF.SensorBase sensor in mMainTest.TCD.PCC.Sensors)
                sensors.Nodes.Add(new TCESensorNode(sensor));

            // Runs after the nodes exist, because it assigns image indexes to them.
            RefreshSensorColors();
            
            // at this point, should be safe to populate the tasks for any modification, 
            // since we always have the tcd which is always built upon config settings
            PopulateTreeTasks();

            // A newly added sensor is matched by reference. Otherwise a previously selected sensor
            // node is matched by its sensor, with a fallback to the add node if that sensor is
            // gone. Any other selection (a root or task node, which survive the rebuild) is
            // reselected as it was.
            if (returnToAddedSensor != null)
            {
                // The cast holds because the sensors branch only ever holds TCESensorNode
                // children.
                foreach (TreeNode node in sensors.Nodes)
                    if (((TCESensorNode)node).Sensor == returnToAddedSensor)
                    {
                        treeView1.SelectedNode = node;
                        break;
                    }
            }
            else if ((treeNode is TCESensorNode))
            {
                bool foundMatch = false;
                foreach (TreeNode node in sensors.Nodes)
                {
                    if (((TCESensorNode)node).Sensor == ((TCESensorNode)treeNode).Sensor)
                    {
                        foundMatch = true;
                        treeView1.SelectedNode = node;
                        break;
                    }
                }
                if (!foundMatch)
                    treeView1.SelectedNode = sensors.Nodes[0];
            }
            else
                treeView1.SelectedNode = treeNode;

            // After the treeView refreshes
            protocolDetailsPane.PopulateUI();

            // Next is enabled only while the protocol validates. ReadyToGo is cleared on every
            // populate.
            this.buttonNext.Enabled = protocolDetailsPane.ValidateProtocol();
            mMainTest.ReadyToGo = false;
        }

        public void DoNext()
        {
            // Runs the full Next handler, then clears the quick-run flag, so the flag affects only
            // the run dialog shown by this call.
            buttonNext_Click(this, new EventArgs());
            IsQuickRun = false;
        }

        public void RefreshSensorColors()
        {
            // The first six images are the fixed icons named in the designer. Anything beyond them
            // is a colour block from an earlier refresh and is removed.
            while (imageList1.Images.Count > 6)
                imageList1.Images.RemoveAt(imageList1.Images.Count - 1);

            foreach (TreeNode node in sensors.Nodes)
            {
                TCESensorNode sensorNode = node as TCESensorNode;
                // The add node has no sensor and keeps its default image. Example: with three
                // sensors, their blocks become images 6, 7 and 8.
                if (sensorNode != null && sensorNode.Sensor != null)
                {
                    imageList1.Images.Add(Utilities.Utilities.MakeFilledBlock(16, sensorNode.Sensor.ColorFamily));
                    sensorNode.ImageIndex = imageList1.Images.Count - 1;
                    sensorNode.SelectedImageIndex = imageList1.Images.Count - 1;
                } // end if
            }
        }

        /// <summary>
        /// Lines up the protocol children with TCD.PDaqTasks by position: extra nodes are trimmed,
        /// missing ones appended, and mismatched names overwritten. Example: 3 nodes and tasks A, B
        /// gives the third node removed and the first two renamed to A and B where they differ. A
        /// kept node keeps its original node object; only its text changes.
        /// </summary>
        public void PopulateTreeTasks()
        {
            // Trim off the excess
            while (this.protocol.Nodes.Count > mMainTest.TCD.PDaqTasks.Count)
                this.protocol.Nodes.RemoveAt(this.protocol.Nodes.Count - 1);

            // Populate those that don't line up
            for (int i = 0; i < mMainTest.TCD.PDaqTasks.Count; ++i)
                if (i >= this.protocol.Nodes.Count)
                    this.protocol.Nodes.Add(new TCETaskNode(mMainTest.TCD.PDaqTasks[i]));
                else if(!this.protocol.Nodes[i].Text.Equals(mMainTest.TCD.PDaqTasks[i].Name))
                    this.protocol.Nodes[i].Text = mMainTest.TCD.PDaqTasks[i].Name;

            if (!this.protocol.IsExpanded)
                this.protocol.Expand();
        }

        /// <summary>
        /// Writes values from check boxes and stuff to the Test Config Data object.
        /// </summary>
        public void PopulateTCD(bool fast)
        {
            // Called on every selection and on Back or Next, possibly after the panes were
            // destroyed, so they are rebuilt first. fast=true ends in DoUpdateConfig; false ends
            // in DoSaveConfig.
            ConstructRightSidePanes();

            mMainTest.TCD.Subject = subjectOperatorPane.SubjectSelector.SelectedUser;
            mMainTest.TCD.Operator = subjectOperatorPane.OperatorSelector.SelectedUser;

            adCardPane.PopulateTCD();

            // protocolDetailsPane does not need to populate the tcd.

            if (fast)
                mMainTest.DoUpdateConfig();
            else
                mMainTest.DoSaveConfig();
        }

        public ProtocolDetailsPane ProtocolDetailsPane
        {
            get { return protocolDetailsPane; }
        }

        public void BuildTree()
        {
            // Any earlier tree is discarded. The sensors root holds only the add node until
            // PopulateUI fills it.
            treeView1.Nodes.Clear();

            hardware = new TCERootNode(TCERootNodeType.Hardware);
            sensors = new TCERootNode(TCERootNodeType.Sensors);
            protocol = new TCERootNode(TCERootNodeType.Protocol);
            people = new TCERootNode(TCERootNodeType.People);

            // Root order in the tree is People, Hardware, Sensors, Protocol.
            treeView1.Nodes.Add(people);
            treeView1.Nodes.Add(hardware);
            treeView1.Nodes.Add(sensors);
            treeView1.Nodes.Add(protocol);
            sensors.Nodes.Add(new TCESensorNode()); // Append "Add New Sensor" Node

            treeView1.ExpandAll();
            treeView1.SelectedNode = sensors;
        }

        public TreeView ConfigTree
        {
            get { return treeView1; }
        }

        private void treeView1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Only sensor nodes with a sensor get the menu. Selecting the node first runs
                // AfterSelect, which puts that sensor's details pane at RightSidePane[0]; the menu
                // handlers forward to that pane. The disabled first item acts as a header showing
                // the sensor's name.
                TreeNode node = treeView1.GetNodeAt(e.Location);
                if (node != null && node is TCESensorNode && ((TCESensorNode) node).Sensor != null)
                {
                    treeView1.SelectedNode = node;
                    sensorToolStripMenuItem.Text = treeView1.SelectedNode.Text;
                    contextMenuStrip1.Show(treeView1, e.Location);
                }
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Values from the pane being left are written back before it is replaced, with a fast
            // update rather than a full save.
            Sysout.MF.Cursor = Cursors.WaitCursor;
            PopulateTCD(true);
            TreeNode selectedNode = e.Node;

            if (selectedNode is TCERootNode && ((TCERootNode)selectedNode).Type == TCERootNodeType.Hardware)
            {
                adCardPane.PopulateUI();
                adCardPane.Dock = DockStyle.Fill;
                RightSidePane.Clear();
                RightSidePane.Add(adCardPane);
            }
            else if (selectedNode is TCERootNode && ((TCERootNode)selectedNode).Type == TCERootNodeType.Sensors)
            {
                // When the sensors root is expanded, selecting it jumps to the add node. This
                // reassignment runs this handler again; when collapsed, the previous pane stays
                // shown.
                if (selectedNode.IsExpanded)
                    treeView1.SelectedNode = selectedNode.Nodes[0];
            }
            else if (selectedNode is TCESensorNode)
            {
                // Add a new sensor node
                if (((TCESensorNode)selectedNode).Sensor == null)
                {
                    sensorAddPane.PopulateUI();
                    sensorAddPane.Dock = DockStyle.Fill;
                    RightSidePane.Clear();
                    RightSidePane.Add(sensorAddPane);
                }
                else // Not a new sensor node, show details pane
                {
                    UserControl sensorDetailsPane;
                    // A new details pane is made on each selection of a sensor node.
                    sensorDetailsPane = MakeSensorDetailsPane((TCESensorNode)selectedNode);

                    sensorDetailsPane.Dock = DockStyle.Fill;
                    RightSidePane.Clear();
                    RightSidePane.Add(sensorDetailsPane);
                }
            }
            else if (selectedNode is TCERootNode && ((TCERootNode)selectedNode).Type == TCERootNodeType.Protocol)
            {
                protocolDetailsPane.Dock = DockStyle.Fill;
                RightSidePane.Clear();
                RightSidePane.Add(protocolDetailsPane);
            }
            else if (selectedNode is TCERootNode && ((TCERootNode)selectedNode).Type == TCERootNodeType.People)
            {
                subjectOperatorPane.Dock = DockStyle.Fill;
                RightSidePane.Clear();
                RightSidePane.Add(subjectOperatorPane);
            }
            else if (selectedNode is TCETaskNode)
            {
                // These don't have settings!
                treeView1.SelectedNode = protocol;
            }
            else
            {
                Label label = new Label();
                label.Text = "There are no settings availible for this item.";
                label.Dock = DockStyle.Fill;
                label.TextAlign = ContentAlignment.MiddleCenter;

                RightSidePane.Clear();
                RightSidePane.Add(label);
            }

            Sysout.MF.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Handles request to add a sensor
        /// </summary>
        /// <param name="sensor"></param>
        private void AddSensor(DF.SensorBase sensor)
        {
            // Called by the sensor add pane. Current pane values are written back before the
            // sensor list changes.
            PopulateTCD(true);

            // When CallingParam is true, the new sensor's channels plus the channels already
            // allocated in every input subsystem may not exceed 4. Example: 2 allocated plus a
            // 3-channel sensor gives 5, so the sensor is refused and the UI is not repopulated.
            if ((bool)mMainTest.CallingParam)
            {
                int numChannels = sensor.NumChannels;
                foreach (DF.InputSubsystemBase s in DF.DFController.Get().DFHardwareInputBlock.SubsystemList)
                {
                    numChannels += s.CountMyAllocatedChannels();
                }
                if (numChannels > 4)
                {
                    MessageBox.Show("You cannot allocate more than 4 channels in the Lite version of the software.  Upgrade to Pro to remove this limitation.",
                        "Channel Count Exceeeds Maximum", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Warning);
                    return;
                }
            }

            try
            {
                // User-defined sensors are refused when the primary input subsystem's name
                // contains the given text. Known types are added to that subsystem with their own
                // channel count, and any other type only raises a warning.
                if ((sensor is DF.SensorUserDefined) && 
                    mMainTest.TCD.PrimaryInputSSName.Contains("Personal Monitor"))
                {
                    MessageBox.Show("Cannot add User Defined Sensor to Personal Monitor, please use known Trigno Sensor Types");
                }
                else if (sensor is DF.SensorEMG ||
                    sensor is DF.SensorForce ||
                    sensor is DF.SensorUserDefined ||
                    sensor is DF.SensorDecomp ||
                    sensor is DF.SensorTetheredHybrid ||
                    sensor is DF.SensorTetheredGoni
                    )
                {
                    mMainTest.TCD.PCC.AddSensor(sensor, mMainTest.TCD.PrimaryInputSSName, sensor.NumChannels);
                }
                else if (sensor is DF.SensorTrigno)
                {
                    mMainTest.TCD.PCC.AddSensor(sensor, mMainTest.TCD.PrimaryInputSSName, sensor.NumChannels);
                }
                else
                {
                    Sysout.Get().DisplayUserMessage(EMessageSeverity.Warning, "Unknown sensor type");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("There was a problem adding the sensor \"" + sensor.UserAssignedName + "\": " + ex.Message, "Error adding sensor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached after every outcome except the channel-limit refusal, so the tree reflects
            // whatever PCC now holds.
            PopulateUI(null);
        }

        private Control.ControlCollection RightSidePane
        {
            get
            {
                // Every handler clears this collection before adding one control, so index 0 is
                // the pane currently shown.
                return this.panel1.Controls;
            }
        }

        public bool IsQuickRun
        {
            get
            {
                return mIsQuickRun;
            }
            set
            {
                mIsQuickRun = value;
            }
        }

        private static bool FindMatchIn(DF.SensorBase sensorToMatch, DF.SensorList possibleMatches)
        {
            // True when any sensor in the list has the same user-assigned name by
            // SameUserAssignedNameAs; false for an empty list.
            return possibleMatches.Any(sensorToMatch.SameUserAssignedNameAs);
        }

        private bool GetBit(ushort bits, int offset)
        {

            // The bytes are split low byte first, so BitArray index 0 is the least significant
            // bit. Offsets run 0 to 15; BitArray throws outside that range. Example: bits 0x0104
            // with offset 8 gives true.
            byte[] b = new byte[2];
            b[0] = (byte)bits;
            b[1] = (byte)(bits >> 8);
            BitArray barray = new BitArray(new byte[] { b[0], b[1] });

            return barray[offset];
        }

        private ushort SetBit(ushort bits, int offset, bool bit)
        {
            // Uses the same low-byte-first mapping as GetBit, then reassembles the two bytes.
            // Example: SetBit(0x0000, 9, true) gives 0x0200.
            byte[] b = new byte[2];
            b[0] = (byte)bits;
            b[1] = (byte)(bits >> 8);
            BitArray barray = new BitArray(new byte[] { b[0], b[1] });

            barray.Set(offset, bit);

            byte[] x = new byte[2];
            barray.CopyTo(x, 0);
            return (ushort)(x[0] + (x[1] << 8));
        }

        private void SetSensorMode(ushort pin1, ushort pin2, int mode, int offset, out ushort p1, out ushort p2)
        {
            // The mode's low bit goes to pin1 and its high bit to pin2, both at the same offset.
            // Example: pin1 0xFFFF, pin2 0, mode 2, offset 3 gives p1 0xFFF7 and p2 0x0008. Modes
            // outside 0 to 3 leave both values unchanged.
            switch (mode)
            {
                case 0:
                    p1 = SetBit(pin1, offset, false);
                    p2 = SetBit(pin2, offset, false);
                    break;
                case 1:
                    p1 = SetBit(pin1, offset, true);
                    p2 = SetBit(pin2, offset, false);
                    break;
                case 2:
                    p1 = SetBit(pin1, offset, false);
                    p2 = SetBit(pin2, offset, true);
                    break;
                case 3:
                    p1 = SetBit(pin1, offset, true);
                    p2 = SetBit(pin2, offset, true);
                    break;
                default:
                    p1 = pin1;
                    p2 = pin2;
                    break;
            }
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            // The breadcrumb back handler is unhooked before leaving; PopulateUI hooks it again on
            // return.
            mMainTest.ConfigPane.BreadcrumbNavigator.BackClick -= buttonBack_Click;
            PopulateTCD(false);
            if (protocolDetailsPane.ValidateProtocol())
            {
                // this acts like "move to next step" for every task.
                foreach (PDaqTaskSettings t in mMainTest.TCD.PDaqTasks)
                    t.ResetNewRun();

                // Expects GetConfigsOwned to return at least one entry for this configuration
                // name. The first entry's project link selects the project.
                DBProjectItem selectedProject = new DBProjectItem(mMainTest.TestDescription.GetConfigsOwned(mMainTest.TCD.Name)[0].ProjectLink);

                // The default run name is one past the counter. Example: TestRunNum 4 gives "Run
                // number 5".
                UIHelpers.DialogGetTestRunName dialog = new UIHelpers.DialogGetTestRunName("Run number " + (mMainTest.TestRunNum + 1),
                                                                                            mMainTest.TCD.Name,
                                                                                            selectedProject.Name,
                                                                                            mMainTest.TCD.Subject,
                                                                                            mMainTest.TCD.Operator,
                                                                                            IsQuickRun);

                DialogResult dialogResult = DialogResult.Cancel;

                // With the prompt turned off the dialog is never shown and the result stays
                // Cancel. The check below still goes ahead, using the dialog's default name and
                // paths.
                if (AppPrefs.Get().Prefs.SaveFilePromptEnabled)
                    dialogResult = dialog.ShowDialog(Sysout.MF);

                if (dialogResult == DialogResult.OK || !AppPrefs.Get().Prefs.SaveFilePromptEnabled)
                {
                    // In a quick run, the subject and operator picked in the dialog replace the
                    // ones in the configuration data.
                    if(IsQuickRun)
                    {
                        mMainTest.TCD.Subject = dialog.SelectedSubject;
                        mMainTest.TCD.Operator = dialog.SelectedOperator;
                    }


                    DF.DFController.Get().ThisRunSampleDataPath = dialog.SelectedSampleDataPath;
                    DF.DFController.Get().ThisRunAVDataPath = dialog.SelectedAVDataPath;

                        // Create New Run and advance the counter
                    ++mMainTest.TestRunNum;
                    // The new counter is stored on the test description as MasterRunNum and
                    // committed before the run record is written.
                    mMainTest.TestDescription.Props["MasterRunNum"] = mMainTest.TestRunNum.ToString();
                    mMainTest.TestDescription.CommitModifications();

                    // if existing, link it and update it.
                    if (DB.Get().TestRunCollection.FindItemByName(dialog.TestRunName) != null)
                    {
                        mMainTest.TestRun = DB.Get().TestRunCollection.FindItemByName(dialog.TestRunName);
                        mMainTest.TestRun.Name = dialog.TestRunName;
                        mMainTest.TestRun.TestConfigName = mMainTest.TCD.Name;
                        mMainTest.TestRun.TestSubjectLink = mMainTest.TCD.Subject.Key;
                        mMainTest.TestRun.TestOperatorLink = mMainTest.TCD.Operator.Key;
                        mMainTest.TestRun.RunOnSystem = DBSystemItem.ThisSystem().Key;
                        mMainTest.TestRun.ProjectReference = selectedProject.Key;

                        DB.Get().TestRunCollection.CommitModifications(mMainTest.TestRun);
                    }
                    else
                    {
                        mMainTest.TestRun = new DBTestRun();

                        mMainTest.TestRun.Name = dialog.TestRunName;
                        mMainTest.TestRun.TestConfigName = mMainTest.TCD.Name;
                        mMainTest.TestRun.TestSubjectLink = mMainTest.TCD.Subject.Key;
                        mMainTest.TestRun.TestOperatorLink = mMainTest.TCD.Operator.Key;
                        mMainTest.TestRun.RunOnSystem = DBSystemItem.ThisSystem().Key;
                        mMainTest.TestRun.ProjectReference = selectedProject.Key;
                        DB.Get().TestRunCollection.Add(mMainTest.TestRun);
                    } // end if else

                    // The task index and completion flags are reset so the run starts at the first
                    // task.
                    mMainTest.TCD.CurrentTaskIndex = 0;
                    foreach (PDaqTaskSettings t in mMainTest.TCD.PDaqTasks)
                        t.Completed = false;

                    // The panes are destroyed only after the save and slide; PopulateUI() rebuilds
                    // them on return to this editor.
                    mMainTest.DoSaveConfig();
                    mMainTest.ConfigPane.TestRunPane.PopulateUI();
                    mMainTest.SlideNextPane();
                    DestroyRightSidePanes();

                    // With ProceedDirectly set, the first task starts straight away instead of
                    // waiting on the run pane.
                    if (AppPrefs.Get().Prefs.ProceedDirectly)
                    {
                        mMainTest.ConfigPane.SlidingPanel.GoLeft();
                        mMainTest.ConfigPane.TestRunPane.RunTaskAt(0);
                    }
                } // end if
                // The dialog is disposed whether or not it was accepted or shown.
                dialog.Dispose();
            }
            else
            {
                MessageBox.Show("The experiment workflow you have designed has some errors.\n\nPlease resolve errors in those tasks flagged with an icon.  If you hover over a task, it will inform you of any errors related to it.", "Errors in Experiment Workflow", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // Unhooks the breadcrumb handler, saves fully, reloads the configuration list, slides
            // back, then disposes the panes.
            mMainTest.ConfigPane.BreadcrumbNavigator.BackClick -= buttonBack_Click;
            PopulateTCD(false);
            mMainTest.ConfigPane.ConfigManager.LoadConfigs();
            mMainTest.SlideLastPane();
            DestroyRightSidePanes();
            
        }

        private void changeColorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Forwards to the details pane placed at index 0 when the right-click selected this
            // sensor node.
            SensorDetailsPaneAvanti sensorDetailsPaneAvanti = RightSidePane[0] as SensorDetailsPaneAvanti;
            sensorDetailsPaneAvanti.buttonChooseColor_Click(sender, e);
        }

        private void reassignChannelsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SensorDetailsPaneAvanti sensorDetailsPaneAvanti = RightSidePane[0] as SensorDetailsPaneAvanti;
            sensorDetailsPaneAvanti.reassignChansButton_Click(sender, e);
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SensorDetailsPaneAvanti sensorDetailsPaneAvanti = RightSidePane[0] as SensorDetailsPaneAvanti;
            sensorDetailsPaneAvanti.buttonRemoveSensor_Click(sender, e);
        }

        private void removeAllSensorsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // After confirmation, sensors are removed from the front until none are left, then the
            // editor is repopulated through the main test's config pane.
            DialogResult result = MessageBox.Show("All sensors will be removed from the test configuration.  Are you sure?", "Remove All Sensors", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if(result == DialogResult.OK)
            {
                while (mMainTest.TCD.PCC.Sensors.Count > 0)
                {
                    mMainTest.TCD.PCC.RemoveSensor(mMainTest.TCD.PCC.Sensors[0]);
                    
                }
                mMainTest.ConfigPane.ConfigEditor.PopulateUI(null);
                
            }
        }

        private void ultraExpandableGroupBox1_ExpandedStateChanged(object sender, EventArgs e)
        {
            // Expanded gives a 300 px tree side; collapsed leaves a 20 px strip for the group box
            // header.
            if(ultraExpandableGroupBox1.Expanded)
            {
                splitContainer1.SplitterDistance = 300;
            }
            else
            {
                splitContainer1.SplitterDistance = 20;
            }
        }

        private void treeView1_AfterExpand(object sender, TreeViewEventArgs e)
        {
            TreeNode expandedNode = e.Node;
            // Expanding a node selects its first child, which runs AfterSelect. Example: expanding
            // the sensors root selects the add node; expanding protocol selects a task node, which
            // AfterSelect sends back to the protocol root.
            treeView1.SelectedNode = expandedNode.Nodes[0];
        }
    }
}
