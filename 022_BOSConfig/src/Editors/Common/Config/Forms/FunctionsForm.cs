/*
 * Shows the functions of the host node, filtered by the toolbar search text. Each text change
 * cancels the pending refresh and starts a new 500 ms wait, so only the last edit within that time
 * refreshes the list, on the UI thread. Window bounds are restored after construction and saved on
 * closing.
 */
using System;
using System.Threading.Tasks;
using BOSCommon.Log.Filters;
using System.Threading;
using BOSConfig.Editors.Common.Config.Helpers;
using BOSCommon.Node.Common;
using System.Windows.Forms;
using UICommon.Editors;

namespace BOSConfig.Editors.Common.Config.Forms
{
    public partial class FunctionsForm : Form
    {
        private readonly NodeHost mHost;
        /// <summary>
        /// Replaced on every text change. Cancelling it stops the previous pending refresh.
        /// </summary>
        private CancellationTokenSource mSearchCancellationToken;

        public FunctionsForm(NodeHost host)
        {
            mHost = host;
            InitializeComponent();
            // Runs after InitializeComponent so the stored bounds override the designer's size and
            // position.
            AppDataStorage.ApplyFormBounds(this);
        }

        public void ShowNodeFunctions()
        {
            functionsPanel.ShowNodeFunctions(mHost, toolStripTextBoxSearch.Text);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            toolStripTextBoxSearch.Focus();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FunctionsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            AppDataStorage.SaveFormBounds(this);
        }

        private void toolStripButtonClearSearch_Click(object sender, EventArgs e)
        {
            // Clearing raises TextChanged, so the unfiltered list appears after the usual delay.
            toolStripTextBoxSearch.Clear();
            toolStripTextBoxSearch.Focus();
        }

        private async void toolStripTextBoxSearch_TextChanged(object sender, EventArgs e)
        {
            // Cancel any previous search task
            mSearchCancellationToken?.Cancel();

            // Create a new token for this search
            mSearchCancellationToken = new CancellationTokenSource();
            CancellationToken cancellationToken = mSearchCancellationToken.Token;

            try
            {
                // The continuation runs even when the delay is cancelled, so the check below is
                // what skips it. For example, typing 'a' then 'b' within 500 ms refreshes once,
                // for 'ab'.
                await Task.Delay(500, cancellationToken).ContinueWith(_ =>
                {
                    if (!cancellationToken.IsCancellationRequested)
                    {
                        // Perform the actual search
                        ShowNodeFunctions();
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (OperationCanceledException) { /* Ignore cancellation exceptions */ }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Search", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show(SearchFilter.HelpText, "Search Help", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
