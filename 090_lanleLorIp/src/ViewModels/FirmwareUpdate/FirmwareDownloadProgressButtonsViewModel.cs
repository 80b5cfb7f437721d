/*
 * Provides the Done and Cancel commands for the firmware download dialog. Done starts disabled.
 * EnableDoneButton enables Done and disables Cancel, so once the downloads finish only Done can be
 * pressed. The two Enabled properties read and write the commands' CanExecuteFlag directly.
 */
using System;
using System.Windows.Input;
using lanleLor.Base;
using lanleLor.Base.Logger;
using lanleLor.Base.ViewModels;

namespace lanleLor.Ip.ViewModels.FirmwareUpdate
{
	public class FirmwareDownloadProgressButtonsViewModel : ViewModelBase
	{
		readonly DelegateBasedCommand _cancelCommand;
		readonly DelegateBasedCommand _doneCommand;
		public FirmwareDownloadProgressButtonsViewModel(Action doneAction, Action cancelAction)
		{
			_cancelCommand = new DelegateBasedCommand(cancelAction);
			_doneCommand = new DelegateBasedCommand(doneAction) { CanExecuteFlag = false };
		}
		public ICommand Cancel => _cancelCommand;

		public ICommand Done => _doneCommand;

		public bool DoneEnabled
		{
			get { return _doneCommand.CanExecuteFlag; }
			set { _doneCommand.CanExecuteFlag = value; }
		}

		public bool CancelEnabled
		{
			get { return _cancelCommand.CanExecuteFlag; }
			set { _cancelCommand.CanExecuteFlag = value; }
		}

		internal void EnableDoneButton()
		{
			DoneEnabled = true;
			CancelEnabled = false;
		}
	}
}
