/*
 * Lists the test configurations owned by the main test's description and lets the user create,
 * duplicate, rename, delete, tag, print, export, import, load or quick-run them. Projects appear
 * as folders: the root view lists every project except the one with key 0, plus the configurations
 * linked to key 0, and opening a project shows an up entry and that project's configurations.
 * Selecting one configuration loads it into the main test's TCD and fills four explorer-bar groups
 * with its details. The list is rebuilt by LoadConfigs after every change, and an application-wide
 * message filter maps F2 and Delete to rename and delete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Security.Cryptography;

using Base;
using DF;
using Utilities;
using UIHelpers;
using PDaqTest.Properties;
using UltraWinExplorerBar = Infragistics.Win.UltraWinExplorerBar;

namespace PDaqTest
{
	public class PDaqTestConfigManager : System.Windows.Forms.UserControl, System.Windows.Forms.IMessageFilter
	{
		private Button doneButton;
		private ListView listViewConfigs;
		private ImageList imageList1;
		private ToolStrip toolStrip1;
		private ToolStripButton toolStripNewButton;
		private ToolStripButton toolStripDuplicateButton;
		private ToolStripDropDownButton toolStripSplitButton1;
		private ToolStripMenuItem iconsToolStripMenuItem;
		private ToolStripMenuItem detailsToolStripMenuItem;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Compares list rows for sorting; its column and order are restored from the user prefs in
		/// LoadConfigs and written back there by listViewConfigs_ColumnClick.
		/// </summary>
		private ListViewColumnSorter mSorter = new ListViewColumnSorter();
		private ColumnHeader columnHeader3;
		private ToolStripButton toolStripDeleteButton;
		private ToolStripButton toolStripRenameButton;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem toolStripMenuItemDuplicate;
		private ToolStripMenuItem toolStripMenuItemRename;
		private ToolStripMenuItem toolStripMenuItemDelete;
		private ToolStripMenuItem tilesToolStripMenuItem;
		private PDaqTestMain mMainTest;
		private UltraWinExplorerBar.UltraExplorerBar ultraExplorerBar1;
		private UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl1;
		private UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl2;
		private UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl3;
		private ToolStripLabel toolStripLabel1;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripTextBox toolStripFilterText;
		private ToolStripButton toolStripRemoveFiltButton;
		private ToolStripMenuItem addMetadataToolStripMenuItem;
		private ToolStripMenuItem setEmblemToolStripMenuItem;
		private ToolStripMenuItem noneToolStripMenuItem;
		private ToolStripMenuItem starToolStripMenuItem;
		private ToolStripMenuItem redToolStripMenuItem;
		private ToolStripMenuItem orangeToolStripMenuItem;
		private ToolStripMenuItem greenToolStripMenuItem;
		private ToolStripMenuItem purpleToolStripMenuItem;
		private ToolStripMenuItem blueToolStripMenuItem;
		private UltraWinExplorerBar.UltraExplorerBarContainerControl ultraExplorerBarContainerControl4;
		private ToolStripMenuItem printConfigurationToolStripMenuItem;
		private TableLayoutPanel tableLayoutPanel1;
		private ToolStripButton toolStripQuickRunButton;
		private ToolStripMenuItem quickRunToolStripMenuItem;
		private ToolStripMenuItem loadAndEditToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripButton toolStripNewProjectButton;
		private ToolStripButton toolStripUpButton;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem exportConfigurationToolStripMenuItem;
		private ToolStripButton toolStripImportButton;
		private ToolStripSeparator toolStripSeparator4;
		/// <summary>
		/// Key of the project whose contents are listed; 0 is the root view, which also holds the
		/// configurations linked to project 0.
		/// </summary>
		private long mViewingProjectKey = 0L;
		private Panel panel1;
		private WebBrowser webBrowser1;
		private Button button1;
		private bool webContentPanelExpanded = true;
		/// <summary>
		/// True between BeforeLabelEdit succeeding and AfterLabelEdit, so that HandleKey lets
		/// Delete edit the label text.
		/// </summary>
		private bool mInLabelEdit = false;
		private const int WM_KEYDOWN = 256;

		public PDaqTestConfigManager()
		{
			InitializeComponent();
		}

		/// <summary>
		/// mMainTest is assigned first because every handler and LoadConfigs read it. The column
		/// headers are removed here and only put back by the Details view handler, since tile and
		/// icon views start from an empty column set.
		/// </summary>
		public PDaqTestConfigManager(PDaqTestMain mainTest)
		{
			this.mMainTest = mainTest;
			InitializeComponent();

			listViewConfigs.Columns.Clear();
			listViewConfigs.ListViewItemSorter = mSorter;
			toolStrip1.AutoSize = false;

			using (System.Drawing.Graphics g = this.CreateGraphics())
			{
				// Rounds the DPI scale down to a multiple of 0.5 by integer division. At 144 DPI:
				// 144/96*100 = 150, 150/50*50 = 150, so the scale is 1.5. At 120 DPI: 125/50*50 =
				// 100, so the scale is 1.0 and the icons are not enlarged.
				double newScale = ((Int32)Math.Floor(Math.Max(g.DpiX, g.DpiY) / 96.0 * 100.0) / 50 * 50) / 100.0;
				if (newScale > 1.0)
				{
					double width = this.toolStrip1.ImageScalingSize.Width * newScale;
					double height = this.toolStrip1.ImageScalingSize.Height * newScale;
					this.toolStrip1.ImageScalingSize = new Size((Int32)width, (Int32)height);
					toolStrip1.AutoSize = false;
				}
			}

			//add handler for empty search text
			this.toolStripFilterText.Control.HandleCreated += new EventHandler(Control_HandleCreated);

			// The filter is application-wide, so it sees key presses meant for other screens as
			// well. PreFilterMessage only acts while this control is Visible. Dispose removes it.
			Application.AddMessageFilter(this);
		}

		/// <summary>
		/// The message goes to the text box's native handle, so it can only be sent once
		/// HandleCreated has fired; sending it sooner would have no window to receive it.
		/// </summary>
		private void Control_HandleCreated(object sender, EventArgs e)
		{
			Utilities.Utilities.SendMessageStr(toolStripFilterText.Control.Handle, 0x1501, 0, "Search configurations...");
		}

		/// <summary>
		/// Rebuilds the whole list from the database in a fixed order. First it reapplies the saved
		/// view style through the menu handlers, which also write the style back to the prefs. Next
		/// it restores the sorter, resets the breadcrumb and clears the list and details pane.
		/// Projects or the up entry come next, then the configurations that pass the filter and
		/// belong to mViewingProjectKey. Finally it selects one row and sorts.
		/// </summary>
		public void LoadConfigs()
		{
			if (((PDaqUserPrefs)mMainTest.TestSpecificPrefs).ConfigManagerViewStyle == System.Windows.Forms.View.Tile)
			{
				this.tilesToolStripMenuItem_Click(null, null);
			}
			else if (((PDaqUserPrefs)mMainTest.TestSpecificPrefs).ConfigManagerViewStyle == System.Windows.Forms.View.LargeIcon)
			{
				this.iconsToolStripMenuItem_Click(null, null);
			}
			else if (((PDaqUserPrefs)mMainTest.TestSpecificPrefs).ConfigManagerViewStyle == System.Windows.Forms.View.Details)
			{
				this.detailsToolStripMenuItem_Click(null, null);
			}

			mSorter.SortColumn = ((PDaqUserPrefs)mMainTest.TestSpecificPrefs).ConfigManagerSortColumn;
			mSorter.Order = ((PDaqUserPrefs)mMainTest.TestSpecificPrefs).ConfigManagerSortOrder;

			this.mMainTest.ConfigPane.BreadcrumbNavigator.SetSize(1);
			this.mMainTest.ConfigPane.BreadcrumbNavigator.Breadcrumbs.Add(new Breadcrumb("Test Configuration Manager", true));
			this.mMainTest.ConfigPane.BreadcrumbNavigator.Invalidate();

			this.listViewConfigs.Items.Clear();
			this.ClearUltraExplorerBar();

			// With no test description the list and details stay empty, and the images are left as
			// they were.
			if (mMainTest.TestDescription == null)
			{
				return;
			}

			// The image order is fixed: 0 is a configuration, 1 a project folder and 2 the up
			// entry. Emblem overlays are appended after these, so each reload rebuilds the list to
			// keep it from growing.
			imageList1.Images.Clear();
			imageList1.Images.Add(Resources.test_config);
			imageList1.Images.Add(Resources.project_folder);
			imageList1.Images.Add(Resources.project_folder_up);

			if (mViewingProjectKey == 0L)
			{
				toolStripUpButton.Enabled = false;
				toolStripNewProjectButton.Enabled = true;

				// add all the projects to our list
				foreach (DBItemBase item in DB.Get().ProjectCollection)
				{
					// Project 0 is the root itself, so it is not listed as a folder.
					if (item.Key != 0L)
					{
						ListViewItem configItem = new ListViewItem(new string[] { item.Name, item.DateCreated.ToShortDateString() + " " + item.DateCreated.ToLongTimeString(), item.DateModified.ToShortDateString() + " " + item.DateModified.ToLongTimeString() }, 1);
						listViewConfigs.Items.Add(configItem);
					}
				}
			}
			else
			{
				toolStripUpButton.Enabled = true;
				toolStripNewProjectButton.Enabled = false;

				// The up entry carries project 0's name. That lets SelectedProject resolve it to
				// key 0, so double-clicking it returns to the root and dropping a configuration on
				// it moves that configuration to the root.
				DBProjectItem dbProject = new DBProjectItem(0);
				ListViewItem parentFolderItem = new ListViewItem(new string[] { dbProject.Name, "", "" }, 2);
				listViewConfigs.Items.Add(parentFolderItem);
			}

			ListViewItem selectItem = null;
			foreach (DBTestDescriptionConfig item in mMainTest.TestDescription.GetConfigsOwned())
			{
				try
				{
					// A config object that is not a TestConfigurationDescriptor throws here, and
					// the catch below drops that row.
					TestConfigurationDescriptor tcd = (TestConfigurationDescriptor)item.ConfigObject;

					// filter if required
					string filterText = toolStripFilterText.Text.Trim().ToLower();
					if (!String.IsNullOrEmpty(filterText))
					{
						// Case-insensitive substring match on any meta tag or on the name; "amp"
						// matches a configuration named "Clamp Test".
						bool found = tcd.MetaTags.Find(delegate(string s) { return s.ToLower().Contains(filterText); }) != null;
						found |= tcd.Name.ToLower().Contains(filterText);
						if (!found)
						{
							continue;
						}
					}

					// filter for the current project
					if (item.ProjectLink != mViewingProjectKey)
					{
						continue;
					}

					ListViewItem configItem = new ListViewItem(new string[] { item.Name, item.DateCreated.ToShortDateString() + " " + item.DateCreated.ToLongTimeString(), item.DateModified.ToShortDateString() + " " + item.DateModified.ToLongTimeString() }, 0);

					// overlay the image if there is one
					if (((TestConfigurationDescriptor)item.ConfigObject).Emblem != null)
					{
						imageList1.Images.Add(Utilities.Utilities.OverlayImages(Resources.test_config, ((TestConfigurationDescriptor)item.ConfigObject).Emblem));
						configItem.ImageIndex = imageList1.Images.Count - 1;
					}

					listViewConfigs.Items.Add(configItem);

					// Preselects the configuration that is currently loaded. Otherwise index 0 is
					// selected, which is the first project, or the up entry inside a folder. The item
					// is kept, not its index: a list view with a sorter may sort on each add (Mono's does).
					if (mMainTest.TCD != null && mMainTest.TCD.ThisKey == item.Key)
					{
						selectItem = configItem;
					}
				}
				catch (Exception)
				{
					// skip the configs that fail
				}
			}

			// Skipped while the search box has focus, because listViewConfigs.Select() would move
			// focus and interrupt typing. Selecting a row raises SelectedIndexChanged, which loads
			// that configuration into the details pane.
			if (listViewConfigs.Items.Count > 0 && !toolStripFilterText.Focused)
			{
				(selectItem ?? listViewConfigs.Items[0]).Selected = true;
				listViewConfigs.Select();
			}

			listViewConfigs.Sort();
		}

		/// <summary>
		/// Resolves the single selected row by its display text. It returns null for no selection,
		/// for a project or up row, or when the name matches anything other than exactly one owned
		/// configuration.
		/// </summary>
		public DBTestDescriptionConfig SelectedTDC
		{
			get
			{
				DBTestDescriptionConfig tdc = null;
				if (listViewConfigs.SelectedItems.Count == 1)
				{
					List<DBTestDescriptionConfig> found = mMainTest.TestDescription.GetConfigsOwned(listViewConfigs.SelectedItems[0].Text);
					if (found.Count == 1)
					{
						tdc = found[0];
					}
				}

				return tdc;
			}
		}

		/// <summary>
		/// Matches the selected row's text against project names, so a configuration row whose name
		/// equals a project's name also resolves to that project.
		/// </summary>
		private DBProjectItem SelectedProject
		{
			get
			{
				DBProjectItem item = null;
				if ( listViewConfigs.SelectedItems.Count == 1 )
				{
					foreach (DBProjectItem project in DB.Get().ProjectCollection)
					{
						if ( project.Name.Equals(listViewConfigs.SelectedItems[0].Text) )
						{
							item = project;
							break;
						}
					}
				}
				return item;
			}
		}

		/// <summary>
		/// Exact, case-sensitive comparison against every configuration owned by the test
		/// description, in any project.
		/// </summary>
		private bool IsConfigNameUnique(string name)
		{
			bool nameUnique = true;

			foreach (DBTestDescriptionConfig item in mMainTest.TestDescription.GetConfigsOwned())
			{
				if (item.Name.Equals(name))
				{
					nameUnique = false;
					break;
				}
			}

			return nameUnique;
		}

		/// <summary>
		/// Appends " (copy N)" or raises an existing copy number until the name is unused. "Foo"
		/// becomes "Foo (copy 1)", or "Foo (copy 2)" if that is taken. "Foo (copy 2)" becomes "Foo
		/// (copy 3)", then "Foo (copy 4)". A name that is already unique comes back unchanged.
		/// </summary>
		private string MakeUniqueName(string inSuggestedName)
		{
			string newName = inSuggestedName;
			int addThis = 1;
			Regex extractDigits = new Regex(@"\(copy ([0-9]+?)\)");
			Match m = extractDigits.Match(inSuggestedName);
			
			while (!IsConfigNameUnique(newName))
			{
				if (m.Success)
				{
					int curMax = Int32.Parse(m.Groups[1].Value);
					int newMax = curMax + addThis;
					newName = extractDigits.Replace(inSuggestedName, "(copy " + newMax + ")");
				}
				else
				{
					newName = inSuggestedName + " (copy " + addThis + ")";
				}

				addThis = addThis + 1;
			}

			return newName;
		}

		/// <summary>
		/// Exact, case-sensitive comparison against every project name.
		/// </summary>
		private bool IsProjectNameUnique(string name)
		{
			bool nameUnique = true;

			foreach (DBProjectItem item in DB.Get().ProjectCollection)
			{
				if (item.Name.Equals(name))
				{
					nameUnique = false;
					break;
				}
			}

			return nameUnique;
		}

		/// <summary>
		/// Loads the selected configuration, checks it and moves to the editor pane. When
		/// deserialization fails for a missing driver and the user answers OK, the hardware
		/// subsystem list is refreshed and the load runs again. A version mismatch or any other
		/// exception shows an error and stops, and other deserialize error types end the loop
		/// silently.
		/// </summary>
		private void doneButton_Click(object sender, System.EventArgs e)
		{
			DBTestDescriptionConfig tdc = this.SelectedTDC;
			if (tdc == null)
			{
				Sysout.Get().DisplayUserMessage(EMessageSeverity.PopupWarning, "Please select a configuration");
			}
			else
			{
				bool retry;
				do
				{
					retry = false;
					try
					{
						mMainTest.DoLoadConfig();
						
						PDaqTCD newTCD = (PDaqTCD)mMainTest.RestoreConfigFromDB(tdc.Name, true);
						mMainTest.TCD = newTCD;

						// Runs after TCD is assigned, so a rejected configuration stays in TCD.
						// The thrown exception skips PopulateUI and SlideNextPane and is shown by
						// the catch below.
						this.ValidateConfig();

						mMainTest.ConfigPane.ConfigEditor.PopulateUI();
						mMainTest.SlideNextPane();
					}
					catch ( PccDeserializeException pde )
					{
						if ( pde.ExceptionType == PccDeserializeException.EPccDeserializeExceptionType.eMissingDriver )
						{
							UnableToLoadConfigDialog dlg = new UnableToLoadConfigDialog();
							dlg.ErrorText = pde.Message;

							if ( dlg.ShowDialog(Sysout.MF) == DialogResult.OK )
							{
								retry = true;
								DFHardwareInputBlock inBlock = DFController.Get().DFHardwareInputBlock;
								inBlock.RefreshSubsystemList( null );
							}
						}
						else if (pde.ExceptionType == PccDeserializeException.EPccDeserializeExceptionType.eVersionsMismatch)
						{
							System.Windows.Forms.MessageBox.Show("There was a problem loading the configuration: " + pde.Message, "Error Loading Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					catch (Exception ex )
					{
						System.Windows.Forms.MessageBox.Show("There was a problem loading the configuration: " + ex.Message, "Error Loading Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				} while (retry);
			}
		}

		/// <summary>
		/// Same load as doneButton_Click but without the retry dialog, then marks the editor as a
		/// quick run and steps straight past it with DoNext.
		/// </summary>
		private void toolStripQuickRunButton_Click(object sender, EventArgs e)
		{
			DBTestDescriptionConfig tdc = this.SelectedTDC;
			if (tdc == null)
			{
				Sysout.Get().DisplayUserMessage(EMessageSeverity.PopupWarning, "Please select a configuration");
			}
			else
			{
				try
				{
					mMainTest.DoLoadConfig();

					PDaqTCD newTCD = (PDaqTCD)mMainTest.RestoreConfigFromDB(tdc.Name);
					mMainTest.TCD = newTCD;

					this.ValidateConfig();

					mMainTest.ConfigPane.ConfigEditor.PopulateUI();
					mMainTest.SlideNextPane();

					mMainTest.ConfigPane.ConfigEditor.IsQuickRun = true;
					mMainTest.ConfigPane.ConfigEditor.DoNext();
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show("There was a problem loading the configuration: " + ex.Message, "Error Loading Configuration", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Only when the main test's CallingParam is true: sums the allocated channels over all
		/// input subsystems. A total above 4 shows a warning and throws, which makes the caller
		/// abandon the load.
		/// </summary>
		private void ValidateConfig()
		{
			if ((bool)this.mMainTest.CallingParam)
			{
				int channelCount = 0;
				foreach (InputSubsystemBase subSys in DFController.Get().DFHardwareInputBlock.SubsystemList)
				{
					channelCount = channelCount + subSys.CountMyAllocatedChannels();
				}

				if (channelCount > 4)
				{
					System.Windows.Forms.MessageBox.Show("You cannot allocate more than 4 channels in the Lite version of the software.  Upgrade to Pro to remove this limitation.", "Channel Count Exceeeds Maximum", 
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					throw new Exception("too many channels in configuration");
				}
			}
		}

		/// <summary>
		/// Each view handler sets the three check marks itself and stores the view in the prefs,
		/// which is what LoadConfigs reads back on the next reload.
		/// </summary>
		private void tilesToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			listViewConfigs.Columns.Clear();
			this.listViewConfigs.View = System.Windows.Forms.View.Tile;
			tilesToolStripMenuItem.Checked = true;
			iconsToolStripMenuItem.Checked = false;
			detailsToolStripMenuItem.Checked = false;
			((PDaqUserPrefs)mMainTest.TestSpecificPrefs).ConfigManagerViewStyle = this.listViewConfigs.View;
		}

		/// <summary>
		/// Leaves the column set untouched, unlike the tile and details handlers.
		/// </summary>
		private void iconsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.listViewConfigs.View = System.Windows.Forms.View.LargeIcon;
			tilesToolStripMenuItem.Checked = false;
			iconsToolStripMenuItem.Checked = true;
			detailsToolStripMenuItem.Checked = false;
			((PDaqUserPrefs)mMainTest.TestSpecificPrefs).ConfigManagerViewStyle = this.listViewConfigs.View;
		}

		/// <summary>
		/// Re-adds the three headers that the constructor and the tile view remove; Details needs
		/// them to show the date columns.
		/// </summary>
		private void detailsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			listViewConfigs.Columns.Clear();
			listViewConfigs.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3 });

			this.listViewConfigs.View = System.Windows.Forms.View.Details;
			tilesToolStripMenuItem.Checked = false;
			iconsToolStripMenuItem.Checked = false;
			detailsToolStripMenuItem.Checked = true;
			((PDaqUserPrefs)mMainTest.TestSpecificPrefs).ConfigManagerViewStyle = this.listViewConfigs.View;
		}

		/// <summary>
		/// Renaming goes ahead only if the item's text restores as a configuration; otherwise the
		/// error is shown and the edit is cancelled. The restored object is not kept.
		/// </summary>
		private void listViewConfigs_BeforeLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			e.CancelEdit = false;

			try
			{
				PDaqTCD tcd = (PDaqTCD)mMainTest.RestoreConfigFromDB(listViewConfigs.Items[e.Item].Text);
				mInLabelEdit = true;
			}
			catch (Exception ex)
			{
				Sysout.Get().DisplayUserMessage(EMessageSeverity.Error, "There was a problem loading the configuration: " + ex.Message);
				e.CancelEdit = true;
			}
		}

		/// <summary>
		/// A project is renamed in place. A configuration is renamed by saving a copy under the new
		/// name into the current project and then deleting the record with the old name. The
		/// uniqueness check runs before the save so that GetConfigsOwned(newName)[0] finds the new
		/// record.
		/// </summary>
		private void listViewConfigs_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			mInLabelEdit = false;

			string orgName = listViewConfigs.Items[e.Item].Text;
			string newName = e.Label;
			// A cancelled edit (no label) or an unchanged name renames nothing.
			if (newName == null || newName == orgName)
				return;

			DBProjectItem project = SelectedProject;
			if (project != null)
			{
				// A project rename only changes the project's own record. A name already used by
				// another project rejects the edit.
				if (!IsProjectNameUnique(newName) || e.Label == null)
				{
					Sysout.Get().DisplayUserMessage(EMessageSeverity.PopupWarning, "Please choose a unique name for your project");
					e.CancelEdit = true;
					return;
				}
				project.Name = newName;
				project.CommitModifications();
			}
			else
			{
				
				if (!IsConfigNameUnique(newName) || e.Label == null)
				{
					Sysout.Get().DisplayUserMessage(EMessageSeverity.PopupWarning, "Please choose a unique name for your configuration");
					e.CancelEdit = true;
					return;
				}

				mMainTest.DoLoadConfig();

				// rename original one
				PDaqTCD orgTCD = null;
				try
				{
					orgTCD = (PDaqTCD)mMainTest.RestoreConfigFromDB(orgName);
				}
				catch (Exception ex)
				{
					Sysout.Get().DisplayUserMessage(EMessageSeverity.Error, "There was a problem loading the configuration: " + ex.Message);
					return;
				}
				// The original becomes the current TCD, so DoSaveConfig writes it under the new
				// name.
				mMainTest.TCD = orgTCD;

				mMainTest.TCD.Name = newName;
				mMainTest.TCD.PCC.Name = "ConfigFor:" + newName;
				mMainTest.DoSaveConfig();
				DBTestDescriptionConfig newTDC = mMainTest.TestDescription.GetConfigsOwned(newName)[0];

				// put it back where it was
				newTDC.ProjectLink = mViewingProjectKey;
				newTDC.CommitModifications();


				List<DBTestDescriptionConfig> orgConfigList = mMainTest.TestDescription.GetConfigsOwned(orgName);
				DB.Get().TestDescriptionConfigCollection.Delete(orgConfigList[0]);
			}

			LoadConfigs();

			e.CancelEdit = true; // we do an early redraw ourselves
		}

		/// <summary>
		/// Picks the first free "New Test Configuration N" counting from 1. With 1 and 2 taken the
		/// name is "New Test Configuration 3". The new configuration is then saved and linked to
		/// the project being viewed.
		/// </summary>
		private void toolStripNewButton_Click(object sender, System.EventArgs e)
		{
			int i = 0;
			string name;
			do
			{
				name = "New Test Configuration " + (++i).ToString();
			} while (!IsConfigNameUnique(name));

			mMainTest.DoNewConfig();

			mMainTest.ClearTCD();

			mMainTest.TCD = new PDaqTCD();
			mMainTest.TCD.Name = name;
			mMainTest.TCD.PCC.Name = "ConfigFor:" + name;
			mMainTest.DoSaveConfig();
			DBTestDescriptionConfig newTDC = mMainTest.TestDescription.GetConfigsOwned(name)[0];
			newTDC.ProjectLink = mViewingProjectKey;
			newTDC.CommitModifications();

			LoadConfigs();
		}

		/// <summary>
		/// Deletes the selected configuration after confirmation, or else the selected project. A
		/// project is refused when it is project 0 or when any test run belongs to it. Otherwise
		/// its configurations are counted for the prompt and deleted before the project itself.
		/// </summary>
		private void toolStripDeleteButton_Click(object sender, System.EventArgs e)
		{
			DBTestDescriptionConfig tdc = SelectedTDC;
			if (tdc != null)
			{
				if (MessageBox.Show("Are you sure you want to delete this configuration?  This action is not reversible!", "Confirm Deletion",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
				{
					DB.Get().TestDescriptionConfigCollection.Delete(SelectedTDC);
					mMainTest.ClearTCD();
					LoadConfigs();
				}
			}
			else if ( SelectedProject != null )
			{
				if ( SelectedProject.Key == 0 )
				{
					MessageBox.Show("You cannot delete the default project.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// can't delete projects with data in them
				bool hasData = false;
				// Any single run found is enough to refuse, so the loop stops at the first one.
				foreach ( DBTestRun run in DB.Get().TestRunCollection.FindForProject(SelectedProject) )
				{
					hasData = true;
					break;
				}

				if ( hasData )
				{
					MessageBox.Show("This project contains collected data.  It cannot be removed.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				List<DBTestDescriptionConfig> items = mMainTest.TestDescription.GetConfigsOwned();
				List<DBTestDescriptionConfig> configsToDelete = new List<DBTestDescriptionConfig>();
				foreach ( DBTestDescriptionConfig item in items )
				{
					if ( item.ProjectLink == SelectedProject.Key )
					{
						configsToDelete.Add(item);
					}
				}

				if ( MessageBox.Show("Are you sure you want to delete this project and the " + configsToDelete.Count + " configuration(s) contained?  This action is not reversible!", "Confirm Deletion",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
				{
					foreach ( DBTestDescriptionConfig item in configsToDelete )
					{
						DB.Get().TestDescriptionConfigCollection.Delete(item);
					}

					DB.Get().ProjectCollection.Delete(SelectedProject);
					LoadConfigs();
				}
			}
		}

		private void toolStripRenameButton_Click(object sender, EventArgs e)
		{
			if ( this.listViewConfigs.SelectedItems.Count == 1 )
			{
				this.listViewConfigs.SelectedItems[0].BeginEdit();
			}
		}

		/// <summary>
		/// Copies the selected configuration under a unique name in the current project. The
		/// pipeline configuration is copied too, so the two configurations do not share one
		/// pipeline record.
		/// </summary>
		private void toolStripDuplicateButton_Click(object sender, EventArgs e)
		{
			if (this.SelectedTDC == null)
			{
				// nothing to duplicate
				return;
			}

			string orgName = listViewConfigs.SelectedItems[0].Text;
			string newName = MakeUniqueName(orgName);

			mMainTest.DoLoadConfig();

			PDaqTCD newTCD = null;
			try
			{
				newTCD = (PDaqTCD)mMainTest.RestoreConfigFromDB(orgName);
			}
			catch (Exception ex)
			{
				Sysout.Get().DisplayUserMessage(EMessageSeverity.Error, "There was a problem loading the configuration: " + ex.Message);
				return;
			}
			mMainTest.TCD = newTCD;

			mMainTest.TCD.Name = newName;
			mMainTest.TCD.PCC.Name = "ConfigFor:" + newName;

			// duplicate the PCC as well
			DBPipelineConfiguration pcc = new DBPipelineConfiguration( mMainTest.TCD.PCCKey );
			// With the key reset to -1 before Add, the key that pcc holds afterwards is written to
			// both TCD.PCCKey and PCC.DBKey so the saved copy points at the new record.
			pcc.Key = -1L;
			DB.Get().PipelineConfigurationCollection.Add(pcc);
			mMainTest.TCD.PCCKey = pcc.Key;
			mMainTest.TCD.PCC.DBKey = pcc.Key;

			mMainTest.DoSaveConfig();
			DBTestDescriptionConfig newTDC = mMainTest.TestDescription.GetConfigsOwned(newName)[0];
			
			// put it back where it was
			newTDC.ProjectLink = mViewingProjectKey;
			newTDC.CommitModifications();

			LoadConfigs();
		}

		/// <summary>
		/// The context menu appears only over a configuration, so its handlers can rely on
		/// SelectedTDC not being null.
		/// </summary>
		private void listViewConfigs_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//right click
			if( (e.Button == System.Windows.Forms.MouseButtons.Right)&&(this.SelectedTDC != null) )
			{
				this.contextMenuStrip1.Show(this.listViewConfigs, e.Location);
			}
		}

		/// <summary>
		/// Loads the single selected configuration into the main test and fills the four
		/// explorer-bar groups, in designer order General, Users, Hardware and Workflow. Print and
		/// export stay disabled unless the load succeeds. The cursor is reset on every exit path.
		/// </summary>
		private void listViewConfigs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Sysout.MF.Cursor = Cursors.AppStarting;
			printConfigurationToolStripMenuItem.Enabled = false;
			exportConfigurationToolStripMenuItem.Enabled = false;
	
			if (listViewConfigs.SelectedItems.Count != 1)
			{
				ClearUltraExplorerBar();
				Sysout.MF.Cursor = Cursors.Arrow;
				return;
			}

			DBTestDescriptionConfig tdc = this.SelectedTDC;

			if (tdc == null)
			{
				Sysout.MF.Cursor = Cursors.Arrow;
				return;
			}
			
			mMainTest.DoLoadConfig();
			PDaqTCD loadTCD;
			try
			{
				loadTCD = (PDaqTCD)mMainTest.RestoreConfigFromDB(listViewConfigs.SelectedItems[0].Text);
			}
			catch (Exception)
			{
				//no need to tell the user - try to do our best to select the item.
				Sysout.MF.Cursor = Cursors.Arrow;
				return; 
			}
			mMainTest.TCD = loadTCD;
			printConfigurationToolStripMenuItem.Enabled = true;
			exportConfigurationToolStripMenuItem.Enabled = true;

			this.SuspendLayout();

			// general
			FlowLayoutPanel fp1 = MakeFlowLayoutPanel();
			fp1.Controls.Add(MakeLabel("Name: " + mMainTest.TCD.Name, true));
			fp1.Controls.Add(MakeLabel("Project: " + new DBProjectItem(tdc.ProjectLink).Name, false));
			fp1.Controls.Add(MakeLabel("Date created: " + tdc.DateCreated.ToShortDateString() + " " + tdc.DateCreated.ToLongTimeString(), false));
			fp1.Controls.Add(MakeLabel("Date modified: " + tdc.DateModified.ToShortDateString() + " " + tdc.DateModified.ToLongTimeString(), false));

			// meta tags
			StringBuilder sb = new StringBuilder();
			foreach (string metaTag in mMainTest.TCD.MetaTags)
			{
				sb.AppendFormat("{0}, ", metaTag);
			}
			// Each tag was written with a trailing ", ", so the last two characters are cut. Tags
			// "a" and "b" give "a, b, " (6 chars) and then "a, b". Math.Max keeps an empty tag
			// list from asking for a negative length.
			fp1.Controls.Add(MakeLabel("Metadata: " + sb.ToString(0, Math.Max(0,sb.Length-2)), false));

			ultraExplorerBar1.Groups[0].Container.Controls.Add(fp1);
			ultraExplorerBar1.Groups[0].Settings.ContainerHeight = fp1.GetPreferredSize(Size.Empty).Height;

			// users
			FlowLayoutPanel fp2 = MakeFlowLayoutPanel();
			fp2.Controls.Add(MakeLabel("Operator: " + mMainTest.TCD.Operator, true));
			fp2.Controls.Add(MakeLabel("Subject: " + mMainTest.TCD.Subject, false));
			ultraExplorerBar1.Groups[1].Container.Controls.Add(fp2);
			ultraExplorerBar1.Groups[1].Settings.ContainerHeight = fp2.GetPreferredSize(Size.Empty).Height;

			// hardware
			FlowLayoutPanel fp3 = MakeFlowLayoutPanel();
			fp3.Controls.Add(MakeLabel("A/D Device: " + mMainTest.TCD.PrimaryInputSSName, true));
			fp3.Controls.Add(MakeLabel("Sensors:", true));
			foreach (SensorBase sensor in mMainTest.TCD.PCC.Sensors)
			{
				fp3.Controls.Add(MakeLabel(sensor.UserAssignedName + " (" + sensor.Name + ")", false));
			}
			ultraExplorerBar1.Groups[2].Container.Controls.Add(fp3);
			// This group gets 15 pixels beyond its preferred height, unlike the other three.
			ultraExplorerBar1.Groups[2].Settings.ContainerHeight = fp3.GetPreferredSize(Size.Empty).Height + 15;

			// workflow
			FlowLayoutPanel fp4 = MakeFlowLayoutPanel();		
			foreach (PDaqTaskSettings task in mMainTest.TCD.PDaqTasks)
			{
				fp4.Controls.Add(MakeLabel(task.Name , false));
			}
			ultraExplorerBar1.Groups[3].Container.Controls.Add(fp4);
			ultraExplorerBar1.Groups[3].Settings.ContainerHeight = fp4.GetPreferredSize(Size.Empty).Height;
		
			this.ResumeLayout();

			Sysout.MF.Cursor = Cursors.Arrow;
		}

		/// <summary>
		/// Returns an auto-sized label, bold when asked; used for the details pane lines.
		/// </summary>
		private static Label MakeLabel(string text, bool bold)
		{
			Label l = new Label();
			l.Text = text;
			l.AutoSize = true;
			if (bold)
			{
				l.Font = new Font(l.Font, FontStyle.Bold);
			}

			return l;
		}

		/// <summary>
		/// Vertical, non-wrapping panel that fills its group and sizes to its labels, so
		/// GetPreferredSize gives the height assigned to the group.
		/// </summary>
		private static FlowLayoutPanel MakeFlowLayoutPanel()
		{
			return new FlowLayoutPanel() { FlowDirection = FlowDirection.TopDown, WrapContents = false, Dock = DockStyle.Fill, AutoSizeMode = AutoSizeMode.GrowAndShrink, AutoSize = true };
		}

		/// <summary>
		/// Disposing a control removes it from its parent's Controls, so repeatedly disposing index
		/// 0 empties each group. Each group height is then set to 0, which hides the stale details.
		/// </summary>
		private void ClearUltraExplorerBar()
		{
			for (int i = 0; i < 4; i++)
			{
				while (ultraExplorerBar1.Groups[i].Container.Controls.Count > 0)
				{
					ultraExplorerBar1.Groups[i].Container.Controls[0].Dispose();
				}
				ultraExplorerBar1.Groups[i].Settings.ContainerHeight = 0;
			}
		}

		/// <summary>
		/// SelectedTDC is expected to be non-null here because the context menu only opens over a
		/// configuration. Text that is empty after trimming adds no tag.
		/// </summary>
		private void addMetadataToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DBTestDescriptionConfig tdc = this.SelectedTDC;
			TestConfigurationDescriptor config = (TestConfigurationDescriptor)tdc.ConfigObject;

			// get a string from the user
			DialogGetOneLine dlg = new DialogGetOneLine("Enter metadata...",
				"Please enter a short string to tag this item with.",
				""
				);

			if (dlg.ShowDialog(Sysout.MF) == DialogResult.OK)
			{
				if (!String.IsNullOrEmpty(dlg.OneLineText.Trim()))
				{
					config.MetaTags.Add(dlg.OneLineText.Trim());
					// The modified descriptor is assigned back before committing, so that the
					// change is persisted; the reload then makes the tagged copy current.
					tdc.ConfigObject = config;
					tdc.CommitModifications();
					this.LoadConfigs();
				}
			}
		}

		private void toolStripFilterText_TextChanged(object sender, EventArgs e)
		{
			this.LoadConfigs();
		}

		private void toolStripRemoveFiltButton_Click(object sender, EventArgs e)
		{
			this.toolStripFilterText.Text = "";
		}

		/// <summary>
		/// Null removes the emblem, and LoadConfigs then shows the plain icon because it only
		/// overlays a non-null emblem.
		/// </summary>
		private void SetEmblem(Image inEmblem)
		{
			DBTestDescriptionConfig tdc = this.SelectedTDC;
			TestConfigurationDescriptor config = (TestConfigurationDescriptor)tdc.ConfigObject;
			config.Emblem = inEmblem;
			tdc.ConfigObject = config;
			tdc.CommitModifications();

			this.LoadConfigs();
		}

		private void noneToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SetEmblem(null);
		}

		private void starToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SetEmblem(Resources.emblem_star);
		}

		private void redToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SetEmblem(Resources.emblem_red);
		}

		private void orangeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SetEmblem(Resources.emblem_orange);
		}

		private void greenToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SetEmblem(Resources.emblem_green);
		}

		private void purpleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SetEmblem(Resources.emblem_purple);
		}

		private void blueToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SetEmblem(Resources.emblem_blue);
		}

		/// <summary>
		/// A project row, or the up row, becomes the viewed project; any other row is loaded as in
		/// doneButton_Click, which warns when nothing is selected.
		/// </summary>
		private void listViewConfigs_DoubleClick(object sender, EventArgs e)
		{
			// open the project folder
			if (this.SelectedTDC == null && this.SelectedProject != null)
			{
				mViewingProjectKey = this.SelectedProject.Key;
				this.LoadConfigs();
				return;
			}

			this.doneButton_Click(sender, e);
		}

		/// <summary>
		/// Builds a four-section report from the selected configuration's stored descriptor and
		/// prints it. Workflow tasks use GetDescription, and if that throws, the task's Validate
		/// messages on separate lines.
		/// </summary>
		private void printConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DBTestDescriptionConfig tdc = this.SelectedTDC;
			PDaqTCD config = (PDaqTCD)tdc.ConfigObject;

			PrintUtility pu = new PrintUtility();

			pu.Header = new PrintableHeader("Test Configuration Report");

			// general
			PrintableSection section1 = new PrintableSection("General", Resources.hwconfig16);
			section1.SectionItems.Add(new PrintableSectionItem("Name", config.Name));
			section1.SectionItems.Add(new PrintableSectionItem("Project", new DBProjectItem(tdc.ProjectLink).Name));
			section1.SectionItems.Add(new PrintableSectionItem("Date Created", tdc.DateCreated.ToShortDateString() + " " + tdc.DateCreated.ToLongTimeString()));
			section1.SectionItems.Add(new PrintableSectionItem("Date Modified", tdc.DateModified.ToShortDateString() + " " + tdc.DateModified.ToLongTimeString()));
		
			pu.Sections.Add(section1);

			// users
			PrintableSection section2 = new PrintableSection("Users", Resources.user16);
			section2.SectionItems.Add(new PrintableSectionItem("Operator", Convert.ToString(config.Operator)));
			section2.SectionItems.Add(new PrintableSectionItem("Subject", Convert.ToString(config.Subject)));

			pu.Sections.Add(section2);

			// hardware
			PrintableSection section3 = new PrintableSection("Hardware", Resources.avanti16);
			section3.SectionItems.Add(new PrintableSectionItem("A/D Device", config.PrimaryInputSSName));
			section3.SectionItems.Add(new PrintableSectionItem("Nominal Sampling Rate", config.SampleRate.ToString() + " Hz"));
	
			foreach (SensorBase sensor in mMainTest.TCD.PCC.Sensors)
			{
				string channelString = "Type: " + sensor.Name + "\nChannel(s)s: ";
				foreach (CDPDescription cdp in sensor.OwnedCDPDs)
				{
					channelString = channelString + cdp.IChan.FullDisplayName + ", ";
				}
				// cut trailing comma
				channelString = channelString.Substring(0, channelString.Length - 2) + "\n";

				channelString = channelString + "Calibration: ";
				// A key of -1 marks a sensor with no calibration record.
				if (sensor.CalibrationRecordKey != -1L)
				{
					DBCalibrationItem calItem = new DBCalibrationItem(sensor.CalibrationRecordKey);
					channelString = channelString + calItem.ToString();
				}
				else
				{
					channelString = channelString + "none";
				}

				//get sensor image for section item
				Image colorSquare = Utilities.Utilities.MakeFilledBlock(32, sensor.ColorFamily);
				Image sensorImage = Utilities.Utilities.ResizeImage(((IEMGSnapIn)sensor).Description.Icon, 28, 28, System.Drawing.Drawing2D.SmoothingMode.HighQuality);
				Image sensorItemImage = Utilities.Utilities.OverlayImages(colorSquare, sensorImage);
				colorSquare.Dispose();
				sensorImage.Dispose();

				section3.SectionItems.Add(new PrintableSectionItem(sensor.UserAssignedName, channelString, sensorItemImage));
			}

			pu.Sections.Add(section3);
			
			// workflow
			PrintableSection section4 = new PrintableSection("Workflow", Resources.protocol16);
			foreach (PDaqTaskSettings task in config.PDaqTasks)
			{
				string infoString = "";
				try
				{
					infoString = task.GetDescription();
				}
				catch (Exception)
				{
					foreach (string s in task.Validate(this.mMainTest))
					{
						infoString = infoString + s + "\n";
					}
				}
				// Trimming removes the newline left after the last Validate message.
				infoString = infoString.Trim(); //need this so it don't throw off the spacing of the section items
				section4.SectionItems.Add(new PrintableSectionItem(task.Name, infoString, task.Icon));
			}

			pu.Sections.Add(section4);

			pu.Print();
		}

		private void exportConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Exports the selected configuration, restored by its display text, together with its
			// database record.
			TestConfigurationDescriptor config = mMainTest.RestoreConfigFromDB(listViewConfigs.SelectedItems[0].Text);
			TestConfigurationDescriptor.ExportConfiguration(this.SelectedTDC, config);
		}

		private void toolStripImportButton_Click(object sender, EventArgs e)
		{
			// The list is reloaded afterwards so an imported configuration shows up.
			TestConfigurationDescriptor.ImportConfiguration(mMainTest);

			LoadConfigs();
		}

		/// <summary>
		/// Picks the first free "New Project N", counting from 1, and creates the project.
		/// </summary>
		private void toolStripNewProjectButton_Click(object sender, EventArgs e)
		{
			int i = 0;
			string name;
			do
			{
				name = "New Project " + (++i).ToString();
			} while (!IsProjectNameUnique(name));

			DBProjectItem newProject = new DBProjectItem(name, "", 0L);
			newProject.CommitModifications();

			LoadConfigs();
		}

		private void toolStripUpButton_Click(object sender, EventArgs e)
		{
			mViewingProjectKey = 0L;
			this.LoadConfigs();
		}

		/// <summary>
		/// A second click on the sorted column reverses the order; a new column starts ascending.
		/// Both values are saved to the prefs so LoadConfigs restores them.
		/// </summary>
		private void listViewConfigs_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (e.Column == mSorter.SortColumn)
			{
				// Reverse the current sort direction for this column.
				if (mSorter.Order == SortOrder.Ascending)
				{
					mSorter.Order = SortOrder.Descending;
				}
				else
				{
					mSorter.Order = SortOrder.Ascending;
				}
			}
			else
			{
				// Set the column number that is to be sorted; default to ascending.
				mSorter.SortColumn = e.Column;
				mSorter.Order = SortOrder.Ascending;
			}

			((PDaqUserPrefs)mMainTest.TestSpecificPrefs).ConfigManagerSortColumn = mSorter.SortColumn;
			((PDaqUserPrefs)mMainTest.TestSpecificPrefs).ConfigManagerSortOrder = mSorter.Order;

			// Perform the sort with these new sort options.
			listViewConfigs.Sort();
		}

		/// <summary>
		/// Only configurations can be dragged; the payload is the record's long key.
		/// </summary>
		private void listViewConfigs_ItemDrag(object sender, ItemDragEventArgs e)
		{
			if ( this.SelectedTDC != null )
			{
				this.listViewConfigs.DoDragDrop(this.SelectedTDC.Key, DragDropEffects.Move);
			}
		}

		/// <summary>
		/// A drop is allowed only over a row whose text matches a project name, which includes the
		/// up row for project 0.
		/// </summary>
		private void listViewConfigs_DragOver(object sender, DragEventArgs e)
		{
			// extracts the location of the drop
			Point point = listViewConfigs.PointToClient(new Point(e.X, e.Y));

			// get the item that is underneath us and see if this is a valid place to drop it
			ListViewItem item = listViewConfigs.GetItemAt(point.X, point.Y);

			DBProjectItem dropTarget = null;
			foreach (DBProjectItem project in DB.Get().ProjectCollection)
			{
				if (item != null && project.Name.Equals(item.Text))
				{
					dropTarget = project;
					break;
				}
			}

			// if this is a valid place to drop - set Move cursor
			if (dropTarget != null)
			{
				e.Effect = DragDropEffects.Move;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Looks up the target project again the same way DragOver does, then relinks the dragged
		/// configuration to it and reloads.
		/// </summary>
		private void listViewConfigs_DragDrop(object sender, DragEventArgs e)
		{
			long configKey = (long)e.Data.GetData(typeof(long));

			// extracts the location of the drop
			Point point = listViewConfigs.PointToClient(new Point(e.X, e.Y));

			// get the item that is underneath us and move the config there
			ListViewItem item = listViewConfigs.GetItemAt(point.X, point.Y);

			DBProjectItem dropTarget = null;
			foreach (DBProjectItem project in DB.Get().ProjectCollection)
			{
				if (item != null && project.Name.Equals(item.Text))
				{
					dropTarget = project;
					break;
				}
			}
			
			if (dropTarget != null)
			{
				DBTestDescriptionConfig config = new DBTestDescriptionConfig(configKey);
				config.ProjectLink = dropTarget.Key;
				config.CommitModifications();
				LoadConfigs();
			}
		}

		#region Interface System.Windows.Forms.IMessageFilter
		/// <summary>
		/// Returning true consumes the message before it is dispatched. The key handler only runs
		/// for key-down messages while the control is visible; the low 16 bits of WParam carry the
		/// key code.
		/// </summary>
		bool IMessageFilter.PreFilterMessage(ref Message m)
		{
			return m.Msg == WM_KEYDOWN && Visible && HandleKey((Keys)((int)m.WParam & 0xffff));
		}
		#endregion

		/// <summary>
		/// Returns whether the key was consumed. F2 is always consumed, even when the rename
		/// handler does nothing because no single row is selected; keys other than F2 and Delete
		/// pass through.
		/// </summary>
		private bool HandleKey(Keys keyCode)
		{
			bool eat = true;
			switch (keyCode)
			{
				case Keys.F2: //rename profile
					toolStripRenameButton_Click(this, new EventArgs());
					break;

				case Keys.Delete:
					// While a label is being edited, or the key goes anywhere but the list (the search
					// box, a dialog over this screen), Delete is passed through so it edits the text
					// instead of deleting the selected configuration.
					if (!mInLabelEdit && listViewConfigs.ContainsFocus)
					{
						this.toolStripDeleteButton_Click(this, new EventArgs());
					}
					else
					{
						eat = false;
					}
					break;

				default:
					eat = false;
					break;
			}

			return eat;
		}

		/// <summary>
		/// Collapses the web content panel to just its 23-pixel toggle button or expands it to 350
		/// pixels. The flag starts true to match the designer's "Hide" caption.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			if (this.webContentPanelExpanded)
			{
				this.webBrowser1.Visible = false;
				this.panel1.Height = 23;
				this.button1.Text = "▲ Show ▲";
			}
			else
			{
				this.webBrowser1.Visible = true;
				this.panel1.Height = 350;
				this.button1.Text = "▼ Hide ▼";
			}

			this.webContentPanelExpanded = !this.webContentPanelExpanded;
		}

		#region Component Designer generated code

		/// <summary>
		/// Removes the application-wide message filter added in the constructor, so a disposed
		/// control no longer receives key messages.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				Application.RemoveMessageFilter(this);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The order of the four explorer-bar groups fixes the indices 0 to 3 used
		/// by SelectedIndexChanged and ClearUltraExplorerBar, and the designer's Tile view with its
		/// column headers is replaced by LoadConfigs.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDaqTestConfigManager));
			UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new UltraWinExplorerBar.UltraExplorerBarGroup();
			UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new UltraWinExplorerBar.UltraExplorerBarGroup();
			UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup3 = new UltraWinExplorerBar.UltraExplorerBarGroup();
			UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup4 = new UltraWinExplorerBar.UltraExplorerBarGroup();
			this.ultraExplorerBarContainerControl1 = new UltraWinExplorerBar.UltraExplorerBarContainerControl();
			this.ultraExplorerBarContainerControl2 = new UltraWinExplorerBar.UltraExplorerBarContainerControl();
			this.ultraExplorerBarContainerControl3 = new UltraWinExplorerBar.UltraExplorerBarContainerControl();
			this.ultraExplorerBarContainerControl4 = new UltraWinExplorerBar.UltraExplorerBarContainerControl();
			this.doneButton = new System.Windows.Forms.Button();
			this.listViewConfigs = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripNewButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripDuplicateButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripRenameButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripDeleteButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripImportButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripNewProjectButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripUpButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripQuickRunButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.tilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.iconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripFilterText = new System.Windows.Forms.ToolStripTextBox();
			this.toolStripRemoveFiltButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.ultraExplorerBar1 = new UltraWinExplorerBar.UltraExplorerBar();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.loadAndEditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.quickRunToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDuplicate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemRename = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.addMetadataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.setEmblemToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.noneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.starToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.redToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.orangeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.greenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.purpleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.blueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.button1 = new System.Windows.Forms.Button();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).BeginInit();
			this.ultraExplorerBar1.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraExplorerBarContainerControl1
			// 
			this.ultraExplorerBarContainerControl1.Location = new System.Drawing.Point(28, 47);
			this.ultraExplorerBarContainerControl1.Name = "ultraExplorerBarContainerControl1";
			this.ultraExplorerBarContainerControl1.Size = new System.Drawing.Size(266, 10);
			this.ultraExplorerBarContainerControl1.TabIndex = 0;
			// 
			// ultraExplorerBarContainerControl2
			// 
			this.ultraExplorerBarContainerControl2.Location = new System.Drawing.Point(28, 114);
			this.ultraExplorerBarContainerControl2.Name = "ultraExplorerBarContainerControl2";
			this.ultraExplorerBarContainerControl2.Size = new System.Drawing.Size(266, 10);
			this.ultraExplorerBarContainerControl2.TabIndex = 1;
			// 
			// ultraExplorerBarContainerControl3
			// 
			this.ultraExplorerBarContainerControl3.Location = new System.Drawing.Point(28, 181);
			this.ultraExplorerBarContainerControl3.Name = "ultraExplorerBarContainerControl3";
			this.ultraExplorerBarContainerControl3.Size = new System.Drawing.Size(266, 10);
			this.ultraExplorerBarContainerControl3.TabIndex = 2;
			// 
			// ultraExplorerBarContainerControl4
			// 
			this.ultraExplorerBarContainerControl4.Location = new System.Drawing.Point(28, 248);
			this.ultraExplorerBarContainerControl4.Name = "ultraExplorerBarContainerControl4";
			this.ultraExplorerBarContainerControl4.Size = new System.Drawing.Size(266, 10);
			this.ultraExplorerBarContainerControl4.TabIndex = 3;
			// 
			// doneButton
			// 
			this.doneButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.doneButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
			this.doneButton.Location = new System.Drawing.Point(754, 13);
			this.doneButton.Name = "doneButton";
			this.doneButton.Size = new System.Drawing.Size(241, 49);
			this.doneButton.TabIndex = 6;
			this.doneButton.Text = "Load and Edit >";
			this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
			// 
			// listViewConfigs
			// 
			this.listViewConfigs.AllowDrop = true;
			this.listViewConfigs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
			this.listViewConfigs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewConfigs.LabelEdit = true;
			this.listViewConfigs.LargeImageList = this.imageList1;
			this.listViewConfigs.Location = new System.Drawing.Point(315, 25);
			this.listViewConfigs.MultiSelect = false;
			this.listViewConfigs.Name = "listViewConfigs";
			this.listViewConfigs.Size = new System.Drawing.Size(693, 88);
			this.listViewConfigs.SmallImageList = this.imageList1;
			this.listViewConfigs.TabIndex = 13;
			this.listViewConfigs.UseCompatibleStateImageBehavior = false;
			this.listViewConfigs.View = System.Windows.Forms.View.Tile;
			this.listViewConfigs.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewConfigs_AfterLabelEdit);
			this.listViewConfigs.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewConfigs_BeforeLabelEdit);
			this.listViewConfigs.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewConfigs_ColumnClick);
			this.listViewConfigs.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewConfigs_ItemDrag);
			this.listViewConfigs.SelectedIndexChanged += new System.EventHandler(this.listViewConfigs_SelectedIndexChanged);
			this.listViewConfigs.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewConfigs_DragDrop);
			this.listViewConfigs.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewConfigs_DragOver);
			this.listViewConfigs.DoubleClick += new System.EventHandler(this.listViewConfigs_DoubleClick);
			this.listViewConfigs.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewConfigs_MouseClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 200;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Date Created";
			this.columnHeader2.Width = 200;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Date Modified";
			this.columnHeader3.Width = 200;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "test_config.png");
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripNewButton,
            this.toolStripDuplicateButton,
            this.toolStripRenameButton,
            this.toolStripDeleteButton,
            this.toolStripImportButton,
            this.toolStripSeparator3,
            this.toolStripNewProjectButton,
            this.toolStripUpButton,
            this.toolStripSeparator2,
            this.toolStripQuickRunButton,
            this.toolStripSplitButton1,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.toolStripFilterText,
            this.toolStripRemoveFiltButton,
            this.toolStripSeparator4});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip1.Size = new System.Drawing.Size(1008, 25);
			this.toolStrip1.TabIndex = 16;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripNewButton
			// 
			this.toolStripNewButton.Image = global::PDaqTest.Properties.Resources.new_test_config;
			this.toolStripNewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripNewButton.Name = "toolStripNewButton";
			this.toolStripNewButton.Size = new System.Drawing.Size(51, 22);
			this.toolStripNewButton.Text = "New";
			this.toolStripNewButton.Click += new System.EventHandler(this.toolStripNewButton_Click);
			// 
			// toolStripDuplicateButton
			// 
			this.toolStripDuplicateButton.Image = global::PDaqTest.Properties.Resources.copy_test_config;
			this.toolStripDuplicateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDuplicateButton.Name = "toolStripDuplicateButton";
			this.toolStripDuplicateButton.Size = new System.Drawing.Size(77, 22);
			this.toolStripDuplicateButton.Text = "Duplicate";
			this.toolStripDuplicateButton.Click += new System.EventHandler(this.toolStripDuplicateButton_Click);
			// 
			// toolStripRenameButton
			// 
			this.toolStripRenameButton.Image = global::PDaqTest.Properties.Resources.rename_test_config;
			this.toolStripRenameButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripRenameButton.Name = "toolStripRenameButton";
			this.toolStripRenameButton.Size = new System.Drawing.Size(70, 22);
			this.toolStripRenameButton.Text = "Rename";
			this.toolStripRenameButton.Click += new System.EventHandler(this.toolStripRenameButton_Click);
			// 
			// toolStripDeleteButton
			// 
			this.toolStripDeleteButton.Image = global::PDaqTest.Properties.Resources.delete_test_config;
			this.toolStripDeleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDeleteButton.Name = "toolStripDeleteButton";
			this.toolStripDeleteButton.Size = new System.Drawing.Size(60, 22);
			this.toolStripDeleteButton.Text = "Delete";
			this.toolStripDeleteButton.Click += new System.EventHandler(this.toolStripDeleteButton_Click);
			// 
			// toolStripImportButton
			// 
			this.toolStripImportButton.Image = global::PDaqTest.Properties.Resources.import_config;
			this.toolStripImportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripImportButton.Name = "toolStripImportButton";
			this.toolStripImportButton.Size = new System.Drawing.Size(63, 22);
			this.toolStripImportButton.Text = "Import";
			this.toolStripImportButton.Click += new System.EventHandler(this.toolStripImportButton_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripNewProjectButton
			// 
			this.toolStripNewProjectButton.Image = global::PDaqTest.Properties.Resources.new_project;
			this.toolStripNewProjectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripNewProjectButton.Name = "toolStripNewProjectButton";
			this.toolStripNewProjectButton.Size = new System.Drawing.Size(87, 22);
			this.toolStripNewProjectButton.Text = "New Folder";
			this.toolStripNewProjectButton.Click += new System.EventHandler(this.toolStripNewProjectButton_Click);
			// 
			// toolStripUpButton
			// 
			this.toolStripUpButton.Enabled = false;
			this.toolStripUpButton.Image = global::PDaqTest.Properties.Resources.goto_parent;
			this.toolStripUpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripUpButton.Name = "toolStripUpButton";
			this.toolStripUpButton.Size = new System.Drawing.Size(42, 22);
			this.toolStripUpButton.Text = "Up";
			this.toolStripUpButton.Click += new System.EventHandler(this.toolStripUpButton_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripQuickRunButton
			// 
			this.toolStripQuickRunButton.Image = global::PDaqTest.Properties.Resources.run_test_sm;
			this.toolStripQuickRunButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripQuickRunButton.Name = "toolStripQuickRunButton";
			this.toolStripQuickRunButton.Size = new System.Drawing.Size(82, 22);
			this.toolStripQuickRunButton.Text = "Quick Run";
			this.toolStripQuickRunButton.Click += new System.EventHandler(this.toolStripQuickRunButton_Click);
			// 
			// toolStripSplitButton1
			// 
			this.toolStripSplitButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tilesToolStripMenuItem,
            this.iconsToolStripMenuItem,
            this.detailsToolStripMenuItem});
			this.toolStripSplitButton1.Image = global::PDaqTest.Properties.Resources.view_test_config;
			this.toolStripSplitButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripSplitButton1.Name = "toolStripSplitButton1";
			this.toolStripSplitButton1.Size = new System.Drawing.Size(61, 22);
			this.toolStripSplitButton1.Text = "View";
			// 
			// tilesToolStripMenuItem
			// 
			this.tilesToolStripMenuItem.Checked = true;
			this.tilesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.tilesToolStripMenuItem.Name = "tilesToolStripMenuItem";
			this.tilesToolStripMenuItem.Size = new System.Drawing.Size(109, 22);
			this.tilesToolStripMenuItem.Text = "Tiles";
			this.tilesToolStripMenuItem.Click += new System.EventHandler(this.tilesToolStripMenuItem_Click);
			// 
			// iconsToolStripMenuItem
			// 
			this.iconsToolStripMenuItem.CheckOnClick = true;
			this.iconsToolStripMenuItem.Name = "iconsToolStripMenuItem";
			this.iconsToolStripMenuItem.Size = new System.Drawing.Size(109, 22);
			this.iconsToolStripMenuItem.Text = "Icons";
			this.iconsToolStripMenuItem.Click += new System.EventHandler(this.iconsToolStripMenuItem_Click);
			// 
			// detailsToolStripMenuItem
			// 
			this.detailsToolStripMenuItem.CheckOnClick = true;
			this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
			this.detailsToolStripMenuItem.Size = new System.Drawing.Size(109, 22);
			this.detailsToolStripMenuItem.Text = "Details";
			this.detailsToolStripMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Image = global::PDaqTest.Properties.Resources.search_small;
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(16, 22);
			// 
			// toolStripFilterText
			// 
			this.toolStripFilterText.Name = "toolStripFilterText";
			this.toolStripFilterText.Size = new System.Drawing.Size(175, 25);
			this.toolStripFilterText.TextChanged += new System.EventHandler(this.toolStripFilterText_TextChanged);
			// 
			// toolStripRemoveFiltButton
			// 
			this.toolStripRemoveFiltButton.Image = global::PDaqTest.Properties.Resources.back_sm;
			this.toolStripRemoveFiltButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripRemoveFiltButton.Name = "toolStripRemoveFiltButton";
			this.toolStripRemoveFiltButton.Size = new System.Drawing.Size(70, 22);
			this.toolStripRemoveFiltButton.Text = "Remove";
			this.toolStripRemoveFiltButton.Click += new System.EventHandler(this.toolStripRemoveFiltButton_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
			// 
			// ultraExplorerBar1
			// 
			this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl1);
			this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl2);
			this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl3);
			this.ultraExplorerBar1.Controls.Add(this.ultraExplorerBarContainerControl4);
			this.ultraExplorerBar1.Dock = System.Windows.Forms.DockStyle.Left;
			ultraExplorerBarGroup1.Container = this.ultraExplorerBarContainerControl1;
			ultraExplorerBarGroup1.Settings.ContainerHeight = 10;
			ultraExplorerBarGroup1.Text = "General";
			ultraExplorerBarGroup2.Container = this.ultraExplorerBarContainerControl2;
			ultraExplorerBarGroup2.Settings.ContainerHeight = 10;
			ultraExplorerBarGroup2.Text = "Users";
			ultraExplorerBarGroup3.Container = this.ultraExplorerBarContainerControl3;
			ultraExplorerBarGroup3.Settings.ContainerHeight = 10;
			ultraExplorerBarGroup3.Text = "Hardware";
			ultraExplorerBarGroup4.Container = this.ultraExplorerBarContainerControl4;
			ultraExplorerBarGroup4.Settings.ContainerHeight = 10;
			ultraExplorerBarGroup4.Text = "Workflow";
			this.ultraExplorerBar1.Groups.AddRange(new UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1,
            ultraExplorerBarGroup2,
            ultraExplorerBarGroup3,
            ultraExplorerBarGroup4});
			this.ultraExplorerBar1.GroupSettings.Style = UltraWinExplorerBar.GroupStyle.Office2007SlimCaptionToolbar;
			this.ultraExplorerBar1.Location = new System.Drawing.Point(0, 25);
			this.ultraExplorerBar1.Name = "ultraExplorerBar1";
			this.ultraExplorerBar1.Size = new System.Drawing.Size(315, 388);
			this.ultraExplorerBar1.TabIndex = 17;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadAndEditToolStripMenuItem,
            this.quickRunToolStripMenuItem,
            this.toolStripMenuItemDuplicate,
            this.toolStripMenuItemRename,
            this.toolStripMenuItemDelete,
            this.addMetadataToolStripMenuItem,
            this.setEmblemToolStripMenuItem,
            this.printConfigurationToolStripMenuItem,
            this.exportConfigurationToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(210, 202);
			// 
			// loadAndEditToolStripMenuItem
			// 
			this.loadAndEditToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.loadAndEditToolStripMenuItem.Name = "loadAndEditToolStripMenuItem";
			this.loadAndEditToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.loadAndEditToolStripMenuItem.Text = "Load and Edit...";
			this.loadAndEditToolStripMenuItem.Click += new System.EventHandler(this.doneButton_Click);
			// 
			// quickRunToolStripMenuItem
			// 
			this.quickRunToolStripMenuItem.Image = global::PDaqTest.Properties.Resources.run_test_sm;
			this.quickRunToolStripMenuItem.Name = "quickRunToolStripMenuItem";
			this.quickRunToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.quickRunToolStripMenuItem.Text = "Quick Run...";
			this.quickRunToolStripMenuItem.Click += new System.EventHandler(this.toolStripQuickRunButton_Click);
			// 
			// toolStripMenuItemDuplicate
			// 
			this.toolStripMenuItemDuplicate.Image = global::PDaqTest.Properties.Resources.copy_test_config;
			this.toolStripMenuItemDuplicate.Name = "toolStripMenuItemDuplicate";
			this.toolStripMenuItemDuplicate.Size = new System.Drawing.Size(209, 22);
			this.toolStripMenuItemDuplicate.Text = "Duplicate";
			this.toolStripMenuItemDuplicate.Click += new System.EventHandler(this.toolStripDuplicateButton_Click);
			// 
			// toolStripMenuItemRename
			// 
			this.toolStripMenuItemRename.Image = global::PDaqTest.Properties.Resources.rename_test_config;
			this.toolStripMenuItemRename.Name = "toolStripMenuItemRename";
			this.toolStripMenuItemRename.Size = new System.Drawing.Size(209, 22);
			this.toolStripMenuItemRename.Text = "Rename";
			this.toolStripMenuItemRename.Click += new System.EventHandler(this.toolStripRenameButton_Click);
			// 
			// toolStripMenuItemDelete
			// 
			this.toolStripMenuItemDelete.Image = global::PDaqTest.Properties.Resources.delete_test_config;
			this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
			this.toolStripMenuItemDelete.Size = new System.Drawing.Size(209, 22);
			this.toolStripMenuItemDelete.Text = "Delete";
			this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripDeleteButton_Click);
			// 
			// addMetadataToolStripMenuItem
			// 
			this.addMetadataToolStripMenuItem.Name = "addMetadataToolStripMenuItem";
			this.addMetadataToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.addMetadataToolStripMenuItem.Text = "Add Metadata...";
			this.addMetadataToolStripMenuItem.Click += new System.EventHandler(this.addMetadataToolStripMenuItem_Click);
			// 
			// setEmblemToolStripMenuItem
			// 
			this.setEmblemToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.noneToolStripMenuItem,
            this.starToolStripMenuItem,
            this.redToolStripMenuItem,
            this.orangeToolStripMenuItem,
            this.greenToolStripMenuItem,
            this.purpleToolStripMenuItem,
            this.blueToolStripMenuItem});
			this.setEmblemToolStripMenuItem.Name = "setEmblemToolStripMenuItem";
			this.setEmblemToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.setEmblemToolStripMenuItem.Text = "Set Emblem...";
			// 
			// noneToolStripMenuItem
			// 
			this.noneToolStripMenuItem.Name = "noneToolStripMenuItem";
			this.noneToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
			this.noneToolStripMenuItem.Text = "None";
			this.noneToolStripMenuItem.Click += new System.EventHandler(this.noneToolStripMenuItem_Click);
			// 
			// starToolStripMenuItem
			// 
			this.starToolStripMenuItem.Image = global::PDaqTest.Properties.Resources.emblem_star;
			this.starToolStripMenuItem.Name = "starToolStripMenuItem";
			this.starToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
			this.starToolStripMenuItem.Text = "Star";
			this.starToolStripMenuItem.Click += new System.EventHandler(this.starToolStripMenuItem_Click);
			// 
			// redToolStripMenuItem
			// 
			this.redToolStripMenuItem.Image = global::PDaqTest.Properties.Resources.emblem_red;
			this.redToolStripMenuItem.Name = "redToolStripMenuItem";
			this.redToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
			this.redToolStripMenuItem.Text = "Red";
			this.redToolStripMenuItem.Click += new System.EventHandler(this.redToolStripMenuItem_Click);
			// 
			// orangeToolStripMenuItem
			// 
			this.orangeToolStripMenuItem.Image = global::PDaqTest.Properties.Resources.emblem_orange;
			this.orangeToolStripMenuItem.Name = "orangeToolStripMenuItem";
			this.orangeToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
			this.orangeToolStripMenuItem.Text = "Orange";
			this.orangeToolStripMenuItem.Click += new System.EventHandler(this.orangeToolStripMenuItem_Click);
			// 
			// greenToolStripMenuItem
			// 
			this.greenToolStripMenuItem.Image = global::PDaqTest.Properties.Resources.emblem_green;
			this.greenToolStripMenuItem.Name = "greenToolStripMenuItem";
			this.greenToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
			this.greenToolStripMenuItem.Text = "Green";
			this.greenToolStripMenuItem.Click += new System.EventHandler(this.greenToolStripMenuItem_Click);
			// 
			// purpleToolStripMenuItem
			// 
			this.purpleToolStripMenuItem.Image = global::PDaqTest.Properties.Resources.emblem_purple;
			this.purpleToolStripMenuItem.Name = "purpleToolStripMenuItem";
			this.purpleToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
			this.purpleToolStripMenuItem.Text = "Purple";
			this.purpleToolStripMenuItem.Click += new System.EventHandler(this.purpleToolStripMenuItem_Click);
			// 
			// blueToolStripMenuItem
			// 
			this.blueToolStripMenuItem.Image = global::PDaqTest.Properties.Resources.emblem_blue;
			this.blueToolStripMenuItem.Name = "blueToolStripMenuItem";
			this.blueToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
			this.blueToolStripMenuItem.Text = "Blue";
			this.blueToolStripMenuItem.Click += new System.EventHandler(this.blueToolStripMenuItem_Click);
			// 
			// printConfigurationToolStripMenuItem
			// 
			this.printConfigurationToolStripMenuItem.Image = global::PDaqTest.Properties.Resources.PrintHS;
			this.printConfigurationToolStripMenuItem.Name = "printConfigurationToolStripMenuItem";
			this.printConfigurationToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.printConfigurationToolStripMenuItem.Text = "Print Test Configuration...";
			this.printConfigurationToolStripMenuItem.Click += new System.EventHandler(this.printConfigurationToolStripMenuItem_Click);
			// 
			// exportConfigurationToolStripMenuItem
			// 
			this.exportConfigurationToolStripMenuItem.Name = "exportConfigurationToolStripMenuItem";
			this.exportConfigurationToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.exportConfigurationToolStripMenuItem.Text = "Export Configuration...";
			this.exportConfigurationToolStripMenuItem.Click += new System.EventHandler(this.exportConfigurationToolStripMenuItem_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.Controls.Add(this.doneButton, 1, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 413);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(10);
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(1008, 75);
			this.tableLayoutPanel1.TabIndex = 18;
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.webBrowser1);
			this.panel1.Controls.Add(this.button1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(315, 113);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(693, 300);
			this.panel1.TabIndex = 19;
			// 
			// webBrowser1
			// 
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.Location = new System.Drawing.Point(0, 23);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 365);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.ScrollBarsEnabled = false;
			this.webBrowser1.Size = new System.Drawing.Size(691, 365);
			this.webBrowser1.TabIndex = 0;
			this.webBrowser1.Url = new System.Uri("http://vendor.example/ad ", System.UriKind.Absolute);
			// 
			// button1
			// 
			this.button1.AutoSize = true;
			this.button1.Dock = System.Windows.Forms.DockStyle.Top;
			this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.button1.Location = new System.Drawing.Point(0, 0);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(691, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "▼ Hide ▼";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// PDaqTestConfigManager
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.listViewConfigs);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.ultraExplorerBar1);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.toolStrip1);
			this.Name = "PDaqTestConfigManager";
			this.Size = new System.Drawing.Size(1008, 488);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).EndInit();
			this.ultraExplorerBar1.ResumeLayout(false);
			this.contextMenuStrip1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
