/*
 * Wraps one bus function as a channel row of the panel. The constructor resolves the dialog
 * service, stores the function, parent actuator and channel number, works out visibility and fills
 * the data point list. Setters raise change notifications so bound views refresh. The
 * connection-codes command opens a modal dialog for the same function, and CompareTo orders
 * containers by their numeric channel number.
 */
#region Using Directives

using JaldeMex.Omega.Common.Controls.Products;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.UI.Panels.Actuators;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

#endregion

namespace JaldeMex.Omega.UI.Panels.ActuatorCatalog
{
    public class ChannelContainer : NotifyPropertyChangedBase, IComparable
    {
        #region Fields

        /// <summary>
        /// Resolved once in the constructor and reused by every run of the connection-codes
        /// command.
        /// </summary>
        private IDialogService dialogService;

        #endregion

        #region Init
        private LoadsProductViewModel loadAdded;

        public ChannelContainer(BusFunction function, int identity, ActuatorViewModel parent, int channelNumber)
        {
            dialogService = (IDialogService)DIHelper.GetRequiredService<IDialogService>();
            Function = function;
            parentActuator = parent;
            Identity = identity;
            // Both forms are kept: the string with a trailing dot for display (channel 3 gives
            // "3."), and the integer for sorting.
            channelNbStr = channelNumber + ".";
            channelNb = channelNumber;
            // A channel is shown only when a function exists, is visible, and has its channel
            // flagged to show in the panel; a null function leaves it hidden.
            if (function != null && function.IsVisible && function.Channel.ShowInPanel)
                IsVisible = true;
            else
                IsVisible = false;
            // The collection must exist before UpdateDatapoints runs, because that method clears
            // it first.
            DataPoints = new ObservableCollection<string>();
            UpdateDatapoints();
        }

        #endregion

        #region Properties

        public LoadsProductViewModel LoadAdded
        {
            get => loadAdded;
            set
            {
                // IsLoadAdded is derived from this field, so both properties are notified whenever
                // the reference changes.
                if (loadAdded != value)
                {
                    loadAdded = value;
                    OnPropertyChanged(nameof(IsLoadAdded));
                    OnPropertyChanged(nameof(LoadAdded));
                }
            }
        }

        public bool IsLoadAdded => loadAdded != null;

        private BusFunction function;
        public BusFunction Function
        {
            get
            {
                return function;
            }
            set
            {
                // Name and PanelName read from Function, so they are notified together with it.
                if (!object.Equals(function, value))
                {
                    function = value;
                    OnPropertyChanged("Function");
                    OnPropertyChanged("Name");
                    OnPropertyChanged("PanelName");
                }
            }
        }

        /// <summary>
        /// Differs from Name only for extension channels; see ShortenName.
        /// </summary>
        public string PanelName => ShortenName(Function.Name);
        public string Name => Function.Name;
        private int identity;
        public int Identity { get => identity; set => identity = value; }
        private ActuatorViewModel parentActuator;
        public ActuatorViewModel ParentActuator { get => parentActuator; set => parentActuator = value; }
        private string channelNbStr;

        public string ChannelNb { get => channelNbStr; set => channelNbStr = value; }

        private bool isVisible;
        public bool IsVisible { get => isVisible; set { if (isVisible != value) { isVisible = value; OnPropertyChanged(nameof(IsVisible)); } } }

        private bool isExtension;
        public bool IsExtension { get => isExtension; set { if (isExtension != value) { isExtension = value; OnPropertyChanged(nameof(IsExtension)); } } }

        public int Id { get; private set; }

        /// <summary>
        /// Sort key for CompareTo; it is readonly, unlike the ChannelNb text, which can be
        /// reassigned.
        /// </summary>
        private readonly int channelNb;

        private ObservableCollection<string> dataPoints;
        public ObservableCollection<string> DataPoints
        {
            get
            {
                return dataPoints;
            }

            set
            {
                if (dataPoints != value)
                {
                    dataPoints = value;
                    OnPropertyChanged(nameof(DataPoints));
                }
            }
        }

        #endregion

        #region ChannelContainer Method
        public void UpdateDatapoints()
        {
            // Clears and refills the same collection rather than replacing it, so bound views keep
            // their reference; a null Function leaves it empty.
            DataPoints.Clear();

            var dps = Function?.GetDatapoints()
                .OrderBy(d => d.Order)
                .Select(d => d.Id)
                .ToList();
            if (dps == null)
                return;
            foreach (var dp in dps)
                DataPoints.Add(dp);
        }
        #endregion
        #region ICommand
        private ICommand displayConnectionCodesCommand;
        /// <summary>
        /// Created on first access and cached afterwards.
        /// </summary>
        public ICommand DisplayConnectionCodesCommand => displayConnectionCodesCommand ?? (displayConnectionCodesCommand = new DelegateCommand(DisplayConnectionCodesExecute));
        private void DisplayConnectionCodesExecute()
        {
            // Every run builds a fresh view for the current function.
            ConnectionCodesView infoView = new ConnectionCodesView(this.function);
            dialogService.ShowDialog(infoView, true, Resources.Resources_Panel.txtModalConnectionCodeTitle, DialogServiceButtons.OkCancel, DialogServiceIcon.None, "", "", null, false, this);
        }
        #endregion
        #region string

        private string FirstLetterToUpperCase(string s)
        {
            if (string.IsNullOrEmpty(s))
                return s;

            // Capitalises only the first character and lowercases the rest, so "LIGHT kitchen"
            // becomes "Light kitchen"; null or empty input is returned unchanged.
            return char.ToUpper(s[0]) + s.Substring(1).ToLower();
        }

        /// <summary>
        /// With IsExtension set, "Extension 2 - LIGHT kitchen" finds "- ", takes the trimmed text
        /// after it and returns "Light kitchen". Names without the "Extension " prefix, or with no
        /// "- " after position zero, come back untouched.
        /// </summary>
        private string ShortenName(string name)
        {
            if (!IsExtension)
                return name;

            if (!name.StartsWith("Extension "))
                return name;

            int idx = name.IndexOf("- ");
            if (idx <= 0)
                return name;

            return FirstLetterToUpperCase(name.Substring(idx + 2).Trim());
        }
        #endregion

        public int CompareTo(object obj)
        {
            // A null argument sorts before this container; any other argument that is not a
            // ChannelContainer fails the cast.
            if (obj == null) return 1;

            ChannelContainer otherChannelContainer = (ChannelContainer)obj;
            // Compares integers, so channel 10 follows 9 rather than 1.
            return this.channelNb.CompareTo(otherChannelContainer.channelNb);
        }
    }
}
