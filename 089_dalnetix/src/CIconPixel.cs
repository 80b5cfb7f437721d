/*
 * Shows a raster image inside a clipping WPF canvas placed at integer bounds, and fetches the
 * image bytes by name from one archive shared by every instance. That archive checks a directory
 * on disk first and then the registered zip archives. The static init must run before any image
 * loads, because it creates that archive and sets the global scale factors and scale mode that
 * calcImage reads. After construction, run sets the position, adds an Image child and calls
 * LoadImage. LoadImage decodes the bytes and calls calcImage, which sizes the canvas, applies a
 * ScaleTransform and centres the image. Setting _image reloads the image, and clear detaches it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ICSharpCode.SharpZipLib.Zip;

namespace dalnetix
{
public class CIconPixel : System.Windows.Controls.Canvas
{
	private int myTop;
	private int myLeft;
	private int myWidth;
	private int myHeight;
	private System.Windows.Controls.Image myImageLoad;
	private static CIconPixelArchiv imageArchiv;
	private static string imageDir;
	/// <summary>
	/// Pixel size of the last image that calcImage laid out. Both start at 0, so the first
	/// non-empty image always triggers a layout.
	/// </summary>
	private double baseWidth;
	private double baseHeight;
	private System.Windows.Controls.Canvas myParent;
	/// <summary>
	/// A value of -1 means no global scaling; calcImage applies these only when both are above 0.
	/// </summary>
	private static double scaleWidth = -1;
	private static double scaleHeight = -1;
	/// <summary>
	/// 1 scales by the larger of the width/height ratios (fill), 2 by the smaller (fit); any other
	/// value does no proportional scaling.
	/// </summary>
	private static int scaleImage = 0;

	/// <summary>
	/// If creating the archive throws, the error is logged and the scale settings and directory
	/// keep their earlier values.
	/// </summary>
	public static void init(double _scaleWidth, double _scaleHeight, int _scaleImage, string _imageDir)
	{
		try
		{
			imageArchiv = new CIconPixelArchiv(_imageDir);
			CIconPixel.scaleWidth = _scaleWidth;
			CIconPixel.scaleHeight = _scaleHeight;
			CIconPixel.scaleImage = _scaleImage;
			CIconPixel.imageDir = _imageDir;
		}
		catch (System.Exception e)
		{
			CLog.logError(typeof(CIconPixel).FullName, e);
		}
	}

	private string imageName = "";

	/// <summary>
	/// Parse errors are logged inside loadData; fields parsed before the failure keep their new
	/// values.
	/// </summary>
	public CIconPixel(CIconPixelData _data)
	{
		loadData(_data);
	}

	public CIconPixel(string _imageName, int _left, int _top, int _width, int _height)
	{
		this.imageName = _imageName;
		myLeft = _left;
		myTop = _top;
		myWidth = _width;
		myHeight = _height;
	}

	/// <summary>
	/// Depends on init having created imageArchiv; before that the field is null.
	/// </summary>
	public static void addArchiv(System.IO.Stream _archData)
	{
		imageArchiv.addArchiv(_archData);
	}

	/// <summary>
	/// Lays out and loads the image before adding to the parent, and keeps the parent so clear can
	/// remove this canvas again.
	/// </summary>
	public void run(System.Windows.Controls.Canvas _parent)
	{
		myParent = _parent;
		run();
		_parent.Children.Add(this);
	}

	public void run()
	{
		try
		{
			SetValue(Canvas.LeftProperty, (Double)myLeft);
			SetValue(Canvas.TopProperty, (Double)myTop);
			// The image is centred at its native size and may be larger than the canvas; clipping
			// crops the overflow.
			ClipToBounds = true;

			myImageLoad = new Image();
			Children.Add(myImageLoad);

			LoadImage(imageName);
		}
		catch (System.Exception e)
		{
			CLog.logError(GetType().FullName, string.Format("Unknown Image: [{0}]", imageName), e);
		}
	}

	/// <summary>
	/// An empty name only hides the existing Image; the previous Source stays assigned.
	/// </summary>
	private void LoadImage(string name)
	{
		if (!string.IsNullOrEmpty(name))
		{
			using(System.IO.Stream str = imageArchiv.getIcon(name))
			{
				if (str != null)
				{
					BitmapImage srcImg = new BitmapImage();
					srcImg.BeginInit();
					// OnLoad decodes the whole image during EndInit, so the stream can be disposed
					// by the using block right after.
					srcImg.CacheOption = BitmapCacheOption.OnLoad;
					srcImg.StreamSource = str;
					srcImg.EndInit();
					calcImage(srcImg.Width, srcImg.Height);
					myImageLoad.BeginInit();
					myImageLoad.Source = srcImg;
					myImageLoad.EndInit();
					myImageLoad.Visibility = Visibility.Visible;
				}
				else
				{
					CLog.logError(0, typeof(CIconPixel).FullName, "\"" + name + "\" not found!");
				}
			}
		}
		else
		{
			myImageLoad.Visibility = Visibility.Hidden;
		}
	}


	/// <summary>
	/// Worked example, fit mode: myWidth 100, myHeight 50, global scale 2×2, image 400×100. current
	/// is 200×100 and the percent starts at 0.5. The ratios are 0.5 and 1, so Min gives 0.25. The
	/// canvas becomes 400×200 and is scaled by 0.25, so it renders at 100×50. The image sits at top
	/// 50, left 0. In fill mode, Max gives a percent of 0.5 and a 200×100 canvas, with the image at
	/// left -100, cropped by the clip.
	/// </summary>
	private void calcImage(double _width, double _height)
	{
		if (baseWidth != _width || baseHeight != _height)
		{
			double currentWidth = myWidth;
			double currentHeight = myHeight;

			double scalePercentWidth = 1;
			double scalePercentHeight = 1;

			if (scaleWidth > 0 && scaleHeight > 0)
			{
				scalePercentWidth = 1.0 / scaleWidth;
				scalePercentHeight = 1.0 / scaleHeight;
				currentWidth *= CIconPixel.scaleWidth;
				currentHeight *= CIconPixel.scaleHeight;
			}

			if (scaleImage == 1)
			{
				// inscribe: image origin is center, scaled proportional to biggest side
				double arLength = (double)currentWidth / _width;
				double arHeight = (double)currentHeight / _height;

				scalePercentWidth *= Math.Max(arLength, arHeight);
				scalePercentHeight *= Math.Max(arLength, arHeight);
			}
			else if (scaleImage == 2)
			{
				// fit: image origin is center, scaled proportional to smallest side
				double arLength = (double)currentWidth / _width;
				double arHeight = (double)currentHeight / _height;

				scalePercentWidth *= Math.Min(arLength, arHeight);
				scalePercentHeight *= Math.Min(arLength, arHeight);
			}

			// A zero target width or height makes the ratio 0; that case lands in the else branch
			// and uses the unscaled bounds.
			if (scalePercentWidth > 0 && scalePercentHeight > 0)
			{
				this.Width = myWidth / scalePercentWidth;
				this.Height = myHeight / scalePercentHeight;

				ScaleTransform scale = new ScaleTransform(scalePercentWidth, scalePercentHeight);
				this.RenderTransform = scale;
			}
			else
			{
				this.Width = myWidth;
				this.Height = myHeight;
			}

			// These offsets are in unscaled canvas units, because the ScaleTransform applies to
			// the whole canvas, image included.
			myImageLoad.SetValue(Canvas.TopProperty, (Height - _height) / 2);
			myImageLoad.SetValue(Canvas.LeftProperty, (Width - _width) / 2);

			baseWidth = _width;
			baseHeight = _height;
		}
	}

	/// <summary>
	/// A second call does nothing, since both references are null after the first.
	/// </summary>
	public void clear()
	{
		try
		{
			if (myImageLoad != null)
			{
				Children.Remove(myImageLoad);
				myImageLoad = null;
			}
			if (myParent != null)
			{
				myParent.Children.Remove(this);
				myParent = null;
			}
		}
		catch (System.Exception e)
		{
			CLog.logError(GetType().FullName, e);
		}
	}

	/// <summary>
	/// LoadImage writes to myImageLoad, so a change made before run throws and is logged. The new
	/// name is still stored, so a later run loads it.
	/// </summary>
	public string _image
	{
		get { return imageName; }
		set
		{
			try
			{
				if (imageName != value)
				{
					imageName = value;
					LoadImage(imageName);
				}
			}
			catch (System.Exception e)
			{
				CLog.logError(GetType().FullName, e);
			}
		}
	}

	/// <summary>
	/// Null fields keep their current values; an empty id leaves imageName unchanged.
	/// </summary>
	private void loadData(CIconPixelData _data)
	{
		try
		{
			if (_data.myLeft != null)
			{
				this.myLeft = int.Parse(_data.myLeft);
			}
			if (_data.myTop != null)
			{
				this.myTop = int.Parse(_data.myTop);
			}
			if (_data.myWidth != null)
			{
				this.myWidth = int.Parse(_data.myWidth);
			}
			if (_data.myHeight != null)
			{
				this.myHeight = int.Parse(_data.myHeight);
			}
			if (_data.myId != null && _data.myId.Length>0)
			{
				this.imageName = _data.myId;
			}
		}
		catch (System.Exception e)
		{
			CLog.logError(GetType().FullName, e);
		}
	}

}
}

namespace dalnetix
{
/// <summary>
/// Caches raw image bytes by name, so each file or zip entry is read only once.
/// </summary>
internal class CIconPixelArchiv
{
	private List<ZipFile> zipList;
	private Dictionary<string, System.IO.MemoryStream> cache;
	private string imageDir;

	internal CIconPixelArchiv(string _imageDir)
	{
		imageDir = _imageDir;
		zipList = new List<ZipFile>();
		cache = new Dictionary<string, System.IO.MemoryStream>();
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
			CLog.logError(GetType().FullName, e);
		}
	}

	/// <summary>
	/// Lookup order is the cache, then imageDir plus a backslash plus the name, then the first zip
	/// whose FindEntry matches with case ignored. Each hit is handed out as a fresh MemoryStream
	/// copy, so the caller can dispose it without affecting the cached bytes. Returns null when
	/// nothing matches or an error is logged.
	/// </summary>
	internal System.IO.Stream getIcon(string _iconName)
	{
		try
		{
			System.IO.MemoryStream iconData = null;
			try
			{
				if (cache.ContainsKey(_iconName))
				{
					cache[_iconName].Seek(0, System.IO.SeekOrigin.Begin);
					iconData = new System.IO.MemoryStream();
					cache[_iconName].WriteTo(iconData);
				}
				else
				{
					if (imageDir != null)
					{
						try
						{
							string path = imageDir + "\\" + _iconName;
							if (System.IO.File.Exists(path))
							{
								System.IO.MemoryStream filedata = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(path));
								// Files read from disk are cached too, so later changes to the
								// file on disk are not picked up.
								cache[_iconName] = filedata;
								cache[_iconName].Seek(0, System.IO.SeekOrigin.Begin);
								iconData = new System.IO.MemoryStream();
								cache[_iconName].WriteTo(iconData);
							}
						}
						catch (System.Exception e)
						{
							CLog.logError(GetType().FullName, e);
						}
					}
					if (iconData == null)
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
							System.IO.MemoryStream outdata = new System.IO.MemoryStream();
							using (System.IO.Stream indata = archiv.GetInputStream(index))
							{
								// Copies the entry in chunks of 10000 bytes until Read returns 0.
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
							iconData = new System.IO.MemoryStream();
							cache[_iconName].WriteTo(iconData);
						}
					}
				}
			}
			catch (System.Exception e)
			{
				CLog.logError(GetType().FullName, e);
			}
			if (iconData != null)
			{
				iconData.Seek(0, System.IO.SeekOrigin.Begin);
				return iconData;
			}
		}
		catch (System.Exception e)
		{
			CLog.logError(GetType().FullName, e);
		}
		return null;
	}

}
}
