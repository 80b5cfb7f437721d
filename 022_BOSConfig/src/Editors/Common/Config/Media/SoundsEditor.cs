/*
 * Modal dialog that wraps a SoundSelector control and returns the chosen sound file name through
 * SelectedItem. The caller fills it with ShowData or LoadPanel before showing it. Afterwards the
 * caller checks DialogResult. OK, a double-click on an item and Clear all close with OK, and
 * Cancel closes with Cancel.
 */
using BOSCommon.Interfaces;

namespace BOSConfig.Editors.Common.Config.Media;

/// <summary>
/// Sound file selection form.
/// </summary>
public partial class SoundsEditor : Form
{
    /// <summary>
    /// Selected item.
    /// Name of the selected sound file.
    /// </summary>
    public string SelectedItem
    {
        // SelectedItem is passed straight through to the inner selector and is not stored
        // separately in the form.
        get { return soundSelector1.SelectedItem; }
        set { soundSelector1.SelectedItem = value; }
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public SoundsEditor()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Load panel with configuration for the soud file selection.
    /// </summary>
    /// <param name="config"></param>
    public void LoadPanel(IConfig config)
    {
        // Shows the selector with nothing selected and hides Cancel, so this mode can only be left
        // through OK or Clear.
        soundSelector1.ShowData("", true, config);
        buttonCancel.Visible = false;
    }

    /// <summary>
    /// Show data with the configuration for the sound file selection.
    /// </summary>
    /// <param name="currentValue">Name of the sound file to show selected.</param>
    /// <param name="config"></param>
    public void ShowData(string currentValue, IConfig config)
    {
        soundSelector1.ShowData(currentValue, true, config);
        // The selector's double-click is handled like pressing OK, so a double-click closes the
        // dialog with the current selection.
        soundSelector1.BitmapSelectorDoubleClick += new SoundSelector.BitmapSelectorDoubleClickDelegate(bitmapSelector1_BitmapSelectorDoubleClick);
    }

    /// <summary>
    /// Selection made.
    /// Send OK dialog result.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void button1_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// Selection cancelled.
    /// Send Cancel dialog result.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void button2_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>
    /// Selection made.
    /// Send OK dialog result.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void bitmapSelector1_BitmapSelectorDoubleClick(object sender, EventArgs eventArgs)
    {
        DialogResult= DialogResult.OK;
        Close();
    }

    /// <summary>
    /// Form was loaded.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void SoundsEditor_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Clear sound file selection.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void buttonClear_Click(object sender, EventArgs e)
    {
        // Clear also returns OK, but with a null SelectedItem. Callers must check for null to tell
        // a cleared sound from a chosen one.
        SelectedItem = null;
        DialogResult= DialogResult.OK;
        Close();
    }
}
