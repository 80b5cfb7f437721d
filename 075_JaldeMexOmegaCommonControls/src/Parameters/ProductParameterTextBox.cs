/*
 * A text box that, on losing focus with changed text, raises a bubbling SaveValue event carrying
 * its ProductParameters so an ancestor can store the value. It also registers with
 * ParametersFocusHelper while loaded.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.Common.Controls.Parameters
{
	public class SaveValueEventArgs : RoutedEventArgs
	{
		public SaveValueEventArgs(RoutedEvent routedEvent, ProductParameters parameters)
			: base(routedEvent)
		{
			Parameters = parameters;
		}

		public ProductParameters Parameters { get; set; }
	}

	public class ParameterTextBox : TextBox
	{
		private string _text;
		private ProductParameters _parameters;

		public static readonly RoutedEvent SaveValueEvent = EventManager.RegisterRoutedEvent("SaveValue", RoutingStrategy.Bubble, typeof(System.EventHandler<SaveValueEventArgs>), typeof(ParameterTextBox));

		public event RoutedEventHandler SaveValue
		{
			add { AddHandler(SaveValueEvent, value);  }
			remove { RemoveHandler(SaveValueEvent, value); }
		}

		public ParameterTextBox()
			: base()
		{
			Loaded += ParameterTextBox_Loaded;
			Unloaded += ParameterTextBox_Unloaded;
			DataContextChanged += ParameterTextBox_DataContextChanged;
		}

		private void ParameterTextBox_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			_text = Text;
			_parameters = e.NewValue as ProductParameters;
		}

		/// <summary>
		/// Applying a template captures the starting text and the bound parameter. The LostFocus
		/// handler is detached with the old template and attached with the new one, so it is never
		/// subscribed twice.
		/// </summary>
		protected override void OnTemplateChanged(ControlTemplate oldTemplate, ControlTemplate newTemplate)
		{
			base.OnTemplateChanged(oldTemplate, newTemplate);

			if (oldTemplate != null)
				LostFocus -= OnLostFocus;
			if (newTemplate != null)
			{
				LostFocus += OnLostFocus;

				_text = Text;
				_parameters = DataContext as ProductParameters;
			}
		}

		private void ParameterTextBox_Loaded(object sender, RoutedEventArgs e)
		{
			ParametersFocusHelper.AddControl(this);
		}

		private void ParameterTextBox_Unloaded(object sender, RoutedEventArgs e)
		{
			ParametersFocusHelper.RemoveControl(this);
		}

		private void OnLostFocus(object sender, RoutedEventArgs e)
		{
			// A text input with validation errors is never saved. _text keeps its old value in
			// that case, so the edit is saved on a later focus loss once it is valid.
			var textInput = _parameters.InputParam as TextInput;
			if (textInput != null && textInput.HasErrors)
				return;

			if (_text != Text)
			{
				_text = Text;
				RaiseEvent(new SaveValueEventArgs(SaveValueEvent, _parameters));
			}
		}
	}
}
