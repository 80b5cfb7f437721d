using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Newtonsoft.Json;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Zigbee;
using JaldeMex.Omega.Zigbee.ZigbeeHttp;
using IDialogService = JaldeMex.Omega.Common.Toolkit.IDialogService;

namespace JaldeMex.Omega.Services.Controllers
{
    public class ZigbeeConfiguration : NotifyPropertyChangedBase, IDataErrorInfo
    {
        private string selectedChannel = string.Empty;
        private int channel;
        private string panId = string.Empty;
        private string networkKey = string.Empty;
        private string automaticNetworkCloseTimeInMinutes;
        private CommandHandler getDataCommand;
        private CommandHandler setDataCommand;

        private readonly IZigbeeHttpClient zigbeeHttpClient;
        private readonly IDialogService dialogService;
        private bool executionEnabled = true;
        private bool getDataWasExecuted = false;
        private ZigbeeConfigurationData lastConfiguration;

        private const int FirstChannel = 11;
        private const int LastChannel = 26;
        private const int FirstFrequency = 2405;
        private const int FrequencyIncrement = 5;
        private readonly Dictionary<int, string> channelsWithDescriptions;
        // validation data
        private HashSet<string> errors = new HashSet<string>();

        [JsonIgnore]
        public IEnumerable<string> Channels => channelsWithDescriptions.Values;

        [JsonIgnore]
        public string SelectedChannel
        {
            get { return selectedChannel; }
            set
            {
                if (value == selectedChannel)
                {
                    return;
                }

                if (!channelsWithDescriptions.ContainsValue(value))
                {
                    throw new ArgumentOutOfRangeException($"The value '{value}' is not a valid channel.");
                }

                RaiseAndSetIfChanged(ref selectedChannel, value);

                var valuePair = channelsWithDescriptions.First(x => x.Value == value);
                Channel = valuePair.Key;
            }
        }

        public int Channel
        {
            get { return channel; }
            set
            {
                if (value == channel)
                {
                    return;
                }

                RaiseAndSetIfChanged(ref channel, value);

                if (channelsWithDescriptions.ContainsKey(value))
                {
                    SelectedChannel = channelsWithDescriptions[value];
                }
                else
                {
                    dialogService.ShowDialog(string.Format(Resources.Resources_Hybrid.errorTheControllerReturnedChannelWhichIsNotASupportedChannel, value),
                        true, Resources.Resources_Hybrid.txtError);
                }
            }
        }

        public string PanId
        {
            get => panId;
            set
            {
                RaiseAndSetIfChanged(ref panId, value);
            }
        }

        public string NetworkKey
        {
            get => networkKey;
            set
            {
                RaiseAndSetIfChanged(ref networkKey, value);
            }
        }

        public string AutomaticNetworkCloseTimeInMinutes
        {
            get => automaticNetworkCloseTimeInMinutes;
            set
            {
                RaiseAndSetIfChanged(ref automaticNetworkCloseTimeInMinutes, value);
            }
        }

        public ZigbeeConfiguration(bool controllerIsConfigured)
        {
            ControllerIsConfigured = controllerIsConfigured;
            zigbeeHttpClient = DIHelper.GetRequiredService<IZigbeeHttpClient>() as IZigbeeHttpClient;
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

            var channelsList = Enumerable.Range(FirstChannel, LastChannel - FirstChannel + 1).ToList();
            // the keys are the IEEE channel numbers, the values are the descriptions to show to the user
            channelsWithDescriptions = channelsList.ToDictionary(channel => channel, 
                channel => $"{channel} ({FirstFrequency + FrequencyIncrement * (channel - FirstChannel)} MHz)");
        }

        [JsonIgnore]
        public ICommand GetDataCommand
        {
            get
            {
                return getDataCommand ?? (getDataCommand =
                    new CommandHandler(async (param) => await GetDataExecute(),
                        (param) => GetDataCanExecute()));
            }
        }

