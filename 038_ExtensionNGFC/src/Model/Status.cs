using lanleLor.Base.ViewModels;

namespace Extension.NGFC
{
    /// <summary>The state a status mark of the NGFC screens shows (its colour and symbol come from the view).</summary>
    public enum Status
    {
        Undefined,
        /// <summary>Not applicable: the function is not used.</summary>
        NA,
        Off,
        On,
        Ok,
        OK = Ok,
        Good,
        Active,
        ForceOn,
        Warning,
        Yellow,
        Alarm,
        Danger,
        Error,
        OutputActive,
        OutputInactive,
        /// <summary>The output is deactivated.</summary>
        InvalidOutput,
        /// <summary>The row is about blinds and shutters and the output is neither.</summary>
        InvalidOutputIsNotBlindAndShutter,
        /// <summary>The row is about switches and the output is not one.</summary>
        InvalidOutputIsNotSwitch
    }

    /// <summary>A status with the text shown beside it.</summary>
    public class StatusText : NotifyPropertyChanged
    {
        private Status _status;
        private string _text;

        public StatusText(Status status, string text)
        {
            _status = status;
            _text = text;
        }

        public Status Status
        {
            get => _status;
            set { _status = value; OnPropertyChanged(); }
        }

        public string Text
        {
            get => _text;
            set { _text = value; OnPropertyChanged(); }
        }
    }
}
