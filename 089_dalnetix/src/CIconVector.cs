/*
 * Shows named vector icons, built from XAML canvases, inside a CBaseControl and scales each one to
 * the control's width and height. The static init creates the shared CIconVectorArchiv, and
 * addArchiv registers zip sources with it. When isWhite is set, names carry the "w." prefix, and
 * buildIcon falls back to the unprefixed entry and then to "dummy.xaml". Parsed canvases are
 * borrowed per name through getDepotIcon and given back through returnDepotIcon when the icon
 * changes or the control is cleared, so they are reused instead of parsed again. Properties for
 * position, size, clipping, enabled state and an optional outline shape update the live visual.
 */
using System;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Markup;
using ICSharpCode.SharpZipLib.Zip;
using dalnetix.UI;
using System.Collections.Generic;

namespace dalnetix
{
public class CIconVector : CBaseControl
{
	/// <summary>
	/// When true, run and icon changes also draw a rectangle outline around the icon.
	/// </summary>
	public static bool checkMode = false;
	/// <summary>
	/// Read at the moment a name is assigned; icons already shown follow a change only after
	/// Reload.
	/// </summary>
	public static bool isWhite = false;
	private const string DayModePrefix = "w.";

	/// <summary>
	/// Clip insets in pixels, measured from each edge; calcClip combines them with the control's
	/// size.
	/// </summary>
	private int myClipLeft = 0;
	private int myClipTop = 0;
	private int myClipRight = 0;
	private int myClipBottom = 0;

	private Canvas icoCanvas;
	private static CIconVectorArchiv iconArchiv;

	public CShape myShape;

	private string myIconName = "";
	private bool myEnabled = true;

	/// <summary>
	/// The setter prepends the prefix to any non-empty value, for example "a.xaml" becomes
	/// "w.a.xaml"; null and empty are stored unchanged.
	/// </summary>
	internal string IconName
	{
		get
		{
			return myIconName;
		}
		set
		{
			if (isWhite)
			{
				myIconName = !string.IsNullOrEmpty(value) ? DayModePrefix + value : value;
			}
			else
			{
				myIconName = value;
			}
		}
	}

	internal static CIconVectorArchiv IconArchive
	{
		get
		{
			return iconArchiv;
		}
	}

	/// <summary>
	/// Returns null without creating a control when _data is null.
	/// </summary>
	public static CIconVector create(CIconVectorData _data, System.Windows.Controls.Canvas _parent)
	{
		if (_data != null)
		{
			CIconVector icon = new CIconVector(_data);
			icon.run(_parent);
			return icon;
		}
		else
		{
			return null;
		}
	}

	public static CIconVector create(String _iconName, int _width, int _height, System.Windows.Controls.Canvas _parent)
	{
		CIconVector icon = new CIconVector(_iconName, 0, 0, _width, _height);
		icon.run(_parent);
		return icon;
	}

	public static void init()
	{
		try
		{
			iconArchiv = new CIconVectorArchiv();
		}
		catch (System.Exception e)
		{
			CLog.logError(e.ToString());
		}
	}

	public static void addArchiv(System.IO.Stream _archData)
	{
		iconArchiv.addArchiv(_archData);
	}
	public static void addArchiv(string _archFile)
	{
		iconArchiv.addArchiv(_archFile);
	}

	public CIconVector(CIconVectorData _data) : base(_data)
	{
	}

	/// <summary>
	/// Exposes the resolved name, prefix included, through the automation ItemStatus property.
	/// </summary>
	public CIconVector(String _iconName, int _left, int _top, int _width, int _height)
	{
		myLeft = _left;
		myTop = _top;
		myWidth = _width;
		myHeight = _height;
		IconName = _iconName;

		SetValue(System.Windows.Automation.AutomationProperties.ItemStatusProperty, IconName);
	}

	public override void run()
	{
		base.run();
		try
		{
			// A control without a name gets no icon canvas, so the size and clip setters skip
			// their rescale.
			if (IconName != null && IconName.Length>0)
			{
				displayIcon();
			}
			if (checkMode)
			{
				runShape(SHAPE_TYPE.RECTANGLE, 1, 0, false);
				myShape.SetColor(100, 255, 255, 0);
			}
		}
		catch (Exception e)
		{
			CLog.logError(e.ToString());
		}
	}

