/*
 * Groups the parameter sections of one product page, together with a selected section, a preset
 * and an enabled flag that all raise change notifications. Pages sort by Order.
 */
using System.Collections.ObjectModel;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Common.Controls.Parameters
{
	public class ProductAdvancedParameters : NotifyPropertyChangedBase, System.IComparable
	{
		private readonly ObservableCollection<ParameterSection> sections;
		private ParameterSection selectedSection;
		private ComboInput preset;
		private bool isParamsEnabled;

		public ObservableCollection<ParameterSection> Sections => sections;

		public ParameterSection SelectedSection
		{
			get => selectedSection;
			set
			{
				if (selectedSection != value)
				{
					selectedSection = value;
					// Handlers of the SelectedSection notification can read ChangingSelection to
					// tell the change is still being broadcast; it is reset right afterwards.
					ChangingSelection = true;
					OnPropertyChanged("SelectedSection");
					ChangingSelection = false;
				}
			}
		}

		public ComboInput Preset
		{
			get => preset;
			set
			{
				if (preset != value)
				{
					preset = value;
					OnPropertyChanged("Preset");
				}
			}
		}

		public bool IsParamsEnabled
		{
			get => isParamsEnabled;
			set
			{
				if (isParamsEnabled != value)
				{
					isParamsEnabled = value;
					OnPropertyChanged("IsParamsEnabled");
				}
			}
		}

		public int Order { get; set; }

		public bool ChangingSelection { get; set; }

		public ProductAdvancedParameters()
		{
			sections = new ObservableCollection<ParameterSection>( );
		}

		public int CompareTo(object obj)
		{
			if (obj == null) return 1;

			var otherPage = obj as ProductAdvancedParameters;
			if (otherPage != null)
				return Order.CompareTo(otherPage.Order);
			// Objects of any other type sort after this page.
			return 1;
		}
	}
}
