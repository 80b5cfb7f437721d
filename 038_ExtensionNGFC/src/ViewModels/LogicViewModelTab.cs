/*
 * Builds the logic tab from the channels the logic service reports as configured. Each of the 12
 * logic slots is mapped to a device channel index and becomes a function item or a threshold item,
 * depending on that channel's configured mode. The resulting items are exposed both as a plain
 * collection and through a CollectionViewSource over the same collection. Selecting an item
 * switches device activity over to it: the previous item's states are turned off, the device's
 * cyclical telegrams are cleared, and the new item's states are turned on. OnEnter and OnLeave
 * clear the same telegrams when the tab is shown or left.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Devices;
using Extension.NGFC.Localization;
using Extension.NGFC.Model;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;

namespace Extension.NGFC.ViewModels
{
    /// <summary>
    /// Tab view model; the selected item is the only one whose states are initialized as active at
    /// any time.
    /// </summary>
    public class LogicViewModelTab : TabItemViewModelBase
    {
        #region _fields

        /// <summary>
        /// Assigned at the end of the constructor and used by the selection setter, OnEnter and
        /// OnLeave to clear cyclical telegrams.
        /// </summary>
        private readonly NgfcDevice _device;
        private readonly IMessageBoxService _messageBoxService;

        private LogicItemViewModel _selectedLogicItem;

        /// <summary>
        /// Keeps its default value until SelectedLogicItem is first assigned, because only that
        /// setter writes it.
        /// </summary>
        private Visibility _isNoLogicItemsDescriptionVisibility;

        #endregion

        #region Constructor
        public LogicViewModelTab(
            NgfcDevice device,
            INgfcParameterServices parameterServices,
            Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator,
            IMessageBoxService messageBoxService)
        {
            // get logic modules headers
            Caption = LocalizableStrings.Messages["NgfcLogicThreshold"].ToString();

            var logicService = parameterServices.GetService<INgfcLogicService>();
            // Only this list decides which slots get an item; it is searched per channel below to
            // read the configured mode.
            var ngfcLogicModels = logicService.GetAllNecessaryNgfcLogicParameters();
            var fulllogicModels = logicService.GetAllNgfcLogicParameters().ToList();
          
            // fill out collection with data models
            var logicItemViewModels = new ObservableCollection<LogicItemViewModel>();

            // Slot numbers run 0 to 11; the slot number is passed to each item as its last
            // argument, while the device-mapped channel index is what the services are queried
            // with.
            for (byte i = 0; i < 12; i++)
            {
                var channelIndex = device.GetNgfcLogicChannelIndex(i);

                var detailedModelOfNecessanryCollections = logicService.GetNgfcLogicParameters(channelIndex);
                // A channel missing from the list yields null and its slot is skipped, so the
                // collection can hold fewer than 12 items; if a channel appears twice, the first
                // entry wins.
                var logic = ngfcLogicModels.FirstOrDefault(x => x.ChannelIndex == channelIndex);

                if (logic != null)
                {
                    // The modes And, Or, ExclusiveOr, Gate and Bit1Inverter map one-to-one onto
                    // LogicType values. Because the mode is compared against distinct values, at
                    // most one branch adds an item, and any other mode adds none.
                    if (logic.FunctionLogicMode == FunctionLogicMode.And)
                    {
                        logicItemViewModels.Add(new FunctionLogicItemViewModel(device, detailedModelOfNecessanryCollections, channelIndex, parameterServices, eventAggregator, messageBoxService, LogicType.And, i));
                    }
                    if (logic.FunctionLogicMode == FunctionLogicMode.Or)
                    {
                        logicItemViewModels.Add(new FunctionLogicItemViewModel(device, detailedModelOfNecessanryCollections, channelIndex, parameterServices, eventAggregator, messageBoxService, LogicType.Or, i));
                    }
                    if (logic.FunctionLogicMode == FunctionLogicMode.ExclusiveOr)
                    {
                        logicItemViewModels.Add(new FunctionLogicItemViewModel(device, detailedModelOfNecessanryCollections, channelIndex, parameterServices, eventAggregator, messageBoxService, LogicType.Xor, i));
                    }
                    if (logic.FunctionLogicMode == FunctionLogicMode.Gate)
                    {
                        logicItemViewModels.Add(new FunctionLogicItemViewModel(device, detailedModelOfNecessanryCollections, channelIndex, parameterServices, eventAggregator, messageBoxService, LogicType.Gate, i));
                    }
                    if (logic.FunctionLogicMode == FunctionLogicMode.Bit1Inverter)
                    {
                        logicItemViewModels.Add(new FunctionLogicItemViewModel(device, detailedModelOfNecessanryCollections, channelIndex, parameterServices, eventAggregator, messageBoxService, LogicType.Bit1Inverter, i));
                    }
                    if (logic.FunctionLogicMode == FunctionLogicMode.Threshold)
                    {
                        // Threshold mode uses its own view model, which takes no LogicType.
                        logicItemViewModels.Add(new ThresholdLogicItemViewModel(device, detailedModelOfNecessanryCollections, channelIndex, parameterServices, eventAggregator, messageBoxService, i));
                    }
                }
            }

            var logicItemHeaders = logicItemViewModels.Select(x => x.Caption).ToList();

            // The view source wraps the same collection instance as LogicItems, so items added to
            // or removed from one are seen through the other.
            LogicsSource = new CollectionViewSource() { Source = logicItemViewModels };

            LogicItems = logicItemViewModels;

            _device = device;
            _messageBoxService = messageBoxService;
        }
        #endregion

        #region Properties

        public ObservableCollection<LogicItemViewModel> LogicItems { get; set; }
        public CollectionViewSource LogicsSource { get; set; }


        public LogicItemViewModel SelectedLogicItem
        {
            get { return _selectedLogicItem; }
            set
            {
                // The empty-list description is recomputed only when a selection is assigned, not
                // when the collection changes.
                if (LogicItems == null || !LogicItems.Any())
                    IsNoLogicItemsDescriptionVisibility = Visibility.Visible;
                else
                    IsNoLogicItemsDescriptionVisibility = Visibility.Collapsed;

                // Order matters: the old item is deactivated and the telegrams are cleared before
                // the new item is activated, so whatever the new item starts is not wiped out.
                // Assigning null only deactivates the old item.
                _selectedLogicItem?.InitializeStates(false);
                _selectedLogicItem = value;
                _device.ClearCyclicalTelegrams();
                _selectedLogicItem?.InitializeStates(true);

                OnPropertyChanged("SelectedLogicItem");
            }
        }

        public Visibility IsNoLogicItemsDescriptionVisibility
        {
            get { return _isNoLogicItemsDescriptionVisibility; }
            private set
            {
                _isNoLogicItemsDescriptionVisibility = value;
                OnPropertyChanged(nameof(IsNoLogicItemsDescriptionVisibility));
            }
        }
        #endregion
        #region Public methods

        /// <summary>
        /// Only FunctionLogicItemViewModel items are reset; for threshold items the as-cast yields
        /// null and the call is skipped.
        /// </summary>
        public void Reset(bool reset)
        {
            foreach (var logicItem in LogicItems)
            {
                (logicItem as FunctionLogicItemViewModel)?.Reset();
            }
        }

        /// <summary>
        /// Re-entering the tab clears telegrams first and then reactivates the item that is still
        /// selected, mirroring the setter's order, before showing the help page.
        /// </summary>
        public override void OnEnter()
        {
            base.OnEnter();
            _device.ClearCyclicalTelegrams();
            if (SelectedLogicItem != null)
                SelectedLogicItem.InitializeStates(true);
            _device.DisplayHelp(HelpPage.LogicThreshold);
        }

        /// <summary>
        /// Leaving clears the device's cyclical telegrams but keeps the current selection for the
        /// next OnEnter.
        /// </summary>
        public override void OnLeave()
        {
            base.OnLeave();
            _device.ClearCyclicalTelegrams();
        }
        #endregion
    }
}
