/*
 * Shows one page of settings from the shared Form1.config in the grid at a time, and redraws that
 * page when an edit changes which rows it should hold. DrawCat clears the grid, stores the page
 * number, copies the current list-valued settings into the old* fields and appends rows with
 * numeric ids. Those ids drive the rest of the class: OnDisplayedValuesNeeded maps them to choice
 * arrays, OnPropertyChanged compares new values with the copies and calls DrawCat again, and
 * HandleClick acts on id 43 and then redraws. Initialize must run before the language page or
 * Localize, because it fills the culture and keyboard arrays.
 */
using Selsatia.Common.L10N;
using Selsatia.QC.Config.Xml;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;
using static quad_client_config_editor.Form1;

namespace quad_client_config_editor
{


	public class CMyPropertyGrid : VisualHint.SmartPropertyGrid.PropertyGrid
	{
		/// <summary>
		/// Page last drawn. It starts at -1, which matches no case in DrawCat, so a RefreshCat
		/// before any DrawCat only clears the grid.
		/// </summary>
		private int cat = -1;
		PropertyEnumerator catEnum;
		PropertyEnumerator propEnum;

		/// <summary>
		/// Choices for the display profile row (id 71). A null selection or a profile whose ID is 0
		/// makes DrawCat add the manual size and design rows.
		/// </summary>
		public static readonly DisplayProfileItem[] DisplayProfiles = new DisplayProfileItem[]
		{
			new DisplayProfileItem(DisplayProfile.None, 4, 1366, 2),
			new DisplayProfileItem(DisplayProfile.C19_1, 4, 1366, 2),
			new DisplayProfileItem(DisplayProfile.C19_2, 4, 1366, 2),
			new DisplayProfileItem(DisplayProfile.C9_1, 2, 800, 2),
			new DisplayProfileItem(DisplayProfile.C9_2, 2, 1024, 1)
		};
		/// <summary>
		/// Choices for the fullscreen row (id 4). Only ID 0 makes DrawCat add the width, height,
		/// centering and border rows.
		/// </summary>
		public static readonly PropertyListItem[] ScreenItems = new PropertyListItem[]
		{
			new PropertyListItem(0, "#grid.size_no_fullscreen"),
			new PropertyListItem(1, "#grid.fullscreen1"),
			new PropertyListItem(2, "#grid.fullscreen2")
		};
		/// <summary>
		/// Choices for the centering row (id 7). ID 0 adds the explicit top and left rows.
		/// </summary>
		public static readonly PropertyListItem[] CenterItems = new PropertyListItem[]
		{
			new PropertyListItem(0, "#grid.size_no_center"),
			new PropertyListItem(1, "#grid.size_yes_center")
		};
		/// <summary>
		/// Choices for the design row (id 32). The IDs 2 and 4 are the stored values, not positions
		/// in the array.
		/// </summary>
		public static readonly PropertyListItem[] DesignItems = new PropertyListItem[]
		{
			new PropertyListItem(2, "#grid.design_2"),
			new PropertyListItem(4, "#grid.design_4")
		};

		/// <summary>
		/// Stays null until Initialize runs. The language rows (ids 22 to 24) and Localize depend
		/// on it.
		/// </summary>
		private CultureItem[] cultureItems;
		private KeyboardItem[] keyboardItems;
		/// <summary>
		/// Snapshots taken when DrawCat builds page 1 or 2. OnPropertyChanged compares against them
		/// to decide whether a redraw is needed, and they are set only when their page is drawn.
		/// </summary>
		private CultureItem oldCultureItem;
		private KeyboardItem oldKeyboard1Item;
		private KeyboardItem oldKeyboard2Item;
		private DisplayProfileItem oldDisplayProfile;
		private PropertyListItem old_size_center;
		private PropertyListItem old_size_fullscreen;

		internal static readonly Color BackgroundColorRed = Color.FromArgb(225, 0, 0);
		internal static readonly Color BackgroundColorYellow = Color.FromArgb(230, 197, 2);
		internal static readonly Color BackgroundColorGreen = Color.FromArgb(0, 190, 0);
		internal static readonly Color BackgroundColorBlue = Color.FromArgb(30, 171, 224);

		public void Initialize()
		{
			NavigationKeyMode = NavigationKeyModes.ArrowKeys;
			// Initialize some components
			CultureItem.Translate = new Func<string, string>(CTranslate.translate);
			cultureItems = CultureItem.GetAvailableCultureItems(false);
			keyboardItems = KeyboardItem.GetAvailableKeyboardItems();
		}

