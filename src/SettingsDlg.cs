/*
 * Finds the Train Simulator install folder and lists the addons under it. The constructor reads
 * the path from ebula_helper.cfg in the working directory. If that fails, it takes the path from
 * the registry and saves it. It then scans for addons, filling four lists kept index-aligned: the
 * EBuLa folder, its parent addon folder, that folder's name, and an image path or "---". The
 * button replaces the path from a chosen RailWorks.exe, saves it, rescans and closes the dialog.
 */
namespace EbulaHlp
{
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Text;
	using System.Windows.Forms;
	using Boo.Lang;
	using Microsoft.Win32;

	[Serializable()]
	public class SettingsDlg : Form
	{
		
		/// <summary>
		/// Kept equal to TSPathTxt.Text after every read or write; the addon scan builds its folder
		/// paths from it.
		/// </summary>
		public string TSPath;
		
		public List VRAddonPaths = new List();
		
		public List VRAddonEbulaPaths = new List();
		
		public List VRAddonImgPaths = new List();
		
		public List VRAddonNames = new List();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelPleaseWait;
		private System.Windows.Forms.Button TsPathSetBtn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox TSPathTxt;

		
		public SettingsDlg()
		{
			this.InitializeComponent();
			// The file wins; the registry is consulted only when the file cannot be read, and only
			// a registry hit is written back.
			if ((!ReadSettings()))
			{
				if (ReadSettingsFromRegistry())
				{
					WriteSettings();
				}
				else
				{
					MessageBox.Show("Train Simulator wurde nicht als korrekt installiert erkannt. Bitte Pfad manuell in den Einstellungen setzen!", "Fehler");
				}
			}
			SearchVRAddons();
		}
		
		private bool ReadSettings()
		{
			try
			{
				// An empty file still returns true, leaving an empty path.
				TSPathTxt.Text = File.ReadAllText("ebula_helper.cfg", Encoding.UTF8).Trim();
				TSPath = TSPathTxt.Text;
				return true;
			}
			catch (Exception)
			{
				TSPathTxt.Text = string.Empty;
				TSPath = string.Empty;
				return false;
			}
		}
		
		private bool ReadSettingsFromRegistry()
		{
			// The WOW6432Node key is tried first, then the plain key; an empty or absent
			// install_path counts as not found.
			RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\railsimulator.com\railworks");
			string installPath = (regKey != null) ? regKey.GetValue("install_path", string.Empty).ToString() : string.Empty;
			if (regKey != null)
			{
				regKey.Close();
			}
			if (installPath.Length == 0)
			{
				regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\railsimulator.com\railworks");
				installPath = (regKey != null) ? regKey.GetValue("install_path", string.Empty).ToString() : string.Empty;
				if (regKey != null)
				{
					regKey.Close();
				}
			}
			if (installPath.Length > 0)
			{
				TSPathTxt.Text = installPath;
				TSPath = TSPathTxt.Text;
				return true;
			}
			else
			{
				TSPathTxt.Text = string.Empty;
				TSPath = string.Empty;
				return false;
			}
		}
		
		private void WriteSettings()
		{
			try
			{
				File.WriteAllText("ebula_helper.cfg", TSPathTxt.Text.Trim());
				TSPath = TSPathTxt.Text;
			}
			catch (Exception err)
			{
				MessageBox.Show("Einstellungen konnten nicht gespeichert werden: " + err.Message, "Fehler");
			}
		}
		
		/// <summary>
		/// A folder whose full path contains "EBuLa" (case-sensitive) is recorded and not descended
		/// into. For example, ...\VirtualRailroads\BR101\EBuLa gives addon path
		/// ...\VirtualRailroads\BR101 and name BR101.
		/// </summary>
		private void AddonDirWalker(string dir)
		{
			foreach (string d in Directory.GetDirectories(dir))
			{
				if (d.Contains("EBuLa"))
				{
					string vrAddonPath = Path.GetDirectoryName(d);
					this.VRAddonEbulaPaths.Add(d);
					this.VRAddonPaths.Add(vrAddonPath);
					this.VRAddonNames.Add(Path.GetFileName(vrAddonPath));
				}
				else
				{
					this.AddonDirWalker(d);
				}
			}
		}
		
