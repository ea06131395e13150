/*
 * Scans a folder under the configured TS path for route folders and their plan subfolders, and
 * records each plan in a set of parallel lists that share one global plan index. The user picks an
 * add-on, a route, a plan from that route, a day or night variant and one to four target slots,
 * and can page through preview images. On install, the form pairs every plan texture with a
 * slot-specific file name in the add-on and hands both lists to a copy dialog. The Active* indices
 * hold the current selections, and -1 means nothing is selected. Handlers call one another through
 * selection events, so the lists must be rebuilt before the indices that point into them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EbulaHlp {
	[System.Serializable()]
	public class MainForm : System.Windows.Forms.Form {
		
		public SettingsDlg Settings;

		public CopyDlg CopyFileDialog;

		/// <summary>
		/// Holds one entry per route folder, in directory order; an entry's position is the route
		/// index that EBulaPlanRouteIdx and the route combo box use.
		/// </summary>
		public Boo.Lang.List EBulaRouteNames;

		public Boo.Lang.List EBulaRouteNamesUnique;

		/// <summary>
		/// Holds the route folder of each plan, indexed by the global plan index like the other
		/// plan lists.
		/// </summary>
		public Boo.Lang.List EBulaRoutePaths;

		/// <summary>
		/// Holds the full folder of each plan; a position here is the global plan index that
		/// ActiveEBulaPlanIndex and ListedEBulaPlanIndices refer to.
		/// </summary>
		public Boo.Lang.List EBulaRoutePlanPaths;

		/// <summary>
		/// Holds the filler folder whose textures stand in for missing plan pages; it stays empty
		/// if the scan does not find that folder.
		/// </summary>
		public string EBulaDummyPlanPath;

		public Boo.Lang.List EBulaRoutePlanNames;

		/// <summary>
		/// Holds the route index of each plan; for example, routes A (plans p, q) and B (plan r)
		/// give plan indices 0, 1, 2 with route indices 0, 0, 1.
		/// </summary>
		public Boo.Lang.List EBulaPlanRouteIdx;

		/// <summary>
		/// Holds one image path per entry of EBulaPlanAvailablePages, at the same position, with an
		/// empty string where a page has no image.
		/// </summary>
		public Boo.Lang.List EBulaPlanPagePicPath;

		/// <summary>
		/// Holds the page numbers, from 1 to 15, that exist for the active plan and variant.
		/// </summary>
		public Boo.Lang.List EBulaPlanAvailablePages;

		/// <summary>
		/// Maps each row of the plan list box to a global plan index, so row 0 may be plan 7.
		/// </summary>
		public Boo.Lang.List ListedEBulaPlanIndices;

		public int ActiveEBulaPlanIndex;

		/// <summary>
		/// Indexes EBulaPlanAvailablePages and EBulaPlanPagePicPath, not a page number.
		/// </summary>
		public int ActiveEBulaPlanPreviewPageIndex;

		/// <summary>
		/// Indexes the Settings add-on lists, which run parallel to the add-on combo box items.
		/// </summary>
		public int ActiveVRAddonIndex;

		/// <summary>
		/// Set when the filler folder is missing after a scan.
		/// </summary>
		public bool ForceExit;

		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.ToolTip toolTip_EHlp;

		private System.Windows.Forms.CheckBox checkBoxSlot1;

		private System.Windows.Forms.CheckBox checkBoxSlot2;

		private System.Windows.Forms.CheckBox checkBoxSlot3;

		private System.Windows.Forms.CheckBox checkBoxSlot4;

		private System.Windows.Forms.Label label7;

		private System.Windows.Forms.Panel panel1;

		private System.Windows.Forms.TextBox textBoxPreviewPageNum;

		private System.Windows.Forms.TextBox textBoxPlanInfo;

		private System.Windows.Forms.RadioButton radBtnDayTime;

		private System.Windows.Forms.RadioButton radBtnNightTime;

		private System.Windows.Forms.Button ButtonPrevPreview;

		private System.Windows.Forms.Button ButtonNextPreview;

		private System.Windows.Forms.Button ButtonInstall;

		private System.Windows.Forms.Label label6;

		private System.Windows.Forms.PictureBox pictureBoxPlanPreview;

		private System.Windows.Forms.Label label4;

		private System.Windows.Forms.ComboBox comboBoxVRAddon;

		private System.Windows.Forms.PictureBox pictureBoxAddon;

		private System.Windows.Forms.Label label5;

		private System.Windows.Forms.Label label3;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.ComboBox comboBoxRoute;

		private System.Windows.Forms.ListBox listBoxAvailPlans;

		private System.Windows.Forms.ToolStripMenuItem QuitToolStripMenuItem;

		private System.Windows.Forms.ToolStripMenuItem SettingsToolStripMenuItem;

		private System.Windows.Forms.TabPage planCreate;

		private System.Windows.Forms.TabPage planCopy;

		private System.Windows.Forms.TabControl tabControl;

		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;

		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;

		private System.Windows.Forms.MenuStrip menuStrip1;

		public MainForm():
				base() {
			this.EBulaRouteNames = new Boo.Lang.List();
			this.EBulaRouteNamesUnique = new Boo.Lang.List();
			this.EBulaRoutePaths = new Boo.Lang.List();
			this.EBulaRoutePlanPaths = new Boo.Lang.List();
			this.EBulaRoutePlanNames = new Boo.Lang.List();
			this.EBulaPlanRouteIdx = new Boo.Lang.List();
			this.EBulaPlanPagePicPath = new Boo.Lang.List();
			this.EBulaPlanAvailablePages = new Boo.Lang.List();
			this.ListedEBulaPlanIndices = new Boo.Lang.List();
			this.ActiveEBulaPlanIndex = -1;
			this.ActiveEBulaPlanPreviewPageIndex = -1;
			this.ActiveVRAddonIndex = -1;
			this.InitializeComponent();
			this.Refresh();
			// Settings must exist before RefreshAfterSettingChange, which reads its add-on names
			// and TS path.
			this.Settings = new SettingsDlg();
			this.Settings.Icon = this.Icon;
			this.RefreshAfterSettingChange();
		}
		
		/// <summary>
		/// Keeps the first occurrence of each item in input order, using Contains, so [a, b, a]
		/// gives [a, b].
		/// </summary>
		public Boo.Lang.List Python_Set(object iterable) {
			Boo.Lang.List uniqueItems = new Boo.Lang.List();
			foreach (object x in Boo.Lang.Runtime.RuntimeServices.GetEnumerable(iterable)) {
				if (!uniqueItems.Contains(x)) {
					uniqueItems.Add(x);
				}
			}
			return uniqueItems;
		}
		
		/// <summary>
		/// Rebuilds all route and plan lists from disk and refills the route box; page lists and
		/// the add-on index are left for other methods.
		/// </summary>
		public void ParseEBulaPlans() {
			this.EBulaRouteNames = new Boo.Lang.List();
			this.EBulaRouteNamesUnique = new Boo.Lang.List();
			this.EBulaRoutePaths = new Boo.Lang.List();
			this.EBulaRoutePlanPaths = new Boo.Lang.List();
			this.EBulaRoutePlanNames = new Boo.Lang.List();
			this.EBulaPlanRouteIdx = new Boo.Lang.List();
			this.ListedEBulaPlanIndices = new Boo.Lang.List();
			this.ActiveEBulaPlanIndex = -1;
			System.Collections.Generic.List<string> setDirLst = new System.Collections.Generic.List<string>();
			this.comboBoxRoute.Items.Clear();
			// Its rows index ListedEBulaPlanIndices, which was just emptied.
			this.listBoxAvailPlans.Items.Clear();
			string ParsePath = string.Format("{0}\\Assets\\ObneZo\\vR_Ebula_Sets", Settings.TSPath);
			this.EBulaDummyPlanPath = string.Empty;
			// If the folder does not exist, every list stays empty and no message is shown.
			if (System.IO.Directory.Exists(ParsePath)) {
				int lstIdx;
				string setDir;
				{
					int routeDirIdx = 0;
					string[] routeDirs = System.IO.Directory.GetDirectories(
						ParsePath);
					int routeDirCount = routeDirs.Length;
					while (routeDirIdx < routeDirCount) {
						setDirLst.Add(routeDirs[routeDirIdx]);
						this.EBulaRouteNames.Add(
							System.IO.Path.GetFileName(routeDirs[routeDirIdx]));
						routeDirIdx = (routeDirIdx + 1);
					}
				}
				// Each plan gets the next global plan index, and lstIdx records its route.
				for (lstIdx = 0; lstIdx < setDirLst.Count; ++lstIdx) {
					setDir = setDirLst[lstIdx];
					{
						int planDirIdx = 0;
						string[] planDirs = System.IO.Directory.GetDirectories(
							setDir);
						int planDirCount = planDirs.Length;
						while (planDirIdx < planDirCount) {
							// Matched by full path, so only the filler folder inside vR-Default is
							// taken as filler; it is kept out of the plan lists.
							if (System.IO.Path.GetFullPath(planDirs[planDirIdx]) == System.IO.Path.GetFullPath(ParsePath + "\\vR-Default\\Dummy-Filler-Files")) {
								this.EBulaDummyPlanPath = planDirs[planDirIdx];
							} else {
								this.EBulaRoutePaths.Add(setDir);
								this.EBulaRoutePlanPaths.Add(planDirs[planDirIdx]);
								this.EBulaRoutePlanNames.Add(
									System.IO.Path.GetFileName(planDirs[planDirIdx]));
								this.EBulaPlanRouteIdx.Add(lstIdx);
							}
							planDirIdx = (planDirIdx + 1);
						}
					}
				}
				// Runs after all routes are scanned, because the filler folder may sit in any
				// position of the vR-Default listing.
				if (this.EBulaDummyPlanPath.Length == 0) {
					System.Windows.Forms.MessageBox.Show(
						"Wichtiges Verzeichnis nicht gefunden -- bitte den EBuLa Helper neu installieren!",
						"Fehler");
					this.ForceExit = true;
				}
				foreach (object route in this.EBulaRouteNames) {
					this.comboBoxRoute.Items.Add(route);
				}
				if ((this.EBulaRouteNames.Count > 0)) {
					// Puts the first route into the route box so that a route is preselected after
					// each scan.
					this.comboBoxRoute.Text = ((string)(this.EBulaRouteNames[0]));
				}
			}
		}
		
		public void UpdatePreviewPanel() {
			// Each branch below replaces the image, so the old one is released first.
			if (this.pictureBoxPlanPreview.BackgroundImage != null) {
				this.pictureBoxPlanPreview.BackgroundImage.Dispose();
			}
			// The index points into EBulaPlanPagePicPath, which UpdateFileLstAndPreview keeps
			// aligned with the page list.
			if ((this.ActiveEBulaPlanPreviewPageIndex > -1)) {
				object imgPath = this.EBulaPlanPagePicPath[this.ActiveEBulaPlanPreviewPageIndex];
				if (!string.Empty.Equals(imgPath)) {
					// A file that is missing or cannot be decoded leaves the preview blank instead
					// of raising an error.
					try {
						this.pictureBoxPlanPreview.BackgroundImage = System.Drawing.Image.FromFile(
							System.IO.Path.GetFullPath((string)(imgPath)));
					} catch (System.Exception) {
						this.pictureBoxPlanPreview.BackgroundImage = null;
					}
				} else {
					this.pictureBoxPlanPreview.BackgroundImage = null;
				}
			} else {
				this.pictureBoxPlanPreview.BackgroundImage = null;
			}
		}
		
		/// <summary>
		/// Rebuilds the page lists for the active plan and the checked variant, then shows the
		/// first page.
		/// </summary>
		public void UpdateFileLstAndPreview() {
			this.EBulaPlanPagePicPath = new Boo.Lang.List();
			this.EBulaPlanAvailablePages = new Boo.Lang.List();
			this.ActiveEBulaPlanPreviewPageIndex = -1;
			if ((this.ActiveEBulaPlanIndex > -1)) {
				object planPath = this.EBulaRoutePlanPaths[this.ActiveEBulaPlanIndex];
				string usedTime;
				if (this.radBtnDayTime.Checked) {
					usedTime = "Daytime";
				} else {
					if (this.radBtnNightTime.Checked) {
						usedTime = "Nighttime";
					} else {
						// With neither variant checked, the page lists stay empty and the method
						// returns before refreshing the preview.
						return;
					}
				}
				// Probes pages 1 to 15; a page counts when its .TgPcDx exists, for example S1 and
				// S3 give pages [1, 3].
				for (
				int pageIdx = 1; (pageIdx < 16); ++pageIdx){
					if (System.IO.File.Exists(planPath.ToString() 
						+ string.Format("\\{0}\\S{1}.TgPcDx", usedTime, pageIdx))) {
						this.EBulaPlanAvailablePages.Add(pageIdx);
						string imgPath = string.Format("{0}\\{1}\\S{2}.png", planPath, usedTime, pageIdx);
						if (System.IO.File.Exists(imgPath)) {
							this.EBulaPlanPagePicPath.Add(imgPath);
						} else {
							imgPath = string.Format("{0}\\{1}\\S{2}.jpg", planPath, usedTime, pageIdx);
							if (System.IO.File.Exists(imgPath)) {
								this.EBulaPlanPagePicPath.Add(imgPath);
							} else {
								// An empty string keeps both lists the same length, so a page
								// without an image still gets a slot.
								this.EBulaPlanPagePicPath.Add(string.Empty);
							}
						}
					}
				}
				if ((this.EBulaPlanAvailablePages.Count > 0)) {
					this.ActiveEBulaPlanPreviewPageIndex = 0;
					this.textBoxPreviewPageNum.Text = this.EBulaPlanAvailablePages[0].ToString();
				} else {
					this.textBoxPreviewPageNum.Text = string.Empty;
				}
			}
			this.UpdatePreviewPanel();
		}
		
		/// <summary>
		/// Expects valid plan and add-on indices and returns, in this order, source files, target
		/// files, slot numbers and the filler count, which ButtonInstallClick unpacks by position.
		/// </summary>
		public object[] GenCopyLists() {
			Boo.Lang.List srcFileLst = new Boo.Lang.List();
			Boo.Lang.List tgtFileLst = new Boo.Lang.List();
			Boo.Lang.List slotIDs = new Boo.Lang.List();
			int dummycount = 0;
			object srcPlanRootDir = this.EBulaRoutePlanPaths[this.ActiveEBulaPlanIndex];
			string vrRootDir = (((string)(this.Settings.VRAddonEbulaPaths[this.ActiveVRAddonIndex])) + "\\Textures\\Default");
			System.Windows.Forms.CheckBox[] slotBoxes = new System.Windows.Forms.CheckBox[] { this.checkBoxSlot1,
																		this.checkBoxSlot2, this.checkBoxSlot3, this.checkBoxSlot4};
			for (int slotIdx = 0; slotIdx < slotBoxes.Length; ++slotIdx) {
				System.Windows.Forms.CheckBox chkBox = slotBoxes[slotIdx];
				if (chkBox.Checked) {
					int realSlotIdx = (slotIdx + 1);
					slotIDs.Add(realSlotIdx);
					// Each checked slot gets 2 variants times 15 pages, which is 30 pairs,
					// whatever the plan holds.
					foreach (string usedTime in new string[] {
			"Daytime", "Nighttime"}) {
						for (
						int srcPageIdx = 1; (srcPageIdx < 16); ++srcPageIdx) {
							string reqFile = (srcPlanRootDir.ToString()
											+ string.Format("\\{0}\\S{1}.TgPcDx", usedTime, srcPageIdx));
							if (System.IO.File.Exists(reqFile)) {
								srcFileLst.Add(reqFile);
							} else {
								// A missing page is taken from the filler folder, same variant and
								// page; for example, a plan with five daytime pages only gives 25
								// filler files per slot.
								srcFileLst.Add(
									this.EBulaDummyPlanPath
													+ string.Format("\\{0}\\S{1}.TgPcDx", usedTime, srcPageIdx));
								dummycount = (dummycount + 1);
							}
							// The target name holds the slot and page, so slot 3, page 2 in
							// daytime becomes Daytime\F3S2.TgPcDx under the add-on's
							// Textures\Default.
							tgtFileLst.Add(
								string.Format("{0}\\{1}\\F{2}S{3}.TgPcDx", vrRootDir, 
							usedTime, realSlotIdx, srcPageIdx));
						}
					}
				}
			}
			return new object[] { srcFileLst, tgtFileLst, slotIDs, dummycount };
		}
		
		/// <summary>
		/// Requires at least one add-on, at least one plan listed for the current route, and at
		/// least one checked slot.
		/// </summary>
		public bool TestAllowInstallation() {
			bool allowed = this.comboBoxVRAddon.Items.Count > 0;
			if (allowed) {
				allowed = this.ListedEBulaPlanIndices.Count > 0;
			}
			if (allowed) {
				allowed = this.checkBoxSlot1.Checked;
				if (!allowed) {
					allowed = this.checkBoxSlot2.Checked;
				}
				if (!allowed) {
					allowed = this.checkBoxSlot3.Checked;
				}
				if (!allowed) {
					allowed = this.checkBoxSlot4.Checked;
				}
			}
			return allowed;
		}
		
		public void UpdateInstallButton() {
			if (this.TestAllowInstallation()) {
				// The colour also serves as the flag that ButtonInstallClick checks, so both
				// colours must stay in step with that test.
				this.ButtonInstall.BackColor = System.Drawing.Color.PaleGreen;
			} else {
				this.ButtonInstall.BackColor = System.Drawing.Color.LightSalmon;
			}
			this.ButtonInstall.Refresh();
		}
		
		/// <summary>
		/// Refills the add-on box, rescans the plans under the current TS path, and recolours the
		/// install button.
		/// </summary>
		public void RefreshAfterSettingChange() {
			this.comboBoxVRAddon.Items.Clear();
			this.ActiveVRAddonIndex = -1;
			foreach (object addon in this.Settings.VRAddonNames) {
				this.comboBoxVRAddon.Items.Add(addon);
			}
			if ((this.comboBoxVRAddon.Items.Count > 0)) {
				this.comboBoxVRAddon.Text = ((string)(this.comboBoxVRAddon.Items[0]));
			}
			this.ParseEBulaPlans();
			this.UpdateInstallButton();
		}
		private void MainFormLoad(object sender, System.EventArgs e) {
		}
		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.components = new System.ComponentModel.Container();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.SettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.QuitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.planCopy = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.checkBoxSlot4 = new System.Windows.Forms.CheckBox();
			this.checkBoxSlot3 = new System.Windows.Forms.CheckBox();
			this.checkBoxSlot2 = new System.Windows.Forms.CheckBox();
			this.checkBoxSlot1 = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.textBoxPreviewPageNum = new System.Windows.Forms.TextBox();
			this.textBoxPlanInfo = new System.Windows.Forms.TextBox();
			this.radBtnNightTime = new System.Windows.Forms.RadioButton();
			this.radBtnDayTime = new System.Windows.Forms.RadioButton();
			this.ButtonNextPreview = new System.Windows.Forms.Button();
			this.ButtonPrevPreview = new System.Windows.Forms.Button();
			this.ButtonInstall = new System.Windows.Forms.Button();
			this.pictureBoxPlanPreview = new System.Windows.Forms.PictureBox();
			this.label6 = new System.Windows.Forms.Label();
			this.pictureBoxAddon = new System.Windows.Forms.PictureBox();
			this.comboBoxVRAddon = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.listBoxAvailPlans = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxRoute = new System.Windows.Forms.ComboBox();
			this.planCreate = new System.Windows.Forms.TabPage();
			this.label7 = new System.Windows.Forms.Label();
			toolTip_EHlp = new System.Windows.Forms.ToolTip(this.components);
			this.menuStrip1.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.planCopy.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPlanPreview)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxAddon)).BeginInit();
			this.planCreate.SuspendLayout();
			this.SuspendLayout();
			this.menuStrip1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.fileToolStripMenuItem,
									this.helpToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(946, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.SettingsToolStripMenuItem,
									this.QuitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
			this.fileToolStripMenuItem.Text = "Datei";
			this.SettingsToolStripMenuItem.Name = "SettingsToolStripMenuItem";
			this.SettingsToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
			this.SettingsToolStripMenuItem.Text = "Einstellungen";
			this.SettingsToolStripMenuItem.Click += new System.EventHandler(this.OnSetupClick);
			this.QuitToolStripMenuItem.Name = "QuitToolStripMenuItem";
			this.QuitToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
			this.QuitToolStripMenuItem.Text = "Beenden";
			this.QuitToolStripMenuItem.Click += new System.EventHandler(this.QuitToolStripMenuItemClick);
			this.helpToolStripMenuItem.Enabled = false;
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.helpToolStripMenuItem.Text = "Hilfe";
			this.tabControl.Controls.Add(this.planCopy);
			this.tabControl.Controls.Add(this.planCreate);
			this.tabControl.Location = new System.Drawing.Point(10, 27);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(926, 689);
			this.tabControl.TabIndex = 1;
			this.planCopy.BackColor = System.Drawing.Color.Transparent;
			this.planCopy.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("planCopy.BackgroundImage")));
			this.planCopy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.planCopy.Controls.Add(this.panel1);
			this.planCopy.Controls.Add(this.textBoxPreviewPageNum);
			this.planCopy.Controls.Add(this.textBoxPlanInfo);
			this.planCopy.Controls.Add(this.radBtnNightTime);
			this.planCopy.Controls.Add(this.radBtnDayTime);
			this.planCopy.Controls.Add(this.ButtonNextPreview);
			this.planCopy.Controls.Add(this.ButtonPrevPreview);
			this.planCopy.Controls.Add(this.ButtonInstall);
			this.planCopy.Controls.Add(this.pictureBoxPlanPreview);
			this.planCopy.Controls.Add(this.label6);
			this.planCopy.Controls.Add(this.pictureBoxAddon);
			this.planCopy.Controls.Add(this.comboBoxVRAddon);
			this.planCopy.Controls.Add(this.label4);
			this.planCopy.Controls.Add(this.label3);
			this.planCopy.Controls.Add(this.listBoxAvailPlans);
			this.planCopy.Controls.Add(this.label2);
			this.planCopy.Controls.Add(this.label1);
			this.planCopy.Controls.Add(this.comboBoxRoute);
			this.planCopy.Location = new System.Drawing.Point(4, 22);
			this.planCopy.Name = "planCopy";
			this.planCopy.Padding = new System.Windows.Forms.Padding(3);
			this.planCopy.Size = new System.Drawing.Size(918, 663);
			this.planCopy.TabIndex = 0;
			this.planCopy.Text = "Planverwaltung";
			this.panel1.Controls.Add(this.checkBoxSlot4);
			this.panel1.Controls.Add(this.checkBoxSlot3);
			this.panel1.Controls.Add(this.checkBoxSlot2);
			this.panel1.Controls.Add(this.checkBoxSlot1);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Location = new System.Drawing.Point(383, 603);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(336, 46);
			this.panel1.TabIndex = 21;
			this.checkBoxSlot4.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxSlot4.Location = new System.Drawing.Point(256, 6);
			this.checkBoxSlot4.Name = "checkBoxSlot4";
			this.checkBoxSlot4.Size = new System.Drawing.Size(30, 30);
			this.checkBoxSlot4.TabIndex = 15;
			this.checkBoxSlot4.Text = "4";
			this.checkBoxSlot4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			toolTip_EHlp.SetToolTip(this.checkBoxSlot4, resources.GetString("checkBoxSlot4.ToolTip"));
			this.checkBoxSlot4.UseVisualStyleBackColor = true;
			this.checkBoxSlot4.CheckedChanged += new System.EventHandler(this.CheckBoxSlot4CheckedChanged);
			this.checkBoxSlot3.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxSlot3.Location = new System.Drawing.Point(220, 6);
			this.checkBoxSlot3.Name = "checkBoxSlot3";
			this.checkBoxSlot3.Size = new System.Drawing.Size(30, 30);
			this.checkBoxSlot3.TabIndex = 14;
			this.checkBoxSlot3.Text = "3";
			this.checkBoxSlot3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			toolTip_EHlp.SetToolTip(this.checkBoxSlot3, resources.GetString("checkBoxSlot3.ToolTip"));
			this.checkBoxSlot3.UseVisualStyleBackColor = true;
			this.checkBoxSlot3.CheckedChanged += new System.EventHandler(this.CheckBoxSlot3CheckedChanged);
			this.checkBoxSlot2.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxSlot2.Location = new System.Drawing.Point(184, 6);
			this.checkBoxSlot2.Name = "checkBoxSlot2";
			this.checkBoxSlot2.Size = new System.Drawing.Size(30, 30);
			this.checkBoxSlot2.TabIndex = 13;
			this.checkBoxSlot2.Text = "2";
			this.checkBoxSlot2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			toolTip_EHlp.SetToolTip(this.checkBoxSlot2, resources.GetString("checkBoxSlot2.ToolTip"));
			this.checkBoxSlot2.UseVisualStyleBackColor = true;
			this.checkBoxSlot2.CheckedChanged += new System.EventHandler(this.CheckBoxSlot2CheckedChanged);
			this.checkBoxSlot1.Appearance = System.Windows.Forms.Appearance.Button;
			this.checkBoxSlot1.Location = new System.Drawing.Point(148, 6);
			this.checkBoxSlot1.Name = "checkBoxSlot1";
			this.checkBoxSlot1.Size = new System.Drawing.Size(30, 30);
			this.checkBoxSlot1.TabIndex = 12;
			this.checkBoxSlot1.Text = "1";
			this.checkBoxSlot1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			toolTip_EHlp.SetToolTip(this.checkBoxSlot1, resources.GetString("checkBoxSlot1.ToolTip"));
			this.checkBoxSlot1.UseVisualStyleBackColor = true;
			this.checkBoxSlot1.CheckedChanged += new System.EventHandler(this.CheckBoxSlot1CheckedChanged);
			this.label5.Location = new System.Drawing.Point(3, 1);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(141, 27);
			this.label5.TabIndex = 11;
			this.label5.Text = "Fahrplan Ziel-slot(s) waehlen";
			this.label5.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			toolTip_EHlp.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
			this.textBoxPreviewPageNum.Location = new System.Drawing.Point(504, 160);
			this.textBoxPreviewPageNum.Name = "textBoxPreviewPageNum";
			this.textBoxPreviewPageNum.ReadOnly = true;
			this.textBoxPreviewPageNum.Size = new System.Drawing.Size(29, 20);
			this.textBoxPreviewPageNum.TabIndex = 20;
			this.textBoxPreviewPageNum.TextChanged += new System.EventHandler(this.TextBoxPreviewPageNumTextChanged);
			this.textBoxPlanInfo.Location = new System.Drawing.Point(21, 467);
			this.textBoxPlanInfo.Multiline = true;
			this.textBoxPlanInfo.Name = "textBoxPlanInfo";
			this.textBoxPlanInfo.ReadOnly = true;
			this.textBoxPlanInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxPlanInfo.Size = new System.Drawing.Size(333, 108);
			this.textBoxPlanInfo.TabIndex = 19;
			this.radBtnNightTime.Location = new System.Drawing.Point(718, 156);
			this.radBtnNightTime.Name = "radBtnNightTime";
			this.radBtnNightTime.Size = new System.Drawing.Size(97, 28);
			this.radBtnNightTime.TabIndex = 18;
			this.radBtnNightTime.TabStop = true;
			this.radBtnNightTime.Text = "Nachtvariante";
			toolTip_EHlp.SetToolTip(this.radBtnNightTime, resources.GetString("radBtnNightTime.ToolTip"));
			this.radBtnNightTime.UseVisualStyleBackColor = true;
			this.radBtnNightTime.CheckedChanged += new System.EventHandler(this.RadBtnNightTimeCheckedChanged);
			this.radBtnDayTime.Location = new System.Drawing.Point(625, 155);
			this.radBtnDayTime.Name = "radBtnDayTime";
			this.radBtnDayTime.Size = new System.Drawing.Size(142, 29);
			this.radBtnDayTime.TabIndex = 17;
			this.radBtnDayTime.TabStop = true;
			this.radBtnDayTime.Text = "Tagvariante";
			toolTip_EHlp.SetToolTip(this.radBtnDayTime, resources.GetString("radBtnDayTime.ToolTip"));
			this.radBtnDayTime.UseVisualStyleBackColor = true;
			this.radBtnDayTime.CheckedChanged += new System.EventHandler(this.RadBtnDayTimeCheckedChanged);
			this.ButtonNextPreview.Location = new System.Drawing.Point(535, 160);
			this.ButtonNextPreview.Name = "ButtonNextPreview";
			this.ButtonNextPreview.Size = new System.Drawing.Size(30, 20);
			this.ButtonNextPreview.TabIndex = 16;
			this.ButtonNextPreview.Text = ">";
			toolTip_EHlp.SetToolTip(this.ButtonNextPreview, resources.GetString("ButtonNextPreview.ToolTip"));
			this.ButtonNextPreview.UseVisualStyleBackColor = true;
			this.ButtonNextPreview.Click += new System.EventHandler(this.ButtonNextPreviewClick);
			this.ButtonPrevPreview.Location = new System.Drawing.Point(472, 160);
			this.ButtonPrevPreview.Name = "ButtonPrevPreview";
			this.ButtonPrevPreview.Size = new System.Drawing.Size(30, 20);
			this.ButtonPrevPreview.TabIndex = 15;
			this.ButtonPrevPreview.Text = "<";
			toolTip_EHlp.SetToolTip(this.ButtonPrevPreview, resources.GetString("ButtonPrevPreview.ToolTip"));
			this.ButtonPrevPreview.UseVisualStyleBackColor = true;
			this.ButtonPrevPreview.Click += new System.EventHandler(this.ButtonPrevPreviewClick);
			this.ButtonInstall.BackColor = System.Drawing.Color.LightSalmon;
			this.ButtonInstall.Location = new System.Drawing.Point(756, 601);
			this.ButtonInstall.Name = "ButtonInstall";
			this.ButtonInstall.Size = new System.Drawing.Size(143, 46);
			this.ButtonInstall.TabIndex = 14;
			this.ButtonInstall.Text = "Installieren";
			toolTip_EHlp.SetToolTip(this.ButtonInstall, resources.GetString("ButtonInstall.ToolTip"));
			this.ButtonInstall.UseVisualStyleBackColor = false;
			this.ButtonInstall.Click += new System.EventHandler(this.ButtonInstallClick);
			this.pictureBoxPlanPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxPlanPreview.Location = new System.Drawing.Point(386, 185);
			this.pictureBoxPlanPreview.Name = "pictureBoxPlanPreview";
			this.pictureBoxPlanPreview.Size = new System.Drawing.Size(512, 390);
			this.pictureBoxPlanPreview.TabIndex = 13;
			this.pictureBoxPlanPreview.TabStop = false;
			this.label6.Location = new System.Drawing.Point(384, 149);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(278, 27);
			this.label6.TabIndex = 12;
			this.label6.Text = "Seitenvorschau";
			this.label6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			toolTip_EHlp.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
			this.pictureBoxAddon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBoxAddon.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBoxAddon.Location = new System.Drawing.Point(706, 28);
			this.pictureBoxAddon.Name = "pictureBoxAddon";
			this.pictureBoxAddon.Size = new System.Drawing.Size(192, 96);
			this.pictureBoxAddon.TabIndex = 9;
			this.pictureBoxAddon.TabStop = false;
			this.comboBoxVRAddon.FormattingEnabled = true;
			this.comboBoxVRAddon.Location = new System.Drawing.Point(386, 28);
			this.comboBoxVRAddon.Name = "comboBoxVRAddon";
			this.comboBoxVRAddon.Size = new System.Drawing.Size(291, 21);
			this.comboBoxVRAddon.TabIndex = 8;
			toolTip_EHlp.SetToolTip(this.comboBoxVRAddon, ("Waehlen Sie hier das vR Fahrzeug in welches Sie einen EBuLa Fahrplan installieren " +
					"wollen.\r" +
					"\n" +
					"\r" +
					"\n"));
			this.comboBoxVRAddon.SelectedIndexChanged += new System.EventHandler(this.ComboBoxVRAddonSelectedIndexChanged);
			this.label4.Location = new System.Drawing.Point(382, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(254, 21);
			this.label4.TabIndex = 7;
			this.label4.Text = "Fahrzeug waehlen";
			this.label4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			toolTip_EHlp.SetToolTip(this.label4, ("Waehlen Sie hier das vR Fahrzeug in welches Sie einen EBuLa Fahrplan installieren " +
					"wollen.\r" +
					"\n" +
					"\r" +
					"\n"));
			this.label3.Location = new System.Drawing.Point(21, 441);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(161, 22);
			this.label3.TabIndex = 6;
			this.label3.Text = "Planinformationen";
			this.label3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.listBoxAvailPlans.FormattingEnabled = true;
			this.listBoxAvailPlans.Location = new System.Drawing.Point(21, 71);
			this.listBoxAvailPlans.Name = "listBoxAvailPlans";
			this.listBoxAvailPlans.ScrollAlwaysVisible = true;
			this.listBoxAvailPlans.Size = new System.Drawing.Size(333, 368);
			this.listBoxAvailPlans.TabIndex = 4;
			toolTip_EHlp.SetToolTip(this.listBoxAvailPlans, "Waehlen Sie hier einen EBuLa Fahrplan zur Installation aus.\r\n");
			this.listBoxAvailPlans.SelectedIndexChanged += new System.EventHandler(this.ListBoxAvailPlansSelectedIndexChanged);
			this.label2.Location = new System.Drawing.Point(21, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(271, 23);
			this.label2.TabIndex = 3;
			this.label2.Text = "Verfuegbare Plaene";
			this.label2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			toolTip_EHlp.SetToolTip(this.label2, "Waehlen Sie hier einen EBuLa Fahrplan zur Installation aus.\r\n");
			this.label1.Location = new System.Drawing.Point(21, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(192, 19);
			this.label1.TabIndex = 2;
			this.label1.Text = "Strecke waehlen";
			this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			toolTip_EHlp.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
			this.comboBoxRoute.FormattingEnabled = true;
			this.comboBoxRoute.Location = new System.Drawing.Point(21, 28);
			this.comboBoxRoute.Name = "comboBoxRoute";
			this.comboBoxRoute.Size = new System.Drawing.Size(334, 21);
			this.comboBoxRoute.TabIndex = 1;
			toolTip_EHlp.SetToolTip(this.comboBoxRoute, resources.GetString("comboBoxRoute.ToolTip"));
			this.comboBoxRoute.SelectedIndexChanged += new System.EventHandler(this.ComboBoxRouteSelectedIndexChanged);
			this.planCreate.Controls.Add(this.label7);
			this.planCreate.Location = new System.Drawing.Point(4, 22);
			this.planCreate.Name = "planCreate";
			this.planCreate.Padding = new System.Windows.Forms.Padding(3);
			this.planCreate.Size = new System.Drawing.Size(918, 663);
			this.planCreate.TabIndex = 1;
			this.planCreate.Text = "Planerstellung";
			this.planCreate.UseVisualStyleBackColor = true;
			this.label7.Location = new System.Drawing.Point(402, 300);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(205, 31);
			this.label7.TabIndex = 0;
			this.label7.Text = "Noch nicht verfuegbar!";
			toolTip_EHlp.AutoPopDelay = 8000;
			toolTip_EHlp.InitialDelay = 500;
			toolTip_EHlp.ReshowDelay = 100;
			toolTip_EHlp.ShowAlways = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(946, 728);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("self.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.Text = "ObneZo EBula Helper";
			this.Load += new System.EventHandler(this.MainFormLoad);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.planCopy.ResumeLayout(false);
			this.planCopy.PerformLayout();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxPlanPreview)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxAddon)).EndInit();
			this.planCreate.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		void OnSetupClick(System.Object sender, System.EventArgs e) {
			// A new dialog is created each time; whatever the dialog result, the form then reloads
			// add-ons and plans from it.
			this.Settings = new SettingsDlg();
			
			this.Settings.ShowDialog();
			this.RefreshAfterSettingChange();
		}
		
		void QuitToolStripMenuItemClick(System.Object sender, System.EventArgs e) {
			System.Windows.Forms.Application.Exit();
		}
		
		void ComboBoxVRAddonSelectedIndexChanged(System.Object sender, System.EventArgs e) {
			// The combo box position indexes Settings.VRAddonImgPaths, which must run parallel to
			// VRAddonNames.
			this.ActiveVRAddonIndex = this.comboBoxVRAddon.SelectedIndex;
			if (this.pictureBoxAddon.BackgroundImage != null) {
				this.pictureBoxAddon.BackgroundImage.Dispose();
			}
			// Any failure, such as a missing image or an out-of-range index, leaves the add-on
			// picture blank.
			try {
				this.pictureBoxAddon.BackgroundImage = System.Drawing.Image.FromFile(
					System.IO.Path.GetFullPath((string)(this.Settings.VRAddonImgPaths[this.ActiveVRAddonIndex])));
			} catch (System.Exception) {
				this.pictureBoxAddon.BackgroundImage = null;
			}
		}
		
		/// <summary>
		/// Rebuilds the plan list box for the chosen route; selecting row 0 raises the list box
		/// handler, which sets the active plan.
		/// </summary>
		void ComboBoxRouteSelectedIndexChanged(System.Object sender, System.EventArgs e) {
			int selIdx = this.comboBoxRoute.SelectedIndex;
			this.ListedEBulaPlanIndices = new Boo.Lang.List();
			this.listBoxAvailPlans.Items.Clear();
			this.textBoxPlanInfo.Text = string.Empty;
			// With no route or no plans for it, the active plan is cleared so later steps see -1.
			if ((selIdx > -1)) {
				for (int planIdx = 0; planIdx < this.EBulaPlanRouteIdx.Count; ++planIdx) {
					if ((((int)(this.EBulaPlanRouteIdx[planIdx]))
								== selIdx)) {
						this.listBoxAvailPlans.Items.Add(this.EBulaRoutePlanNames[planIdx]);
						this.ListedEBulaPlanIndices.Add(planIdx);
					}
				}
				if ((this.ListedEBulaPlanIndices.Count > 0)) {
					this.listBoxAvailPlans.SetSelected(0, true);
				} else {
					this.ActiveEBulaPlanIndex = -1;
				}
			} else {
				this.ActiveEBulaPlanIndex = -1;
			}
			this.UpdateInstallButton();
			this.UpdateFileLstAndPreview();
		}
		
		/// <summary>
		/// Translates the list box row into a global plan index and loads that plan's info text and
		/// variants.
		/// </summary>
		void ListBoxAvailPlansSelectedIndexChanged(System.Object sender, System.EventArgs e) {
			int selIdx = this.listBoxAvailPlans.SelectedIndex;
			if ((selIdx > -1)) {
				this.ActiveEBulaPlanIndex = ((int)(this.ListedEBulaPlanIndices[selIdx]));
				string path = ((string)(this.EBulaRoutePlanPaths[this.ActiveEBulaPlanIndex]));
				try {
					// Any read error, such as a missing info.txt, empties the text.
					this.textBoxPlanInfo.Text = System.IO.File.ReadAllText((path + "\\info.txt"),
						System.Text.Encoding.UTF8).Trim();
				} catch (System.Exception) {
					this.textBoxPlanInfo.Text = string.Empty;
				}
				// A variant can only be chosen if its folder exists; day is preferred when both
				// exist.
				this.radBtnDayTime.Enabled = System.IO.Directory.Exists((path + "\\Daytime"));
				this.radBtnNightTime.Enabled = System.IO.Directory.Exists((path + "\\Nighttime"));
				if (this.radBtnDayTime.Enabled) {
					this.radBtnDayTime.Checked = true;
				} else {
					if (this.radBtnNightTime.Enabled) {
						this.radBtnNightTime.Checked = true;
					}
				}
			} else {
				this.ActiveEBulaPlanIndex = -1;
			}
			this.UpdateInstallButton();
			// Still needed when the variant button was already checked, because setting Checked to
			// its current value raises no event and the pages would stay those of the last plan.
			this.UpdateFileLstAndPreview();
		}
		
		/// <summary>
		/// Both buttons raise this event when one unchecks the other; the guard lets only the newly
		/// checked one rebuild the pages.
		/// </summary>
		void RadBtnDayTimeCheckedChanged(System.Object sender, System.EventArgs e) {
			if (this.radBtnDayTime.Checked) {
				this.UpdateFileLstAndPreview();
			}
		}
		
		void RadBtnNightTimeCheckedChanged(System.Object sender, System.EventArgs e) {
			if (this.radBtnNightTime.Checked) {
				this.UpdateFileLstAndPreview();
			}
		}
		
		void TextBoxPreviewPageNumTextChanged(System.Object sender, System.EventArgs e) {
		}
		
		/// <summary>
		/// Steps back through the available pages and stops at the first; the preview is redrawn
		/// even when the index does not change.
		/// </summary>
		void ButtonPrevPreviewClick(System.Object sender, System.EventArgs e) {
			if (((this.EBulaPlanAvailablePages.Count > 0)
						&& (this.ActiveEBulaPlanPreviewPageIndex > 0))) {
				this.ActiveEBulaPlanPreviewPageIndex = (this.ActiveEBulaPlanPreviewPageIndex - 1);
				this.textBoxPreviewPageNum.Text = this.EBulaPlanAvailablePages[this.ActiveEBulaPlanPreviewPageIndex].ToString();
			}
			this.UpdatePreviewPanel();
		}
		
		/// <summary>
		/// Steps forward and stops at the last available page, for example index 1 of pages [1, 3,
		/// 5] moves to page 5.
		/// </summary>
		void ButtonNextPreviewClick(System.Object sender, System.EventArgs e) {
			if (((this.EBulaPlanAvailablePages.Count > 0)
						&& this.ActiveEBulaPlanPreviewPageIndex < (this.EBulaPlanAvailablePages.Count - 1))) {
				this.ActiveEBulaPlanPreviewPageIndex = (this.ActiveEBulaPlanPreviewPageIndex + 1);
				this.textBoxPreviewPageNum.Text = this.EBulaPlanAvailablePages[this.ActiveEBulaPlanPreviewPageIndex].ToString();
			}
			this.UpdatePreviewPanel();
		}
		
		void ButtonInstallClick(System.Object sender, System.EventArgs e) {
			// Relies on UpdateInstallButton's colour instead of calling TestAllowInstallation
			// again.
			if (this.ButtonInstall.BackColor == System.Drawing.Color.LightSalmon) {
				System.Windows.Forms.MessageBox.Show(
					"Es muessen ein gueltiger Fahrplan und mindestens ein Fahrplan-slot (als Ziel) gewaehlt sein!",
					"Fehler");
			} else {
				Boo.Lang.List srcFileLst;
				Boo.Lang.List tgtFileLst;
				Boo.Lang.List slotIDs;
				int dummyfilesused;
				object[] copyLists = this.GenCopyLists();
				srcFileLst = ((Boo.Lang.List)(copyLists[0]));
				tgtFileLst = ((Boo.Lang.List)(copyLists[1]));
				slotIDs = ((Boo.Lang.List)(copyLists[2]));
				dummyfilesused = ((int)(copyLists[3]));
				if ((srcFileLst.Count > 0)) {
					// All lists and names are set before Show and ProcessFiles, which start the
					// copy with them.
					this.CopyFileDialog = new CopyDlg();
					this.CopyFileDialog.Icon = this.Icon;
					this.CopyFileDialog.SrcFileList = srcFileLst;
					this.CopyFileDialog.TgtFileList = tgtFileLst;
					this.CopyFileDialog.SelectedAddon = this.comboBoxVRAddon.Text;
					this.CopyFileDialog.SlotIDs = slotIDs;
					this.CopyFileDialog.dummyfilesused = dummyfilesused;
					this.CopyFileDialog.EBulaPlanID = ((string)(this.EBulaRoutePlanNames[this.ActiveEBulaPlanIndex]));
					this.CopyFileDialog.AnimatedProgressIcon(true);
					this.CopyFileDialog.Show();
					this.CopyFileDialog.ProcessFiles();
				} else {
					System.Windows.Forms.MessageBox.Show(
						string.Format("Nichts zu kopieren - evtl. fehlen die Texturdateien im Order {0}",
						this.EBulaRoutePlanPaths[this.ActiveEBulaPlanIndex]),
						"Fehler");
				}
			}
		}
		
		/// <summary>
		/// Each slot toggle recolours the install button, because at least one slot must be
		/// checked.
		/// </summary>
		void CheckBoxSlot1CheckedChanged(System.Object sender, System.EventArgs e) {
			this.UpdateInstallButton();
		}
		
		void CheckBoxSlot2CheckedChanged(System.Object sender, System.EventArgs e) {
			this.UpdateInstallButton();
		}
		
		void CheckBoxSlot3CheckedChanged(System.Object sender, System.EventArgs e) {
			this.UpdateInstallButton();
		}
		
		void CheckBoxSlot4CheckedChanged(System.Object sender, System.EventArgs e) {
			this.UpdateInstallButton();
		}
	}
}
