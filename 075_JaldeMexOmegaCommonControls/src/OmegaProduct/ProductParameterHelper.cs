/*
 * Builds the input rows shown for a device's or channel's parameters, and writes edited values and
 * preset choices back through an ActivationProcessor. FillParams turns each visible parameter into
 * a combo, text or check input wrapped in ProductParameters, and InitPreset and InitChannelPreset
 * build the preset selectors. UpdateProductPreset and UpdateChannelPreset apply the chosen
 * selector entry. Edited values pass through valueToCoreFromParam and SaveParamToCore into
 * UpdateProcessingParameter. Most writes end in CheckThenCommit, which recomputes function
 * activation and commits unless a linked input function became inactive, in which case it shows a
 * dialog instead. The processor is the shared state: values are staged on its processing
 * parameters and become durable only at Commit.
 */
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library.Commons;
using Welsaria.Omega.Core.Library.ParameterTypes;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Common.Controls.Parameters;
using JaldeMex.Omega.Common.Controls.Resources;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Omega.Common.Controls.OmegaProduct
{
   /// <summary>
   /// Keeps no state besides the dialog service; every method works only on the devices, functions
   /// and processor passed in.
   /// </summary>
   public class ProductParameterHelper : IProductParameterHelper
   {
      /// <summary>
      /// Any preset whose Id contains this text is left out of the preset lists unless the caller
      /// passes isAdmin.
      /// </summary>
      private const string AdminPreset = "_test";

      /// <summary>
      /// Used only by CheckThenCommit, to tell the user which linked functions a change would
      /// affect.
      /// </summary>
      private IDialogService dialogService;

      public ProductParameterHelper()
      {
         // Resolved once at construction, so the helper keeps the same dialog service for its
         // whole lifetime.
         this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
      }
      /// <summary>
      /// Appends one ProductParameters row to resultParams for each visible parameter that has a
      /// type, in Definition.Order; resultParams is not cleared first. Visible parameters whose
      /// Definition.Type is null are skipped without a row. isLoad decides whether a list selection
      /// comes from the stored parameter value or from the processor's pending value, and isBasic
      /// filters list items and switches to basic labels.
      /// </summary>
      public void FillParams(IReadOnlyCollection<BusParameter> busParams, ObservableCollection<ProductParameters> resultParams, ActivationProcessor proc, bool isLoad, bool isChannel, bool isBasic = false)
      {
         foreach (var param in busParams.OrderBy(p => p.Definition.Order))
         {
            // Taking the processor's processing parameter means later edits to this row go through
            // the same object that Commit writes.
            var parameter = proc.GetProcessingParameter(param);
            var oparameter = parameter.Parameter;

            // For each visible parameter : we have to define a InputParam type
            if (oparameter.Definition.IsVisible)
            {
               // Add a new Processing Parameter to the Midlayer
               var p = new ProductParameters(parameter, oparameter, isChannel);

               // ComboBox
               if (oparameter.Definition.Type != null)
               {
                  var label = GetParameterLabel(oparameter, isBasic);

                  if (oparameter.Definition.Type.Type.Equals(ParameterTypeType.List))
                  {
                     var inputList = new ComboInput(label, LocalizationManager.Description(oparameter.Definition), oparameter.Definition.IsReadOnly);

                     if (oparameter.Definition.Type.ListParameter.Items != null)
                     {
                        List<ListItem> filteredItems;

                        // In basic mode only the items flagged IsBasic are offered.
                        if (isBasic)
                        {
                           filteredItems = oparameter.Definition.Type.ListParameter.Items.Where(i => i.IsBasic).ToList();
                        }
                        else
                        {
                           filteredItems = oparameter.Definition.Type.ListParameter.Items.ToList();
                        }

                        foreach (var item in filteredItems)
                        {
                           // Basic Products can set in their basic items a label different from the advanced label
                           string comboItemLabel;
                           // Basic mode prefers the basic label and falls back to the normal one.
                           // Advanced mode shows both when they differ, e.g. Label "Fast" with
                           // BasicLabel "Quick" becomes "Fast (Quick)".
                           if (isBasic)
                              comboItemLabel = !string.IsNullOrEmpty(LocalizationManager.BasicLabel(item)) ? LocalizationManager.BasicLabel(item) : LocalizationManager.Label(item);
                           else if (!string.IsNullOrEmpty(LocalizationManager.BasicLabel(item)) && LocalizationManager.BasicLabel(item) != LocalizationManager.Label(item))
                              comboItemLabel = LocalizationManager.Label(item) + " (" + LocalizationManager.BasicLabel(item) + ")";
                           else
                              comboItemLabel = LocalizationManager.Label(item);

                           inputList.PossibleItems.Add(new ComboItem(item.Value, comboItemLabel));
                        }

                        // Set Value by default.
                        string paramValue = isLoad ? oparameter.Value : parameter.Value;
                        // Items are matched by their Value string; when no item matches,
                        // SelectedItem stays null.
                        inputList.SelectedItem = inputList.PossibleItems.FirstOrDefault(i => i.Value == paramValue);

                        // Add Default Value if not already present  in case of Scene kind of preset Applied with not equal default value
                        if (isBasic && inputList.SelectedItem == null)
                        {
                           // A value outside the basic items, for example one set by a scene
                           // preset, gets a first entry labelled with the advanced-parameters text
                           // so the box is not blank. That entry's value is the label text itself.
                           inputList.PossibleItems.Insert(0, new ComboItem(Resources_Controls.lblAdvancedParams, Resources_Controls.lblAdvancedParams));
                           inputList.SelectedItem = inputList.PossibleItems.First();
                        }
                     }

                     // A list parameter still gets a row when Items is null; its combo is then
                     // empty.
                     p.InputParam = inputList;
                     resultParams.Add(p);
                  }

                  // TextBox
                  if (oparameter.Definition.Type.Type.Equals(ParameterTypeType.Range))
                  {
                     var content = string.Empty;
                     // Range values are converted to display text according to their format; every
                     // other format shows the stored text unchanged. Unlike the list case, this
                     // always reads the stored value, whatever isLoad is.
                     switch (oparameter.Definition.Type.RangeParameter.Format)
                     {
                        case DataFormat.ZigbeeDecimal2:
                           content = ProductParameterConverter.ZigbeeDecimal2ToDisplayValue(oparameter.Value);
                           break;
                        case DataFormat.ZigbeeIlluminance:
                           content = ProductParameterConverter.ZigbeeIlluminanceToDisplayValue(oparameter.Value);
                           break;
                        default:
                           content = oparameter.Value;
                           break;
                     }

                     // Format, Min and Max travel with the input so that valueToCoreFromParam can
                     // later convert the typed text back and check it against the limits.
                     var inputText = new TextInput(label, LocalizationManager.Description(oparameter.Definition), oparameter.Definition.IsReadOnly)
                     {
                        Content = content,
                        Format = oparameter.Definition.Type.RangeParameter.Format,
                        Min = oparameter.Definition.Type.RangeParameter.Min,
                        Max = oparameter.Definition.Type.RangeParameter.Max
                     };

                     p.InputParam = inputText;
                     resultParams.Add(p);
                  }

                  // CheckBox
                  if (oparameter.Definition.Type.IsCheckBox)
                  {
                     // The box is checked only when the stored value is exactly "1"; any other
                     // text, including null, shows as unchecked.
                     var inputCheck = new CheckInput(label, LocalizationManager.Description(oparameter.Definition), oparameter.Definition.IsReadOnly)
                     {
                        IsChecked = (oparameter.Value == "1")
                     };

                     p.InputParam = inputCheck;
                     resultParams.Add(p);
                  }
               }

               var bf = oparameter.Parent as BusFunction;
               // Only a row that is not already read-only, and whose parameter belongs to a
               // BusFunction, can be locked here.
               if (bf != null && p.InputParam != null && !p.InputParam.IsReadOnly)
               {
                  // This evaluates as (IsLockedForScene && Preset != null) ? Preset.IsScene :
                  // false. The input therefore becomes read-only only when the parameter is locked
                  // for scenes and its function carries a scene preset.
                  p.InputParam.IsReadOnly = oparameter.Definition.IsLockedForScene && ((AbstractFunction)bf).Preset != null ? ((AbstractFunction)bf).Preset.IsScene : false;
               }
            }
         }
      }

      /// <summary>
      /// In both modes a leading space marks a sub-parameter. Basic "  Delay" becomes "&gt; Delay",
      /// while advanced mode adds a tab, giving "\t&gt; Delay".
      /// </summary>
      public string GetParameterLabel(BusParameter parameter, bool isBasic)
      {
         string parameterLabel;
         if (isBasic)
         {
            parameterLabel = !string.IsNullOrEmpty(LocalizationManager.BasicLabel(parameter.Definition)) ? LocalizationManager.BasicLabel(parameter.Definition) : LocalizationManager.Label(parameter.Definition);
            if (parameterLabel.StartsWith(" "))
            {
               parameterLabel = "> " + parameterLabel.Trim();
            }

            // Basic labels of non-text ranges append the limits and the unit. For example, Min 0,
            // Max 100 and unit "%" give "Delay [0..100 %]".
            if (parameter.Definition.Type.RangeParameter != null
                && parameter.Definition.Type.RangeParameter.Format != DataFormat.Text)
            {
               var min = parameter.Definition.Type.RangeParameter.Min;
               var max = parameter.Definition.Type.RangeParameter.Max;
               parameterLabel = string.Format("{0} [{1}..{2} {3}]", parameterLabel, min, max, LocalizationManager.Unit(parameter.Definition.Type));
            }
         }
         else
         {
            if (!string.IsNullOrEmpty(LocalizationManager.BasicLabel(parameter.Definition)) && LocalizationManager.BasicLabel(parameter.Definition) != LocalizationManager.Label(parameter.Definition))
               parameterLabel = LocalizationManager.Label(parameter.Definition) + " (" + LocalizationManager.BasicLabel(parameter.Definition) + ")";
            else
               parameterLabel = LocalizationManager.Label(parameter.Definition);

            if (parameterLabel.StartsWith(" "))
            {
               parameterLabel = "\t> " + parameterLabel.Trim();
            }
         }
         return parameterLabel;
      }

      /// <summary>
      /// Returns null when the chosen source has no presets. isLoad reads the power device's
      /// presets; otherwise it reads the bus device's product presets.
      /// </summary>
      public ComboInput InitPreset(PowerDevice powerDevice, BusDevice busDevice, bool isLoad, bool isAdmin)
      {
         if ((isLoad && powerDevice.Presets != null && powerDevice.Presets.Any()) || (!isLoad && busDevice.Product.Presets?.Count > 0))
         {
            bool isDefault = true;
            var comboboxPreset = new ComboInput("Preset", string.Empty, true);

            if (isLoad)
            {
               // For loads, non-admin users see neither admin presets nor scene presets; for
               // products, only admin presets are filtered out.
               var filteredPresets = isAdmin ? powerDevice.Presets : powerDevice.Presets.Where(p => !p.Id.Contains(AdminPreset) && !p.IsScene);

               foreach (var preset in filteredPresets.OrderBy(p => p.Order))
               {
                  // Presets whose localized label is "Scene" are dropped in both branches,
                  // whatever isAdmin is.
                  if (LocalizationManager.Label(preset) != "Scene")
                  {
                     comboboxPreset.PossibleItems.Add(new ComboItem(preset.Id, LocalizationManager.Label(preset)));
                     // isDefault really means that no default preset has been listed yet. The load
                     // branch does not preselect the default preset, but the product branch below
                     // does.
                     if (preset.IsDefault)
                        isDefault = false;
                  }
               }
            }
            else
            {
               var filteredPresets = isAdmin ? busDevice.Product.Presets : busDevice.Product.Presets.Where(p => !p.Id.Contains(AdminPreset));

               foreach (var preset in filteredPresets.OrderBy(p => p.Order))
               {
                  if (LocalizationManager.Label(preset) != "Scene")
                  {
                     var item = new ComboItem(preset.Id, LocalizationManager.Label(preset));
                     comboboxPreset.PossibleItems.Add(item);
                     // Description is overwritten for each listed preset, so the combo ends up
                     // with the description of the last one.
                     comboboxPreset.Description = LocalizationManager.Description(preset);
                     if (preset.IsDefault)
                     {
                        isDefault = false;
                        comboboxPreset.SelectedItem = item;
                     }
                  }
               }
            }

            // Without a default preset, a "NoPreset" entry is prepended and selected.
            if (isDefault)
            {
               comboboxPreset.PossibleItems.Insert(0, new ComboItem("NoPreset", Resources_Controls.cmbNoPreset));
               comboboxPreset.SelectedItem = comboboxPreset.PossibleItems.First();
            }

            var presetId = isLoad ? powerDevice.PresetId : busDevice.PresetId;

            // A stored id of "None" means the parameters were edited by hand. An entry with the
            // advanced-params label is put first and selected, and the id match below is skipped.
            if (presetId == "None")
            {
               comboboxPreset.PossibleItems.Insert(0, new ComboItem("None", Resources_Controls.lblAdvancedParams));
               comboboxPreset.SelectedItem = comboboxPreset.PossibleItems.First();

               return comboboxPreset;
            }

            // Otherwise the stored preset id overrides the default selection; when nothing
            // matches, the earlier selection stays. The loop does not break, so the last matching
            // item wins.
            foreach (var item in comboboxPreset.PossibleItems)
            {
               if (item.Value == presetId)
                  comboboxPreset.SelectedItem = item;
            }

            return comboboxPreset;
         }

         return null;
      }


      /// <summary>
      /// Returns null for loads or for a missing function. Otherwise it always returns a combo,
      /// which stays empty when the channel type has no presets. The title is the channel type's
      /// presets label or, when that is empty, a fallback resource text.
      /// </summary>
      public ComboInput InitChannelPreset(BusFunction channelFunction, bool isLoad, bool isAdmin)
      {
         if (isLoad)
         {
            return null;
         }

         // Create the combobox titled "Preset"
         // Check first if a channel preset has been applied in Simple design
         // Add the preset values in the combobox
         // Set the default selected preset

         if (channelFunction == null)
            return null;

         var comboLabel = LocalizationManager.PresetsLabel(channelFunction.Channel.Type);
         var comboboxPreset = new ComboInput(string.IsNullOrEmpty(comboLabel) ? Resources_Controls.txtChannelPreset : comboLabel, string.Empty, true);
         var presets = channelFunction.Channel.Type.Presets;
         if (presets != null && presets.Count > 0)
         {
            bool isDefaultPresetExisting = true;

            var filteredPresets = isAdmin ? presets : presets.Where(p => !p.Id.Contains(AdminPreset));

            // When the function carries a scene preset, that preset is the only entry, even though
            // it is not taken from the filtered list. Otherwise the non-scene presets are listed
            // in Order.
            if (channelFunction.Preset != null && channelFunction.Preset.IsScene)
            {
               var item = new ComboItem(channelFunction.Preset.Id, LocalizationManager.Label(channelFunction.Preset));
               comboboxPreset.PossibleItems.Add(item);
               isDefaultPresetExisting = false;
            }
            else
            {

               foreach (var cplPreset in filteredPresets.OrderBy(p => p.Order))
               {
                  if (!cplPreset.IsScene)
                  {
                     var pm = new ComboItem(cplPreset.Id, LocalizationManager.Label(cplPreset));
                     comboboxPreset.PossibleItems.Add(pm);
                     if (cplPreset.IsDefault)
                     {
                        isDefaultPresetExisting = false;
                        comboboxPreset.SelectedItem = pm;
                     }
                  }
               }
            }

            // As with products, a missing default adds and selects a "NoPreset" entry first.
            if (isDefaultPresetExisting)
            {
               comboboxPreset.PossibleItems.Insert(0, new ComboItem("NoPreset", Resources_Controls.cmbNoPreset));
               comboboxPreset.SelectedItem = comboboxPreset.PossibleItems.First();
            }

            //if it is a Custom kind of Preset : add "Advanced Params"
            if (channelFunction.PresetId == "None")
            {
               comboboxPreset.PossibleItems.Insert(0, new ComboItem("None", Resources_Controls.lblAdvancedParams));
               comboboxPreset.SelectedItem = comboboxPreset.PossibleItems.First();

               return comboboxPreset;
            }

            // The function's stored preset id overrides the default selection when it matches an
            // item.
            foreach (var item in comboboxPreset.PossibleItems)
            {
               if (item.Value == channelFunction.PresetId)
                  comboboxPreset.SelectedItem = item;
            }
         }

         return comboboxPreset;
      }

      /// <summary>
      /// Returns false for "None" without touching anything. "NoPreset" removes the preset with
      /// apply true, and for bus devices it also resets every processing parameter to its
      /// definition default. A named preset is staged through proc with apply false and then goes
      /// through CheckThenCommit. presetValue must be an id in the list, because First throws
      /// otherwise.
      /// </summary>
      public bool UpdateProductPreset(string presetValue, PowerDevice powerDevice, BusDevice busDevice, ActivationProcessor proc, bool isLoad = false, string oldPresetValue = null)
      {
         if (presetValue == "None")
         {
            return false;
         }
         else if (presetValue == "NoPreset")
         {
            if (isLoad)
            {
               BusFunctionDesigner.ApplyPreset(powerDevice, null, null, apply: true);
               if (powerDevice.IsConnected)
               {
                  foreach (var fct in powerDevice.GetConnectedFunctions())
                  {
                     // Connected bus functions are refreshed from the load so that their views
                     // follow the removed preset.
                     PowerDesigner.ApplyToBusFunction(powerDevice, fct, null);
                  }
               }
            }
            else
            {
               BusDeviceDesigner.ApplyPreset(busDevice, null, null, apply: true);

               foreach (var parameter in proc.ProcessingParameters.Values)
               {
                  parameter.Value = parameter.Parameter.Definition.DefaultValue;
               }
               // On this path the defaults are committed here, and CheckThenCommit below runs
               // again on top of them.
               proc.Commit();
            }
         }
         else
         {
            if (isLoad)
            {
               var preset = powerDevice.Presets.First(p => p.Id == presetValue);

               BusFunctionDesigner.ApplyPreset(powerDevice, preset, proc, apply: false);
               // To update grid in product view when changing preset
               if (powerDevice.IsConnected)
               {
                  foreach (var fct in powerDevice.GetConnectedFunctions())
                  {
                     PowerDesigner.ApplyToBusFunction(powerDevice, fct, null);
                  }
               }
            }
            else
            {
               var preset = busDevice.Product.Presets.First(p => p.Id == presetValue);
               BusDeviceDesigner.ApplyPreset(busDevice, preset, proc, apply: false);
            }
         }
         // When the check refuses the change and the previous preset was not "None", the previous
         // preset of the load or product is applied again with apply true and false is returned.
         // An old value that names no preset restores no preset; without an old value nothing is
         // restored.
         if (!CheckThenCommit(proc, busDevice, powerDevice, isLoad) && oldPresetValue != "None")
         {
            if (oldPresetValue != null)
            {
               if (isLoad)
               {
                  var oldPreset = powerDevice.Presets.FirstOrDefault(p => p.Id == oldPresetValue);
                  BusFunctionDesigner.ApplyPreset(powerDevice, oldPreset, oldPreset == null ? null : proc, apply: true);
               }
               else
               {
                  var oldPreset = busDevice.Product.Presets.FirstOrDefault(p => p.Id == oldPresetValue);
                  BusDeviceDesigner.ApplyPreset(busDevice, oldPreset, oldPreset == null ? null : proc, apply: true);
               }
            }
            return false;
         }

         return true;
      }

      /// <summary>
      /// Unlike UpdateProductPreset, this does not check links. A named preset is applied directly
      /// with apply true, and nothing is returned.
      /// </summary>
      public void UpdateChannelPreset(string presetValue, BusFunction channelFunction, bool isLoad, ActivationProcessor proc)
      {
         // Prevent the following case:
         // Drag'n'Drop a product and a channel in Simple Design (scene preset),
         // Apply basic parameters to the channel,
         // Log Off/Log On the Simple Design project, the idm channel control constructor will fire a SelectionChanged event,
         // only in that case the Preset combo box will be set to a different value: the Previous Channel Type Preset.
         if (channelFunction.PresetId == "_test_scene")
         {
            return;
         }

         // AdvancedParameter must be displayed
         if (presetValue == "None")
         {
            return;
         }
         // Remove presets and set default values
         else if (presetValue == "NoPreset")
         {
            BusFunctionDesigner.ApplyPreset(channelFunction, null, null, true);
            // allowParameterWithoutEntity includes parameters that lack an entity, so every
            // parameter of the channel is reset to its default before the commit.
            foreach (var parameter in channelFunction.GetParameters(allowParameterWithoutEntity: true).Select(p => proc.GetProcessingParameter(p)))
            {
               parameter.Value = parameter.Parameter.Definition.DefaultValue;
            }
            proc.Commit();
         }
         // Apply the selected preset

         else
         {
            // First throws when presetValue is not among the channel type's presets.
            var preset = channelFunction.Channel.Type.Presets.First(p => p.Id == presetValue);
            BusFunctionDesigner.ApplyPreset(channelFunction, preset, proc, apply: true);
         }
      }

      /// <summary>
      /// Turns a row's input into the string stored on the processing parameter. A combo yields its
      /// selected value, so SelectedItem must not be null. A check box yields "1" when checked and
      /// "0" otherwise. Empty text yields an empty string without any limit check.
      /// </summary>
      public string valueToCoreFromParam(ProductParameters selectedParam)
      {
         if (selectedParam.InputParam is ComboInput)
            return (selectedParam.InputParam as ComboInput).SelectedItem.Value;
         else if (selectedParam.InputParam is TextInput)
         {
            var inputTextBox = selectedParam.InputParam as TextInput;
            if (string.IsNullOrEmpty(inputTextBox.Content))
               return string.Empty;

            string paramValue;
            bool sValid;

            if (inputTextBox.Format == DataFormat.String)
            {
               // For plain strings Min and Max bound the length. With Min 1 and Max 16, "Kitchen"
               // (7 characters) passes.
               sValid = inputTextBox.Content.Length >= inputTextBox.Min && inputTextBox.Content.Length <= inputTextBox.Max;
               paramValue = inputTextBox.Content;
            }
            else if (inputTextBox.Format == DataFormat.ZigbeeDecimal2)
            {
               // Conversion and validation for the two special formats are left to
               // ProductParameterConverter, which reports validity through sValid.
               paramValue = ProductParameterConverter.ZigbeeDecimal2FromDisplayValue(inputTextBox.Content, inputTextBox.Min, inputTextBox.Max, out sValid);
            }
            else if (inputTextBox.Format == DataFormat.ZigbeeIlluminance)
            {
               paramValue = ProductParameterConverter.ZigbeeIlluminanceFromDisplayValue(inputTextBox.Content, inputTextBox.Min, inputTextBox.Max, out sValid);
            }
            else
            {
               double dValue;
               // Other formats must parse as a double in [Min, Max]. With limits 0..100, "12.5" is
               // stored as "12.5", while "150" fails and the current value is kept.
               sValid = double.TryParse(inputTextBox.Content, out dValue) && dValue >= inputTextBox.Min && dValue <= inputTextBox.Max;
               paramValue = string.Format("{0}", dValue);
            }

            if (sValid)
            {
               return paramValue;
            }

            // when textbox invalid then restore the data from core with OldValue
            return selectedParam.ProcParamDevice.Value;
         }
         else if (selectedParam.InputParam is CheckInput)
            return (selectedParam.InputParam as CheckInput).IsChecked == true ? "1" : "0";

         // Any other input kind, or a row with no input, yields an empty string.
         return string.Empty;
      }

      /// <summary>
      /// Returns false when CheckThenCommit refuses the change. The value then stays set on the
      /// processing parameter but uncommitted, and RestoreParamValue can put it back.
      /// </summary>
      public bool SelectedParamUpdated(ProductParameters selectedParam, bool isLoad, ActivationProcessor proc, BusDevice device = null, PowerDevice load = null)
      {
         var paramValue = valueToCoreFromParam(selectedParam);

         return SaveParamToCore(isLoad, proc, selectedParam, paramValue, device, load);
      }

      /// <summary>
      /// Acts only for catalog products whose id starts with the given prefix, and only for
      /// parameters whose id starts with "screen-name-". Returns the id of the last renamed
      /// function, or an empty string when nothing was renamed.
      /// </summary>
      public string ChangeChannelNameForMultitouch(ProductParameters selectedParam, string paramValue, BusDevice device)
      {
         var newChannelIds = string.Empty;
         // Specific multitouch behavior
         if (device.CatalogProduct.ProductId.StartsWith("MTN6215") && selectedParam.ProcParamDevice.Parameter.Definition.Id.StartsWith("screen-name-"))
         {
            var channelFcts = device.GetAllFunctions() as IReadOnlyCollection<BusFunction>;
            // The last character of the parameter id selects the screen. For example,
            // "screen-name-3" gives '3', so channel ids starting with "screen3" and ending in
            // "button" or "button1" are renamed.
            var channelId = selectedParam.ProcParamDevice.Parameter.Definition.Id.Last();

            foreach (var channelFct in channelFcts)
            {
               if (channelFct.Channel.Id.StartsWith("screen" + channelId))
               {
                  if (channelFct.Channel.Id.EndsWith("button") || channelFct.Channel.Id.EndsWith("button1"))
                  {
                     newChannelIds = channelFct.Id.ToString();
                     channelFct.Name = paramValue;

                     //Save already done in AddlinkedFunction of MultiTouchLinker file but useful for channel renaming feature
                     (channelFct as IDatabaseObject).Save();
                  }
               }
            }
         }

         return newChannelIds;
      }

      /// <summary>
      /// A row without a processing parameter has nothing to save and counts as success.
      /// </summary>
      private bool SaveParamToCore(bool isLoad, ActivationProcessor proc, ProductParameters selectedParam, string paramValue, BusDevice device, PowerDevice load)
      {
         if (selectedParam.ProcParamDevice != null)
         {
            return UpdateProcessingParameter(isLoad, proc, selectedParam.ProcParamDevice, paramValue, device, load);
         }

         return true;
      }

      /// <summary>
      /// Stages the value, registers the parameter with the processor as updated, and then leaves
      /// the decision to commit to CheckThenCommit.
      /// </summary>
      public bool UpdateProcessingParameter(bool isLoad, ActivationProcessor processor, ProcessingParameter processingParameter, string value, BusDevice device, PowerDevice load)
      {
         processingParameter.Value = value;
         processor.AddUpdatedParameter(processingParameter, false);

         return CheckThenCommit(processor, device, load, isLoad);
      }

      /// <summary>
      /// Puts OldValue back and commits directly, without the link check. It does nothing when the
      /// row has no processing parameter or nothing has changed.
      /// </summary>
      public void RestoreParamValue(ActivationProcessor proc, ProductParameters param)
      {
         var pDevice = param.ProcParamDevice;

         if (pDevice == null) return;

         if (pDevice.Value == pDevice.OldValue) return;

         pDevice.Value = pDevice.OldValue;
         proc.AddUpdatedParameter(pDevice, true);

         proc.Commit();
      }

      private bool CheckThenCommit(ActivationProcessor proc, BusDevice device, PowerDevice load, bool isLoad)
      {
         // The active functions are captured before ComputeActivation so that the difference
         // afterwards shows which functions became inactive. For example, if A and B were active
         // before and only B is active after, A is the one checked against the links.
         var formerlyActiveFunctions = proc.GetActiveFunctions();
         IEnumerable<IFunction> functionsWithNoMoreParams = null;

         proc.ComputeActivation(allowApply: true);
         if (proc.HasFunctionActivationsChanged)
         {
            // check linked info after applyed the changed value, if  functions with no more any parameter, means new dimmer, this dimmer cannot remove from previous scene
            // so need call service to add new link, display message "Dimmer has been changed, should add this channel to scene manually"
            functionsWithNoMoreParams = formerlyActiveFunctions.Except(proc.GetActiveFunctions());
         }

         IReadOnlyCollection<Link> links;
         if (isLoad)
         {
            // Loads need a non-null load. A missing bus device, however, commits at once without
            // any link check.
            links = load.GetLinks();
         }
         else
         {
            if (device == null)
            {
               proc.Commit();
               return true;
            }

            links = device.GetLinks();
         }

         // Commits and returns true unless some link's input function is among those that became
         // inactive.
         if (functionsWithNoMoreParams != null && links.Any())
         {
            var functionNames = string.Empty;
            bool isScene = false;

            foreach (var link in links)
            {
               foreach (var func in link.GetFunctions(FunctionType.InputFunction))
               {
                  foreach (var funcNoMore in functionsWithNoMoreParams)
                  {
                     if (func.Id == funcNoMore.Id)
                     {
                        // isScene follows the last matching link only. Names accumulate with
                        // leading spaces, e.g. " Dimmer1 Dimmer2", and a function in two links is
                        // listed twice.
                        isScene = link.LinkType != LinkType.StepByStep;
                        functionNames = functionNames + " " + func.Name;
                     }
                  }
               }
            }

            if (functionNames != string.Empty)
            {
               if (isScene)
                  dialogService.ShowDialog(string.Format(Resources_Controls.txtChannelChangedHasScene, functionNames),
                     true, Resources_Controls.titleChannelChangedHasLink);
               else
                  dialogService.ShowDialog(string.Format(Resources_Controls.txtChannelChangedHasLink, functionNames),
                     true, Resources_Controls.titleChannelChangedHasLink);

               // Nothing is committed on this path. The staged changes stay in the processor for
               // the caller to undo, as UpdateProductPreset does by applying the old preset again.
               return false;
            }
            else
            {
               proc.Commit();
               return true;
            }
         }
         else
         {
            proc.Commit();
            return true;
         }
      }
   }
}
