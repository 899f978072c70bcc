/*
 * Drives the configuration manager pane of a fresh Host through its private event handlers, which
 * Drive invokes by name, and checks the result both in the ListView and in the configurations the
 * test description owns. Names reads the stored configurations, sorted and regardless of folder or
 * filter. Shown reads only what the list displays, in its own order. Several tests end a session
 * with DoingExit and call Start on the same host, so that preferences, tags, sort order and
 * projects are checked after a reload. The "UI" collection keeps these tests from running in
 * parallel with the other UI tests.
 */
using System.Linq;
using System.Windows.Forms;
using Base;
using UIHelpers;
using Xunit;

namespace PDaqTest.Tests
{
    [Collection("UI")]
    public class ConfigManagerTests
    {
        static PDaqTestConfigManager Manager(Host host) { return host.Main.ConfigPane.ConfigManager; }
        static ListView List(Host host) { return Drive.Field<ListView>(Manager(host), "listViewConfigs"); }
        /// <summary>
        /// Sorted by name and taken from the test description rather than the list, so it also
        /// counts configurations that sit inside a closed folder or are hidden by the filter.
        /// </summary>
        static string[] Names(Host host) { return host.Main.TestDescription.GetConfigsOwned().Select(c => c.Name).OrderBy(n => n).ToArray(); }

        /// <summary>
        /// Item texts in display order, which follows the list's current sort and folder; folders
        /// are included.
        /// </summary>
        static string[] Shown(Host host) { return List(host).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); }

        /// <summary>
        /// Selects exactly the item whose text equals name and deselects all others; if none
        /// matches, nothing stays selected. DoEvents lets the selection handlers run, and these
        /// make the selected configuration the current one, as the summary test shows through
        /// host.Main.TCD.
        /// </summary>
        static void Select(Host host, string name)
        {
            ListView list = List(host);
            foreach (ListViewItem item in list.Items)
                item.Selected = item.Text == name;
            Application.DoEvents();
        }

        [Fact]
        public void NewTakesTheNextFreeNameAndIsListed()
        {
            using (Host host = new Host())
            {
                // Each New takes the lowest free number, so two clicks yield 1 and 2.
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Assert.Equal(new[] { "New Test Configuration 1", "New Test Configuration 2" }, Names(host));
                Assert.Equal(2, List(host).Items.Count);
            }
        }

