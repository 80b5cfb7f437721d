/*
 * Holds a parameter name and a from/to range, read as strings from the attributes of one XML
 * element.
 */
using System;
using System.Xml;

namespace dalnetix.UI
{
	public class CDesignCellInfo
	{
		String myParamName = "";

		internal String ParamName 
		{
			get { return myParamName; }
		}
        public String From
        {
            get { return myFrom; }
        }

        public String To
        {
            get { return myTo; }
        }

        private String myFrom = "0";
        private String myTo = "0";

        public CDesignCellInfo()
		{
		}

		/// <summary>
		/// Attributes missing from the element keep the previous values, which start as "" and "0".
		/// </summary>
		public void onDesignData(XmlReader _xml)
		{
			myParamName = _xml.GetAttribute("param") ?? myParamName;
            myFrom = _xml.GetAttribute("from") ?? myFrom;
            myTo = _xml.GetAttribute("to") ?? myTo;
		}

		
	}
}