        [JsonIgnore]
        public ICommand SetDataCommand
        {
            get
            {
                return setDataCommand ?? (setDataCommand =
                    new CommandHandler(async (param) => await SetDataExecute(),
                        (param) => SetDataCanExecute()));
            }
        }

        [JsonIgnore]
        public bool ChangingEnabled
        {
            get
            {
                return executionEnabled && getDataWasExecuted == true && ControllerIsConfigured == true;
            }
            private set
            {
                RaiseAndSetIfChanged(ref executionEnabled, value);
            }
        }

        private string panIdErrorMessage = string.Empty;
        private string networkKeyErrorMessage = string.Empty;
        private string automaticNetworkCloseTimeErrorMessage = string.Empty;

        [JsonIgnore]
        public string PanIdErrorMessage
        {
            get => panIdErrorMessage;
            private set
            {
                if (panIdErrorMessage != value)
                {
                    panIdErrorMessage = value;
                    OnPropertyChanged(nameof(PanIdErrorMessage));
                }
            }
        }

        [JsonIgnore]
        public string NetworkKeyErrorMessage
        {
            get => networkKeyErrorMessage;
            private set
            {
                if (networkKeyErrorMessage != value)
                {
                    networkKeyErrorMessage = value;
                    OnPropertyChanged(nameof(NetworkKeyErrorMessage));
                }
            }
        }
        [JsonIgnore]
        public string AutomaticNetworkCloseTimeErrorMessage
        {
            get => automaticNetworkCloseTimeErrorMessage;
            private set
            {
                if (automaticNetworkCloseTimeErrorMessage != value)
                {
                    automaticNetworkCloseTimeErrorMessage = value;
                    OnPropertyChanged(nameof(AutomaticNetworkCloseTimeErrorMessage));
                }
            }
        }
        [JsonIgnore]
        public string Error => null;

        [JsonIgnore]
        public bool ControllerIsConfigured { get; set; }

        [JsonIgnore]
        public bool ControllerIsNotConfiguredErrorMessageVisibility
        {
            get { return !ControllerIsConfigured; }
        }

        public string this[string columnName]
        {
            get
            {
                if (ControllerIsConfigured == false)
                {
                    return string.Empty;
                }

                int previousErrorCount = errors.Count;
                string validationErrorMessage = string.Empty;
                var validityChecker = new Helpers.ZigbeeConfigurationValidityChecker();
                switch (columnName)
                {
                    case nameof(PanId):
                        if (!validityChecker.TryParseIntWithNoSpaces(PanId, out int panIdParsed))
                        {
                            validationErrorMessage = Resources.Resources_Hybrid.errorPanIdIsNotANumber;
                            errors.Add(nameof(PanId));
                        }
                        else if (!validityChecker.IsPanIdValid(panIdParsed))
                        {
                            validationErrorMessage = Resources.Resources_Hybrid.errorPanIdIsOutOfRange;
                            errors.Add(nameof(PanId));
                        }
                        else
                        {
                            errors.Remove(nameof(PanId));
                        }

                        PanIdErrorMessage = validationErrorMessage;
                        break;

                    case nameof(NetworkKey):
                        if (!validityChecker.IsNetworkKeyValid(NetworkKey))
                        {
                            validationErrorMessage = Resources.Resources_Hybrid.errorNetworkKeyIsInvalid;
                            errors.Add(nameof(NetworkKey));
                        }
                        else
                        {
                            errors.Remove(nameof(NetworkKey));
                        }

                        NetworkKeyErrorMessage = validationErrorMessage;
                        break;

                    case nameof(AutomaticNetworkCloseTimeInMinutes):
                        if (!validityChecker.TryParseIntWithNoSpaces(AutomaticNetworkCloseTimeInMinutes, out int closeTimeParsed))
                        {
                            validationErrorMessage = Resources.Resources_Hybrid.errorAutomaticNetworkCloseTimeIsNotANumber;
                            errors.Add(nameof(AutomaticNetworkCloseTimeInMinutes));
                        }
                        else if (!validityChecker.IsAutomaticNetworkCloseTimeValid(closeTimeParsed))
                        {
                            validationErrorMessage = Resources.Resources_Hybrid.errorAutomaticNetworkCloseTimeIsOutOfValidRange;
                            errors.Add(nameof(AutomaticNetworkCloseTimeInMinutes));
                        }
                        else
                        {
                            errors.Remove(nameof(AutomaticNetworkCloseTimeInMinutes));
                        }

                        AutomaticNetworkCloseTimeErrorMessage = validationErrorMessage;
                        break;
                }

                if (previousErrorCount != errors.Count)
                {
                    setDataCommand?.RaiseCanExecuteChanged();
                }

                return validationErrorMessage;
            }
        }