	/// <summary>
	/// The canvas goes back to the depot under IconName, the name it was fetched under, so the next
	/// borrower of that name gets matching content.
	/// </summary>
	public override void clear()
	{
		try
		{
			if (icoCanvas != null)
			{
				Children.Remove(icoCanvas);
				iconArchiv.returnDepotIcon(IconName, icoCanvas);
				icoCanvas = null;
			}
			clearShape();
		}
		catch (Exception e)
		{
			CLog.logError(e.ToString());
		}
		base.clear();
	}

	/// <summary>
	/// The old canvas is returned under the old name before the name changes, and designName then
	/// adds or strips the prefix to match isWhite. An empty value removes the icon, shows nothing
	/// and leaves ItemStatus unchanged.
	/// </summary>
	public String _icon
	{
		get { return IconName; }
		set
		{
			try
			{
				if (myIconName != value)
				{
					if (icoCanvas != null)
					{
						Children.Remove(icoCanvas);
						iconArchiv.returnDepotIcon(myIconName, icoCanvas);
						icoCanvas = null;
					}

					myIconName = designName(value);
					if (myIconName != null && myIconName.Length > 0)
					{
						displayIcon();
						if (checkMode)
						{
							clearShape();
							runShape(SHAPE_TYPE.RECTANGLE, 1, 0, false);
							myShape.SetColor(100, 255, 255, 0);
						}
						SetValue(System.Windows.Automation.AutomationProperties.ItemStatusProperty, myIconName);
					}
				}
			}
			catch (Exception e)
			{
				CLog.logError(e.ToString());
			}
		}
	}

	/// <summary>
	/// Stores the name exactly as given, without designName's prefix handling, and updates
	/// ItemStatus even when the name is empty.
	/// </summary>
	public void ForceIconName(string name)
	{
		if (myIconName != name)
		{
			if (icoCanvas != null)
			{
				Children.Remove(icoCanvas);
				CIconVector.iconArchiv.returnDepotIcon(IconName, icoCanvas);
				icoCanvas = null;
			}

			myIconName = name;
			if (myIconName != null && myIconName.Length > 0)
			{
				displayIcon();
				if (checkMode)
				{
					clearShape();
					runShape(SHAPE_TYPE.RECTANGLE, 1, 0, false);
					myShape.SetColor(100, 255, 255, 0);
				}
			}

			SetValue(System.Windows.Automation.AutomationProperties.ItemStatusProperty, myIconName);
		}
	}

	/// <summary>
	/// With isWhite, "a.xaml" becomes "w.a.xaml"; without it, "w.a.xaml" becomes "a.xaml". Null,
	/// empty and names that already match the mode are returned as they are.
	/// </summary>
	private string designName(string name)
	{
		if (!string.IsNullOrEmpty(name))
		{
			if (isWhite)
			{
				if (!name.StartsWith(DayModePrefix))
				{
					return DayModePrefix + name;
				}
			}
			else
			{
				if (name.StartsWith(DayModePrefix))
				{
					return name.Substring(2, (name.Length - 2));
				}
			}
		}
		return name;
	}	

	/// <summary>
	/// Call after toggling isWhite. Assigning _icon swaps the displayed canvas for the one under
	/// the adjusted name.
	/// </summary>
	public void Reload()
	{
		try
		{
			if (_icon!= null)
			{
				if (isWhite)
				{
					if (!string.IsNullOrEmpty(_icon) && !_icon.StartsWith(DayModePrefix))
					{
						this._icon = DayModePrefix + this._icon;
					}
				}
				else
				{
					if(_icon.StartsWith(DayModePrefix))
					{
						this._icon = _icon.Substring(2, (_icon.Length - 2));
					}
				}
			}
		}
		catch (System.Exception e)
		{
			CLog.logError("Exception on change Theme", e);
		}
	}

	/// <summary>
	/// Reuses an existing CShape and redraws it with the Honeydew brush.
	/// </summary>
	public void runShape(SHAPE_TYPE _type, int _thickness, int _margin, bool _fill)
	{
		if (myShape == null)
		{
			myShape = new CShape();
		}

		myShape.ShapeMargin = _margin;
		myShape.FillShape = _fill;
		myShape.ShapeThickness = _thickness;
		myShape.ShapeColor = Brushes.Honeydew;
		myShape.draw(this, _type);
	}