		/// <summary>
		/// Rebuilds the grid for one page, and any value outside 0 to 5 leaves it empty. The row
		/// ids given here must stay in step with the switches in OnDisplayedValuesNeeded,
		/// OnPropertyChanged, HandleClick and the FindProperty(15) lookup.
		/// </summary>
		public void DrawCat(int cat)
		{
			this.cat = cat;
			// Clearing first is what keeps a redraw from duplicating rows.
			Clear();
			CommentsVisibility = true;
			// Reset so that a page which appends nothing leaves no stale row references behind.
			propEnum = null;
			catEnum = null;
			switch (cat)
			{
				case 0:
					catEnum = AppendRootCategory(1, CTranslate.translate("#grid.caption.homeserver"));
					propEnum = AppendProperty(catEnum, 12, CTranslate.translate("#grid.homeserver_ip.caption"), Form1.config, nameof(Form1.config.homeserver_ip), CTranslate.translate("#grid.homeserver_ip.comment"));
					// When Form1.starter is set, the server address and port are shown but cannot
					// be edited.
					if (Form1.starter)
					{
						EnableProperty(propEnum, false);
					}
					propEnum = AppendProperty(catEnum, 13, CTranslate.translate("#grid.homeserver_port.caption"), Form1.config, nameof(Form1.config.homeserver_port), CTranslate.translate("#grid.homeserver_port.comment"));
					if (Form1.starter)
					{
						EnableProperty(propEnum, false);
					}
					propEnum = AppendProperty(catEnum, 14, CTranslate.translate("#grid.login_user.caption"), Form1.config, nameof(Form1.config.login_user), CTranslate.translate("#grid.login_user.comment"));

					// The list of allowed special characters is passed as the format argument to
					// the translated comment text.
					propEnum = AppendProperty(catEnum, 15, CTranslate.translate("#grid.login_pw.caption"), Form1.config, nameof(Form1.config.login_pw), string.Format(CTranslate.translate("#grid.login_pw.comment"), ", . ; : + - _ ! ? & % $ # ( ) [ ] < > @ ="));
					propEnum.Property.Tag = true;
					// Applies masked or plain editing to the new row according to
					// PlainTextPassword.
					TogglePasswordFieldMasked(propEnum);
					break;

				case 1:
					catEnum = AppendRootCategory(1, CTranslate.translate("#grid.caption.lang"));
					// Taken before the row exists, so that OnPropertyChanged can tell a real
					// change from a re-selection of the same culture.
					oldCultureItem = Form1.config.CultureItem;
					propEnum = AppendProperty(catEnum, 22, CTranslate.translate("#grid.culture.caption"), Form1.config, nameof(Form1.config.CultureItem), CTranslate.translate("#grid.culture.comment"));
					propEnum.Property.Feel = GetRegisteredFeel("list");
					oldKeyboard1Item = Form1.config.Keyboard1Item;
					propEnum = AppendProperty(catEnum, 23, CTranslate.translate("#grid.keyboard_lang_1.caption"), Form1.config, nameof(Form1.config.Keyboard1Item), CTranslate.translate("#grid.keyboard_lang_1.comment"));
					propEnum.Property.Feel = GetRegisteredFeel("list");
					oldKeyboard2Item = Form1.config.Keyboard2Item;
					propEnum = AppendProperty(catEnum, 24, CTranslate.translate("#grid.keyboard_lang_2.caption"), Form1.config, nameof(Form1.config.Keyboard2Item), CTranslate.translate("#grid.keyboard_lang_2.comment"));
					propEnum.Property.Feel = GetRegisteredFeel("list");
					break;

				case 2:
					catEnum = AppendRootCategory(1, CTranslate.translate("#grid.caption.displayProfile"));
					oldDisplayProfile = Form1.config.DisplayProfileItem;
					propEnum = AppendProperty(catEnum, 71, CTranslate.translate("#grid.displayProfile.caption"), Form1.config, nameof(Form1.config.DisplayProfileItem), CTranslate.translate("#grid.displayProfile.comment"));
					propEnum.Property.Feel = GetRegisteredFeel("list");
					// The size and design categories appear only when no profile is chosen or the
					// chosen profile has ID 0. Any other profile shows just the profile row.
					if (Form1.config.DisplayProfileItem == null || Form1.config.DisplayProfileItem.ID == 0)
					{
						catEnum = AppendRootCategory(2, CTranslate.translate("#grid.caption.size"));
						propEnum = AppendProperty(catEnum, 4, CTranslate.translate("#grid.size_fullscreen.caption"), Form1.config, nameof(Form1.config.size_fullscreen), CTranslate.translate("#grid.size_fullscreen.comment"));
						propEnum.Property.Feel = GetRegisteredFeel("list");
						// Both values are copied here even when the centering row is left out,
						// because case 4/7 of OnPropertyChanged compares both.
						old_size_fullscreen = Form1.config.size_fullscreen;
						old_size_center = Form1.config.size_center;
						// Fullscreen ID 0 shows the windowed geometry rows. IDs 1 and 2 skip them,
						// including the border row.
						if (Form1.config.size_fullscreen == null || Form1.config.size_fullscreen.ID == 0)
						{
							AppendProperty(catEnum, 2, CTranslate.translate("#grid.size_width.caption"), Form1.config, nameof(Form1.config.size_width), CTranslate.translate("#grid.size_width.comment"));
							AppendProperty(catEnum, 3, CTranslate.translate("#grid.size_height.caption"), Form1.config, nameof(Form1.config.size_height), CTranslate.translate("#grid.size_height.comment"));
							propEnum = AppendProperty(catEnum, 7, CTranslate.translate("#grid.size_center.caption"), Form1.config, nameof(Form1.config.size_center), CTranslate.translate("#grid.size_center.comment"));
							propEnum.Property.Feel = GetRegisteredFeel("list");
							// Centering ID 0 needs explicit top and left coordinates. ID 1 omits
							// them.
							if (Form1.config.size_center == null || Form1.config.size_center.ID == 0)
							{
								AppendProperty(catEnum, 5, CTranslate.translate("#grid.size_top.caption"), Form1.config, nameof(Form1.config.size_top), CTranslate.translate("#grid.size_top.comment"));
								AppendProperty(catEnum, 6, CTranslate.translate("#grid.size_left.caption"), Form1.config, nameof(Form1.config.size_left), CTranslate.translate("#grid.size_left.comment"));
							}
							propEnum = AppendProperty(catEnum, 8, CTranslate.translate("#grid.design_border.caption"), Form1.config, nameof(Form1.config.design_border), CTranslate.translate("#grid.design_border.comment"));
							propEnum.Property.Feel = GetRegisteredFeel("checkbox");
							propEnum.Property.Look = new PropertyCheckboxLook();
						}
						// The design category depends only on the profile test, not on the
						// fullscreen choice.
						catEnum = AppendRootCategory(3, CTranslate.translate("#grid.caption.design"));
						propEnum = AppendProperty(catEnum, 32, CTranslate.translate("#grid.design_key.caption"), Form1.config, nameof(Form1.config.design_key), CTranslate.translate("#grid.design_key.comment"));
						propEnum.Property.Feel = GetRegisteredFeel("list");
					}
					break;

				case 3:
					catEnum = AppendRootCategory(1, CTranslate.translate("#grid.caption.graphic"));
					AppendProperty(catEnum, 42, CTranslate.translate("#grid.images_scale.caption"), Form1.config, nameof(Form1.config.images_scale), CTranslate.translate("#grid.images_scale.comment"));
					propEnum = AppendProperty(catEnum, 43, CTranslate.translate("#grid.images_dir.caption"), Form1.config, nameof(Form1.config.images_dir), CTranslate.translate("#grid.images_dir.comment"));
					// The edit button on this row is answered by case 43 of HandleClick, which
					// opens a folder dialog.
					propEnum.Property.Feel = GetRegisteredFeel("editbutton");
					AppendProperty(catEnum, 44, CTranslate.translate("#grid.cameras_scale.caption"), Form1.config, nameof(Form1.config.cameras_scale), CTranslate.translate("#grid.cameras_scale.comment"));
					break;

				case 4:
					catEnum = AppendRootCategory(1, CTranslate.translate("#grid.caption.system"));
					AppendProperty(catEnum, 54, CTranslate.translate("#grid.splash_duration.caption"), Form1.config, nameof(Form1.config.splash_duration), CTranslate.translate("#grid.splash_duration.comment"));
					AppendProperty(catEnum, 55, CTranslate.translate("#grid.clean_duration.caption"), Form1.config, nameof(Form1.config.clean_duration), CTranslate.translate("#grid.clean_duration.comment"));
					break;

				case 5:
					catEnum = AppendRootCategory(1, CTranslate.translate("#grid.caption.misc"));
					AppendProperty(catEnum, 62, CTranslate.translate("#grid.logging_error.caption"), Form1.config, nameof(Form1.config.logging_error), CTranslate.translate("#grid.logging_error.comment"));
					AppendProperty(catEnum, 63, CTranslate.translate("#grid.logging_info.caption"), Form1.config, nameof(Form1.config.logging_info), CTranslate.translate("#grid.logging_info.comment"));
					break;
			}
		}

