/*
 * Loads shared popup layout from an XML element into static slots and gives each popup canvas that
 * layout to place and show itself. The static onBaseData reads the element's position, size,
 * background icon and error styling, then fills fixed-size arrays of field, list, button, checkbox
 * and click-area data keyed by child element names. Public read-only wrappers and the obsolete
 * single-slot properties expose those arrays. The constructor copies the static geometry into
 * per-instance fields, so onBaseData must run before popups are built; run then sizes, positions
 * and wires the canvas, after which show, hide and clear add, hide and remove it from the host
 * canvas.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using dalnetix.Core.Util;


namespace dalnetix
{
	/// <summary>
	/// A hidden Canvas that subclasses extend into concrete popups. All layout data is static and
	/// shared, while each instance holds only its own copy of position, size and background icon,
	/// plus its host canvas and input list.
	/// </summary>
	public class CAlphaPopupBase : Canvas, IPopupBase
	{
		/// <summary>
		/// The header and each default click area stay null until onBaseData meets the matching
		/// element (header, click_ok, click_esc, click_up, click_down), so callers must allow for
		/// null when the XML omits one.
		/// </summary>
		public static CAlphaPopupHeaderData _defaultHeaderData	{	get { return defaultHeaderData; } }
		public static CPopupClickAreaData _defaultClickOkData	{	get { return defaultClickOkData; } }
		public static CPopupClickAreaData _defaultClickEscData	{	get { return defaultClickEscData; } }
		public static CPopupClickAreaData _defaultClickUpData	{	get { return defaultClickUpData; } }
		public static CPopupClickAreaData _defaultClickDownData	{	get { return defaultClickDownData; } }
		
		/// <summary>
		/// Array.AsReadOnly wraps the backing array instead of copying it, so slots written later
		/// by onBaseData show through this collection without rebuilding it. Index i holds
		/// input_field_(i+1), and unconfigured slots read as null.
		/// </summary>
		public static ReadOnlyCollection<CAlphaPopupFieldData> InputFieldData		{	get { return readonlyInputFieldData; } }
		
		/// <summary>
		/// Index i holds input_field_button_(i+1), or null if that element was absent.
		/// </summary>
		public static ReadOnlyCollection<CPopupClickAreaData> FieldButtonData		{	get { return readonlyFieldButtonData; } }
		/// <summary>
		/// list_field_1 to list_field_5 fill indices 0 to 4. The small list has ten slots: slot 0
		/// comes from list_field_small, and slots 1 to 9 are filled only by more_list_field_small.
		/// </summary>
		public static ReadOnlyCollection<CAlphaPopupFieldData> ListFieldData		{	get { return readonlyListFieldData; } }
		public static ReadOnlyCollection<CAlphaPopupFieldData> ListFieldSmallData	{	get { return readonlyListFieldSmallData; } }
		
		/// <summary>
		/// Tables are indexed [row, column], with five rows for click fields and buttons and ten
		/// for small click fields. Column 0 is the left or first area and column 1 the right or
		/// second, so click_button_3_2 lands at [2,1].
		/// </summary>
		public static ReadOnlyTable<CPopupClickAreaData> ClickFieldData				{	get { return readonlyFieldData; } }
		public static ReadOnlyTable<CPopupClickAreaData> ClickFieldSmallData		{	get { return readonlyFieldSmallData;} } 
		public static ReadOnlyTable<CPopupClickAreaData> ClickButtonData			{	get { return readonlyButtonData; } }
		
		/// <summary>
		/// checkbox_N fills index N-1.
		/// </summary>
		public static ReadOnlyCollection<CPopupClickAreaData> CheckBoxData			{	get {	return readonlyCheckBoxData;	} }

		/// <summary>
		/// Each obsolete property forwards to one fixed slot of the matching collection or table,
		/// so it returns null when that slot was never configured.
		/// </summary>
		[Obsolete("use CAlphaPopupBase.InputFieldData[0]")]
		public static CAlphaPopupFieldData _defaultInputField1	{	get { return InputFieldData[0]; } }

 		[Obsolete("use CAlphaPopupBase.InputFieldData[1]")]
		public static CAlphaPopupFieldData _defaultInputField2	{	get { return InputFieldData[1]; } }

		[Obsolete("use CAlphaPopupBase.InputFieldData[2]")]
		public static CAlphaPopupFieldData _defaultInputField3	{	get { return InputFieldData[2]; } }

		[Obsolete("use CAlphaPopupBase.InputFieldData[3]")]
		public static CAlphaPopupFieldData _defaultInputField4	{	get { return InputFieldData[3]; } }

		[Obsolete("use CAlphaPopupBase.InputFieldData[4]")]
		public static CAlphaPopupFieldData _defaultInputField5	{	get { return InputFieldData[4]; } }
		
		[Obsolete("use CAlphaPopupBase.ClickFieldData[0,0]")]
		public static CPopupClickAreaData _defaultClickField1_left	{	get { return ClickFieldData[0,0]; } }

		[Obsolete("use CAlphaPopupBase.ClickFieldData[0,1]")]
		public static CPopupClickAreaData _defaultClickField1_right	{	get { return ClickFieldData[0,1]; } }

		[Obsolete("use CAlphaPopupBase.ClickFieldData[1,0]")]
		public static CPopupClickAreaData _defaultClickField2_left	{	get { return ClickFieldData[1,0]; } }
		
		[Obsolete("use CAlphaPopupBase.ClickFieldData[1,1]")]
		public static CPopupClickAreaData _defaultClickField2_right	{	get { return ClickFieldData[1,1]; } }

		[Obsolete("use CAlphaPopupBase.ClickFieldData[2,0]")]
		public static CPopupClickAreaData _defaultClickField3_left	{	get { return ClickFieldData[2,0]; } }

		[Obsolete("use CAlphaPopupBase.ClickFieldData[2,1]")]
		public static CPopupClickAreaData _defaultClickField3_right	{	get { return ClickFieldData[2,1]; } }

		[Obsolete("use CAlphaPopupBase.ClickFieldData[3,0]")]
		public static CPopupClickAreaData _defaultClickField4_left	{	get { return ClickFieldData[3,0]; } }

		[Obsolete("use CAlphaPopupBase.ClickFieldData[3,1]")]
		public static CPopupClickAreaData _defaultClickField4_right	{	get { return ClickFieldData[3,1]; } }

		[Obsolete("use CAlphaPopupBase.ClickFieldData[4,0]")]
		public static CPopupClickAreaData _defaultClickField5_left	{	get { return ClickFieldData[4,0]; } }

		[Obsolete("use CAlphaPopupBase.ClickFieldData[4,1]")]
		public static CPopupClickAreaData _defaultClickField5_right	{	get { return ClickFieldData[4,1]; } }
		
		[Obsolete("use CAlphaPopupBase.ClickButtonData[0,0]")]
		public static CPopupClickAreaData _defaultClickButton11	{	get { return ClickButtonData[0,0]; } }

		[Obsolete("use CAlphaPopupBase.ClickButtonData[0,1]")]
		public static CPopupClickAreaData _defaultClickButton12	{	get { return ClickButtonData[0,1]; } }

		[Obsolete("use CAlphaPopupBase.ClickButtonData[1,0]")]
		public static CPopupClickAreaData _defaultClickButton21	{	get { return ClickButtonData[1,0]; } }
		
		[Obsolete("use CAlphaPopupBase.ClickButtonData[1,1]")]
		public static CPopupClickAreaData _defaultClickButton22	{	get { return ClickButtonData[1,1]; } }

		[Obsolete("use CAlphaPopupBase.ClickButtonData[2,0]")]
		public static CPopupClickAreaData _defaultClickButton31	{	get { return ClickButtonData[2,0]; } }

		[Obsolete("use CAlphaPopupBase.ClickButtonData[2,1]")]
		public static CPopupClickAreaData _defaultClickButton32	{	get { return ClickButtonData[2,1]; } }

		[Obsolete("use CAlphaPopupBase.ClickButtonData[3,0]")]
		public static CPopupClickAreaData _defaultClickButton41	{	get { return ClickButtonData[3,0]; } }

 		[Obsolete("use CAlphaPopupBase.ClickButtonData[3,1]")]
		public static CPopupClickAreaData _defaultClickButton42	{	get { return ClickButtonData[3,1]; } }
		
		[Obsolete("use CAlphaPopupBase.ClickButtonData[4,0]")]
		public static CPopupClickAreaData _defaultClickButton51	{	get { return ClickButtonData[4,0]; } }

		[Obsolete("use CAlphaPopupBase.ClickButtonData[4,1]")]
		public static CPopupClickAreaData _defaultClickButton52	{	get { return ClickButtonData[4,1]; } }

		// INNER DEFINE
		private const byte FieldCount = 5;
		/// <summary>
		/// FieldCount sizes the five-row arrays filled by the names ending _1 to _5.
		/// FieldSmallCount must stay 10, because the more_list_field_small and
		/// more_click_field_small handlers write indices 0 through 9 directly.
		/// </summary>
		private const byte FieldSmallCount = 10;
		
		// DATA
		private static CAlphaPopupHeaderData defaultHeaderData;
		private static CPopupClickAreaData defaultClickOkData;
		private static CPopupClickAreaData defaultClickEscData;
		private static CPopupClickAreaData defaultClickUpData;
		private static CPopupClickAreaData defaultClickDownData;
		
		/// <summary>
		/// Shared geometry from the root element's top, left, width and height attributes, and
		/// baseTop already includes myVerticalOffset. The constructor copies these values, so a
		/// later load does not reach popups built earlier.
		/// </summary>
		private static int baseTop;
		private static int baseLeft;
		private static int baseWidth;
		private static int baseHeight;
		private static string baseBgIcon;
		/// <summary>
		/// Host canvas handed to run. show and hide leave the visual tree alone while it is null.
		/// </summary>
		protected Canvas displayCanvas;
		protected CAlphaInputList myInputList;
		/// <summary>
		/// Per-instance copies of the base geometry. A subclass may change them after construction,
		/// and run reads them to size and position the canvas and to build the background icon.
		/// </summary>
		protected int myTop;
		protected int myLeft;
		protected int myWidth;
		protected int myHeight;
		protected string myBgIcon;
		protected CIconVector bgIcon;
		
		/// <summary>
		/// Set only by onBaseData. The color stays null when the attribute is missing, and the
		/// margin falls back to 4 when it is missing or not an integer.
		/// </summary>
		protected internal static string ErrorBackgroundColor { get; private set; }
		protected internal static int ErrorBackgroundMargin { get; private set; }



		/// <summary>
		/// Static readonly fields initialize in declaration order, so these arrays must stay above
		/// the read-only wrappers below. Moving a wrapper above its array would hand
		/// Array.AsReadOnly a null and fail the type initializer.
		/// </summary>
		private static readonly CAlphaPopupFieldData[] inputFieldData = new CAlphaPopupFieldData[FieldCount];
		private static readonly CAlphaPopupFieldData[] listFieldData = new CAlphaPopupFieldData[FieldCount];
		private static readonly CAlphaPopupFieldData[] listFieldSmallData = new CAlphaPopupFieldData[FieldSmallCount];

		/// <summary>
		/// Column 0 holds the left or first area, column 1 the right or second.
		/// </summary>
		private static readonly CPopupClickAreaData[,] clickFieldData = new CPopupClickAreaData[FieldCount, 2];
		private static readonly CPopupClickAreaData[,] clickButtonData = new CPopupClickAreaData[FieldCount, 2];
		private static readonly CPopupClickAreaData[,] clickFieldSmallData = new CPopupClickAreaData[FieldSmallCount, 2];	
		
		private static readonly CPopupClickAreaData[] checkBoxData = new CPopupClickAreaData[FieldCount];
		private static readonly CPopupClickAreaData[] fieldButtonData = new CPopupClickAreaData[FieldCount];
		
		/// <summary>
		/// Views over the arrays above. readonly fixes only the wrapper reference; the slots
		/// themselves change as onBaseData writes into the arrays.
		/// </summary>
		private static readonly ReadOnlyCollection<CAlphaPopupFieldData> readonlyInputFieldData = Array.AsReadOnly(inputFieldData);
		private static readonly ReadOnlyCollection<CAlphaPopupFieldData> readonlyListFieldData = Array.AsReadOnly(listFieldData);
		private static readonly ReadOnlyCollection<CAlphaPopupFieldData> readonlyListFieldSmallData = Array.AsReadOnly(listFieldSmallData);

		private static readonly ReadOnlyTable<CPopupClickAreaData> readonlyFieldData = ReadOnlyTable<CPopupClickAreaData>.Create(clickFieldData);
		private static readonly ReadOnlyTable<CPopupClickAreaData> readonlyButtonData = ReadOnlyTable<CPopupClickAreaData>.Create(clickButtonData);
		private static readonly ReadOnlyTable<CPopupClickAreaData> readonlyFieldSmallData = ReadOnlyTable<CPopupClickAreaData>.Create(clickFieldSmallData);

		private static readonly ReadOnlyCollection<CPopupClickAreaData> readonlyCheckBoxData = Array.AsReadOnly(checkBoxData); 
		private static readonly ReadOnlyCollection<CPopupClickAreaData> readonlyFieldButtonData = Array.AsReadOnly(fieldButtonData);

		/// <summary>
		/// Starts hidden and snapshots the static layout. A popup built before onBaseData gets zero
		/// size and position and a null icon name.
		/// </summary>
		public CAlphaPopupBase()
		{
			this.Visibility = System.Windows.Visibility.Hidden;

			myTop = baseTop;
			myLeft = baseLeft;
			myWidth = baseWidth;
			myHeight = baseHeight;
			myBgIcon = baseBgIcon;
		}
		
		/// <summary>
		/// Kept between calls: the one-argument onBaseData adds whatever value the last
		/// two-argument call stored, or 0 if none has run.
		/// </summary>
		static int myVerticalOffset;
		
		/// <summary>
		/// Stores the offset first because the overload it calls reads it while computing baseTop.
		/// For example, top="100" with offset 30 gives baseTop 130. Only top is shifted; left,
		/// width and height are not.
		/// </summary>
		public static void onBaseData(XmlReader xml, int offset)
		{
			myVerticalOffset = offset;			
			onBaseData(xml);
		}
		/// <summary>
		/// Parses text as a double, adds add and returns the sum as text. Unparsable or null text
		/// counts as 0, so null with add 1 gives "1", and "200" with add -20 gives "180". Parsing
		/// and formatting follow the current culture.
		/// </summary>
		private static string CalculateWithString(string text, double add)
		{
			double result = 0;
			double.TryParse(text, out result);
			result += add;
			return result.ToString();
		}
		
		/// <summary>
		/// Reads one popup-layout element at the reader's current position and fills all static
		/// layout data. Any exception, such as a missing top, left, width or height attribute
		/// reaching int.Parse, is logged and stops the read. Values assigned before the failure
		/// keep their new state, and later ones keep their old state.
		/// </summary>
		public static void onBaseData(XmlReader reader)
		{
			try
			{
				// ReadSubtree limits reading to this element and its descendants. Disposing it
				// leaves the caller's reader on the element's end tag, so the caller can carry on
				// past it.
				using (XmlReader xml = reader.ReadSubtree())
				{
					xml.MoveToContent();

					// top, left, width and height are required integers, and top gets the stored
					// vertical offset added.
					baseTop = int.Parse(xml.GetAttribute("top")) + myVerticalOffset;
					baseLeft = int.Parse(xml.GetAttribute("left"));
					baseWidth = int.Parse(xml.GetAttribute("width"));
					baseHeight = int.Parse(xml.GetAttribute("height"));
					baseBgIcon = xml.GetAttribute("ico");
					ErrorBackgroundColor = xml.GetAttribute("errorBackgroundColor");
					// TryParse writes 0 on failure, so the default of 4 is set again afterwards.
					int margin = 4;
					if (!int.TryParse(xml.GetAttribute("errorBackgroundMargin"), out margin))
						margin = 4;
					ErrorBackgroundMargin = margin;


					// A self-closing element has no children, so only the attributes above apply.
					if (false == xml.IsEmptyElement)
					{
						// Every descendant element is matched by name at any depth. Unknown names
						// are ignored, and a repeated name overwrites the slot set earlier.
						while (xml.Read())
						{
							switch (xml.NodeType)
							{
								case XmlNodeType.Element:
									switch (xml.Name)
									{
										case "header":
											defaultHeaderData = new CAlphaPopupHeaderData(xml);
											break;
										case "click_ok":
											defaultClickOkData = new CPopupClickAreaData(xml);
											break;
										case "click_esc":
											defaultClickEscData = new CPopupClickAreaData(xml);
											break;
										case "click_up":
											defaultClickUpData = new CPopupClickAreaData(xml);
											break;
										case "click_down":
											defaultClickDownData = new CPopupClickAreaData(xml);
											break;
										// input_field_N goes to index N-1; the other numbered
										// names below follow the same one-based to zero-based
										// rule.
										case "input_field_1":
											inputFieldData[0] = new CAlphaPopupFieldData(xml);
											break;
										case "input_field_2":
											inputFieldData[1] = new CAlphaPopupFieldData(xml);
											break;
										case "input_field_3":
											inputFieldData[2] = new CAlphaPopupFieldData(xml);
											break;
										case "input_field_4":
											inputFieldData[3] = new CAlphaPopupFieldData(xml);
											break;
										case "input_field_5":
											inputFieldData[4] = new CAlphaPopupFieldData(xml);
											break;
										case "input_field_button_1":
											fieldButtonData[0] = new CPopupClickAreaData(xml);
											break;
										case "input_field_button_2":
											fieldButtonData[1] = new CPopupClickAreaData(xml);
											break;
										case "input_field_button_3":
											fieldButtonData[2] = new CPopupClickAreaData(xml);
											break;
										case "input_field_button_4":
											fieldButtonData[3] = new CPopupClickAreaData(xml);
											break;
										case "input_field_button_5":
											fieldButtonData[4] = new CPopupClickAreaData(xml);
											break;
										case "list_field_1":
											listFieldData[0] = new CAlphaPopupFieldData(xml);
											break;
										case "list_field_2":
											listFieldData[1] = new CAlphaPopupFieldData(xml);
											break;
										case "list_field_3":
											listFieldData[2] = new CAlphaPopupFieldData(xml);
											break;
										case "list_field_4":
											listFieldData[3] = new CAlphaPopupFieldData(xml);
											break;
										case "list_field_5":
											listFieldData[4] = new CAlphaPopupFieldData(xml);
											break;
										// list_field_small seeds slot 0. It must appear before
										// more_list_field_small, which uses slot 0 as its
										// template.
										case "list_field_small":
											listFieldSmallData[0] = new CAlphaPopupFieldData(xml);
											break;
										// Positions ten small list fields from attributes
										// fld_left_N and fld_top_N, for N from 1 to 10. Each label
										// sits 1 to the right of and 20 above its field:
										// fld_left_3="120" with fld_top_3="200" puts field 3 at
										// 120,200 and its text at "121","180". A missing attribute
										// leaves the field position null and the text at "1" or
										// "-20". The whole element is skipped when slot 0 was
										// never set.
										case "more_list_field_small":
											if(null == listFieldSmallData[0])
												break;
											// Slot 0 is repositioned in place rather than
											// replaced, so it keeps every other setting read from
											// list_field_small.
											listFieldSmallData[0].myFieldData.myLeft =	xml.GetAttribute("fld_left_1");
											listFieldSmallData[0].myFieldData.myTop =		xml.GetAttribute("fld_top_1");
											listFieldSmallData[0].myTextData.myLeft = CalculateWithString(xml.GetAttribute("fld_left_1"), 1);
											listFieldSmallData[0].myTextData.myTop = CalculateWithString(xml.GetAttribute("fld_top_1"), -20);

											// Each copy is cloned after slot 0's positions are
											// set, so it keeps slot 0's other settings and then
											// overwrites both its field and its text position.
											listFieldSmallData[1] = listFieldSmallData[0].Clone();
											listFieldSmallData[1].myFieldData.myLeft = xml.GetAttribute("fld_left_2");
											listFieldSmallData[1].myFieldData.myTop = xml.GetAttribute("fld_top_2");
											listFieldSmallData[1].myTextData.myLeft = CalculateWithString(xml.GetAttribute("fld_left_2"), 1);
											listFieldSmallData[1].myTextData.myTop = CalculateWithString(xml.GetAttribute("fld_top_2"), -20);

											listFieldSmallData[2] = listFieldSmallData[0].Clone();
											listFieldSmallData[2].myFieldData.myLeft = xml.GetAttribute("fld_left_3");
											listFieldSmallData[2].myFieldData.myTop = xml.GetAttribute("fld_top_3");
											listFieldSmallData[2].myTextData.myLeft = CalculateWithString(xml.GetAttribute("fld_left_3"), 1);
											listFieldSmallData[2].myTextData.myTop = CalculateWithString(xml.GetAttribute("fld_top_3"), -20);

											listFieldSmallData[3] = listFieldSmallData[0].Clone();
											listFieldSmallData[3].myFieldData.myLeft = xml.GetAttribute("fld_left_4");
											listFieldSmallData[3].myFieldData.myTop = xml.GetAttribute("fld_top_4");
											listFieldSmallData[3].myTextData.myLeft = CalculateWithString(xml.GetAttribute("fld_left_4"), 1);
											listFieldSmallData[3].myTextData.myTop = CalculateWithString(xml.GetAttribute("fld_top_4"), -20);

											listFieldSmallData[4] = listFieldSmallData[0].Clone();
											listFieldSmallData[4].myFieldData.myLeft = xml.GetAttribute("fld_left_5");
											listFieldSmallData[4].myFieldData.myTop = xml.GetAttribute("fld_top_5");
											listFieldSmallData[4].myTextData.myLeft = CalculateWithString(xml.GetAttribute("fld_left_5"), 1);
											listFieldSmallData[4].myTextData.myTop = CalculateWithString(xml.GetAttribute("fld_top_5"), -20);

											listFieldSmallData[5] = listFieldSmallData[0].Clone();
											listFieldSmallData[5].myFieldData.myLeft = xml.GetAttribute("fld_left_6");
											listFieldSmallData[5].myFieldData.myTop = xml.GetAttribute("fld_top_6");
											listFieldSmallData[5].myTextData.myLeft = CalculateWithString(xml.GetAttribute("fld_left_6"), 1);
											listFieldSmallData[5].myTextData.myTop = CalculateWithString(xml.GetAttribute("fld_top_6"), -20);

											listFieldSmallData[6] = listFieldSmallData[0].Clone();
											listFieldSmallData[6].myFieldData.myLeft = xml.GetAttribute("fld_left_7");
											listFieldSmallData[6].myFieldData.myTop = xml.GetAttribute("fld_top_7");
											listFieldSmallData[6].myTextData.myLeft = CalculateWithString(xml.GetAttribute("fld_left_7"), 1);
											listFieldSmallData[6].myTextData.myTop = CalculateWithString(xml.GetAttribute("fld_top_7"), -20);

											listFieldSmallData[7] = listFieldSmallData[0].Clone();
											listFieldSmallData[7].myFieldData.myLeft = xml.GetAttribute("fld_left_8");
											listFieldSmallData[7].myFieldData.myTop = xml.GetAttribute("fld_top_8");
											listFieldSmallData[7].myTextData.myLeft = CalculateWithString(xml.GetAttribute("fld_left_8"), 1);
											listFieldSmallData[7].myTextData.myTop = CalculateWithString(xml.GetAttribute("fld_top_8"), -20);

											listFieldSmallData[8] = listFieldSmallData[0].Clone();
											listFieldSmallData[8].myFieldData.myLeft = xml.GetAttribute("fld_left_9");
											listFieldSmallData[8].myFieldData.myTop = xml.GetAttribute("fld_top_9");
											listFieldSmallData[8].myTextData.myLeft = CalculateWithString(xml.GetAttribute("fld_left_9"), 1);
											listFieldSmallData[8].myTextData.myTop = CalculateWithString(xml.GetAttribute("fld_top_9"), -20);

											listFieldSmallData[9] = listFieldSmallData[0].Clone();
											listFieldSmallData[9].myFieldData.myLeft = xml.GetAttribute("fld_left_10");
											listFieldSmallData[9].myFieldData.myTop = xml.GetAttribute("fld_top_10");
											listFieldSmallData[9].myTextData.myLeft = CalculateWithString(xml.GetAttribute("fld_left_10"), 1);
											listFieldSmallData[9].myTextData.myTop = CalculateWithString(xml.GetAttribute("fld_top_10"), -20);
											break;
										// Slot [0,0] is the template for
										// more_click_field_small_left, so this element must come
										// first.
										case "click_field_small_left":
											clickFieldSmallData[0, 0] = new CPopupClickAreaData(xml);
											break;
										// Fills column 0 for rows 0 to 9 from btn_left_R1 and
										// btn_top_R1, where R is the one-based row, so row 9 reads
										// btn_left_101. Only the position differs between rows;
										// everything else is cloned from [0,0]. The element is
										// skipped when [0,0] is unset.
										case "more_click_field_small_left":
											if(null == clickFieldSmallData[0,0])
												break;
											clickFieldSmallData[0,0].myLeft = xml.GetAttribute("btn_left_11");
											clickFieldSmallData[0,0].myTop = xml.GetAttribute("btn_top_11");
											clickFieldSmallData[1,0] = clickFieldSmallData[0,0].Clone();
											clickFieldSmallData[1,0].myLeft = xml.GetAttribute("btn_left_21");
											clickFieldSmallData[1,0].myTop = xml.GetAttribute("btn_top_21");
											clickFieldSmallData[2,0] = clickFieldSmallData[0,0].Clone();
											clickFieldSmallData[2,0].myLeft = xml.GetAttribute("btn_left_31");
											clickFieldSmallData[2,0].myTop = xml.GetAttribute("btn_top_31");
											clickFieldSmallData[3,0] = clickFieldSmallData[0,0].Clone();
											clickFieldSmallData[3,0].myLeft = xml.GetAttribute("btn_left_41");
											clickFieldSmallData[3,0].myTop = xml.GetAttribute("btn_top_41");
											clickFieldSmallData[4,0] = clickFieldSmallData[0,0].Clone();
											clickFieldSmallData[4,0].myLeft = xml.GetAttribute("btn_left_51");
											clickFieldSmallData[4,0].myTop = xml.GetAttribute("btn_top_51");

											clickFieldSmallData[5,0] = clickFieldSmallData[0,0].Clone();
											clickFieldSmallData[5,0].myLeft = xml.GetAttribute("btn_left_61");
											clickFieldSmallData[5,0].myTop = xml.GetAttribute("btn_top_61");
											clickFieldSmallData[6,0] = clickFieldSmallData[0,0].Clone();
											clickFieldSmallData[6,0].myLeft = xml.GetAttribute("btn_left_71");
											clickFieldSmallData[6,0].myTop = xml.GetAttribute("btn_top_71");
											clickFieldSmallData[7,0] = clickFieldSmallData[0,0].Clone();
											clickFieldSmallData[7,0].myLeft = xml.GetAttribute("btn_left_81");
											clickFieldSmallData[7,0].myTop = xml.GetAttribute("btn_top_81");
											clickFieldSmallData[8,0] = clickFieldSmallData[0,0].Clone();
											clickFieldSmallData[8,0].myLeft = xml.GetAttribute("btn_left_91");
											clickFieldSmallData[8,0].myTop = xml.GetAttribute("btn_top_91");
											clickFieldSmallData[9,0] = clickFieldSmallData[0,0].Clone();
											clickFieldSmallData[9,0].myLeft = xml.GetAttribute("btn_left_101");
											clickFieldSmallData[9,0].myTop = xml.GetAttribute("btn_top_101");
											break;
										case "click_field_small_right":
											clickFieldSmallData[0, 1] = new CPopupClickAreaData(xml);
											break;
										// Works like the left column, with attribute names ending
										// in 2: row 4 reads btn_left_52 and btn_top_52. Every row,
										// including [0,1], becomes a clone of the template given
										// its own position.
										case "more_click_field_small_right":
											if(null == clickFieldSmallData[0,1])
												break;
											clickFieldSmallData[0,1] = clickFieldSmallData[0,1].Clone();
											clickFieldSmallData[0,1].myLeft = xml.GetAttribute("btn_left_12");
											clickFieldSmallData[0,1].myTop = xml.GetAttribute("btn_top_12");
											clickFieldSmallData[1,1] = clickFieldSmallData[0,1].Clone();
											clickFieldSmallData[1,1].myLeft = xml.GetAttribute("btn_left_22");
											clickFieldSmallData[1,1].myTop = xml.GetAttribute("btn_top_22");
											clickFieldSmallData[2,1] = clickFieldSmallData[0,1].Clone();
											clickFieldSmallData[2,1].myLeft = xml.GetAttribute("btn_left_32");
											clickFieldSmallData[2,1].myTop = xml.GetAttribute("btn_top_32");
											clickFieldSmallData[3,1] = clickFieldSmallData[0,1].Clone();
											clickFieldSmallData[3,1].myLeft = xml.GetAttribute("btn_left_42");
											clickFieldSmallData[3,1].myTop = xml.GetAttribute("btn_top_42");
											clickFieldSmallData[4,1] = clickFieldSmallData[0,1].Clone();
											clickFieldSmallData[4,1].myLeft = xml.GetAttribute("btn_left_52");
											clickFieldSmallData[4,1].myTop = xml.GetAttribute("btn_top_52");
											
											clickFieldSmallData[5,1] = clickFieldSmallData[0,1].Clone();
											clickFieldSmallData[5,1].myLeft = xml.GetAttribute("btn_left_62");
											clickFieldSmallData[5,1].myTop = xml.GetAttribute("btn_top_62");
											clickFieldSmallData[6,1] = clickFieldSmallData[0,1].Clone();
											clickFieldSmallData[6,1].myLeft = xml.GetAttribute("btn_left_72");
											clickFieldSmallData[6,1].myTop = xml.GetAttribute("btn_top_72");
											clickFieldSmallData[7,1] = clickFieldSmallData[0,1].Clone();
											clickFieldSmallData[7,1].myLeft = xml.GetAttribute("btn_left_82");
											clickFieldSmallData[7,1].myTop = xml.GetAttribute("btn_top_82");
											clickFieldSmallData[8,1] = clickFieldSmallData[0,1].Clone();
											clickFieldSmallData[8,1].myLeft = xml.GetAttribute("btn_left_92");
											clickFieldSmallData[8,1].myTop = xml.GetAttribute("btn_top_92");
											clickFieldSmallData[9,1] = clickFieldSmallData[0,1].Clone();
											clickFieldSmallData[9,1].myLeft = xml.GetAttribute("btn_left_102");
											clickFieldSmallData[9,1].myTop = xml.GetAttribute("btn_top_102");
											break;
										// click_field_N_left and click_field_N_right go to [N-1,0]
										// and [N-1,1].
										case "click_field_1_left":
											clickFieldData[0,0] = new CPopupClickAreaData(xml);
											break;
										case "click_field_1_right":
											clickFieldData[0,1] = new CPopupClickAreaData(xml);
											break;
										case "click_field_2_left":
											clickFieldData[1,0] = new CPopupClickAreaData(xml);
											break;
										case "click_field_2_right":
											clickFieldData[1,1] = new CPopupClickAreaData(xml);
											break;
										case "click_field_3_left":
											clickFieldData[2,0] = new CPopupClickAreaData(xml);
											break;
										case "click_field_3_right":
											clickFieldData[2,1] = new CPopupClickAreaData(xml);
											break;
										case "click_field_4_left":
											clickFieldData[3,0] = new CPopupClickAreaData(xml);
											break;
										case "click_field_4_right":
											clickFieldData[3, 1] = new CPopupClickAreaData(xml);
											break;
										case "click_field_5_left":
											clickFieldData[4,0] = new CPopupClickAreaData(xml);
											break;
										case "click_field_5_right":
											clickFieldData[4, 1] = new CPopupClickAreaData(xml);
											break;
										// click_button_R_C goes to [R-1, C-1].
										case "click_button_1_1":
											clickButtonData[0,0] = new CPopupClickAreaData(xml);
											break;
										case "click_button_1_2":
											clickButtonData[0,1] = new CPopupClickAreaData(xml);
											break;
										case "click_button_2_1":
											clickButtonData[1,0] = new CPopupClickAreaData(xml);
											break;
										case "click_button_2_2":
											clickButtonData[1,1] = new CPopupClickAreaData(xml);
											break;
										case "click_button_3_1":
											clickButtonData[2,0] = new CPopupClickAreaData(xml);
											break;
										case "click_button_3_2":
											clickButtonData[2,1] = new CPopupClickAreaData(xml);
											break;
										case "click_button_4_1":
											clickButtonData[3,0] = new CPopupClickAreaData(xml);
											break;
										case "click_button_4_2":
											clickButtonData[3, 1] = new CPopupClickAreaData(xml);
											break;
										case "click_button_5_1":
											clickButtonData[4,0] = new CPopupClickAreaData(xml);
											break;
										case "click_button_5_2":
											clickButtonData[4, 1] = new CPopupClickAreaData(xml);
											break;
										case "checkbox_1":
											checkBoxData[0] = new CPopupClickAreaData(xml);
											break;
										case "checkbox_2":
											checkBoxData[1] = new CPopupClickAreaData(xml);
											break;
										case "checkbox_3":
											checkBoxData[2] = new CPopupClickAreaData(xml);
											break;
										case "checkbox_4":
											checkBoxData[3] = new CPopupClickAreaData(xml);
											break;
										case "checkbox_5":
											checkBoxData[4] = new CPopupClickAreaData(xml);
											break;
									}
									// Non-element nodes such as text, comments and end tags fall
									// through untouched.
									break;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				// Logged under this type's name and not rethrown, so callers cannot tell a partial
				// load from a full one.
				CLog.logError(typeof(CAlphaPopupBase).FullName, e);
			}
		}		


		/// <summary>
		/// Must be called before show. It stores the host canvas, applies the per-instance
		/// geometry, builds the background icon and input list, and attaches the mouse handlers
		/// that clear later detaches. Until then displayCanvas and myInputList are null.
		/// </summary>
		public void run(Canvas _displayCanvas)
		{
			displayCanvas = _displayCanvas;

			// Each size assignment is guarded on its own, so a rejected width still lets the
			// height, the position and the rest of setup go ahead.
			try
			{
				this.Width = myWidth;
			}
			catch
			{ }
			try
			{
				this.Height = myHeight;
			}
			catch
			{ }

			// Position is set through Canvas attached properties, which take effect only while
			// this canvas is a child of a Canvas such as displayCanvas.
			this.SetValue(Canvas.TopProperty, (double)myTop);
			this.SetValue(Canvas.LeftProperty, (double)myLeft);

			// A fully transparent brush, unlike a null background, lets the empty areas of the
			// canvas receive mouse events.
			this.Background = new SolidColorBrush(Color.FromArgb(0,0,0,0));

			// The icon is built at the popup's size and given this canvas; clear releases it.
			bgIcon = CIconVector.create(myBgIcon, myWidth, myHeight, this);
			
			myInputList = new CAlphaInputList(this);

			// Named methods are used so clear can detach them: removing a new delegate for the
			// same target and method matches the one added here.
			this.MouseLeftButtonDown += new MouseButtonEventHandler(this_MouseLeftButtonDown);
			this.MouseLeftButtonUp += new MouseButtonEventHandler(this_MouseLeftButtonUp);
			this.MouseLeave += new MouseEventHandler(this_MouseLeave);
		}

		/// <summary>
		/// Adds this canvas to the host only once, since adding a child that is already present
		/// would throw, then makes it visible and moves focus to the input list. Does nothing
		/// before run has set displayCanvas.
		/// </summary>
		public void show()
		{
			try
			{
				if (displayCanvas != null)
				{
					if (!displayCanvas.Children.Contains(this))
					{
						displayCanvas.Children.Add(this);
					}
					this.Visibility = System.Windows.Visibility.Visible;
					myInputList.setFocus();
				}
			}
			catch (Exception error)
			{
				CLog.logError(this.GetType().FullName, error);
			}
		}

		/// <summary>
		/// Hides the popup first, then detaches it from the host. Handlers, icon and input list are
		/// kept, so show can bring it back.
		/// </summary>
		public void hide()
		{
			try
			{
				this.Visibility = System.Windows.Visibility.Hidden;
				if (displayCanvas != null && displayCanvas.Children.Contains(this))
				{
					displayCanvas.Children.Remove(this);
				}
			}
			catch (Exception error)
			{
				CLog.logError(this.GetType().FullName, error);
			}
		}

		/// <summary>
		/// Tears the popup down after run: removes it from the host, releases the background icon,
		/// clears the input list and detaches the mouse handlers. It relies on myInputList from
		/// run; if run never happened, the resulting exception is logged.
		/// </summary>
		protected void clear()
		{
			try
			{
				if (displayCanvas != null && displayCanvas.Children.Contains(this))
				{
					displayCanvas.Children.Remove(this);
				}
				// Nulling the icon after clearing it keeps a second clear call from releasing it
				// twice.
				if (bgIcon != null)
				{
					bgIcon.clear();
					bgIcon = null;
				}
				myInputList.clear();

				this.MouseLeftButtonDown -= new MouseButtonEventHandler(this_MouseLeftButtonDown);
				this.MouseLeftButtonUp -= new MouseButtonEventHandler(this_MouseLeftButtonUp);
				this.MouseLeave -= new MouseEventHandler(this_MouseLeave);
			}
			catch (Exception error)
			{
				CLog.logError(this.GetType().FullName, error);
			}
		}

		/// <summary>
		/// Declared with MouseEventArgs, which delegate contravariance lets bind to
		/// MouseButtonEventHandler. The base popup takes no action on a mouse press or release.
		/// </summary>
		void this_MouseLeftButtonDown(object sender, System.Windows.Input.MouseEventArgs e)
		{
		}

		void this_MouseLeftButtonUp(object sender, System.Windows.Input.MouseEventArgs e)
		{
		}

		/// <summary>
		/// Key hooks with no base behavior; subclasses override them to handle keys.
		/// </summary>
		public virtual void onKeyDown(int _key, bool _isPrimary)
		{
		}

		public virtual void onKeyUp(int _key, bool _isPrimary)
		{
		}

		/// <summary>
		/// Attached and detached alongside the button handlers, and takes no action in the base.
		/// </summary>
		void this_MouseLeave(object sender, EventArgs e)
		{
		}
	}
}