	public void runShape(SHAPE_TYPE _type, System.Windows.Media.Brush _brush, int _thickness, int _margin, bool _fill)
	{
		if (myShape == null)
		{
			myShape = new CShape();
		}
		myShape.ShapeMargin = _margin;
		myShape.FillShape = _fill;
		myShape.ShapeThickness = _thickness;
		myShape.ShapeColor = _brush;
		myShape.draw(this, _type);
	}

	/// <summary>
	/// Calls run(_parent) before drawing the shape with the data's type, brush, thickness, margin
	/// and fill.
	/// </summary>
	public void runShape(Canvas _parent, CIconVectorShapeData data)
	{
		run(_parent);
		runShape(data.ShapeType, data.Brush, data.Thickness, data.Margin, data.Fill);
	}

	public void clearShape()
	{
		if (myShape != null)
		{
			myShape.clear();
			myShape = null;
		}
	}

	/// <summary>
	/// The canvas Width and Height are doubles, so the scale divisions are floating point. For
	/// example, myWidth 48 on a 24×24 canvas with the height set to 12 gives a scale of 2 by 0.5.
	/// </summary>
	public int _height
	{
		get	{ return myHeight; }
		set
		{
			try
			{
				if (myHeight != value)
				{
					myHeight = value;
					if (icoCanvas != null && myHeight != icoCanvas.Height)
					{
						double scaleX = myWidth / icoCanvas.Width;
						double scaleY = myHeight / icoCanvas.Height;

						ScaleTransform scale = new ScaleTransform();
						scale.ScaleX = scaleX;
						scale.ScaleY = scaleY;
						icoCanvas.RenderTransform = scale;

						Height = myHeight;
					}
				}
			}
			catch (System.Exception e)
			{
				CLog.logError(e.ToString());
			}
		}
	}

	public int _left
	{
		get { return myLeft; }
		set
		{
			if (myLeft != value)
			{
				myLeft = value;
				SetValue(Canvas.LeftProperty, (Double)myLeft);
			}
		}
	}

	public int _top
	{
		get { return myTop; }
		set
		{
			if (myTop != value)
			{
				myTop = value;
				SetValue(Canvas.TopProperty, (Double)myTop);
			}
		}
	}

	public int _width
	{
		get { return myWidth; }
		set
		{
			try
			{
				if (myWidth != value)
				{
					myWidth = value;
					if (icoCanvas != null && myWidth != icoCanvas.Width)
					{
						double scaleX = myWidth / icoCanvas.Width;
						double scaleY = myHeight / icoCanvas.Height;

						ScaleTransform scale = new ScaleTransform();
						scale.ScaleX = scaleX;
						scale.ScaleY = scaleY;
						icoCanvas.RenderTransform = scale;

						Width = myWidth;
					}
				}
			}
			catch (System.Exception e)
			{
				CLog.logError(e.ToString());
			}
		}
	}

	/// <summary>
	/// A disabled icon is drawn at 40% opacity.
	/// </summary>
	public bool _enabled
	{
		get { return myEnabled; }
		set 
		{  
			myEnabled = value;
			if (myEnabled)
			{
				Opacity = 1;
			}
			else
			{
				Opacity = 0.4;
			}
		}
	}

	/// <summary>
	/// Example: width 100, clipLeft 10, clipRight 30 gives a clip rect at x 10, 60 wide. If the
	/// insets exceed the size, the Rect width is negative and WPF throws; that is logged. The
	/// control is collapsed while the clip changes and made visible again only if it was visible
	/// before.
	/// </summary>
	private void calcClip()
	{
		try
		{
			Clip = null;
			bool visible = Visibility == System.Windows.Visibility.Visible;
			Visibility = System.Windows.Visibility.Collapsed;
			RectangleGeometry rctClip = new RectangleGeometry();
			rctClip.Rect = new System.Windows.Rect(myClipLeft, myClipTop, (myWidth - myClipLeft - myClipRight), (myHeight - myClipTop - myClipBottom));
			Clip = rctClip;
			if (visible)
			{
				Visibility = System.Windows.Visibility.Visible;
			}
		}
		catch (System.Exception e)
		{
			CLog.logError(e.ToString());
		}
	}

