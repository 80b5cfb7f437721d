/*
 * Decides whether a bus function has been adapted to a load, and gives the preset id to use when a
 * channel's function is adapted to a new load or reset. Only a function on a device whose catalog
 * product id equals the Optimus switch constant is treated as adaptable. Every other device counts
 * as not adapted and resets to preset 0. Resetting an Optimus switch channel gets its default
 * preset by adapting the function to a short-lived 10A lighting load and then deleting that load.
 */
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Omega.UI.Panels.ActuatorCatalog;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Panels.Actuators
{
    /// <summary>
    /// Helper class to know if a device's channel has an adapted preset
    /// </summary>
    internal class AdaptedFunctionHelper
    {
        private const string OptimusSwitchId = "optimus.master.switch";
        private const string PowerLighting10A = "power.lighting10A";

        private enum DeviceType
        {
            NonAdaptable,
            OptimusSwitch,
        }

        /// <summary>
        /// A null function, a device that is not a BusDevice, or any other product id all give
        /// NonAdaptable.
        /// </summary>
        private static DeviceType GetDeviceType(BusFunction function)
        {
            if (!(function?.Device is BusDevice busDevice))
            {
                return DeviceType.NonAdaptable;
            }

            if (busDevice?.CatalogProduct?.ProductId == OptimusSwitchId)
            {
                return DeviceType.OptimusSwitch;
            }

            return DeviceType.NonAdaptable;
        }

        private static bool IsOptimusSwitchFunctionAdapted(BusFunction function)
        {
            // The pattern is not anchored, so any channel id that contains, for example,
            // "optimus.master.switch2" or "optimus.ext1.switch4" counts as not adapted. Any id
            // without such a part counts as adapted.
            const string regexNotAdapted = @"optimus\.(master|ext\d+)\.switch\d+";
            return !Regex.IsMatch(function.Channel.Id, regexNotAdapted);
        }

        private static int OptimusSwitchResetChannelToDefault(ChannelContainer channel, BusFunction originChannelFunction)
        {
            var domain = channel.ParentActuator.Panel.DomainPanel;

            // The temporary load exists only so AdaptFunctionToPowerDevice can compute a preset.
            // It is created in the channel's panel domain and deleted, with its children, once the
            // id has been read.
            var dummyLoad = DomainDesigner.CreatePowerDevice(
                domain,
                LibraryManager.PowerProducts.FirstOrDefault(l => l.Id == PowerLighting10A),
                name: "dummy");
            int presetId;
            try
            {
                presetId = PowerDesigner.AdaptFunctionToPowerDevice(originChannelFunction, dummyLoad).Id;
            }
            finally
            {
                DomainDesigner.DeleteDevice(domain, dummyLoad, deleteChildren: true);
            }

            return presetId;
        }

        #region public methods

        /// <summary>
        /// Checks if a function is adapted to an output device.
        /// </summary>
        /// <param name="function">The function to check.</param>
        /// <returns>True, if the function is adapted.</returns>
        public static bool IsFunctionAdapted(BusFunction function)
        {
            if (GetDeviceType(function) == DeviceType.OptimusSwitch)
            {
                return IsOptimusSwitchFunctionAdapted(function);
            }

            return false;
        }

        /// <summary>
        /// Checks if a function is adapted to a load
        /// </summary>
        /// <param name="originalChannel">the original channel</param>
        /// <param name="channel">the destination channel</param>
        /// <returns></returns>
        public static bool IsOriginalChannelIncompatible(ChannelContainer originalChannel, ChannelContainer channel)
        {
            if (channel.LoadAdded != null)
            {
                // When the destination channel has a load, any status other than Connectable for
                // the original function means incompatible.
                return PowerDesigner.IsConnectable(channel.LoadAdded.Load, originalChannel.Function) != PowerDevice.ConnectionStatus.Connectable;
            }

            // No load: Only CYTEZA functions that have adapted presets are incompatible
            return IsFunctionAdapted(originalChannel.Function);
        }

        /// <summary>
        /// Adapts original channel to new channel
        /// </summary>
        /// <param name="originalChannel">Original channel</param>
        /// <param name="channel">New channel</param>
        /// <returns>Id preset</returns>
        public static int? AdaptOriginalChannel(ChannelContainer originalChannel, ChannelContainer channel)
        {
            if (channel.LoadAdded != null)
            {
                // Any exception from adapting is swallowed and shows up only as a null result, so
                // callers must treat null as failure.
                try
                {
                    return PowerDesigner.AdaptFunctionToPowerDevice(originalChannel.Function, channel.LoadAdded.Load).Id;
                }
                catch
                {
                    // No message, not even MessageBox, simply do nothing
                }

                return null;
            }
            else
            {
                // Reset to default the device
                return ResetChannelToDefault(channel, originalChannel.Function);
            }
        }

        /// <summary>
        /// Resets the channel to default
        /// </summary>
        /// <param name="channel">The channel to reset to default</param>
        /// <param name="function">The function that the processing is based on</param>
        /// <returns>The default id</returns>
        public static int? ResetChannelToDefault(ChannelContainer channel, BusFunction function = null)
        {
            // A caller may pass another function, as AdaptOriginalChannel does with the original
            // channel's function. Otherwise the channel's own function decides the device type.
            if (function == null)
            {
                function = channel.Function;
            }

            switch (GetDeviceType(function))
            {
                case DeviceType.OptimusSwitch:
                    return OptimusSwitchResetChannelToDefault(channel, function);

                default:
                    return 0;
            }
        }
        #endregion
    }
}