        [Fact]
        public void DuplicateCopiesTheConfigurationAndItsPipeline()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                // Duplicate works on the selection, so the source has to be selected first.
                Select(host, "New Test Configuration 1");
                Drive.Click(Manager(host), "toolStripDuplicateButton_Click");
                // The second copy of the same source is numbered 2, because "(copy 1)" is already
                // taken.
                Drive.Click(Manager(host), "toolStripDuplicateButton_Click");
                Assert.Equal(new[] { "New Test Configuration 1", "New Test Configuration 1 (copy 1)", "New Test Configuration 1 (copy 2)" }, Names(host));
                // Distinct pipeline keys show that every copy owns its own pipeline and shares
                // none with its source.
                var pipelines = host.Main.TestDescription.GetConfigsOwned().Select(c => ((DF.TestConfigurationDescriptor)c.ConfigObject).PCCKey).Distinct();
                Assert.Equal(3, pipelines.Count());
                var copy = (DF.TestConfigurationDescriptor)host.Main.TestDescription.GetConfigsOwned("New Test Configuration 1 (copy 1)")[0].ConfigObject;
                // The copied pipeline is named after its new owner, "ConfigFor:" followed by the
                // copy's name.
                Assert.Equal("ConfigFor:New Test Configuration 1 (copy 1)", new DBPipelineConfiguration(copy.PCCKey).Name);
            }
        }

        [Fact]
        public void RenameToATakenNameIsRefused()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                // AfterLabelEdit takes an item index, so the index is looked up by text rather
                // than assumed.
                int index = List(host).Items.Cast<ListViewItem>().First(i => i.Text == "New Test Configuration 2").Index;
                var taken = new LabelEditEventArgs(index, "New Test Configuration 1");
                Drive.Call(Manager(host), "listViewConfigs_AfterLabelEdit", List(host), taken);
                // A refused edit sets CancelEdit, so the list keeps the old text, and a message is
                // logged through Sysout.
                Assert.True(taken.CancelEdit);
                Assert.Equal("Please choose a unique name for your configuration", Sysout.Get().Messages.Last().Value);

                // The index is read again from the list before the second edit.
                index = List(host).Items.Cast<ListViewItem>().First(i => i.Text == "New Test Configuration 2").Index;
                Drive.Call(Manager(host), "listViewConfigs_AfterLabelEdit", List(host), new LabelEditEventArgs(index, "Squat"));
                Assert.Equal(new[] { "New Test Configuration 1", "Squat" }, Names(host));
            }
        }

        [Fact]
        public void TagSearchIgnoresCaseAndABlankTagIsIgnored()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Select(host, "New Test Configuration 2");
                // The first answer is only blanks and must add no tag; the second is padded with
                // spaces and must be stored trimmed.
                Drive.Answer<DialogGetOneLine>(d => d.OneLineText = "  ");
                Drive.Click(Manager(host), "addMetadataToolStripMenuItem_Click");
                Drive.Answer<DialogGetOneLine>(d => d.OneLineText = " Knee Study ");
                Drive.Click(Manager(host), "addMetadataToolStripMenuItem_Click");
                // Exiting and starting again shows the tag was saved to the database and not only
                // held in memory.
                host.Main.DoingExit();
                host.Start();
                var tags = ((DF.TestConfigurationDescriptor)host.Main.TestDescription.GetConfigsOwned("New Test Configuration 2")[0].ConfigObject).MetaTags;
                Assert.Equal(new[] { "Knee Study" }, tags);

                // Typing in the filter box filters the list at once; "KNEE" still matches the
                // stored "Knee Study", so the match ignores case.
                Drive.Field<ToolStripTextBox>(Manager(host), "toolStripFilterText").Text = "KNEE";
                Application.DoEvents();
                Assert.Equal(new[] { "New Test Configuration 2" }, List(host).Items.Cast<ListViewItem>().Select(i => i.Text));
            }
        }

        [Fact]
        public void PreferencesAndTheCurrentConfigurationSurviveARestart()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                PDaqUserPrefs prefs = (PDaqUserPrefs)host.Main.TestSpecificPrefs;
                // "Pull" is the default value of SubjectDefaultAction in a fresh session.
                Assert.Equal("Pull", prefs.SubjectDefaultAction);
                prefs.OperatorTextSize = 17;
                prefs.ConfigManagerViewStyle = View.Details;
                // Set on the current configuration, which the exit saves, as RestoreConfigFromDB
                // shows after the restart.
                host.Main.TCD.SampleRate = 1000;
                host.Main.DoingExit();

                host.Start();
                PDaqUserPrefs again = (PDaqUserPrefs)host.Main.TestSpecificPrefs;
                Assert.Equal(17, again.OperatorTextSize);
                Assert.Equal(View.Details, again.ConfigManagerViewStyle);
                Assert.Equal(1000, ((PDaqTCD)host.Main.RestoreConfigFromDB("New Test Configuration 1")).SampleRate);
            }
        }

        [Fact]
        public void ExportedConfigurationImportsUnderAFreeName()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Select(host, "New Test Configuration 1");
                // TransferFilePath is static, so export and import both use this one file in the
                // host folder. The finally block clears it so that later tests are not affected.
                DF.TestConfigurationDescriptor.TransferFilePath = System.IO.Path.Combine(host.Folder, "export.pdaqcfg");
                try
                {
                    Drive.Click(Manager(host), "exportConfigurationToolStripMenuItem_Click");
                    Assert.Contains("Configuration: New Test Configuration 1", System.IO.File.ReadAllText(DF.TestConfigurationDescriptor.TransferFilePath));
                    // The import reads the same file back; since its name is taken, it is stored
                    // as "New Test Configuration 1 (2)".
                    Drive.Click(Manager(host), "toolStripImportButton_Click");
                }
                finally { DF.TestConfigurationDescriptor.TransferFilePath = null; }
                Assert.Equal(new[] { "New Test Configuration 1", "New Test Configuration 1 (2)" }, Names(host));
            }
        }

        /// <summary>Drops what ItemDrag hands over (the configuration's key) on the item named <paramref name="target"/>.</summary>
        static void DropOn(Host host, long configKey, string target)
        {
            // Finds the target item by text and picks a point 5 px inside its bounds, converted to
            // screen coordinates because DragEventArgs carries screen positions.
            ListViewItem item = List(host).Items.Cast<ListViewItem>().First(i => i.Text == target);
            System.Drawing.Point at = List(host).PointToScreen(new System.Drawing.Point(item.Bounds.X + 5, item.Bounds.Y + 5));
            // The data is the bare configuration key, boxed in a DataObject, matching what
            // ItemDrag hands over.
            var drop = new DragEventArgs(new DataObject(configKey), 0, at.X, at.Y, DragDropEffects.Move, DragDropEffects.Move);
            Drive.Call(Manager(host), "listViewConfigs_DragOver", List(host), drop);
            // DragDrop runs only if DragOver left the effect at Move, so a target that DragOver
            // refuses changes nothing.
            if (drop.Effect == DragDropEffects.Move)
                Drive.Call(Manager(host), "listViewConfigs_DragDrop", List(host), drop);
            Application.DoEvents();
        }

        [Fact]
        public void FoldersOpenAndCloseAndTakeConfigurationsDroppedOnThem()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Drive.Click(Manager(host), "toolStripNewProjectButton_Click");
                // The new project is listed first, and the current configuration stays selected.
                Assert.Equal(new[] { "New Project 1", "New Test Configuration 1", "New Test Configuration 2" }, Shown(host));
                Assert.Equal(1, List(host).Items[0].ImageIndex);
                Assert.Equal("New Test Configuration 2", List(host).SelectedItems.Cast<ListViewItem>().Single().Text);

                long key = host.Main.TestDescription.GetConfigsOwned("New Test Configuration 1")[0].Key;
                // Dropping on a configuration must not move anything; the later Shown checks
                // confirm that only the drop on the project moved it.
                DropOn(host, key, "New Test Configuration 2");
                DropOn(host, key, "New Project 1");
                Assert.Equal(new[] { "New Project 1", "New Test Configuration 2" }, Shown(host));

                Select(host, "New Project 1");
                // Double-clicking a folder opens it; inside, the list shows "Default" plus the
                // folder's contents, and New Project is disabled.
                Drive.Click(Manager(host), "listViewConfigs_DoubleClick");
                Assert.Equal(new[] { "Default", "New Test Configuration 1" }, Shown(host));
                Assert.Equal(2, List(host).Items[0].ImageIndex);
                Assert.False(Drive.Field<ToolStripButton>(Manager(host), "toolStripNewProjectButton").Enabled);
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                // The number keeps counting across folders, so the configuration made inside the
                // folder is 3, not 2.
                Assert.Equal(new[] { "Default", "New Test Configuration 1", "New Test Configuration 3" }, Shown(host));

                // Dropping on "Default" moves the configuration out of the open folder; Up then
                // shows it at the top level again.
                DropOn(host, key, "Default");
                Assert.Equal(new[] { "Default", "New Test Configuration 3" }, Shown(host));
                Drive.Click(Manager(host), "toolStripUpButton_Click");
                Assert.Equal(new[] { "New Project 1", "New Test Configuration 1", "New Test Configuration 2" }, Shown(host));
            }
        }

        /// <summary>Stores a subject (no operator), one EMG sensor and one task "Zero" in the configuration, as the editor would.</summary>
        static PDaqTCD Fill(Host host, string name)
        {
            // Restores the stored copy, changes it, and saves it back, so the manager sees the
            // change only through the database.
            PDaqTCD stored = (PDaqTCD)host.Main.RestoreConfigFromDB(name);
            stored.Subject = new PersonRecord { Name = "Ann" };
            stored.PCC.AddSensor(new DF.SensorEMG(), stored.PrimaryInputSSName, 1);
            stored.PDaqTasks.Add(new PDaqOffsetCompensateTaskSettings { Name = "Zero" });
            host.Main.SaveConfigToDB(stored);
            return stored;
        }

        [Fact]
        public void TheCurrentConfigurationIsSelectedWhereverTheSortPutsIt()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                // Index 1 is "New Test Configuration 2" under the name sort. After the rename to
                // "A Rig" it sorts first, yet stays the selected and current configuration.
                Drive.Call(Manager(host), "listViewConfigs_AfterLabelEdit", List(host), new LabelEditEventArgs(1, "A Rig"));
                Assert.Equal(new[] { "A Rig", "New Test Configuration 1" }, Shown(host));
                Assert.Equal("A Rig", List(host).SelectedItems.Cast<ListViewItem>().Single().Text);
                Assert.Equal("A Rig", host.Main.TCD.Name);
            }
        }

        [Fact]
        public void AFolderIsRenamedLikeAConfiguration()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewProjectButton_Click");
                Select(host, "New Project 1");
                var edit = new LabelEditEventArgs(0);
                // BeforeLabelEdit leaves CancelEdit false for a folder, so folders can be renamed
                // too.
                Drive.Call(Manager(host), "listViewConfigs_BeforeLabelEdit", List(host), edit);
                Assert.False(edit.CancelEdit);
                Drive.Call(Manager(host), "listViewConfigs_AfterLabelEdit", List(host), new LabelEditEventArgs(0, "Knee Study"));
                Assert.Equal(new[] { "Knee Study" }, Shown(host));
            }
        }

        [Fact]
        public void SelectingAConfigurationFillsTheSummary()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                PDaqTCD stored = Fill(host, "New Test Configuration 1");
                Select(host, "New Test Configuration 1");
                Assert.Equal("New Test Configuration 1", host.Main.TCD.Name);
                var bar = Drive.Field<Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar>(Manager(host), "ultraExplorerBar1");
                // Reads the texts of the controls inside the first child of the group's container:
                // group 0 is the name, 1 the people, 2 the sensors and 3 the tasks.
                string[] Texts(int group) { return bar.Groups[group].Container.Controls[0].Controls.Cast<Control>().Select(c => c.Text).ToArray(); }
                Assert.Equal(new[] { "Name: New Test Configuration 1", "Project: Default" }, Texts(0).Take(2));
                // With no operator stored, the operator line ends right after the colon.
                Assert.Equal(new[] { "Operator: ", "Subject: Ann" }, Texts(1));
                Assert.Equal(new[] { "A/D Device: " + stored.PrimaryInputSSName, "Sensors:", "EMG (EMG)" }, Texts(2));
                Assert.Equal(new[] { "Zero" }, Texts(3));
            }
        }

        [Fact]
        public void TheDeleteKeyDeletesFromTheListButEditsTheSearchText()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Select(host, "New Test Configuration 1");
                bool Delete(Control to)
                {
                    // Builds a key message carrying Keys.Delete, addressed to the given control's
                    // handle, and passes it straight to the manager's message filter; the return
                    // value tells whether the filter consumed it.
                    Message key = Message.Create(to.Handle, 0x100, (System.IntPtr)Keys.Delete, System.IntPtr.Zero);
                    return ((IMessageFilter)Manager(host)).PreFilterMessage(ref key);
                }
                ToolStripTextBox search = Drive.Field<ToolStripTextBox>(Manager(host), "toolStripFilterText");
                search.Focus();
                // With the search box focused, the filter returns false, so the key goes on to the
                // text box and nothing is deleted.
                Assert.False(Delete(search.Control));
                Assert.Equal(new[] { "New Test Configuration 1" }, Names(host));

                List(host).Focus();
                Drive.AnswerMessageBox(DialogResult.Yes);
                // With the list focused, the filter consumes the key and deletes the selection
                // after the confirmation, here answered Yes.
                Assert.True(Delete(List(host)));
                Assert.Empty(Names(host));
            }
        }

        [Fact]
        public void DeleteAsksFirstAndSparesTheDefaultProjectAndProjectsWithRuns()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Drive.Click(Manager(host), "toolStripNewProjectButton_Click");
                Drive.Click(Manager(host), "toolStripNewProjectButton_Click");
                Select(host, "New Test Configuration 1");
                // Answering No to the confirmation keeps the configuration.
                Drive.AnswerMessageBox(DialogResult.No);
                Drive.Click(Manager(host), "toolStripDeleteButton_Click");
                Assert.Equal(new[] { "New Project 1", "New Project 2", "New Test Configuration 1" }, Shown(host));
                Drive.AnswerMessageBox(DialogResult.Yes);
                Drive.Click(Manager(host), "toolStripDeleteButton_Click");
                Assert.Equal(new[] { "New Project 1", "New Project 2" }, Shown(host));
                ((PDaqUserPrefs)host.Main.TestSpecificPrefs).OperatorTextSize = 17;
                // MasterRunNum is stored as text in the test description and comes back after the
                // restart as TestRunNum 7.
                host.Main.TestDescription.Props["MasterRunNum"] = "7";
                host.Main.DoingExit();
                host.Start();
                Assert.Equal(new[] { "New Project 1", "New Project 2" }, Shown(host));
                Assert.Equal(new[] { 17, 7 }, new[] { ((PDaqUserPrefs)host.Main.TestSpecificPrefs).OperatorTextSize, host.Main.TestRunNum });

                // A test run that references New Project 1 makes that project undeletable; the
                // message box is only acknowledged with OK, and the project stays.
                DB.Get().TestRunCollection.Add(new DBTestRun { Name = "Run 1", ProjectReference = DB.Get().ProjectCollection.First(p => p.Name == "New Project 1").Key });
                Select(host, "New Project 1");
                Drive.AnswerMessageBox(DialogResult.OK);
                Drive.Click(Manager(host), "toolStripDeleteButton_Click");
                Assert.Equal(new[] { "New Project 1", "New Project 2" }, Shown(host));

                Select(host, "New Project 2");
                Drive.Click(Manager(host), "listViewConfigs_DoubleClick");
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                // Inside New Project 2 the "Default" item stands for the Default project, which is
                // never deleted.
                Select(host, "Default");
                Drive.AnswerMessageBox(DialogResult.OK);
                Drive.Click(Manager(host), "toolStripDeleteButton_Click");
                Assert.Equal(new[] { "Default", "New Project 1", "New Project 2" }, DB.Get().ProjectCollection.Select(p => p.Name).OrderBy(n => n));

                Drive.Click(Manager(host), "toolStripUpButton_Click");
                Select(host, "New Project 2");
                Drive.AnswerMessageBox(DialogResult.Yes);
                // Deleting New Project 2 also removes the configuration made inside it, which is
                // why Names ends up empty.
                Drive.Click(Manager(host), "toolStripDeleteButton_Click");
                Assert.Equal(new[] { "New Project 1" }, Shown(host));
                Assert.Empty(Names(host));
            }
        }

        [Fact]
        public void AnEmblemOverlaysTheIconUntilNoneIsChosen()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Select(host, "New Test Configuration 1");
                // The star emblem is stored on the descriptor and changes the item's image index
                // to 3; choosing none stores null and brings back index 0.
                Drive.Click(Manager(host), "starToolStripMenuItem_Click");
                Assert.NotNull(((DF.TestConfigurationDescriptor)host.Main.TestDescription.GetConfigsOwned()[0].ConfigObject).Emblem);
                Assert.Equal(3, List(host).Items[0].ImageIndex);
                Drive.Click(Manager(host), "noneToolStripMenuItem_Click");
                Assert.Null(((DF.TestConfigurationDescriptor)host.Main.TestDescription.GetConfigsOwned()[0].ConfigObject).Emblem);
                Assert.Equal(0, List(host).Items[0].ImageIndex);
            }
        }

        [Fact]
        public void ClickingTheSortedColumnReversesTheOrderAndIsKept()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                // Switches the view to details so that columns exist; clicking the column that is
                // already sorted reverses the order.
                Drive.Click(Manager(host), "detailsToolStripMenuItem_Click");
                Drive.Call(Manager(host), "listViewConfigs_ColumnClick", List(host), new ColumnClickEventArgs(0));
                Assert.Equal(new[] { "New Test Configuration 2", "New Test Configuration 1" }, Shown(host));
                host.Main.DoingExit();

                // Both the view style and the reversed order come back after the restart.
                host.Start();
                Assert.Equal(View.Details, List(host).View);
                Assert.Equal(new[] { "New Test Configuration 2", "New Test Configuration 1" }, Shown(host));
            }
        }

        [Fact]
        public void PrintWritesTheConfigurationReportAlsoWithoutAnOperator()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Fill(host, "New Test Configuration 1");
                Select(host, "New Test Configuration 1");
                string folder = System.IO.Path.Combine(host.Folder, "print");
                // PrintUtility.FolderVariable sends the report into this folder, and the finally
                // block clears the variable again; exactly one file is expected there.
                System.Environment.SetEnvironmentVariable(PrintUtility.FolderVariable, folder);
                try { Drive.Click(Manager(host), "printConfigurationToolStripMenuItem_Click"); }
                finally { System.Environment.SetEnvironmentVariable(PrintUtility.FolderVariable, null); }
                // Runs of spaces are collapsed to one, so column padding in the report does not
                // affect the Contains checks.
                string report = System.Text.RegularExpressions.Regex.Replace(System.IO.File.ReadAllText(System.IO.Directory.GetFiles(folder).Single()), " +", " ");
                // "Operator: \n" checks that an empty operator still prints its line, with nothing
                // after the label.
                foreach (string line in new[] { "Name: New Test Configuration 1", "Operator: \n", "Subject: Ann", "Nominal Sampling Rate: 2000 Hz", "EMG:", "Calibration: none", "Zero:" })
                    Assert.Contains(line, report);
            }
        }

        [Fact]
        public void ReturningFromTheCalibrationTestReloadsTheConfigurationItSaved()
        {
            using (Host host = new Host())
            {
                Drive.Click(Manager(host), "toolStripNewButton_Click");
                Select(host, "New Test Configuration 1");
                // Done hands the selected configuration to the editor; the stored copy is then
                // changed, as a calibration test would leave it.
                Drive.Click(Manager(host), "doneButton_Click");
                PDaqTCD calibrated = (PDaqTCD)host.Main.RestoreConfigFromDB("New Test Configuration 1");
                calibrated.SampleRate = 4000;
                host.Main.SaveConfigToDB(calibrated);

                // TestResultDetails carries the saved configuration's key, which
                // ReInitTestOnReturn uses to reload that configuration into TCD and the editor.
                TestDefinitionBase calibration = new TestDefinitionBase { TestReturnStatus = ETestReturnStatus.SUCCESS, TestResultDetails = calibrated.ThisKey };
                host.Main.ReInitTestOnReturn(calibration, ETestReturnStatus.SUCCESS);
                Assert.Equal(4000, host.Main.TCD.SampleRate);
                PDaqTestConfigEditor editor = host.Main.ConfigPane.ConfigEditor;
                Assert.Equal("4000", Drive.Field<ComboBox>(Drive.Field<ADCardPane>(editor, "adCardPane"), "comboBoxSampleRate").Text);
                Assert.Equal("The Sensor calibration test returned status: SUCCESS", Sysout.Get().Messages.Last().Value);
            }
        }
    }
}