	/// <summary>
	/// Example: width 200 and value 25 gives 200 - 50, a right inset of 150, so the left 50 px stay
	/// visible. Integer division applies, and the result is clamped so values above 100 clip
	/// nothing and negative values clip everything.
	/// </summary>
	public int _percentFromLeft
	{
		set
		{
			try
			{
				int cliprt = myWidth - ((myWidth * value) / 100);
				if (cliprt < 0)
				{
					cliprt = 0;
				}
				else if (cliprt > myWidth)
				{
					cliprt = myWidth;
				}
				_clipRight = cliprt;

			}
			catch (System.Exception e)
			{
				CLog.logError(e.ToString());
			}
		}
	}

	public int _clipLeft
	{
		get { return myClipLeft; }
		set
		{
			if (myClipLeft != value)
			{
				myClipLeft = value;
				calcClip();
			}
		}
	}

	public int _clipRight
	{
		get { return myClipRight; }
		set
		{
			if (myClipRight != value)
			{
				myClipRight = value;
				calcClip();
			}
		}
	}

	public int _clipTop
	{
		get { return myClipTop; }
		set
		{
			if (myClipTop != value)
			{
				myClipTop = value;
				calcClip();
			}
		}
	}

	public int _clipBottom
	{
		get { return myClipBottom; }
		set
		{
			if (myClipBottom != value)
			{
				myClipBottom = value;
				calcClip();
			}
		}
	}

	/// <summary>
	/// If buildIcon failed, the depot returns null; reading Width then throws, the error is logged
	/// and nothing is added. Canvases returned to the depot have their transform cleared, so a
	/// canvas whose native size already matches needs no transform.
	/// </summary>
	private void displayIcon()
	{
		try
		{
			icoCanvas = iconArchiv.getDepotIcon(IconName);
			if ((myWidth != icoCanvas.Width) || (myHeight != icoCanvas.Height))
			{
				double scaleX = myWidth / icoCanvas.Width;
				double scaleY = myHeight / icoCanvas.Height;

				ScaleTransform scale = new ScaleTransform();
				scale.ScaleX = scaleX;
				scale.ScaleY = scaleY;
				icoCanvas.RenderTransform = scale;
			}
			Children.Add(icoCanvas);
		}
		catch (System.Exception e)
		{
			CLog.logError("Quad", "displayIcon: " + IconName, e);
		}
	}

	/// <summary>
	/// The as cast yields null for other data types, and the following access throws and is logged.
	/// The name goes through the IconName setter, so the prefix rule applies.
	/// </summary>
	protected override void onLoadData(CBaseControlData _data)
	{
		base.onLoadData(_data);
		try
		{
			CIconVectorData data = _data as CIconVectorData;
			if (data.myId != null && data.myId.Length>0)
			{
				IconName = data.myId;
			}
		}
		catch (Exception e)
		{
			CLog.logError(e.ToString());
		}
	}


}
}


namespace dalnetix
{
/// <summary>
/// Keeps parsed XAML text per name and a depot of reusable canvases per name, fed from the
/// registered zip archives.
/// </summary>
internal class CIconVectorArchiv
{
	private const string DayModePrefix = "w.";

	private List<ZipFile> zipList;
	private Dictionary<string, System.IO.MemoryStream> cache;
	private Dictionary<string, List<Canvas>> depot;

	private int cntCreate = 0;
	private int cntCreateNull = 0;
	private int cntDepotGet = 0;
	private int cntDepotReturn = 0;
	private int cntDepotSize = 0;
	private int cntDepotListen = 0;

	internal CIconVectorArchiv()
	{
		zipList = new List<ZipFile>();
		cache = new Dictionary<string, System.IO.MemoryStream>();
		depot = new Dictionary<string, List<Canvas>>();
	}

	internal void addArchiv(System.IO.Stream _archData)
	{
		try
		{
			ZipFile archiv = new ZipFile(_archData);
			zipList.Add(archiv);
		}
		catch (System.Exception e)
		{
			CLog.logError("Quad", e);
		}
	}
	internal void addArchiv(string _archFile)
	{
		try
		{
			ZipFile archiv = new ZipFile(_archFile);
			zipList.Add(archiv);
		}
		catch (System.Exception e)
		{
			CLog.logError("Quad", _archFile, e);
		}
	}

	/// <summary>
	/// Hands out the oldest pooled canvas for the name, or builds a new one when the pool is
	/// missing or empty; returns null if building fails.
	/// </summary>
	internal Canvas getDepotIcon(string _iconName)
	{
		Canvas newycc = null;
		try
		{
			cntDepotGet++;
			if (depot.ContainsKey(_iconName))
			{
				List<Canvas> ccList = depot[_iconName];
				if (ccList.Count > 0)
				{
					newycc = ccList[0];
					ccList.RemoveAt(0);
					cntDepotSize--;
				}
				else
				{
					newycc = buildIcon(_iconName);
				}
			}
			else
			{
				newycc = buildIcon(_iconName);
			}
		}
		catch (System.Exception e)
		{
			CLog.logError("Quad", "getDepotIcon: " + _iconName, e);
		}
		return newycc;
	}

