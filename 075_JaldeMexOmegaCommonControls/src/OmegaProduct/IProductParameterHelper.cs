/*
 * Declares the operations that build editable ProductParameters rows from bus parameters and push
 * edited values and presets back through an ActivationProcessor. Most members take an isLoad flag
 * together with a PowerDevice and/or BusDevice, so one contract covers both load and bus products,
 * and the flag tells which device argument applies. Preset members come in two levels:
 * whole-product (InitPreset, UpdateProductPreset) and per-channel (InitChannelPreset,
 * UpdateChannelPreset). valueToCoreFromParam converts a row's entered value into the form the core
 * model stores.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.Omega.Common.Controls.Parameters;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Common.Controls.OmegaProduct
{
    /// <summary>
    /// FillParams returns nothing and writes into a caller-supplied ObservableCollection, so the
    /// caller owns the target list and any view bound to it. The isChannel and isBasic flags,
    /// together with isLoad, tell the implementation which kind of parameters it is filling;
    /// isBasic defaults to false.
    /// </summary>
    public interface IProductParameterHelper
    {
        /// <summary>
        /// Change name of channel when channel is a multitouch and after activation, the first charracter is removed.
        /// </summary>
        /// <param name="selectedParam">Parameter name of selected channel.</param>
        /// <param name="paramValue">New parameter value.</param>
        /// <param name="device">Device to update.</param>
        string ChangeChannelNameForMultitouch(ProductParameters selectedParam, string paramValue, BusDevice device);

        /// <param name="busParams">Source parameter list</param>
        /// <param name="resultParams">Target parameter list</param>
        /// <param name="proc">Activation processor object for the product</param>
        /// <param name="isLoad">If the parameters are from a load</param>
        /// <param name="isChannel">If the parameters are from a channel</param>
        /// <param name="isBasic">If the parameters are basic</param>
        void FillParams(IReadOnlyCollection<BusParameter> busParams, ObservableCollection<ProductParameters> resultParams, ActivationProcessor proc, bool isLoad, bool isChannel = false, bool isBasic = false);

        /// <summary>
        /// Get parameter label of given parameter (<paramref name="parameter"/>)
        /// </summary>
        /// <param name="parameter">Parameter from which to extract the label</param>
        /// <param name="isBasic">Flag to differentiate the title by columns between Parameters and Advanced Parameters tabs</param>
        /// <returns>The label extracted from the parameter (<paramref name="parameter"/>)</returns>
        string GetParameterLabel(BusParameter parameter, bool isBasic);

        /// <summary>
        /// Initializes the product preset.
        /// </summary>
        /// <param name="channelFunction">The channel function.</param>
        /// <param name="isLoad">True if it is about load device, false if it is about bus device.</param>
        /// <param name="isAdmin">Checks if user is Admin or not.</param>
        /// <returns>The product preset combo item collection.</returns>
        ComboInput InitChannelPreset(BusFunction channelFunction, bool isLoad, bool isAdmin);

        /// <summary>
        /// Initializes the product preset.
        /// </summary>
        /// <param name="powerDevice">The device if LoadSetting object, if it is a load device.</param>
        /// <param name="busDevice">The device if DeviceSetting object, if it is a bus device.</param>
        /// <param name="isLoad">True if it is about load device, false if it is about bus device.</param>
        /// <param name="isAdmin">Checks if user is Admin or not.</param>
        /// <returns>The product preset combo item collection.</returns>
        ComboInput InitPreset(PowerDevice powerDevice, BusDevice busDevice, bool isLoad, bool isAdmin);

        /// <summary>
        /// Returns nothing, so its effect can only reach the caller through the processor or the
        /// parameter object passed in.
        /// </summary>
        void RestoreParamValue(ActivationProcessor proc, ProductParameters param);

        /// <summary>
        /// Returns a bool, and device and load default to null, so a caller passes only the device
        /// that matches isLoad.
        /// </summary>
        bool SelectedParamUpdated(ProductParameters selectedParam, bool isLoad, ActivationProcessor proc, BusDevice device = null, PowerDevice load = null);

        /// <summary>
        ///  Update the channel preset param.
        /// </summary>
        /// <param name="presetValue">Current preset value.</param>
        /// <param name="channelFunction">Selected channel.</param>
        /// <param name="isLoad">Indicate if designData device is a bus or not.</param>
        /// <param name="proc">Activation processor object for the product.</param>
        void UpdateChannelPreset(string presetValue, BusFunction channelFunction, bool isLoad, ActivationProcessor proc);

        /// <summary>
        /// Update simple param, in case of load or device.
        /// </summary>
        /// <param name="isLoad">-Indicate if calling function is for design, designData device is a load.</param>
        /// <param name="processor">Activation processor object for the product</param>
        /// <param name="processingParameter">New processing parameter.</param>
        /// <param name="value">New value</param>
        /// <param name="device"> If it is a product bus device.</param>
        /// <param name="load">If it is a product load device.</param>
        /// <returns> True if parameter is updated, False if an exception is thrown.</returns>
        bool UpdateProcessingParameter(bool isLoad, ActivationProcessor processor, ProcessingParameter processingParameter, string value, BusDevice device, PowerDevice load);

        /// <summary>
        /// Updates the product preset if an other preset is selected.
        /// </summary>
        /// <param name="presetValue">The new selected preset value.</param>
        /// <param name="powerDevice">The power device connected to the product. It can be null.</param>
        /// <param name="busDevice">The bus device associated to the product. It can be null.</param>
        /// <param name="proc">The processor of the product.</param>
        /// <param name="isLoad">True if the selected data is load, false if the selected data is device.</param>
        /// <param name="oldPresetValue">The previous preset value chosen. It can be null.</param>
        /// <returns>True if the update is successful, false otherwise.</returns>
        bool UpdateProductPreset(string presetValue, PowerDevice powerDevice, BusDevice busDevice, ActivationProcessor proc, bool isLoad = false, string oldPresetValue = null);


        /// <summary>
        /// Helper that allows entered parameter to fit for core value model
        /// </summary>
        /// <param name="selectedParam">The parameter to update on core model</param>
        /// <returns>value to update in core model</returns>
        string valueToCoreFromParam(ProductParameters selectedParam);
    }
}
