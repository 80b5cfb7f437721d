/*
 * CBaseControlData reads optional left, top, width and height attributes from an XML element into
 * integers and keeps the raw strings alongside. CBaseControl, a Canvas, copies into its own
 * position and size only those values whose string was present. A control is attached with
 * run(parent), which adds it to the parent's Children and then applies size and position through
 * the extension setters; clear() detaches it again. Exceptions in these steps are logged, not
 * thrown.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using dalnetix.UI.Extension;

namespace dalnetix.UI
{
	public class CBaseControlData
	{
		internal string myLeft;
		internal string myTop;
		internal string myWidth;
		internal string myHeight;

		protected int left;
		protected int top;
		protected int width;
		protected int height;

		public int Left
		{
			get { return left; }
		}
		public int Top
		{
			get { return top; }
		}
		public int Width
		{
			get { return width; }
		}
		public int Height
		{
			get { return height; }
		}

		/// <summary>
		/// A missing attribute leaves both the string and the number untouched. An unparsable left
		/// or top sets the string to "0", and TryParse has already set the number to 0. An
		/// unparsable width or height falls back to 40 in both, e.g. width="abc" gives Width 40.
		/// </summary>
		protected virtual void loadXmlData(System.Xml.XmlReader _xml)
		{
			string xAttrVal;
			xAttrVal = _xml.GetAttribute("left");
			if (xAttrVal != null)
			{
				myLeft = xAttrVal;
				if (!int.TryParse(myLeft, out left)) myLeft = "0";
			}


			xAttrVal = _xml.GetAttribute("top");
			if (xAttrVal != null)
			{
				myTop = xAttrVal;
				if (!int.TryParse(myTop, out top)) myTop = "0";
			}

			xAttrVal = _xml.GetAttribute("width");
			if (xAttrVal != null)
			{
				myWidth = xAttrVal;
				if (!int.TryParse(myWidth, out width)) { myWidth = "40"; width = 40; }
			}

			xAttrVal = _xml.GetAttribute("height");
			if (xAttrVal != null)
			{
				myHeight = xAttrVal;
				if (!int.TryParse(myHeight, out height)) { myHeight = "40"; height = 40; }
			}
		}
	}
	/// <summary>
	/// Base-Control
	/// </summary>
	public class CBaseControl : Canvas
	{
		// Eltern-Canvas
		internal Canvas myParent;

		// Position und Größe eines Buttons.
		protected int myLeft;
		protected int myTop;
		protected int myWidth;
		protected int myHeight;

		public CBaseControl() : base()
		{
		}

		public CBaseControl(CBaseControlData _data) : base()
		{
			if (_data != null)
				onLoadData(_data);
		}

		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new FrameworkElementAutomationPeer(this);
		}

		public virtual void run(Canvas _parent)
		{
			myParent = _parent;
			_parent.Children.Add(this);
			run();
		}

		public virtual void run()
		{
			try
			{
				// Zero width and height together make the control take the parent's size, rounded
				// to whole pixels. This needs Parent to be a Canvas; otherwise the cast throws and
				// the exception is logged.
				if (myWidth == 0 && myHeight == 0)
				{
					myWidth = (int)Math.Round(((Canvas)Parent).Width);
					myHeight = (int)Math.Round(((Canvas)Parent).Height);
				}
				this.Width(myWidth);
				this.Height(myHeight);
				this.Left(myLeft);
				this.Top(myTop);
			}
			catch (Exception xe)
			{
				CLog.logError(xe.ToString());
			}
		}
		public virtual void clear()
		{
			try
			{
				if (myParent != null)
				{
					myParent.Children.Remove(this);
					myParent = null;
				}
			}
			catch (Exception xe)
			{
				CLog.logError(xe.ToString());
			}
		}
		public virtual bool _visible
		{
			get { return Visibility == Visibility.Visible; }
			set
			{
				if (value == true) Visibility = Visibility.Visible;
				else Visibility = Visibility.Hidden;
			}
		}
		protected virtual void onLoadData(CBaseControlData _data)
		{
			try
			{
				// Only attributes present in the XML overwrite the current values; absent ones
				// keep what the field already held.
				if (_data.myLeft != null) myLeft = _data.Left;
				if (_data.myTop != null) myTop = _data.Top;
				if (_data.myWidth != null) myWidth = _data.Width;
				if (_data.myHeight != null) myHeight = _data.Height;
			}
			catch (Exception xe)
			{
				CLog.logError(xe.ToString());
			}
		}
	}
}
