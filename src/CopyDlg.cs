/*
 * Copies a list of source files to target paths paired by index, overwriting existing targets, and
 * writes a German summary of the outcome into a text box. Callers fill SrcFileList, TgtFileList,
 * EBulaPlanID, SelectedAddon, SlotIDs and dummyfilesused, may turn on the progress image, and then
 * call ProcessFiles. The OK button only closes the dialog once ProcessFiles has finished and set
 * done_with_job.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Boo.Lang;

namespace EbulaHlp
{
	[Serializable()]
	public class CopyDlg : System.Windows.Forms.Form
	{
		public List SrcFileList = new List();
		/// <summary>
		/// Entry i is the destination for SrcFileList entry i, so this list needs at least as many
		/// entries as SrcFileList.
		/// </summary>
		public List TgtFileList = new List();
		public string EBulaPlanID;
		public string SelectedAddon;
		public List SlotIDs = new List();
		/// <summary>
		/// Only shown in the report; nothing here computes it.
		/// </summary>
		public int dummyfilesused;
		/// <summary>
		/// Set at the end of ProcessFiles; ButtonAcknClick ignores clicks until it is true.
		/// </summary>
		public bool done_with_job;
		public Image ProgressImg;
		private IContainer components;
		private System.Windows.Forms.TextBox InstallResults;
		private System.Windows.Forms.Button buttonAckn;
		private System.Windows.Forms.PictureBox pictureBoxProgress;

		public CopyDlg()
		{
			this.InitializeComponent();
			// The image is read from MainForm's resources, not this dialog's; if it is missing or
			// not an Image, ProgressImg stays null and the animation shows nothing.
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(EbulaHlp.MainForm));
			this.ProgressImg = (componentResourceManager.GetObject("Progress") as System.Drawing.Image);
		}

		public void AnimatedProgressIcon(bool showanim)
		{
			if (showanim) {
				this.pictureBoxProgress.Image = this.ProgressImg;
			} else {
				this.pictureBoxProgress.Image = null;
			}
		}

		private void CopyDlgLoad(object sender, System.EventArgs e)
		{
		}
	
		public void ProcessFiles()
		{
			List failedFiles = new List();
			int failedCount = 0;
			int count = SrcFileList.Count;
			
			// enumerate yields [index, item] pairs, and the index picks the matching target path.
			foreach (object[] indexedSrcFile in Builtins.enumerate(SrcFileList)) {
			    int fileIdx = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(indexedSrcFile[0]);
			    string srcFile = ((string)(Boo.Lang.Runtime.RuntimeServices.Coerce(indexedSrcFile[1], typeof(string))));
				try
				{
					File.Copy(srcFile, (string)(Boo.Lang.Runtime.RuntimeServices.Coerce(this.TgtFileList[fileIdx], typeof(string))), true);
				}
				catch (Exception)
				{
					// Any exception counts as one failure and the loop moves on to the next file.
					failedCount = checked(failedCount + 1);
					// Records the target path, not the source, for the failure list.
					failedFiles = failedFiles + new Boo.Lang.List(new object[]
					{
						TgtFileList[fileIdx]
					}, true);
				}
				// Repaints the form after each copy attempt.
				this.Refresh();
			}
			// Assigning Text replaces any earlier contents instead of appending.
			this.InstallResults.Text = Boo.Lang.Runtime.RuntimeServices.op_Modulus("Aufgabe: Kopiere EBula Plan \"{0}\" in die Fahrplan-slots {1} des Addons {2}.", new string[]
			{
				this.EBulaPlanID,
				this.SlotIDs.ToString(),
				this.SelectedAddon
			});
			// With 5 files and 2 failures, this appends "3 von 5 Dateien wurden kopiert.", the
			// dummy-texture line and "Fehler: 2".
			this.InstallResults.Text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.InstallResults.Text, Boo.Lang.Runtime.RuntimeServices.op_Multiply(2, System.Environment.NewLine)), Boo.Lang.Runtime.RuntimeServices.op_Modulus("{0} von {1} Dateien wurden kopiert.{2}{3} fehlende Fahrplanseiten wurden durch Standardtexturen ersetzt.{4}Fehler: {5}", new object[]
			{
				checked(count - failedCount),
				count,
				System.Environment.NewLine,
				this.dummyfilesused,
				System.Environment.NewLine,
				failedCount
			}));
			if (failedCount > 0) {
				this.InstallResults.Text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.InstallResults.Text, Boo.Lang.Runtime.RuntimeServices.op_Multiply(2, System.Environment.NewLine)), "Folgende Dateien konnten nicht kopiert werden:"), System.Environment.NewLine);
				// Lists each failed target path on its own line.
				foreach (object failedFile in failedFiles) {
					this.InstallResults.Text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this.InstallResults.Text, failedFile), System.Environment.NewLine);
				}
			}

			this.AnimatedProgressIcon(false);
			this.done_with_job = true;
		}

		private void ButtonAcknClick(object sender, System.EventArgs e)
		{
			if (this.done_with_job)
				this.Close();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(EbulaHlp.CopyDlg));
			this.pictureBoxProgress = new System.Windows.Forms.PictureBox();
			this.buttonAckn = new System.Windows.Forms.Button();
			this.InstallResults = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxProgress)).BeginInit();
			this.SuspendLayout();
			this.pictureBoxProgress.Location = new System.Drawing.Point(12, 11);
			this.pictureBoxProgress.Name = "pictureBoxProgress";
			this.pictureBoxProgress.Size = new System.Drawing.Size(64, 64);
			this.pictureBoxProgress.TabIndex = 0;
			this.pictureBoxProgress.TabStop = false;
			this.buttonAckn.Location = new System.Drawing.Point(567, 119);
			this.buttonAckn.Name = "buttonAckn";
			this.buttonAckn.Size = new System.Drawing.Size(76, 33);
			this.buttonAckn.TabIndex = 1;
			this.buttonAckn.Text = "OK";
			this.buttonAckn.UseVisualStyleBackColor = true;
			this.buttonAckn.Click += new System.EventHandler(this.ButtonAcknClick);
			this.InstallResults.AcceptsReturn = true;
			this.InstallResults.Location = new System.Drawing.Point(82, 11);
			this.InstallResults.Multiline = true;
			this.InstallResults.Name = "InstallResults";
			this.InstallResults.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.InstallResults.Size = new System.Drawing.Size(560, 100);
			this.InstallResults.TabIndex = 2;
			this.InstallResults.WordWrap = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(651, 158);
			base.Controls.Add(this.InstallResults);
			base.Controls.Add(this.buttonAckn);
			base.Controls.Add(this.pictureBoxProgress);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(Boo.Lang.Runtime.RuntimeServices.Coerce(componentResourceManager.GetObject("self.Icon"), typeof(System.Drawing.Icon))));
			base.MaximizeBox = false;
			base.Name = "CopyDlg";
			base.Text = "Installiere Ebula Texturen";
			base.Load += new System.EventHandler(this.CopyDlgLoad);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxProgress)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
