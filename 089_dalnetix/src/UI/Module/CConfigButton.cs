/*
 * A canvas that shows a configurable button made of a background icon, an optional clickable
 * button and an optional text, laid out from a Data record parsed from XML. LoadDesignData stores
 * one shared Data the first time it is called. Constructors and Create overloads without explicit
 * Data fall back to that shared record, so LoadDesignData has to run before them. Construction
 * calls Run to build the parts, then applies the caption and vertical offset, and finally adds the
 * canvas to its parent panel. Clear undoes this by detaching the canvas and its parts, and a click
 * on the inner button invokes the supplied action.
 */
using dalnetix.UI.Extension;
using System;
using System.Windows.Controls;
using System.Xml;

namespace dalnetix.UI.Module
{
	public sealed class CConfigButton : Canvas
	{
		#region MEMBERS

		/// <summary>
		/// Shared by every instance built without explicit Data; only the first LoadDesignData call
		/// sets it.
		/// </summary>
		private static Data defaultData;

		private Data data;

		private CIconVector background;

		private CButton button;

		private CText text;

		private System.Windows.Controls.Panel parent;

		private Action action;

		#endregion

		#region CONSTRUCTORS

		/// <summary>
		/// If LoadDesignData has not run, data is null; Run then fails on data.Left, logs the
		/// error, and the canvas is added to the parent empty.
		/// </summary>
		public CConfigButton(System.Windows.Controls.Panel parent, Action action, String text) : this(defaultData, parent, action, text, 0)
		{
		}

		public CConfigButton(System.Windows.Controls.Panel parent, Action action, String text, Int32 offset) : this(defaultData, parent, action, text, offset)
		{
		}

		public CConfigButton(Data data, System.Windows.Controls.Panel parent, Action action, String text) : this(data, parent, action, text, 0)
		{
		}

		private CConfigButton(Data data, System.Windows.Controls.Panel parent, Action action, String text, Int32 offset)
		{
			this.data = data;
			this.parent = parent;
			this.action = action;
			Run();
			// The caption override only takes effect when the design data contained a text
			// element.
			if (text != null && this.text != null)
			{
				this.text._text = text;
			}

			// With offset 10, the background's top moves down 10 and its height shrinks by 10, so
			// its bottom edge stays in place; the button and the text move up 10.
			if (offset > 0 && background != null)
			{
				background.Top(background.Top() + offset);
				background.Height -= offset;
				button.Top(button.Top() - offset);
				this.text._top -= offset;
			}

			// The canvas joins the parent only after all of its parts are built and positioned.
			if (this.parent != null)
			{
				this.parent.Children.Add(this);
			}
		}

		#endregion

		#region STATIC_INTERFACE

		public static CConfigButton Create(System.Windows.Controls.Panel parent, Action action, String text)
		{
			return Create(null, parent, action, text, 0);
		}

		public static CConfigButton Create(System.Windows.Controls.Panel parent, Action action, String text, Int32 offset)
		{
			return Create(null, parent, action, text, offset);
		}

		public static CConfigButton Create(Data data, System.Windows.Controls.Panel parent, Action action, String text)
		{
			return Create(data, parent, action, text, 0);
		}

		private static CConfigButton Create(Data data, System.Windows.Controls.Panel parent, Action action, String text, Int32 offset)
		{
			// Null data falls back to the constructor that uses the shared design data.
			if (data == null)
			{
				return new CConfigButton(parent, action, text, offset);
			}

			return new CConfigButton(data, parent, action, text, offset);
		}

		/// <summary>
		/// The ref parameter lets this null the caller's variable after Clear; a null variable is
		/// ignored.
		/// </summary>
		public static void Dispose(ref CConfigButton button)
		{
			if (button != null)
			{
				button.Clear();
				button = null;
			}
		}

		public static void LoadDesignData(XmlReader xml)
		{
			if (defaultData == null)
			{
				defaultData = new Data(xml);
			}
		}

		#endregion

		#region INTERFACE

		public void Run()
		{
			try
			{
				this.Left(data.Left);
				this.Top(data.Top);

				FrameworkElementExtensions.Width(this, data.Width);

				FrameworkElementExtensions.Height(this, data.Height);

				// The button and the text are only created when background data exists; without
				// it, only the sized, empty canvas remains.
				if (data.BackgroundData != null)
				{
					background = CIconVector.create(data.BackgroundData, this);
					if (data.ButtonData != null)
					{
						button = CButton.create(data.ButtonData, this, onClick);
					}

					if (data.TextData != null)
					{
						text = CText.create(data.TextData, this);
					}
				}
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
				if (parent != null)
				{
					parent.Children.Remove(this);
				}

				// Child visuals are detached first, and then each part releases its own resources
				// through clear.
				Children.Clear();

				if (background != null)
				{
					background.clear();
					background = null;
				}

				if (button != null)
				{
					button.clear();
					button = null;
				}

				if (text != null)
				{
					text.clear();
					text = null;
				}
			}
			catch (Exception e)
			{
				CLog.logError(GetType().FullName, e);
			}
		}

		#endregion

		#region CALLBACKS

		private void onClick()
		{
			// With a null action, clicks are ignored.
			if (action != null)
			{
				action();
			}
		}

		#endregion

		#region NESTED_CLASSES

		public sealed class Data
		{
			#region MEMBERS

			private Int32 left;

			private Int32 top;

			private Int32 width;

			private Int32 height;

			#endregion

			public Data(XmlReader xml)
			{
				LoadData(xml);
			}

			public CIconVectorData BackgroundData { get; private set; }

			public CButtonData ButtonData { get; private set; }

			public CTextData TextData { get; private set; }

			public Int32 Left
			{
				get { return left; }
			}

			public Int32 Top
			{
				get { return top; }
			}

			public Int32 Width
			{
				get { return width; }
			}

			public Int32 Height
			{
				get { return height; }
			}

			/// <summary>
			/// Root attributes that are missing or unparsable leave the geometry at 0. The loop
			/// then reads to the end of the reader, taking each background, button or text element
			/// it meets; a later element with the same name replaces an earlier one.
			/// </summary>
			private void LoadData(XmlReader xml)
			{
				xml.MoveToContent();
				if (xml.HasAttributes)
				{
					Int32.TryParse(xml.GetAttribute("top"), out this.top);
					Int32.TryParse(xml.GetAttribute("left"), out this.left);
					Int32.TryParse(xml.GetAttribute("width"), out this.width);
					Int32.TryParse(xml.GetAttribute("height"), out this.height);
				}

				while (xml.Read())
				{
					switch (xml.NodeType)
					{
						case XmlNodeType.Element:
							switch (xml.Name)
							{
								case "background":
									BackgroundData = new CIconVectorData(xml);
									break;

								case "button":
									ButtonData = new CButtonData(xml);
									break;

								case "text":
									TextData = new CTextData(xml);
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
