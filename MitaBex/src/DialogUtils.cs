/*
 * Wraps WinForms message boxes, confirmation and login prompts, and file and folder pickers, and
 * pairs the pickers with loaders and savers for JSON, images and PLY, ASD and STL models. Error
 * and info boxes also write to Logger. The pickers reuse one static dialog each and remember the
 * last directory and filter per title in the Registry class, keyed by _makeRegistryKey, so each
 * title keeps its own history. Pickers return an empty string on cancel; the load helpers turn
 * that into null and the save helpers into doing nothing. Setting LoadingTime makes every
 * confirmation and permission prompt answer yes without showing anything.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MitaBex.Dialogs;
using MitaBex.MV;

namespace MitaBex {
  /// <summary>
  /// *** Dependent on Logger operations.
  /// </summary>
  public class DialogUtils {

    /// <summary> Keeps the message box on top of other windows </summary>
    private const MessageBoxOptions TopMost = (MessageBoxOptions)0x40000;

    #region MessageBox show functions
    /// <summary> Display message box, and error log </summary>
    public static void ShowErrMsg(string err) {
      // Logs before showing, since MessageBox.Show blocks until the user closes the box.
      Logger.Error(err);
      MessageBox.Show(err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
        TopMost);
    }

    /// <summary>
    /// Variant that makes parent the owner of the box; the logging and options match the parentless
    /// overload.
    /// </summary>
    public static void ShowErrMsg(Form parent, string err) {
      Logger.Error(err);
      MessageBox.Show(parent, err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1,
        TopMost);
    }

    /// <summary> Show info message, and log </summary>
    public static void ShowInfoMsg(string msg) {
      Logger.Info(msg);
      MessageBox.Show(msg, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1,
        TopMost);
    }

    public static void ShowInfoMsg(Form parent, string msg) {
      Logger.Info(msg);
      MessageBox.Show(parent, msg, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1,
        TopMost);
    }

    /// <summary>
    /// Returns true only when the user clicks Yes; Button2 makes No the default, so pressing Enter
    /// declines. While LoadingTime is true it returns true without asking.
    /// </summary>
    public static bool AskForConfirmation(string msg) {
      if (LoadingTime) return true;
      return MessageBox.Show(msg, "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2,
        TopMost) == DialogResult.Yes;
    }

    /// <summary>
    /// Owned variant with the same LoadingTime bypass.
    /// </summary>
    public static bool AskForConfirmation(Form parent, string msg) {
      if (LoadingTime) return true;
      return MessageBox.Show(parent, msg, "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2,
        TopMost) == DialogResult.Yes;
    }

    /// <summary>
    /// Selects how AskUser checks with the user; None skips any prompt.
    /// </summary>
    public enum ConfirmationType {
      None, MessageBox, PasswordBox,
    }

    /// <summary>
    /// The result comes from DialogLogin.Prompt; LoadingTime bypasses the prompt and grants
    /// permission.
    /// </summary>
    public static bool AskForPermission() {
      if (LoadingTime) return true;
      return DialogLogin.Prompt();
    }

    /// <summary>
    /// When true, AskForConfirmation and AskForPermission return true at once, so code running
    /// meanwhile never blocks on a prompt. Error and info boxes still appear.
    /// </summary>
    public static bool LoadingTime { get; set; } = false;
    #endregion

    #region Confirmation and Authentication
    /// <summary>
    /// MessageBox asks yes or no with msg, PasswordBox runs the login prompt and ignores msg; None
    /// and any value outside the enum fall through to true.
    /// </summary>
    public static bool AskUser(ConfirmationType confirmation, string msg = "Are you sure?") {
      switch (confirmation) {
        case ConfirmationType.MessageBox:
          return AskForConfirmation(msg);
        case ConfirmationType.PasswordBox:
          return AskForPermission();
      }
      return true;
    }
    #endregion

    #region SHOW FOLDER/FILE SELECT
    /// <summary>
    /// One shared instance per dialog kind: settings made by one call, such as Title and Filter,
    /// stay in place for the next, so each picker assigns them every time.
    /// </summary>
    protected static OpenFileDialog m_openFileDialog = new OpenFileDialog();
    protected static SaveFileDialog m_saveFileDialog = new SaveFileDialog();
    protected static FolderBrowserDialog m_folderBrowserDialog = new FolderBrowserDialog();

    #region Object property 
    /// <summary>
    /// *** Open property dialog for gui control.
    /// </summary>
    public static bool ShowObjectPropertyDialog(object obj, string title, System.Drawing.Image help_img = null) {
      // Modal: returns true only when the form closes with OK.
      if (new FormObjectProperty(obj, title, help_img, false).ShowDialog() == DialogResult.OK) {
        return true;
      }
      return false;
    }

    public static void ShowObjectPropertyForm(object obj, string title, System.Drawing.Image help_img = null) {
      // Modeless: Show returns at once, so any edits made in the form happen after this method has
      // returned.
      new FormObjectProperty(obj, title, help_img, false).Show();
    }
    #endregion

    #region Folder select
    public static string ShowFolderBrowserDialog(string title = "Folder browser") {
      // The title only builds the registry key here; it is not shown on the folder browser.
      var regkey = _makeRegistryKey(title);
      // The folder is read and later written with the same first two arguments, so reopening with
      // the same title starts in the last chosen folder.
      m_folderBrowserDialog.SelectedPath = Registry.GetStringValue("Dialog", regkey, "FolderBrowser");
      if (m_folderBrowserDialog.ShowDialog() == DialogResult.OK) {
        var path = m_folderBrowserDialog.SelectedPath;
        Registry.SetValue("Dialog", regkey, path);
        Logger.Debug("Directory selected: " + path);
        return path;
      }
      // Cancel yields an empty string rather than null.
      return "";
    }
    #endregion

    #region File Selects
    public static string ShowOpenFileDialog(string title = "Open file", string filter = "All file|*.*") {
      // The title is trimmed and camel-cased into a key, for example "Open file" gives "OpenFile",
      // so settings live under "Dialog\OpenFile".
      var regkey = _makeRegistryKey(title);
      m_openFileDialog.Title = title;
      m_openFileDialog.Filter = filter;
      // Restores the filter index and directory saved under this key by an earlier OK.
      m_openFileDialog.FilterIndex = Registry.GetIntValue("Dialog\\" + regkey, "FilterIndex", 0);
      m_openFileDialog.InitialDirectory = Registry.GetStringValue("Dialog\\" + regkey, "LastDir", "");
      if (m_openFileDialog.ShowDialog() == DialogResult.OK) {
        var path = m_openFileDialog.FileName;
        // Only the containing directory is stored, as LastDir, together with the filter the user
        // ended on.
        var dir = new FileInfo(path).DirectoryName;
        Registry.SetValue("Dialog\\" + regkey, "LastDir", dir);
        Registry.SetValue("Dialog\\" + regkey, "FilterIndex", m_openFileDialog.FilterIndex);
        Logger.Debug("File selected: " + path);
        return path;
      }
      return "";
    }

    public static string ShowSaveFileDialog(string title, string filter) {
      // Mirrors ShowOpenFileDialog with its own shared dialog but the same Dialog\key layout, so
      // an open and a save picker with the same title share LastDir and FilterIndex.
      var regkey = _makeRegistryKey(title);
      m_saveFileDialog.Title = title;
      m_saveFileDialog.Filter = filter;
      m_saveFileDialog.FilterIndex = Registry.GetIntValue("Dialog\\" + regkey, "FilterIndex", 0);
      m_saveFileDialog.InitialDirectory = Registry.GetStringValue("Dialog\\" + regkey, "LastDir", "");
      if (m_saveFileDialog.ShowDialog() == DialogResult.OK) {
        var path = m_saveFileDialog.FileName;
        var dir = new FileInfo(path).DirectoryName;
        Registry.SetValue("Dialog\\" + regkey, "LastDir", dir);
        Registry.SetValue("Dialog\\" + regkey, "FilterIndex", m_saveFileDialog.FilterIndex);
        Logger.Debug("File selected: " + path);
        return path;
      }
      return "";
    }

    public static string ShowOpenJsonFileDialog() {
      // The key becomes "Openjson", because _makeRegistryKey lower-cases everything after the
      // first letter of each word.
      return ShowOpenFileDialog("OpenJSON", "JSON file|*.json");
    }

    public static string ShowOpenJsonFileDialog(string title) {
      return ShowOpenFileDialog(title, "JSON file|*.json");
    }

    public static string ShowSaveJsonFileDialog() {
      return ShowSaveFileDialog("SaveJSON", "JSON file|*.json");
    }

    public static string ShowSaveJsonFileDialog(string title) {
      return ShowSaveFileDialog(title, "JSON file|*.json");
    }

    public static string ShowOpenImageFileDialog() {
      return ShowOpenFileDialog("OpenImage", "BMP file|*.bmp|JPG file|*.jpg|JPEG file|*.jpeg|PNG file|*.png");
    }

    public static string ShowOpenImageFileDialog(string title) {
      return ShowOpenFileDialog(title, "BMP file|*.bmp|JPG file|*.jpg|JPEG file|*.jpeg|PNG file|*.png");
    }

    public static string ShowSaveImageFileDialog() {
      return ShowSaveFileDialog("SaveImage", "BMP file|*.bmp|JPG file|*.jpg|JPEG file|*.jpeg|PNG file|*.png");
    }

    public static string ShowSaveImageFileDialog(string title) {
      return ShowSaveFileDialog(title, "BMP file|*.bmp|JPG file|*.jpg|JPEG file|*.jpeg|PNG file|*.png");
    }

    public static string ShowOpenPlyFileDialog() {
      return ShowOpenFileDialog("OpenPLY", "PLY file|*.ply");
    }

    public static string ShowOpenPlyFileDialog(string title) {
      return ShowOpenFileDialog(title, "PLY file|*.ply");
    }

    public static string ShowOpenStlFileDialog() {
      return ShowOpenFileDialog("OpenSTL", "STL file|*.stl");
    }

    public static string ShowOpenStlFileDialog(string title) {
      return ShowOpenFileDialog(title, "STL file|*.stl");
    }

    public static string ShowSavePlyFileDialog() {
      return ShowSaveFileDialog("SavePLY", "PLY file|*.ply");
    }

    public static string ShowSavePlyFileDialog(string title) {
      return ShowSaveFileDialog(title, "PLY file|*.ply");
    }

    public static string ShowOpenCsvFileDialog(string title) {
      return ShowOpenFileDialog(title, "CSV file|*.csv");
    }

    public static string ShowOpenAsdFileDialog() {
      return ShowOpenFileDialog("OpenASD", "ASD file|*.asd");
    }

    public static string ShowOpenAsdFileDialog(string title) {
      return ShowOpenFileDialog(title, "ASD file|*.asd");
    }

    public static string ShowSaveAsdFileDialog() {
      return ShowSaveFileDialog("SaveASD", "ASD file|*.asd");
    }

    public static string ShowSaveAsdFileDialog(string title) {
      return ShowSaveFileDialog(title, "ASD file|*.asd");
    }
    #endregion
    #endregion

    #region SAVE / LOAD
    /// <summary>
    /// Exceptions from writing are logged and shown to the user in an error box.
    /// </summary>
    public static void ShowSaveJsonFileDialog(object obj, string dialog_tilte) {
      // The try covers the picker as well as serialisation and writing, so any failure ends in an
      // error box instead of propagating.
      try {
        var path = ShowSaveJsonFileDialog(dialog_tilte);
        // Cancel returns silently without showing anything.
        if (path == "") return;
        var json = new Json();
        JsonUtils.Write(json, obj, BindingFlags.Instance | BindingFlags.Public);
        json.Save(path);
      } catch (Exception ex) {
        ShowErrMsg(ex.Message);
      }
    }

    /// <summary>
    /// Unlike the save counterpart this has no try, so read and parse errors reach the caller; on
    /// cancel obj keeps its previous value.
    /// </summary>
    public static void ShowOpenJsonFileDialog<T>(ref T obj, string dialog_title) {
      var path = ShowOpenJsonFileDialog(dialog_title);
      if (path == "") return;
      var json = Json.ReadFromFile(path);
      obj = JsonUtils.Read<T>(json, BindingFlags.Instance | BindingFlags.Public);
    }

    /// <summary>
    /// Returns null when the user cancels, otherwise the parsed file; read errors propagate.
    /// </summary>
    public static Json OpenJsonFile(string dialog_title = "Open JSON file") {
      var path = ShowOpenJsonFileDialog(dialog_title);
      if (path == "") return null;
      return Json.ReadFromFile(path);
    }

    public static MV.Image OpenImage(string dialog_title = "Open Image file") {
      var path = ShowOpenImageFileDialog(dialog_title);
      if (path == "") return null;
      return Image.FromFile(path);
    }

    /// <summary>
    /// OpenPLYFile, OpenASDFile and OpenSTLFile follow the same pattern: null on cancel, otherwise
    /// the GObject reader for that format.
    /// </summary>
    public static GObject OpenPLYFile(string dialog_title = "Open PLY file") {
      var path = ShowOpenPlyFileDialog(dialog_title);
      if (path == "") return null;
      return GObject.ReadPLY(path);
    }

    public static GObject OpenASDFile(string dialog_title = "Open ASD file") {
      var path = ShowOpenAsdFileDialog(dialog_title);
      if (path == "") return null;
      return GObject.ReadASD(path);
    }

    public static GObject OpenSTLFile(string dialog_title = "Open STL file") {
      var path = ShowOpenStlFileDialog(dialog_title);
      if (path == "") return null;
      return GObject.ReadSTL(path);
    }

    /// <summary>
    /// Builds the document with JsonUtils.ToJson rather than JsonUtils.Write; there is no try here,
    /// so write errors reach the caller.
    /// </summary>
    public static void SaveJsonFile(object obj, string dialog_title = "Save JSON file") {
      var path = ShowSaveJsonFileDialog(dialog_title);
      if (path == "") return;
      JsonUtils.ToJson(obj, BindingFlags.Instance | BindingFlags.Public).Save(path);
    }

    public static void SaveImageFile(Image img, string dialog_title = "Save Image file") {
      var path = ShowSaveImageFileDialog(dialog_title);
      // Nothing is written on cancel; errors from Save propagate.
      if (path == "") return;
      img.Save(path);
    }

    public static void SavePlyFile(GObject gobj, string dialog_title = "Save PLY file") {
      var path = ShowSavePlyFileDialog(dialog_title);
      if (path == "") return;
      GObject.WritePLY(path, gobj);
    }

    public static void SaveAsdFile(GObject gobj, string dialog_title = "Save ASD file") {
      var path = ShowSaveAsdFileDialog(dialog_title);
      if (path == "") return;
      GObject.WriteASD(path, gobj);
    }
    #endregion

    #region Internal Util Methods
    protected static string _makeRegistryKey(string str) {
      // Trims spaces, newlines, tabs, carriage returns and backspace from the ends, then splits on
      // single spaces; runs of spaces leave empty pieces that the loop skips.
      var strs = str.Trim(new char[] { ' ', '\n', '\t', '\r', (char)8 }).Split(new char[] { ' ' });
      string key = "";
      foreach (var item in strs) {
        if (item.Length > 0)
          key += item.Substring(0, 1).ToUpper() + item.Substring(1).ToLower();
      }
      return key;
    }
    #endregion
  }
}
