/*
 * Runs one export, upload, replace, add or merge on a background Task while a modal status dialog
 * shows a spinner. A caller invokes one starter method and then ShowDialog. The starter sets the
 * title, stores its inputs in fields and starts a new Task with a fresh cancellation source. The
 * worker reports progress through ShowStatusText and, on success, calls CloseConnection, which
 * returns to the UI thread and closes with DialogResult.OK. When Export or UploadThread fails, the
 * error text stays shown until the user presses Cancel.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BOSConfig.Forms;

using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Interfaces;
using BOSCommon.Helpers;
using System.IO;

public partial class SaveFormStatus : Form {
	public delegate void ShowShowStatusText(string text);

	public delegate void CloseFromDelegate();

	Task mWorkerTask;
	CancellationTokenSource mCancellationTokenSource;
	IConfig mConfigForm;
	string mPath;
	NodeHost NewConfiguration;
	NodeHost mSource;
	NodeHost mTarget;

	public SaveFormStatus() {
		InitializeComponent();
	}

	public SaveFormStatus(IConfig config) {
		mConfigForm = config;
		InitializeComponent();
	}

	/// <summary>
	/// Signals the token and waits for a running worker before closing. The token only prevents a
	/// task that has not started, so a running worker finishes first. With no worker, as after
	/// Replace on a shallow target, it just closes.
	/// </summary>
	private async void buttonCancel_Click(object sender, EventArgs e) {
		if (mWorkerTask != null) {
			mCancellationTokenSource.Cancel();
			await mWorkerTask;
		}
		Close();
	}

	/// <summary>
	/// From a worker thread the update is queued to the UI thread with BeginInvoke and does not
	/// wait.
	/// </summary>
	public void ShowStatusText(string text) {
		if (InvokeRequired) {
			ShowShowStatusText c = new ShowShowStatusText(ShowStatusText);
			BeginInvoke(c, text);
		} else {
			labelStatus.Text = text;
		}
	}

	public void Export(string fileName, ConfigPanel config, string path) {
		Text = "Export";
		mConfigForm = config;
		mPath = path;

		mCancellationTokenSource = new();
		mWorkerTask = new(() => Export(fileName), mCancellationTokenSource.Token);
		mWorkerTask.Start();
	}

	/// <summary>
	/// fileName arrives as object and must be a string path. Serialization uses the shared
	/// surrogate selector and a File streaming context, and CloseConnection is reached only if
	/// every step succeeds.
	/// </summary>
	private void Export(object fileName) {
		try {
			ShowStatusText("Exporting configuration.");
			NodeHost host = mConfigForm.ExportConfiguration(mPath);
			host.Init(mConfigForm);
			host.DownloadMediaFile(mPath);
			using (FileStream stream = new((string)fileName, FileMode.Create)) {
				ISurrogateSelector surrogateSelector = ConfigurationHelper.SurrogateSelector;
				BinaryFormatter formatter = new() { SurrogateSelector = surrogateSelector, Context = new(StreamingContextStates.File) };
				formatter.Serialize(stream, host);
			}
			CloseConnection();
		} catch (Exception) {
			ShowStatusText("Error getting backup file.");
		}
	}

	public void Upload(NodeHost newConf) {
		Text = "Import";
		NewConfiguration = newConf;

		mCancellationTokenSource = new();
		mWorkerTask = new(() => UploadThread(), mCancellationTokenSource.Token);
		mWorkerTask.Start();
	}

	public void UploadThread() {
		// Files are replaced only when the new configuration has any, so an empty FilesHost keeps
		// the current files.
		if (NewConfiguration.FilesHost.GetNodeCount() > 0) {
			ShowStatusText("Importing files.");
			mConfigForm.Configuration.FilesHost.ReplaceNode(NewConfiguration.FilesHost);
			mConfigForm.RefreshSubnodes(mConfigForm.Configuration.FilesHost);
		}

		ShowStatusText("Importing configuration.");
		ISurrogateSelector surrogateSelector = ConfigurationHelper.SurrogateSelector;
		BinaryFormatter formatter = new() { SurrogateSelector = surrogateSelector };
		Stream stream = new MemoryStream();
		try {
			formatter.Serialize(stream, NewConfiguration);
			// Rewinds the stream so ImportConfiguration reads from the start; GetResult blocks
			// this worker thread until the import finishes.
			stream.Position = 0;
			mConfigForm.ImportConfiguration(stream).GetAwaiter().GetResult();
		} catch (Exception) {
			ShowStatusText("Error importing configuration.");
			return;
		} finally {
			if (stream != null) {
				stream.Dispose();
			}
		}
		CloseConnection();
	}

	void CloseConnection() {
		// Invoke waits for the UI thread, so the worker ends only after the dialog has been
		// closed.
		if (InvokeRequired) {
			CloseFromDelegate c = new(CloseConnection);
			Invoke(c, new object[] { });
		} else {
			DialogResult = DialogResult.OK;
			Close();
		}
	}

	public void Replace(NodeHost source, NodeHost target) {
		Text = "Replace";
		// Targets at depth 0 or 1 start no worker, which leaves the dialog open until Cancel.
		if (target.Depth > 1) {
			mSource = source;
			mTarget = target;

			mCancellationTokenSource = new();
			mWorkerTask = new(() => ImportNodeReplace(), mCancellationTokenSource.Token);
			mWorkerTask.Start();
		}
	}

	public void ImportNodeReplace() {
		mTarget = mTarget.ReplaceNode(mSource);
		mTarget.Config.RefreshSubnodes(mTarget);
		CloseConnection();
	}

	public bool Add(NodeHost source, NodeHost target, string name) {
		Text = "Add";
		mSource = source;
		mTarget = target;

		mCancellationTokenSource = new();
		mWorkerTask = new(() => ImportNodeAdd(name), mCancellationTokenSource.Token);
		mWorkerTask.Start();
		return true;
	}

	public void ImportNodeAdd(object newName) {
		ShowStatusText("Adding node " + mSource.Path + ".");
		// The source node itself is renamed before it is copied under the target with position -1,
		// and the tree is refreshed from the copy's parent.
		mSource.Name = (string)newName;
		mTarget = mTarget.AddSubnodeCopy(mSource, -1);
		mTarget.Config.RefreshSubnodes(mTarget.Parent);
		CloseConnection();
	}

	public void Merge(NodeHost source, NodeHost target) {
		Text = "Merge";
		mSource = source;
		mTarget = target;

		mCancellationTokenSource = new();
		mWorkerTask = new(() => ImportNodeMerge(), mCancellationTokenSource.Token);
		mWorkerTask.Start();
	}

	public void ImportNodeMerge() {
		mTarget = mTarget.ImportNode(mSource);
		mTarget.Config.RefreshSubnodes(mTarget);
		CloseConnection();
	}
}
