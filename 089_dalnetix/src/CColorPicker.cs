/*
 * Reads a colour picker's design XML and builds its parts. CColorPickerData reads the base
 * attributes and then three optional icon names from ico_bg, ico_cp and ico_fg. CColorPicker makes
 * a CIconVector for each name given, using the inherited position and size fields, and leaves run
 * and clear to CBaseControl.
 */
using System;
using System.Xml;
using System.Windows;
using System.Windows.Controls;

using dalnetix.UI;

namespace dalnetix
{
	public class CColorPickerData : CBaseControlData
	{
		internal string myIconBG;
		internal string myIconCP;
		internal string myIconFG;

		public CColorPickerData()
		{
		}

		public CColorPickerData(XmlReader _xml)
		{
			loadXmlData(_xml);
		}

		protected override void loadXmlData(XmlReader _xml)
		{
			base.loadXmlData(_xml);

			string attrib;

			if ((attrib = _xml.GetAttribute("ico_bg")) != null)
				myIconBG = attrib;

			if ((attrib = _xml.GetAttribute("ico_cp")) != null)
				myIconCP = attrib;

			if ((attrib = _xml.GetAttribute("ico_fg")) != null)
				myIconFG = attrib;
		}
	}

	public class CColorPicker : CBaseControl
	{

		Canvas myParent = null;
		CIconVector IconBG = null;
		CIconVector IconCP = null;
		CIconVector IconFG = null;

		public static CColorPicker create(CColorPickerData _data, Canvas _parent)
		{
			if (_data != null)
			{
				CColorPicker control = new CColorPicker(_data);
				control.run(_parent);

				return control;
			}

			return null;
		}

		public CColorPicker(CColorPickerData _data) : base(_data)
		{
		}

		/// <summary>
		/// The data is cast with as, so data of any other type makes the first field read throw.
		/// That exception is logged, and none of the icons is created.
		/// </summary>
		protected override void onLoadData(CBaseControlData _data)
		{
			base.onLoadData(_data);

			try
			{
				CColorPickerData data = _data as CColorPickerData;
				if (data.myIconBG != null)
					IconBG = new CIconVector(data.myIconBG, myLeft, myTop, myWidth, myHeight);
				if (data.myIconCP != null)
					IconCP = new CIconVector(data.myIconCP, myLeft, myTop, myWidth, myHeight);
				if (data.myIconFG != null)
					IconFG = new CIconVector(data.myIconFG, myLeft, myTop, myWidth, myHeight);
			}
			catch (Exception ex)
			{
				CLog.logError(ex.ToString());
			}
		}

		public override void run()
		{
			base.run();
		}

		public override void clear()
		{
			base.clear();
		}
	}
}
