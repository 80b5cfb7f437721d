/*
 * USB connection wrapper that adds no editable keys beyond the base's Type value.
 */
using System.Data.Common;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public class CytezaUsbConnectionViewModel : CytezaConnectionViewModel
{
	public CytezaUsbConnectionViewModel(DbConnectionStringBuilder connectionString) : base(connectionString)
	{
	}
}