	/// <summary>
	/// Clears the RenderTransform so the next borrower starts unscaled, and creates the name's list
	/// on its first return.
	/// </summary>
	internal void returnDepotIcon(string _iconName, Canvas _icoCanvas)
	{
		try
		{
			_icoCanvas.RenderTransform = null;
			cntDepotReturn++;
			cntDepotSize++;
			if (depot.ContainsKey(_iconName))
			{
				depot[_iconName].Add(_icoCanvas);
			}
			else
			{
				List<Canvas> ccList = new List<Canvas>();
				ccList.Add(_icoCanvas);
				depot[_iconName] = ccList;
				cntDepotListen++;
			}
		}
		catch (System.Exception e)
		{
			CLog.logError("Quad", "returnDepotIcon: " + _iconName, e);
		}
	}

	private bool IsWhiteIcon(string iconName)
	{
		return iconName.StartsWith(DayModePrefix);
	}

	private string FallBackIcon(string iconName)
	{
		if (IsWhiteIcon(iconName))
		{
			return iconName.Substring(2, (iconName.Length - 2));
		}
		return iconName;
	}

	/// <summary>
	/// Fallback chain: the name itself, then for a "w." name the name without the prefix, then
	/// "dummy.xaml" with an error logged. For example, a missing "w.a.xaml" tries "a.xaml". The
	/// XAML root must be a Canvas, or the cast throws and null is returned.
	/// </summary>
	private Canvas buildIcon(string _iconName)
	{
		Canvas newcc = null;
		try
		{
			System.IO.Stream xamlStream = getIcon(_iconName);
			if (xamlStream == null)
			{
				if (IsWhiteIcon(_iconName))
				{
					xamlStream = this.getIcon(FallBackIcon(_iconName));
				}

				if (xamlStream == null)
				{
					xamlStream = this.getIcon("dummy.xaml");
					CLog.logError(this.GetType().FullName, string.Format("Invalid icon: [{0}]", _iconName), null);
				}
			}

			// XmlReader.Create with default settings leaves the input stream open, so the cached
			// stream stays usable for later loads.
			using (XmlReader xmlReader = XmlReader.Create(xamlStream))
			{
				newcc = (Canvas)XamlReader.Load(xmlReader);
			}
		}
		catch (System.Exception e)
		{
			CLog.logError("Quad", "buildIcon: " + _iconName, e);
		}
		return newcc;
	}

	/// <summary>
	/// Unlike the pixel archive, this returns the cached MemoryStream itself, rewound to 0, so
	/// every caller shares one stream per name. Returns null when no archive has the entry or
	/// reading fails.
	/// </summary>
	internal System.IO.Stream getIcon(string _iconName)
	{
		try
		{
			cntCreate++;
			System.IO.MemoryStream outdata = null;
			if (cache.ContainsKey(_iconName))
			{
				outdata = cache[_iconName];
				outdata.Seek(0, System.IO.SeekOrigin.Begin);
				return outdata;
			}
			else
			{
				ZipFile archiv = null;
				int index = 0;
				foreach (ZipFile archiv2 in zipList)
				{
					index = archiv2.FindEntry(_iconName, true);
					if (index >= 0)
					{
						archiv = archiv2;
						break;
					}
				}
				if (archiv != null)
				{
					using (System.IO.Stream indata = archiv.GetInputStream(index))
					{
						outdata = new System.IO.MemoryStream();
						byte[] buff = new byte[10000];
						int len = indata.Read(buff, 0, 10000);
						while (len > 0)
						{
							outdata.Write(buff, 0, len);
							len = indata.Read(buff, 0, 10000);
						}
					}
					cache[_iconName] = outdata;
					cache[_iconName].Seek(0, System.IO.SeekOrigin.Begin);
					return cache[_iconName];
				}
			}
		}
		catch (System.Exception e)
		{
			CLog.logError("Quad", "getIcon: " + _iconName, e);
		}
		cntCreateNull++;
		return null;
	}
}
}
