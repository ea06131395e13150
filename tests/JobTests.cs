/*
 * Tests that run the program's main window against a private copy of a RailWorks tree. The
 * constructor copies the tree into a random temp folder, makes that folder the current directory
 * and writes ebula_helper.cfg there with the copy's path, so each test reads and changes only its
 * own files. A WinForms timer closes every modal box as it appears and records its caption in
 * shown, so error boxes do not block a test and can still be asserted afterwards. Start, Find and
 * Choose build the form, reach controls by name and select items by their text, which fires the
 * form's own change handlers.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EbulaHlp;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// Each job of the program, run as Main joins it: MainForm with the SettingsDlg and CopyDlg it
/// creates, in a working folder whose ebula_helper.cfg names a fresh copy of stubs/RailWorks.
/// </summary>
public class JobTests : IDisposable
{
	/// <summary>
	/// Unique per test instance; Dispose deletes it recursively.
	/// </summary>
	readonly string work = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	readonly string tsPath;
	readonly string oldDir = Environment.CurrentDirectory;
	/// <summary>
	/// A System.Windows.Forms.Timer ticks on the UI thread, so it also fires inside the message
	/// loop that a modal box runs.
	/// </summary>
	readonly Timer boxCloser = new Timer();
	/// <summary>The captions of the message boxes shown, each closed by boxCloser.</summary>
	string shown = string.Empty;
	/// <summary>
	/// Null until Start or a test creates the form, hence the check in Dispose.
	/// </summary>
	MainForm form;

	public JobTests()
	{
		tsPath = Path.Combine(work, "RailWorks");
		// The source path is relative to the build output, four levels up. Copying it lets tests
		// delete folders without touching the shared tree.
		CopyTree(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/RailWorks"), tsPath);
		// The current directory must change first, so the relative config name lands inside work.
		Environment.CurrentDirectory = work;
		File.WriteAllText("ebula_helper.cfg", tsPath);
		boxCloser.Interval = 100;
		boxCloser.Tick += delegate {
			// A copy of OpenForms is iterated because Close removes forms from that collection.
			// Only modal forms are closed, so the main form opened with Show stays open. Two boxes
			// titled Fehler would give "FehlerFehler".
			foreach (Form box in new ArrayList(Application.OpenForms))
			{
				if (box.Modal)
				{
					shown += box.Text;
					box.Close();
				}
			}
		};
		boxCloser.Start();
	}

	public void Dispose()
	{
		boxCloser.Dispose();
		if (form != null)
		{
			form.Dispose();
		}
		// The current directory is restored before the delete, because Windows will not delete a
		// folder that is in use as the current directory.
		Environment.CurrentDirectory = oldDir;
		Directory.Delete(work, true);
	}

	static void CopyTree(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (string file in Directory.GetFiles(from))
		{
			File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
		}
		foreach (string dir in Directory.GetDirectories(from))
		{
			CopyTree(dir, Path.Combine(to, Path.GetFileName(dir)));
		}
	}

	/// <summary>
	/// Searches nested children too. Indexing [0] throws when no control has that name.
	/// </summary>
	static T Find<T>(Form owner, string name) where T : Control
	{
		return (T)owner.Controls.Find(name, true)[0];
	}

	void Start()
	{
		form = new MainForm();
		// Constructing the form must not raise any message box.
		Assert.Equal(string.Empty, shown);
		form.Show();
	}

	void Choose(string control, string item)
	{
		ListControl list = Find<ListControl>(form, control);
		// ListControl has no Items collection, so the concrete type picks one; any other type
		// throws InvalidCastException. An unknown item gives IndexOf -1, which clears the
		// selection.
		IList items = list is ComboBox ? (IList)((ComboBox)list).Items : ((ListBox)list).Items;
		list.SelectedIndex = items.IndexOf(item);
	}

	[Fact]
	public void StartReadsTrainSimulatorPathFromConfig()
	{
		Start();
		Assert.False(form.ForceExit);
		Assert.Equal(tsPath, form.Settings.TSPath);
	}

	[Fact]
	public void StartWithoutConfigTakesRegistryPathAndSavesIt()
	{
		File.Delete("ebula_helper.cfg");
		// Writes under HKLM, so this test needs administrator rights.
		const string plainKey = @"SOFTWARE\railsimulator.com\railworks";
		const string wowKey = @"SOFTWARE\WOW6432Node\railsimulator.com\railworks";
		try
		{
			Registry.LocalMachine.CreateSubKey(plainKey).SetValue("install_path", tsPath);
			Registry.LocalMachine.CreateSubKey(wowKey).SetValue("install_path", work);
			// When both keys exist, the WOW6432Node value is the one taken.
			Assert.Equal(work, new SettingsDlg().TSPath);
			// With the WOW6432Node key gone, the plain key is expected to be read, and the config
			// is expected to be rewritten with its path.
			Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\WOW6432Node\railsimulator.com");
			File.Delete("ebula_helper.cfg");
			Start();
			Assert.Equal(tsPath, form.Settings.TSPath);
			Assert.Equal(tsPath, File.ReadAllText("ebula_helper.cfg"));
			Assert.Equal(2, form.Settings.VRAddonNames.Count);
		}
		finally
		{
			// throwOnMissingSubKey false keeps cleanup quiet when a key was never created or is
			// already gone.
			Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\railsimulator.com", false);
			Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\WOW6432Node\railsimulator.com", false);
		}
	}

	[Fact]
	public void VehiclesAreFoundWithNameAndPicture()
	{
		Start();
		SettingsDlg settings = form.Settings;
		Assert.Equal(new object[] { "BR103", "BR111" }, settings.VRAddonNames.ToArray());
		Assert.Equal("EBuLa_Display", Path.GetFileName((string)settings.VRAddonEbulaPaths[0]));
		Assert.True(File.Exists((string)settings.VRAddonImgPaths[0]));
		Assert.Equal("---", settings.VRAddonImgPaths[1]);
		PictureBox picture = Find<PictureBox>(form, "pictureBoxAddon");
		Assert.NotNull(picture.BackgroundImage);
		Choose("comboBoxVRAddon", "BR111");
		Assert.Null(picture.BackgroundImage);
	}

	[Fact]
	public void RoutesListTheirPlansWithInfoAndTimes()
	{
		Start();
		ComboBox routes = Find<ComboBox>(form, "comboBoxRoute");
		// Sorted before comparing, because the test does not rely on the order in which routes are
		// listed.
		Assert.Equal(new[] { "Frankenwaldbahn", "Ruhrtalbahn", "vR-Default" }, routes.Items.Cast<string>().OrderBy(r => r));
		Assert.DoesNotContain("Dummy-Filler-Files", form.EBulaRoutePlanNames.Cast<string>());
		Assert.EndsWith("Dummy-Filler-Files", form.EBulaDummyPlanPath);
		Choose("comboBoxRoute", "Ruhrtalbahn");
		ListBox plans = Find<ListBox>(form, "listBoxAvailPlans");
		Assert.Equal(new[] { "RB40_Hagen-Essen", "RB52_Nacht" }, plans.Items.Cast<string>().OrderBy(p => p));
		RadioButton day = Find<RadioButton>(form, "radBtnDayTime");
		RadioButton night = Find<RadioButton>(form, "radBtnNightTime");
		Choose("listBoxAvailPlans", "RB40_Hagen-Essen");
		Assert.StartsWith("RB 40 Hagen - Essen", Find<TextBox>(form, "textBoxPlanInfo").Text);
		Assert.True(day.Enabled && night.Enabled && day.Checked);
		Choose("listBoxAvailPlans", "RB52_Nacht");
		Assert.True(!day.Enabled && night.Enabled && night.Checked);
		Choose("comboBoxRoute", "vR-Default");
		Assert.Empty(plans.Items);
		Assert.Equal(-1, form.ActiveEBulaPlanIndex);
	}

	[Fact]
	public void SetWithoutFillerFolderForcesExit()
	{
		// Deleting the filler folder before the form is built makes the constructor show an error
		// box, so Start is not used here.
		Directory.Delete(Path.Combine(tsPath, "Assets/ObneZo/vR_Ebula_Sets/vR-Default/Dummy-Filler-Files"), true);
		form = new MainForm();
		Assert.Equal("Fehler", shown);
		Assert.True(form.ForceExit);
		Assert.Equal(3, Find<ComboBox>(form, "comboBoxRoute").Items.Count);
	}

	[Fact]
	public void PreviewPagesThroughPresentPages()
	{
		Start();
		Choose("comboBoxRoute", "Ruhrtalbahn");
		Choose("listBoxAvailPlans", "RB40_Hagen-Essen");
		TextBox pageNum = Find<TextBox>(form, "textBoxPreviewPageNum");
		PictureBox preview = Find<PictureBox>(form, "pictureBoxPlanPreview");
		Button prev = Find<Button>(form, "ButtonPrevPreview");
		Button next = Find<Button>(form, "ButtonNextPreview");
		// Present pages 1, 2 and 5. Prev on page 1 stays at 1. From 2, one Next reaches 5 and the
		// next click stays on the last page. Page 2 has no picture. Switching to night time resets
		// to page 1.
		Assert.Equal(new object[] { 1, 2, 5 }, form.EBulaPlanAvailablePages.ToArray());
		Assert.Equal("1", pageNum.Text);
		Assert.NotNull(preview.BackgroundImage);
		prev.PerformClick();
		Assert.Equal("1", pageNum.Text);
		next.PerformClick();
		Assert.Equal("2", pageNum.Text);
		Assert.Null(preview.BackgroundImage);
		next.PerformClick();
		next.PerformClick();
		Assert.Equal("5", pageNum.Text);
		Assert.NotNull(preview.BackgroundImage);
		prev.PerformClick();
		Assert.Equal("2", pageNum.Text);
		Find<RadioButton>(form, "radBtnNightTime").Checked = true;
		Assert.Equal("1", pageNum.Text);
		Assert.Null(preview.BackgroundImage);
	}

	[Fact]
	public void CopyListsFillMissingPagesForEachCheckedSlot()
	{
		Start();
		Choose("comboBoxRoute", "Ruhrtalbahn");
		Choose("listBoxAvailPlans", "RB40_Hagen-Essen");
		Find<CheckBox>(form, "checkBoxSlot1").Checked = true;
		Find<CheckBox>(form, "checkBoxSlot3").Checked = true;
		object[] lists = form.GenCopyLists();
		Boo.Lang.List sources = (Boo.Lang.List)lists[0];
		Boo.Lang.List targets = (Boo.Lang.List)lists[1];
		// 60 copies are 2 checked slots × 30 files, 15 daytime and 15 nighttime. lists[3] = 48 is
		// 24 missing pages per slot, matching the single-slot report below.
		Assert.Equal(60, sources.Count);
		Assert.Equal(60, targets.Count);
		Assert.Equal(new object[] { 1, 3 }, ((Boo.Lang.List)lists[2]).ToArray());
		Assert.Equal(48, lists[3]);
		Assert.EndsWith(@"\Textures\Default\Daytime\F1S1.TgPcDx", (string)targets[0]);
		Assert.EndsWith(@"\Textures\Default\Nighttime\F3S15.TgPcDx", (string)targets[59]);
		// sources[2] is page 3, which the plan lacks, so it comes from the filler folder.
		// sources[4] is page 5, which the plan has.
		Assert.Equal(Path.GetFullPath(form.EBulaDummyPlanPath + "/Daytime/S3.TgPcDx"), Path.GetFullPath((string)sources[2]));
		Assert.Contains("RB40_Hagen-Essen", (string)sources[4]);
	}

	[Fact]
	public void InstallIsAllowedOnlyWithPlanAndSlot()
	{
		Start();
		Choose("comboBoxRoute", "Ruhrtalbahn");
		Button install = Find<Button>(form, "ButtonInstall");
		Assert.False(form.TestAllowInstallation());
		install.PerformClick();
		Assert.Equal("Fehler", shown);
		Assert.Null(form.CopyFileDialog);
		Find<CheckBox>(form, "checkBoxSlot4").Checked = true;
		Assert.Equal(Color.PaleGreen, install.BackColor);
		Choose("comboBoxRoute", "vR-Default");
		// vR-Default lists no plans, so installation is no longer allowed.
		Assert.Equal(Color.LightSalmon, install.BackColor);
	}

	[Fact]
	public void InstallCopiesPagesAndReportsFailures()
	{
		Start();
		Choose("comboBoxRoute", "Ruhrtalbahn");
		Choose("listBoxAvailPlans", "RB40_Hagen-Essen");
		string slots = (string)form.Settings.VRAddonEbulaPaths[0] + "/Textures/Default/";
		// Removing the Nighttime slot folder makes all 15 nighttime copies fail, giving "15 von
		// 30" and "Fehler: 15".
		Directory.Delete(slots + "Nighttime", true);
		Find<CheckBox>(form, "checkBoxSlot1").Checked = true;
		Find<Button>(form, "ButtonInstall").PerformClick();
		CopyDlg dialog = form.CopyFileDialog;
		string plan = (string)form.EBulaRoutePlanPaths[form.ActiveEBulaPlanIndex];
		Assert.Equal(File.ReadAllText(plan + "/Daytime/S1.TgPcDx"), File.ReadAllText(slots + "Daytime/F1S1.TgPcDx"));
		// Page 15 is missing from the plan, so the slot receives the filler copy.
		Assert.Equal(File.ReadAllText(form.EBulaDummyPlanPath + "/Daytime/S15.TgPcDx"), File.ReadAllText(slots + "Daytime/F1S15.TgPcDx"));
		string report = Find<TextBox>(dialog, "InstallResults").Text;
		Assert.Contains("\"RB40_Hagen-Essen\" in die Fahrplan-slots 1 des Addons BR103", report);
		Assert.Contains("15 von 30 Dateien wurden kopiert.", report);
		Assert.Contains("24 fehlende Fahrplanseiten", report);
		Assert.Contains("Fehler: 15", report);
		Assert.Contains(@"\Nighttime\F1S15.TgPcDx" + Environment.NewLine, report);
		Button ok = Find<Button>(dialog, "buttonAckn");
		// While done_with_job is false, OK leaves the dialog open. Once it is true, OK disposes
		// the dialog.
		dialog.done_with_job = false;
		ok.PerformClick();
		Assert.True(dialog.Visible);
		dialog.done_with_job = true;
		ok.PerformClick();
		Assert.True(dialog.IsDisposed);
	}

	[Fact]
	public void PythonSetKeepsFirstOccurrencesInOrder()
	{
		Start();
		// Duplicates are dropped and first occurrences keep their order. Empty input gives an
		// empty result.
		Assert.Equal(new object[] { 3, 1, 2 }, form.Python_Set(new[] { 3, 1, 3, 2, 1 }).ToArray());
		Assert.Empty(form.Python_Set(new int[0]));
	}
}