		/// <summary>
		/// Switches the password row (id 15) between masked and plain editing according to
		/// Form1.config.PlainTextPassword. Without an argument it finds the row by id.
		/// </summary>
		internal void TogglePasswordFieldMasked(PropertyEnumerator propertyEnumerator = null)
		{
			// get the property enumerator for the password field
			PropertyEnumerator propEnum = (propertyEnumerator ?? FindProperty(15));

			if (propEnum.Property != null)
			{
				if (!Form1.config.PlainTextPassword)
				{
					// mask the password
					propEnum.Property.Feel = GetRegisteredFeel("editpwd");
					propEnum.Property.Look = new PropertyPasswordLook();
				}
				else
				{
					// we remove it, makes it visible
					propEnum.Property.Feel = GetRegisteredFeel("edit");
					// Clearing Look returns the row to the grid's default text display.
					propEnum.Property.Look = null;
				}

				// to refresh, we force the selection of the categorie
				SelectProperty(propEnum.Parent);
				// and the selection of the visible interaction control
				SelectAndFocusProperty(propEnum, false);
			}
		}

		/// <summary>
		/// Handles edit-button clicks by row id, and only id 43 has an action. The page is redrawn
		/// in every case so a chosen folder appears at once, and the method always returns true.
		/// </summary>
		public bool HandleClick(PropertyButtonClickedEventArgs args)
		{
			int psid = args.PropertyEnum.Property.Id;
			switch (psid)
			{
				case 43:
					{
						FolderBrowserDialog fbd = new FolderBrowserDialog
						{
							SelectedPath = Form1.config.images_dir
						};
						if (fbd.ShowDialog() == DialogResult.OK)
						{
							Form1.config.images_dir = fbd.SelectedPath;
						}
						// The dialog is disposed whether the user confirmed or cancelled.
						fbd.Dispose();
					}
					break;
			}
			RefreshCat();
			return true;
		}

