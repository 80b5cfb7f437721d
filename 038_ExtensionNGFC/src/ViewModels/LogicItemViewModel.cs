using Extension.NGFC.Devices;
using Extension.NGFC.Localization;
using Extension.NGFC.Model;
using lanleLor.Base;
using lanleLor.Base.ViewModels;

namespace Extension.NGFC.ViewModels
{
    /// <summary>
    /// Logic item view model.
    /// </summary>
    public abstract class LogicItemViewModel : ViewModelBase
    {
        #region Members
        private Status _result;
        /// <summary>
        /// Gets the device.
        /// </summary>
        /// <value>
        /// The device.
        /// </value>
        public NgfcDevice Device { get; }

        /// <summary>
        /// Gets the type of the logic.
        /// </summary>
        /// <value>
        /// The type of the logic.
        /// </value>
        public LogicType LogicType { get; }

        /// <summary>
        /// Gets the number of the logic item.
        /// </summary>
        /// <value>
        /// The number of the logic item.
        /// </value>
        public int LogicItemNumber { get; }

        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicItemViewModel" /> class.
        /// </summary>
        protected LogicItemViewModel(NgfcDevice device, LogicType logicType, int logicItemNumber)
        {
            Caption = string.Format("{0}/{1} {2}: {3}",
                LocalizableStrings.Messages["NgfcLogic"],
                LocalizableStrings.Messages["NgfcThreshold"],
                logicItemNumber + 1,
                logicType.Render());

            Device = device;
            LogicType = logicType;
            LogicItemNumber = logicItemNumber;
        }

        #endregion

        #region Methods

        public virtual void InitializeStates(bool entered)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the status result.
        /// </summary>
        public Status Result
        {
            get
            {
                return _result;
            }

            set
            {
                _result = value;
                OnPropertyChanged("Result");
            }
        }

        #endregion
    }
}
