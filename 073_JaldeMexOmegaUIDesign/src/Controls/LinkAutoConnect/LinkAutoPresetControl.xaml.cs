/*
 * Shows a dialog in which the user picks a channel type preset for a named device and channel, and
 * records how the dialog was closed. The constructor wraps each preset with a localized label and
 * preselects one. The host must assign CloseDialog before any button is clicked, and afterwards
 * reads Result, Skipped and SelectedPreset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Design.Controls.LinkAutoConnect
{
    public partial class LinkAutoPresetControl : ICloseDialogInvoker
    {
        public List<TypePreset> Presets { get; set; }

        public TypePreset SelectedPreset { get; set; }

        public String DeviceName { get; set; }

        public String ChannelName { get; set; }

        public Action CloseDialog { get; set; }

        public bool Skipped { get; set; }

        public DialogButtonResult Result { get; set; }

        public LinkAutoPresetControl(IEnumerable<ChannelTypePreset> presets, ChannelTypePreset current,
            string deviceName, string channelName)
        {
            Presets = presets.Select(p => new TypePreset(p)).ToList();
            // The current preset is matched by Id, not by reference. With no match, or a null
            // current, the first preset is chosen, and an empty list leaves SelectedPreset null.
            var currentPreset = current != null ? Presets.FirstOrDefault(p => p.ChannelTypePreset.Id == current.Id) : null;
            SelectedPreset = currentPreset ?? Presets.FirstOrDefault();
            DeviceName = deviceName;
            ChannelName = channelName;
            InitializeComponent();
        }

        #region private event methods

        private void ButtonApplyOnClick(object sender, RoutedEventArgs e)
        {
            Result = DialogButtonResult.Yes;
            // Result is set before this check, so it is already recorded when a missing
            // CloseDialog throws.
            if (null == CloseDialog)
                throw new NullReferenceException("CloseDialog action is null");
            CloseDialog();
        }

        /// <summary>
        /// Skip and Cancel both set Result to No; only Skipped lets the caller tell them apart.
        /// </summary>
        private void ButtonSkipOnClick(object sender, RoutedEventArgs e)
        {
            Skipped = true;
            Result = DialogButtonResult.No;
            if (null == CloseDialog)
                throw new NullReferenceException("CloseDialog action is null");
            CloseDialog();
        }

        private void ButtonCancelOnClick(object sender, RoutedEventArgs e)
        {
            Result = DialogButtonResult.No;
            if (null == CloseDialog)
                throw new NullReferenceException("CloseDialog action is null");
            CloseDialog();
        }

        #endregion
    }

    /// <summary>
    /// Pairs a preset with a display label that is computed once at construction and not refreshed
    /// afterwards.
    /// </summary>
    public class TypePreset
    {
        public ChannelTypePreset ChannelTypePreset { get; set; }

        public string Label { get; set; }

        public TypePreset(ChannelTypePreset typePreset)
        {
            ChannelTypePreset = typePreset;
            Label = LocalizationManager.Label(typePreset);
        }
    }

}
