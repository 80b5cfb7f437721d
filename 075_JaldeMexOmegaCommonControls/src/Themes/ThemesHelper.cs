/*
 * Makes shared styles and value converters available to every XAML file by adding resource
 * dictionaries and converter instances to the application's resource collection.
 * InitializeResources merges the theme dictionaries first, then registers the converters, then
 * merges the design-control style dictionaries. Because WPF searches merged dictionaries from last
 * to first, a dictionary merged later wins when two dictionaries define the same key. Every
 * addition can be repeated safely: a dictionary whose Source URI is already merged is skipped, and
 * so is a converter whose type name is already a key. Every method except IsInDesignTime needs
 * Application.Current to exist.
 */
using NLog;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using FontFamily = System.Windows.Media.FontFamily;

namespace JaldeMex.Omega.Common.Controls.Themes
{
	public static class ThemesHelper
	{
		private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Evaluated once, when the class is first used, by asking a fresh DependencyObject whether
		/// it sits in a designer. Within this class it is only read afterwards.
		/// </summary>
		private static bool _isInDesigneTime = DesignerProperties.GetIsInDesignMode(new DependencyObject());

		public static bool IsInDesignTime
		{
			get { return _isInDesigneTime; }
		}
        
		/// <summary>
		/// Converters are registered before the design-control style dictionaries are merged. Any
		/// StaticResource reference to a converter key inside those dictionaries therefore resolves
		/// while they load. Calling this method a second time merges nothing new, because every URI
		/// is already present.
		/// </summary>
		public static void InitializeResources()
		{
            _logger.Info("InitializeResources()");
            
			// Load resource dictionaries
			AddResourceDictionary("/JaldeMex.Theme;component/Themes/secolorresources.xaml");
			AddResourceDictionary("/JaldeMex.Theme;component/Themes/seshaperesources.xaml");
			AddResourceDictionary("/JaldeMex.Theme;component/Themes/secontrolresources.xaml");

			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/FormStyle.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/BorderStyle.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/ButtonsControlsStyle.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/MenuStyle.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/ExpanderControlsStyle.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/ScrollBarControlsStyle.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/Datagrid.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/CatalogStyle.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/Colors.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/TabControlStyle.xaml");

			// Initialize application default converters
			InitializeConverters();

			///
			/// Load UI Design Resource Styles
			///
			AddResourceDictionary("/JaldeMex.jalneTix.UI.Design;component/Controls/ProductChannelControlStyles.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.UI.Design;component/Controls/ProductControlStyles.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.UI.Design;component/Controls/ZoneStyles.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Catalog/DraggableProductControlStyles.xaml");

			_logger.Info("InitializeResources() done");
		}

        /// <summary>
        /// Uses absolute pack URIs for the BrandIdentity assembly. If this runs after
        /// InitializeResources, these dictionaries are merged later, so their keys override
        /// same-key resources from the earlier theme dictionaries.
        /// </summary>
        public static void InitializeResourcesBrandIdentity ()
        {            
            AddResourceDictionary("pack://application:,,,/BrandIdentity;component/Themes/Resources.xaml");
            AddResourceDictionary("pack://application:,,,/BrandIdentity;component/Themes/ColorPalette.xaml");
            AddResourceDictionary("pack://application:,,,/BrandIdentity;component/Themes/TabControlBase.xaml");
            AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/BrandIdentityStyle.xaml");
        }

		/// <summary>
		/// Initializes the Theme for Wpf Toolkit controls
		/// </summary>
		private static void InitializeTheme()
		{
			AddResourceDictionary("/JaldeMex.Theme;component/Themes/secolorresources.xaml");
			AddResourceDictionary("/JaldeMex.Theme;component/Themes/seshaperesources.xaml");
			AddResourceDictionary("/JaldeMex.Theme;component/Themes/secontrolresources.xaml");

			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/FormStyle.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/BorderStyle.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/ButtonsControlsStyle.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/MenuStyle.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/ExpanderControlsStyle.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/ScrollBarControlsStyle.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/Datagrid.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/CatalogStyle.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/Colors.xaml");
			AddResourceDictionary("/JaldeMex.jalneTix.Common.Controls;component/Themes/TabControlStyle.xaml");
		}