        private async System.Threading.Tasks.Task GetDataExecute()
        {
            await DataOperationExecuteWithExceptionHandling(async () =>
            {
                ZigbeeConfigurationData configuration = await zigbeeHttpClient.GetConfigurationAsync();
                lastConfiguration = configuration; // save this for later is Set is called
                Channel = configuration.Channel;
                PanId = configuration.PanId;
                NetworkKey = configuration.NetworkKey;
                AutomaticNetworkCloseTimeInMinutes = configuration.NetworkCloseTimeoutMinutes.ToString();
                getDataWasExecuted = true;
            });
        }

        private async System.Threading.Tasks.Task SetDataExecute()
        {
            if (!int.TryParse(AutomaticNetworkCloseTimeInMinutes, out int parsedAutomaticNetworkCloseTimeInMinutes))
            {
                throw new ArgumentException("Automatic network close time in minutes is not a number.");
            }

            UserInputResult result = dialogService.ShowDialog(Resources.Resources_Hybrid.questionAreYouSureYouWantToChangeTheControllerHybridSettings,
                                                              true, Resources.Resources_Hybrid.txtConfirmation, DialogServiceButtons.OkCancel);

            if (result != UserInputResult.Ok)
            {
                return;
            }

            await DataOperationExecuteWithExceptionHandling(async () =>
            {
                var cancellationToken = new System.Threading.CancellationToken();
                var configuration = lastConfiguration;
                configuration.Channel = Channel;
                configuration.PanId = PanId;
                configuration.NetworkKey = NetworkKey;
                configuration.NetworkCloseTimeoutMinutes = parsedAutomaticNetworkCloseTimeInMinutes;

                await zigbeeHttpClient.SetConfigurationAsync(configuration, cancellationToken);
                lastConfiguration = configuration; // save it for getting it again
            });
        }

        private async System.Threading.Tasks.Task DataOperationExecuteWithExceptionHandling(Func<System.Threading.Tasks.Task> func)
        {
            ChangingEnabled = false;
            try
            {
                using (new WaitCursor())
                {
                    await func();
                }
            }
            catch (Exception e)
            {
                var (message, hintForTheUser) = (new HttpExceptionHelper() as ExceptionHelperBase).ExceptionToStringAndTips(e);

                string messageInDialog = string.IsNullOrEmpty(hintForTheUser) ? 
                    Resources.Resources_Hybrid.errorFailedToConnectToTheController : Resources.Resources_Hybrid.errorFailedToConnectToTheController + "\n\n" + hintForTheUser;
                dialogService.ShowDialog(messageInDialog, 
                    true, Resources.Resources_Hybrid.txtError,
                    detailsText: message);
            }
            finally
            {
                ChangingEnabled = true;
                getDataCommand?.RaiseCanExecuteChanged();
                setDataCommand?.RaiseCanExecuteChanged();
            }
        }

        private bool GetDataCanExecute()
        {
            return executionEnabled && ControllerIsConfigured;
        }

        private bool SetDataCanExecute()
        {
            return ChangingEnabled && errors.Count == 0;
        }
    }
}
