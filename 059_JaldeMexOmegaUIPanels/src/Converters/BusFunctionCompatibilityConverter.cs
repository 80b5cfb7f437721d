/*
 * Decides for a binding whether a bus function may be connected to a power device. It takes two
 * function-device pairs: an optional selected pair that can veto, and the current pair, which must
 * pass.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.UI.Panels.Converters
{
    /// <summary>
    /// Classe gérant la conversion d'une structure IList contenant des couples de BusFunction et de PowerDevice en booléen. En entrée sont donnés deux couples, la condition de sortie est que les deux couple puisse permetre de connecter la BusFunction de l'objet à connecter (ex : Actuateur) au PowerDevice-ci (ex : Disjoncteurs)
    /// </summary>
    public class BusFunctionCompatibilityConverter : IMultiValueConverter
    {
        #region Implémentation IMultiValueConverter

        /// <summary>
        /// values must hold at least four items, in this order: current function, current device,
        /// selected function, selected device. Entries of another type become null.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var currentBusFunction = values[0] as BusFunction;
            var currentPowerDevice = values[1] as PowerDevice;
            var selectedBusFunction = values[2] as BusFunction;
            var selectedPowerDevice = values[3] as PowerDevice;

            //dans le cas où l'on est dans la fenêtre de choix
            if (selectedBusFunction != null && selectedPowerDevice != null)
            {
                // NoPower counts as acceptable. Any status other than Connectable or NoPower on
                // the selected pair gives false, whatever the current pair is.
                var selectable = PowerDesigner.IsConnectable(selectedPowerDevice, selectedBusFunction, false);

                if (selectable != ConnectabilityStatus.Connectable && selectable != ConnectabilityStatus.NoPower)
                {
                    return false;
                }
            }

            // For example, with no selected pair, a current pair reporting NoPower gives true. A
            // missing current function or device always gives false.
            if (currentBusFunction != null && currentPowerDevice != null)
            {
                var currentConnectable = PowerDesigner.IsConnectable(currentPowerDevice, currentBusFunction, false);

                if (currentConnectable == ConnectabilityStatus.Connectable || currentConnectable == ConnectabilityStatus.NoPower)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// One-way only: a binding that writes back throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Implémentation IMultiValueConverter

    }
}
