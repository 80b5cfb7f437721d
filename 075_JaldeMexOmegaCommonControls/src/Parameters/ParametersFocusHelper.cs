/*
 * Keeps a static list of loaded parameter controls and the bus parameter id of the last one that
 * got focus, so focus can return to that parameter after its controls are rebuilt. Controls join
 * on load and leave on unload. RestoreFocus must run after the new controls have loaded, and it
 * focuses the first registered match.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.Common.Controls.Parameters
{
	public class ParametersFocusHelper
	{
		private static readonly List<Control> _instances = new List<Control>( );
		private static int? _focusedParameterId = null;

		public static void Init()
		{
			// Only the list is cleared; the remembered id survives for the next RestoreFocus.
			_instances.Clear( );
		}

		public static void AddControl(Control control)
		{
			control.GotFocus += ParameterControl_GotFocus;
			_instances.Add(control);
		}

		public static void RemoveControl(Control control)
		{
			control.GotFocus -= ParameterControl_GotFocus;
			_instances.Remove(control);
		}

		private static void ParameterControl_GotFocus(object sender, RoutedEventArgs e)
		{
			var control = sender as Control;
			var parameter = control.DataContext as ProductParameters;
			if (parameter != null)
			{
				_focusedParameterId = parameter.BusParamLoad.Id;
			}
		}

		public static void RestoreFocus()
		{
			if (!_focusedParameterId.HasValue)
			{
				return;
			}

			foreach (var control in _instances)
			{
				var parameter = control.DataContext as ProductParameters;
				if (parameter != null && 
					parameter.BusParamLoad.Id == _focusedParameterId)
				{
					control.Focus( );
					break;
				}
			}
		}
	}
}