		/// <summary>
		/// Depth-first search that stops at the first "LocoInformation" folder, so each call adds
		/// at most one entry. Image.png is not checked for existence.
		/// </summary>
		private bool AddonImgDirWalker(string dir)
		{
			foreach (string d in Directory.GetDirectories(dir))
			{
				if (d.Contains("LocoInformation"))
				{
					this.VRAddonImgPaths.Add(d + @"\" + "Image.png");
					return true;
				}
				else if (this.AddonImgDirWalker(d) == true)
				{
					return true;
				}
			}
			return false;
		}
		
		private void SearchVRAddons()
		{
			this.labelPleaseWait.Visible = true;
			// Repaints so the wait label shows before the scan blocks the UI thread.
			this.Refresh();
			// Fresh lists, so a rescan does not append to earlier results.
			this.VRAddonPaths = new List();
			this.VRAddonEbulaPaths = new List();
			this.VRAddonImgPaths = new List();
			this.VRAddonNames = new List();
			// A folder that cannot be read ends the scan with a message; the lists keep what was
			// found before it.
			try
			{
				if (Directory.Exists((this.TSPath + @"\Assets\VirtualRailroads")))
				{
					this.AddonDirWalker((this.TSPath + @"\Assets\VirtualRailroads"));
				}
				if (Directory.Exists((this.TSPath + @"\Assets\Influenzo")))
				{
					this.AddonDirWalker((this.TSPath + @"\Assets\Influenzo"));
				}
				foreach (object p in this.VRAddonPaths)
				{
					if (!this.AddonImgDirWalker((string)p))
					{
						// The placeholder keeps VRAddonImgPaths at the same index as VRAddonPaths.
						this.VRAddonImgPaths.Add("---");
					}
				}
			}
			catch (Exception err)
			{
				MessageBox.Show("Fehler beim Suchen der TS Addons: " + err.Message, "Fehler");
			}
			this.labelPleaseWait.Visible = false;
			this.Refresh();
		}
		
		private void TsPathSetBtnClick(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.InitialDirectory = @"c:\";
			dlg.Filter = "Railworks Executable (RailWorks.exe) | Railworks.exe";
			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// The settings are saved before the rescan, so the scan uses the new path.
					if (dlg.FileName.Length > 0)
					{
						TSPathTxt.Text = Path.GetDirectoryName(dlg.FileName);
						this.TSPath = TSPathTxt.Text;
						WriteSettings();
						SearchVRAddons();
					}
				}
				catch (Exception)
				{
				}
			}
			dlg.Dispose();
			// The dialog closes after the file dialog, whether or not a file was chosen.
			this.Close();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsDlg));
			this.TSPathTxt = new TextBox();
			this.label1 = new Label();
			this.TsPathSetBtn = new Button();
			this.labelPleaseWait = new Label();
			this.SuspendLayout();
			this.TSPathTxt.Location = new Point(20, 31);
			this.TSPathTxt.Name = "TSPathTxt";
			this.TSPathTxt.ReadOnly = true;
			this.TSPathTxt.Size = new Size(619, 20);
			this.TSPathTxt.TabIndex = 0;
			this.label1.Location = new Point(20, 2);
			this.label1.Name = "label1";
			this.label1.Size = new Size(355, 24);
			this.label1.TabIndex = 1;
			this.label1.Text = "Pfad zum Trainsimulator (waehlen Sie die Railworks.exe als Datei aus!)";
			this.label1.TextAlign = ContentAlignment.BottomLeft;
			this.TsPathSetBtn.Location = new Point(649, 29);
			this.TsPathSetBtn.Name = "TsPathSetBtn";
			this.TsPathSetBtn.Size = new Size(76, 23);
			this.TsPathSetBtn.TabIndex = 2;
			this.TsPathSetBtn.Text = "Setzen";
			this.TsPathSetBtn.UseVisualStyleBackColor = true;
			this.TsPathSetBtn.Click += new EventHandler(this.TsPathSetBtnClick);
			this.labelPleaseWait.Location = new Point(210, 58);
			this.labelPleaseWait.Name = "labelPleaseWait";
			this.labelPleaseWait.Size = new Size(336, 24);
			this.labelPleaseWait.TabIndex = 3;
			this.labelPleaseWait.Text = "Bitte warten waehrend die TS Addons gesucht werden...";
			this.labelPleaseWait.TextAlign = ContentAlignment.MiddleCenter;
			this.labelPleaseWait.Visible = false;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(747, 91);
			this.Controls.Add(this.labelPleaseWait);
			this.Controls.Add(this.TsPathSetBtn);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.TSPathTxt);
			this.Icon = (Icon)resources.GetObject("self.Icon");
			this.Name = "SettingsDlg";
			this.Text = "Einstellungen";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
