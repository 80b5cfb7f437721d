/*
 * Holds a named section of product parameters tied to its core Section, with an observable
 * parameter list and a sub-section flag. Sections sort by the core section's Order.
 */
using System.Collections.ObjectModel;
using Welsaria.Omega.Core.Library.Commons;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Common.Controls.Parameters
{
	public class ParameterSection : NotifyPropertyChangedBase, System.IComparable
	{
		private readonly ObservableCollection<ProductParameters> parameters;
		private bool isSubSection;

		public string Id { get; set; }
		public string Name { get; set; }
		public Section CoreSection { get; set; }
		public ObservableCollection<ProductParameters> Parameters => parameters;
		public bool IsSubSection
		{
			get => isSubSection;
			set
			{
				if (isSubSection != value)
				{
					isSubSection = value;
					OnPropertyChanged("IsSubSection");
				}
			}
		}

		public ParameterSection(string id, string name, Section coreSection, bool isSubSection = false)
		{
			Id = id;
			Name = name;
			CoreSection = coreSection;
			parameters = new ObservableCollection<ProductParameters>( );
			// This goes through the property, so a notification fires only when true is passed.
			IsSubSection = isSubSection;
		}

		public int CompareTo(object obj)
		{
			if (obj == null) return 1;

			var otherPage = obj as ParameterSection;
			if (otherPage != null)
				return CoreSection.Order.CompareTo(otherPage.CoreSection.Order);
			return 1;
		}
	}
}