		/// <summary>
		/// Each converter's key is its class name, so XAML refers to it as, for example,
		/// StaticResource BooleanToVisibilityConverter. The compiler picks the IValueConverter or
		/// IMultiValueConverter overload from each instance's static type.
		/// </summary>
		private static void InitializeConverters()
		{
			AddConverter(new Toolkit.NotNullConverter());
			AddConverter(new Converters.BoolToVisibilityConverter());
			AddConverter(new Converters.VisibilityByNullConverter());
            AddConverter(new Converters.BoolToVisibilityCollapsedConverter());
            AddConverter(new BooleanToVisibilityConverter());
			AddConverter(new Converters.InverseBooleanConverter());
			AddConverter(new Converters.InverseBooleanToVisibilityConverter());
			AddConverter(new Converters.InverseNullToVisibilityConverter());
			AddConverter(new Converters.NullToVisibilityConverter());
			AddConverter(new Converters.ProgressColorConverter());
			AddConverter(new Converters.ByteArrayToBitmapImageConverter());
			AddConverter(new Converters.ByteArrayToBitmapImageColorConverter());
			AddConverter(new Converters.EmptyListVisibilityConverter());
			AddConverter(new Converters.EmptyOrNullStringToVisibilityConverter());
			AddConverter(new Converters.IndentedParameterThicknessConverter());
			AddConverter(new Converters.InvertBooleanConverter());
			AddConverter(new Converters.SingleElementListToVisibilityConverter());
			AddConverter(new Converters.ExistingKeyConverter());
            AddConverter(new Converters.ExistingKeyConverterBis());
            AddConverter(new Converters.SEOpacityConverter());
            AddConverter(new Converters.MenuButtonToBooleanConverter());
            AddConverter(new Converters.InverseExistingKeyConverter());
            AddConverter(new Converters.ModeToBooleanConverter());
            AddConverter(new Converters.ModeToVisibilityConverter());
            AddConverter(new Converters.ExpanderToBooleanConverter());
            AddConverter(new Converters.ListCountToBoolConverter());
            AddConverter(new Converters.BitmapToImageSourceConverter());
            AddConverter(new Converters.DisconnectedItemConverter());
            AddConverter(new Converters.IntToVisibilityConverter());
            AddConverter(new Converters.DataTypeConverter());
            AddConverter(new Converters.VisibilityByNullComparisonConverter());
            AddConverter(new Converters.SelectedLineOrSegmentToVisibilityConverter());
            AddConverter(new Converters.EnumDescriptionConverter());
            AddConverter(new Converters.VisibilityByStringEqualityConverter());
            AddConverter(new Converters.TaskTabItemWidthMultiValueConverter());
            AddConverter(new Converters.EnumMatchToBooleanConverter());
            AddConverter(new Converters.WhiteSpaceOrNullStringToVisibilityConverter());
            AddConverter(new Converters.KeyExistsConverter());
            AddConverter(new Converters.DialogButtonItemConverter());
            AddConverter(new Converters.ZoomLogarithmicConverter());
            AddConverter(new Converters.CropTextConverter());
            AddConverter(new Converters.IEEE802MacAddressConverter());
		}

		private static void AddConverter(IValueConverter converter)
		{
			// The key is the runtime type's simple name, without its namespace. Two converter
			// classes with the same name in different namespaces therefore share one key, and only
			// the first one registered is kept.
			var key = converter.GetType().Name;
			// The message is logged even when the key already exists and nothing is added.
			_logger.Info("Adding value converter: " + key);

			// The first registration wins, so calling InitializeConverters again never replaces an
			// instance that is already registered.
			if (!Application.Current.Resources.Contains(key))
				Application.Current.Resources.Add(key, converter);
		}

		private static void AddConverter(IMultiValueConverter converter)
		{
			// Keyed and de-duplicated in the same way as single-value converters, so the two kinds
			// share one key space.
			var key = converter.GetType().Name;
			_logger.Info("Adding multi value converter: " + key);

			if (!Application.Current.Resources.Contains(key))
				Application.Current.Resources.Add(key, converter);
		}

		/// <summary>
		/// Adds the dictionary to Application.Current.Resources.MergedDictionaries unless one with
		/// an equal Source is already there. Any exception, for example from a missing or malformed
		/// XAML file, reaches the caller.
		/// </summary>
		private static void AddResourceDictionary(string uriString)
		{
			try
			{
				var uri = new Uri(uriString, UriKind.RelativeOrAbsolute);

				Collection<ResourceDictionary> dictionaries = Application.Current.Resources.MergedDictionaries;
				// Uri equality compares the URI as written. A relative form and a pack form that
				// point to the same file are therefore seen as different, and both would be
				// merged.
				var existingDictionary = dictionaries.FirstOrDefault(x => x.Source == uri);

				if (existingDictionary == null)
				{
					// Setting Source loads and parses the XAML right away. A bad path throws here,
					// before anything is added to the collection.
					var newDictionary = new ResourceDictionary {Source = uri};
					dictionaries.Add(newDictionary);
				}
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
