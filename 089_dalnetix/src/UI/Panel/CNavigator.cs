/*
 * A canvas of paging buttons that scrolls a window of slotCount slots across itemCount items.
 * position is the index of the first visible item. Line buttons move it by stepWidth and page
 * buttons by slotCount; after a move, ExecuteOnChange refreshes the buttons and reports the new
 * position through onChange, but only when the position actually changed. The layout comes from
 * one static Data that Initialize copies at construction, so LoadDesignData must run before any
 * CNavigator is created. The States list exposes the enabled flags: index 0 for the action button,
 * 1 and 3 for backward, and 2 and 4 for forward.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Xml;

namespace dalnetix.UI.Panel
{
	public sealed class CNavigator : Canvas
	{
		#region STATIC_MAMBERS

		/// <summary>
		/// Shared by all navigators; only the first LoadDesignData call sets it.
		/// </summary>
		private static Data data;

		#endregion

		#region MEMBERS

		private CButton actionButton;

		private CButton prevPageButton;

		private CButton nextPageButton;

		private CButton prevLineButton;

		private CButton nextLineButton;

		private Action<Int32> onChange;

		private Action<Int32> onClick;

		private Int32 position;

		private Int32 itemCount;

		private Int32 slotCount;

		private Int32 stepWidth;

		private List<Boolean> states;

		private Boolean actionButtonAvailable;

		#endregion

		public CNavigator()
		{
			Initialize();
		}

		/// <summary>
		/// Initialize runs first through this(), so these arguments override the slot count and
		/// step width from the design data.
		/// </summary>
		internal CNavigator(Int32 slots, Int32 stepWidth) : this()
		{
			this.slotCount = slots;
			this.stepWidth = stepWidth;
		}

		#region PROPERTIES

		public Int32 ItemCount
		{
			get { return itemCount; }
		}

		public Int32 Position
		{
			get { return position; }
		}

		public ReadOnlyCollection<Boolean> States { get; private set; }

		#endregion

		#region BUTTON_PROPERTIES

		internal CButton ActionButton
		{
			get { return actionButton; }
		}

		public Boolean ActionButtonAvailable
		{
			get { return actionButtonAvailable; }
			set
			{
				actionButtonAvailable = value;
				if (actionButton != null)
				{
					actionButton._active = value;
					// When unavailable, the caption becomes the empty-string translation key if
					// localisation is on, and null otherwise.
					actionButton._text = value ? data.ActionButtonData.textData.myText : CQuadEnvironment._item.UseL10N ? CTranslate.EmptyStringKey : null;
				}
				// The flag is recorded even when there is no action button.
				states[0] = value;
			}
		}

		public Boolean OpaqueBackground
		{
			set
			{
				// A value of false, or a missing color, removes the background.
				Background = value && !String.IsNullOrEmpty(data.OpaqueBackgroundColor) ? new System.Windows.Media.BrushConverter().ConvertFromString(data.OpaqueBackgroundColor) as System.Windows.Media.Brush : null;
			}
		}

		#endregion

		#region INTERFACE

		internal static Data LoadDesignData(XmlReader xml)
		{
			if (data == null)
			{
				data = new Data(xml);
			}

			return data;
		}

		private static Data DesignData
		{
			set { data = value; }
			get { return data; }
		}

		public void Run(Action<Int32> onChange)
		{
			Run(onChange, null);
		}

		public void Run(Action<Int32> onChange, Action<Int32> onClick)
		{
			try
			{
				this.onChange = onChange;
				this.onClick = onClick;

				// Each button is created only when the design data defines it, and it attaches
				// itself to this canvas. If data is null, the exception is logged and no buttons
				// appear.
				if (data.ActionButtonData != null)
				{
					actionButton = new CButton(data.ActionButtonData);
					actionButton.run(this, OnClick);
				}

				if (data.PreviousPageButtonData != null)
				{
					prevPageButton = new CButton(data.PreviousPageButtonData);
					prevPageButton.run(this, OnPagePrev);
				}

				if (data.NextPageButtonData != null)
				{
					nextPageButton = new CButton(data.NextPageButtonData);
					nextPageButton.run(this, OnPageNext);
				}

				if (data.PreviousLineButtonData != null)
				{
					prevLineButton = new CButton(data.PreviousLineButtonData);
					prevLineButton.run(this, OnLinePrev);
				}

				if (data.NextLineButtonData != null)
				{
					nextLineButton = new CButton(data.NextLineButtonData);
					nextLineButton.run(this, OnLineNext);
				}

				// Sets the initial enabled state from the counts already stored.
				EnableButtons();
			}
			catch (Exception e)
			{
				CLog.logError(GetType().FullName, e);
			}
		}

		public void Clear()
		{
			try
			{
				if (actionButton != null)
				{
					actionButton.clear();
					actionButton = null;
				}
				
				if (prevPageButton != null)
				{
					prevPageButton.clear();
					prevPageButton = null;
				}

				if (nextPageButton != null)
				{
					nextPageButton.clear();
					nextPageButton = null;
				}

				if (prevLineButton != null)
				{
					prevLineButton.clear();
					prevLineButton = null;
				}

				if (nextLineButton != null)
				{
					nextLineButton.clear();
					nextLineButton = null;
				}
			}
			catch (Exception e)
			{
				CLog.logError(GetType().FullName, e);
			}
		}

		#endregion

		public void Reset(Int32 itemCount)
		{
			Reset(itemCount, 0);
		}

		/// <summary>
		/// Neither Reset nor either Synchronize overload calls onChange; only the button clicks do.
		/// </summary>
		public void Reset(Int32 itemCount, Int32 position)
		{
			this.itemCount = itemCount;
			this.position = position;
			EnableButtons();
		}

		public void Synchronize(Int32 position)
		{
			if (this.position != position)
			{
				this.position = position;
				EnableButtons();
			}
		}

		public void Synchronize(Int32 itemCount, Int32 position)
		{
			this.itemCount = itemCount;
			// When every item fits in the slots, the position is forced to 0.
			this.position = this.itemCount > slotCount ? position : 0;
			EnableButtons();
		}

		private void Initialize()
		{
			states = new List<Boolean>(5) { false, false, false, false, false };
			States = new ReadOnlyCollection<Boolean>(states);
			if (data != null)
			{
				slotCount = data.SlotCount;
				stepWidth = data.StepWidth;
				SetValue(Canvas.LeftProperty, (Double)data.Left);
				SetValue(Canvas.TopProperty, (Double)data.Top);
				Width = data.Width;
				Height = data.Height;
			}
		}

		/// <summary>
		/// stepWidth must be nonzero, because it is used as a modulus divisor. Forward stays
		/// enabled while position is below itemCount - slotCount + itemCount % stepWidth. For
		/// example, with 10 items, 6 slots and step 1, forward is enabled at positions 0 to 3 and
		/// disabled at 4, where items 4 to 9 are visible.
		/// </summary>
		private void EnableButtons()
		{
			var isScrollable = itemCount > slotCount;
			states[3] = isScrollable && !(position < stepWidth);
			states[1] = states[3];
			states[4] = isScrollable && position < itemCount - slotCount + itemCount % stepWidth;
			states[2] = states[4];

			if (data != null)
			{
				if (prevLineButton != null)
				{
					prevLineButton._active = states[3];
				}

				if (prevPageButton != null)
				{
					prevPageButton._active = states[3];
				}

				if (nextLineButton != null)
				{
					nextLineButton._active = states[4];
				}

				if (nextPageButton != null)
				{
					nextPageButton._active = states[4];
				}
			}
		}

		private void OnClick()
		{
			// Clicks do nothing while the action button is marked unavailable.
			if (onClick != null && actionButtonAvailable)
			{
				onClick(position);
			}
		}

		private void OnLinePrev()
		{
			var prevPosition = position;
			position -= stepWidth;
			if (position < 0)
			{
				position = 0;
			}

			ExecuteOnChange(prevPosition);
		}

		private void OnLineNext()
		{
			var prevPosition = position;
			// A move happens only while the new position stays within itemCount - slotCount + 1 +
			// itemCount % stepWidth. For example, with 10 items, 6 slots and step 1, position 3
			// advances to 4.
			if (position + stepWidth <= itemCount - slotCount + 1 + itemCount % stepWidth)
			{
				position += stepWidth;
			}

			ExecuteOnChange(prevPosition);
		}

		private void OnPagePrev()
		{
			var prevPosition = position;
			position -= slotCount;
			if (position < 0)
			{
				position = 0;
			}

			ExecuteOnChange(prevPosition);
		}

		private void OnPageNext()
		{
			var prevPosition = position;
			// With 20 items, 6 slots and step 1, the bound is 15: position 0 goes to 6, then to
			// 12, and from 12 a jump to 18 would exceed 15, so the position is set to 20 - 6 + 0 =
			// 14, the last full page.
			if (position + slotCount <= itemCount - slotCount + 1 + itemCount % stepWidth)
			{
				position += slotCount;
			}
			else
			{
				position = itemCount - slotCount + itemCount % stepWidth;
			}

			ExecuteOnChange(prevPosition);
		}

		private void ExecuteOnChange(Int32 lastPosition)
		{
			// Clicks that leave the position unchanged, such as "previous" at 0, trigger neither a
			// button refresh nor the callback.
			if (position != lastPosition)
			{
				EnableButtons();
				if (onChange != null)
				{
					onChange(position);
				}
			}
		}

		#region NESTED_CLASSES

		public sealed class Data
		{
			#region MEMBERS

			private Int32 left;

			private Int32 top;

			private Int32 width;

			private Int32 height;

			/// <summary>
			/// These initializers only survive when the element has no attributes at all. A failed
			/// TryParse writes 0, which is why LoadData reassigns 6 and 1 explicitly.
			/// </summary>
			private Int32 slotCount = 6;

			private Int32 stepWidth = 1;

			#endregion

			public Data(XmlReader xml)
			{
				LoadData(xml);
			}

			public CButtonData ActionButtonData { get; private set; }

			public CButtonData PreviousPageButtonData { get; private set; }

			public CButtonData NextPageButtonData { get; private set; }

			public CButtonData PreviousLineButtonData { get; private set; }

			public CButtonData NextLineButtonData { get; private set; }

			public Int32 Left
			{
				get { return left; }
			}

			public Int32 Top
			{
				get { return top; }
				set { top = value; }
			}

			public Int32 Width
			{
				get { return width; }
			}

			public Int32 Height
			{
				get { return height; }
			}

			public Int32 SlotCount
			{
				get { return slotCount; }
			}

			public Int32 StepWidth
			{
				get { return stepWidth; }
			}

			public String OpaqueBackgroundColor { get; private set; }

			private void LoadData(XmlReader xml)
			{
				xml.MoveToContent();
				if (xml.HasAttributes)
				{
					Int32.TryParse(xml.GetAttribute("left"), out this.left);
					Int32.TryParse(xml.GetAttribute("top"), out this.top);
					Int32.TryParse(xml.GetAttribute("width"), out this.width);
					Int32.TryParse(xml.GetAttribute("height"), out this.height);
					// The slot count comes from "slots", falls back to "frames", and defaults to
					// 6.
					if (!Int32.TryParse(xml.GetAttribute("slots"), out this.slotCount))
					{
						if (!Int32.TryParse(xml.GetAttribute("frames"), out this.slotCount))
						{
							this.slotCount = 6;
						}
					}

					if (!Int32.TryParse(xml.GetAttribute("step_width"), out this.stepWidth))
					{
						this.stepWidth = 1;
					}

					OpaqueBackgroundColor = xml.GetAttribute("opaqueBackgroundColor");
				}

				while (xml.Read())
				{
					switch (xml.NodeType)
					{
						case XmlNodeType.Element:
							switch (xml.Name)
							{
								case "btn_action":
									ActionButtonData = new CButtonData(xml);
									break;

								case "btn_prev_page":
									PreviousPageButtonData = new CButtonData(xml);
									break;

								case "btn_next_page":
									NextPageButtonData = new CButtonData(xml);
									break;

								case "btn_prev_line":
									PreviousLineButtonData = new CButtonData(xml);
									break;

								case "btn_next_line":
									NextLineButtonData = new CButtonData(xml);
									break;
							}

							break;
					}
				}
			}
		}

		#endregion
	}
}