		public void RefreshCat()
		{
			// Redraws the page stored by the last DrawCat, which also refreshes the old*
			// snapshots.
			DrawCat(cat);
		}

		/// <summary>
		/// Sorts both choice arrays in place by their own ordering; keyboardItems is sorted through
		/// the CultureItem ordering. Initialize must run first, since the arrays are null before
		/// then.
		/// </summary>
		internal void Localize()
		{
			Array.Sort(cultureItems);
			Array.Sort<CultureItem>(keyboardItems);
		}

		/// <summary>
		/// Supplies the choice list for each list row by id. Other ids leave args as they came
		/// before base handling.
		/// </summary>
		protected override void OnDisplayedValuesNeeded(DisplayedValuesNeededEventArgs args)
		{
			int psid = args.PropertyEnum.Property.Id;
			switch (psid)
			{
				case 4:
					args.DisplayedValues = ScreenItems;
					break;
				case 7:
					args.DisplayedValues = CenterItems;
					break;
				case 22:
					args.DisplayedValues = cultureItems;
					break;
				case 23:
				case 24:
					args.DisplayedValues = keyboardItems;
					break;
				case 32:
					args.DisplayedValues = DesignItems;
					break;
				case 71:
					args.DisplayedValues = DisplayProfiles;
					break;
			}
			base.OnDisplayedValuesNeeded(args);
		}

		/// <summary>
		/// A redraw happens only when the value differs from the snapshot, since DrawCat rebuilds
		/// every row on the page. Base handling runs after any redraw.
		/// </summary>
		protected override void OnPropertyChanged(PropertyChangedEventArgs args)
		{
			int psid = args.PropertyEnum.Property.Id;
			switch (psid)
			{
				case 4: case 7:
					// object.Equals is used so that null settings compare without throwing.
					if (!object.Equals(old_size_fullscreen, Form1.config.size_fullscreen) || !object.Equals(old_size_center, Form1.config.size_center))
					{
						DrawCat(2);
					}
					break;
				case 22:
					if (!oldCultureItem.Equals(Form1.config.CultureItem))
					{
						// A new culture also sets the first keyboard to the one matching that
						// culture's keyboard. This is done before the redraw so the row shows it.
						Form1.config.Keyboard1Item = keyboardItems.ConvertFromKeyboard(Form1.config.CultureItem.Keyboard);
						DrawCat(1);
					}
					break;
				case 23:
					if (!oldKeyboard1Item.Equals(Form1.config.Keyboard1Item))
					{
						DrawCat(1);
					}
					break;
				case 24:
					if (!oldKeyboard2Item.Equals(Form1.config.Keyboard2Item))
					{
						DrawCat(1);
					}
					break;
				case 71:
					if (!object.Equals(oldDisplayProfile, Form1.config.DisplayProfileItem))
					{
						DrawCat(2);
					}
					break;
			}
			base.OnPropertyChanged(args);
		}
	}

	/// <summary>
	/// Converter that returns an empty string for any value, both to and from, whatever the culture
	/// or target type.
	/// </summary>
	class CustomBooleanConverter : BooleanConverter
	{
		override public object ConvertTo(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture,
			object value,
			Type destType)
		{
			return string.Empty;
		}
		override public object ConvertFrom(ITypeDescriptorContext context,
			System.Globalization.CultureInfo culture, object value)
		{
			return string.Empty;
		}
	}
}
