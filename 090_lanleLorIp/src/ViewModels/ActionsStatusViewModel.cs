/*
 * Keeps one row per firmware-update step, keyed by StepNumber, in an observable collection the UI
 * can bind to. A repeated status for a known step updates the existing row instead of adding a new
 * one.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using lanleLor.Ip.Devices.FirmwareUpdaters;
using lanleLor.Base.ViewModels;

namespace lanleLor.Ip.ViewModels
{
  public class ActionsStatusViewModel : ViewModelBase
  {
    private readonly ICollection<ActionStatus> _actionStatuses;

    public IEnumerable<ActionStatus> ActionStatuses => _actionStatuses;

    public ActionsStatusViewModel()
    {
      _actionStatuses = new ObservableCollection<ActionStatus>();
    }

    /// <summary>
    /// Example: step 2 is first reported as "Uploading" with one result, then again with another
    /// result. The second call finds the row for step 2 and overwrites its Message and Result in
    /// place, so exactly one row for that step remains.
    /// </summary>
    public void UpdateStatus(ActionStatus actionStatus)
    {
      ActionStatus foundStatus = _actionStatuses.FirstOrDefault(@as => @as.StepNumber == actionStatus.StepNumber);
      if (foundStatus == null)
      {
        _actionStatuses.Add(actionStatus);
        return;
      }

      foundStatus.Update(actionStatus);
    }
  }
  
  public class ActionStatus : ViewModelBase
  {
    private FirmwareUpdateActionResult _status;
    private string _message;

    /// <summary>
    /// StepNumber is set only by the constructor and serves as the identity used by UpdateStatus.
    /// </summary>
    public int StepNumber { get; private set; }

    public string Message
    {
      get { return _message; }
      set
      {
        _message = value;
        OnPropertyChanged(nameof(Message));
      }
    }

    public FirmwareUpdateActionResult Result
    {
      get { return _status; }
      set
      {
        _status = value;
        OnPropertyChanged(nameof(Result));
      }
    }

    public ActionStatus(string message, FirmwareUpdateActionResult result, int stepNumber)
    {
      Message = message;
      Result = result;
      StepNumber = stepNumber;
    }

    /// <summary>
    /// Copies only Message and Result; each setter raises its own PropertyChanged, and StepNumber
    /// stays unchanged.
    /// </summary>
    public void Update(ActionStatus actionStatus)
    {
      Message = actionStatus.Message;
      Result = actionStatus.Result;
    }
  }
}
