/*
 * Loads key-to-text translations for one language from an XML file or stream into a static
 * dictionary, and looks keys up in it. Setting _langCode chooses the language and empties the
 * dictionary, so it must come before readTransData. For each text element, the child lang whose id
 * matches supplies the text; otherwise the element's default attribute does. translate returns the
 * key unchanged when the key does not start with '#', is not loaded, or nothing has been loaded
 * yet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace quad_client_config_editor {
	class CTranslate {
		private static String langCode;
		public static string _langCode {
			get { return langCode; }
			set {
				langCode = value;
				transDict = new Dictionary<String, String>();
			}
		}
		private static Dictionary<String, String> transDict;
		public static String translate(String _key) {   
			if (_key != null && _key.StartsWith("#") && transDict != null && transDict.ContainsKey(_key))
				return transDict[_key];

			return _key;
        }


        /// <summary>
        /// Errors such as a missing file are swallowed, and entries read before the failure stay in
        /// the dictionary.
        /// </summary>
        public static void readTransData(String _xmlFile) {
			try {
				using (XmlReader xmlReader = XmlReader.Create(_xmlFile)) {
					loadXmlData(xmlReader);
				}
			} catch {

			}
        }

		public static void readTransData(Stream _xmlStream) {
			try {
				using (XmlReader xmlReader = XmlReader.Create(_xmlStream)) {
					loadXmlData(xmlReader);
				}
			} catch {
			}
		}

		/// <summary>
		/// Walks the whole document and passes every text element, at any depth, to
		/// seekTranslation. A failure is written to the console and ends the load.
		/// </summary>
		private static void loadXmlData(XmlReader _xml) {
			try {
				if (_xml != null) {
					_xml.MoveToContent();
					if (!_xml.IsEmptyElement) {
						while (_xml.Read()) {
							if (_xml.NodeType == XmlNodeType.Element) {
								string kename = _xml.Name;
								switch (kename) {
									case "text":
										String key = _xml.GetAttribute("key");
										String text = _xml.GetAttribute("default");
										seekTranslation(key, text, _xml);
										break;
									default:
										break;
								}
							}
						}
					}
				}
			} catch (Exception ex) {
				Console.WriteLine(ex.ToString());
			}
		}


		/// <summary>
		/// Reads the children of one text element up to its matching end tag. If several lang
		/// children match, the last one wins, and an empty text element gets its default.
		/// </summary>
		private static void seekTranslation(String _key, String _text, XmlReader _xml) {
			bool found = false;
			if (!_xml.IsEmptyElement) {
				string endTag = _xml.Name;
				while (_xml.Read()) {
					if ((_xml.NodeType == XmlNodeType.EndElement) && (_xml.Name == endTag)) {
						break;
					} else if (_xml.NodeType == XmlNodeType.Element) {
						string kename = _xml.Name;
						switch (kename) {
							case "lang":
								String id = _xml.GetAttribute("id");
								String tr = _xml.GetAttribute("value");
								if (id == langCode) {
									found = true;
									// transDict exists only after _langCode has been set. Without
									// it this line throws, and loadXmlData's catch ends the load.
									transDict[_key] = tr;
                                }
								break;
							default:
								break;
						}
					}
				}
			}
			if (!found) {
				transDict[_key] = _text;
			}

		}
    }
}
