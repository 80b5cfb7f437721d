/*
 * Plain data classes that describe a client template made of panels, popups, logic blocks, a
 * timer, text, shapes and sliders. Each member is mapped both to a JSON name through Newtonsoft
 * and to an XML attribute or element through XmlSerializer, so the same object graph can be read
 * or written in either format. ClientTemplate is the root and holds the panel, popup and logic
 * lists and the timer. Panels, popups, shapes, sliders and texts inherit a shared set of slot and
 * from/to attributes from ClientVeStateExtended. Panel and popup content lists are typed by
 * interfaces that ClientText, ClientTextDyn, ClientShape and ClientSlider implement. Apart from
 * one ShouldSerialize hook the classes only store values, and nearly all of them, numeric-looking
 * ones included, are kept as strings that are not parsed here.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace Velvalin.Datatypes {

	/// <summary>
	/// Holds a key, a default string and a list of per-language entries. Used as an XML root, it
	/// reads and writes a text element, and each entry appears as a repeated lang child directly
	/// under it with no wrapping element.
	/// </summary>
	[Serializable]
	[XmlRoot("text", Namespace="", IsNullable=false)]
	public class ClientLanguages {

		[JsonProperty(PropertyName = "key")]
		[XmlAttribute("key")]
		public string Key { get; set; }

		[JsonProperty(PropertyName = "default")]
		[XmlAttribute("default")]
		public string Default { get; set; }

		[JsonProperty(PropertyName = "ncp_key")]
		[XmlAttribute("ncp_key")]
		public string NcpKey { get; set; }

		/// <summary>
		/// Newtonsoft and XmlSerializer both look for a ShouldSerialize method named after a
		/// property and skip that property when it returns false. As a result ncp_key is accepted
		/// when reading either format but is never written back out.
		/// </summary>
		public bool ShouldSerializeNcpKey() {
			return false;
		}

		[JsonProperty(PropertyName = "lang")]
		[XmlElement(ElementName = "lang")]
		public List<ClientLanguage> Languages { get; set; }
	}

	/// <summary>
	/// A slot reference with min_value and max_value bounds kept as text. Nothing here checks that
	/// the bounds parse as numbers or that min does not exceed max.
	/// </summary>
	[Serializable]
	public class ClientLeft {

		[JsonProperty(PropertyName = "slot")]
		[XmlAttribute("slot")]
		public string Slot { get; set; }

		[JsonProperty(PropertyName = "min_value")]
		[XmlAttribute("min_value")]
		public string Min_value { get; set; }

		[JsonProperty(PropertyName = "max_value")]
		[XmlAttribute("max_value")]
		public string Max_value { get; set; }
	}

	/// <summary>
	/// Because the slot and fix lists use XmlElement, each entry is a repeated slot or fix child of
	/// the logic element with no container element. JSON carries the same lists as arrays under the
	/// same keys.
	/// </summary>
	[Serializable]
	[XmlRoot("logic", Namespace="", IsNullable=false)]
	public class ClientLogic {

		[JsonProperty(PropertyName = "id")]
		[XmlAttribute("id")]
		public string Id { get; set; }

		[JsonProperty(PropertyName = "operation")]
		[XmlAttribute("operation")]
		public string Operation { get; set; }

		[JsonProperty(PropertyName = "inverse")]
		[XmlAttribute("inverse")]
		public string Inverse { get; set; }

		[JsonProperty(PropertyName = "type")]
		[XmlAttribute("type")]
		public string Type { get; set; }

		[JsonProperty(PropertyName = "slot")]
		[XmlElement(ElementName = "slot")]
		public List<ClientSlot> Slots { get; set; }

		[JsonProperty(PropertyName = "fix")]
		[XmlElement(ElementName = "fix")]
		public List<ClientFix> Fixes { get; set; }
	}

	/// <summary>
	/// Adds pos, click, layout and the used_param and used_on attributes to the content and action
	/// lists of ClientPanelGroup.
	/// </summary>
	[Serializable]
	public class ClientPanel : ClientPanelGroup{
		
		/// <summary>
		/// Unlike most members, pos and click are ints. A missing attribute or key leaves 0, and
		/// XML attribute text that is not an integer makes deserialization throw instead of being
		/// stored as given.
		/// </summary>
		[JsonProperty(PropertyName = "pos")]
		[XmlAttribute("pos")]
		public int Pos { get; set; }

		[JsonProperty(PropertyName = "click")]
		[XmlAttribute("click")]
		public int Click { get; set; }

		[JsonProperty(PropertyName="layout")]
		[XmlAttribute("layout")]
		public string Layout { get; set; }

		[JsonProperty(PropertyName="used_param")]
		[XmlAttribute("used_param")]
		public string Used_param { get; set; }

		[JsonProperty(PropertyName="used_on")]
		[XmlAttribute("used_on")]
		public string Used_on { get; set; }
	}

	/// <summary>
	/// Base of ClientPanel that puts content and action lists on top of the inherited state
	/// attributes. Each action list appears in XML as repeated action_up, action_down or
	/// action_repeat children.
	/// </summary>
	public class ClientPanelGroup: ClientVeStateExtended {

		/// <summary>
		/// XmlSerializer cannot map a member typed by an interface and would throw without
		/// XmlIgnore, so panel content travels only in JSON. Reading it from JSON requires type
		/// information or a converter, since Newtonsoft cannot create an interface instance on its
		/// own.
		/// </summary>
		[JsonProperty(PropertyName = "panel_content")]
		[XmlIgnore]
		public List<ClientIconText> IconTexts { get; set; }

		[JsonProperty(PropertyName = "action_up")]
		[XmlElement(ElementName = "action_up")]
		public List<ClientActionUp> Actions_up { get; set; }

		[JsonProperty(PropertyName = "action_down")]
		[XmlElement(ElementName = "action_down")]
		public List<ClientActionDown> Actions_down { get; set; }

		[JsonProperty(PropertyName = "action_repeat")]
		[XmlElement(ElementName = "action_repeat")]
		public List<ClientActionRepeat> Actions_repeat { get; set; }
    }

	[Serializable]
	[XmlRoot("popup", Namespace="", IsNullable=false)]
	public class ClientPopup : ClientVeStateExtended {
		[JsonProperty(PropertyName="id")]
		[XmlAttribute("id")]
		public string Id { get; set; }

		[JsonProperty(PropertyName="layout")]
		[XmlAttribute("layout")]
		public string Layout { get; set; }

		[JsonProperty(PropertyName="ico")]
		[XmlAttribute("ico")]
		public string Ico { get; set; }

		[JsonProperty(PropertyName="close_slot")]
		[XmlAttribute("close_slot")]
		public string Close_slot { get; set; }


		/// <summary>
		/// Same arrangement as the panel content: the list is typed by an interface, so it is
		/// ignored for XML and only carried under popup_content in JSON.
		/// </summary>
		[JsonProperty(PropertyName="popup_content")]
		[XmlIgnore]
		public List<ClientPopupContent> PopupContent { get; set; }

		/// <summary>
		/// These new properties hide the same-named ones inherited from ClientVeStateExtended. Code
		/// that holds a popup through a base-class reference reads and writes the inherited copies,
		/// not these, so the two sets are separate storage and can differ.
		/// </summary>
		[JsonProperty(PropertyName="enable_slot")]
		[XmlAttribute("enable_slot")]
		public new string Enable_slot { get; set; }

		[JsonProperty(PropertyName="visible_slot")]
		[XmlAttribute("visible_slot")]
		public new string Visible_slot { get; set; }

		[JsonProperty(PropertyName="on_value")]
		[XmlAttribute("on_value")]
		public new string On_value { get; set; }

		[JsonProperty(PropertyName="from")]
		[XmlAttribute("from")]
		public new string From { get; set; }

		[JsonProperty(PropertyName="from_type")]
		[XmlAttribute("from_type")]
		public new string From_type { get; set; }

		[JsonProperty(PropertyName="to")]
		[XmlAttribute("to")]
		public new string To { get; set; }

		[JsonProperty(PropertyName="to_type")]
		[XmlAttribute("to_type")]
		public new string To_type { get; set; }
	}


	[Serializable]
	[XmlRoot("shape", Namespace="", IsNullable=false)]
	public class ClientShape : ClientVeStateExtended, ClientIconText, ClientPanelLayout, ClientVeState {

		/// <summary>
		/// ContentType has no mapping attribute, so both serializers use the property name itself.
		/// In XML that makes it a ContentType child element rather than an attribute.
		/// </summary>
		public string ContentType { get; set; }

		[JsonProperty(PropertyName="layout")]
		[XmlAttribute("layout")]
		public string Layout { get; set; }

		[JsonProperty(PropertyName="cell")]
		[XmlAttribute("cell")]
		public string Cell { get; set; }

		[JsonProperty(PropertyName="type")]
		[XmlAttribute("type")]
		public string Type { get; set; }

		[JsonProperty(PropertyName="color")]
		[XmlAttribute("color")]
		public string Color { get; set; }

		[JsonProperty(PropertyName="thickness")]
		[XmlAttribute("thickness")]
		public string Thickness { get; set; }

		[JsonProperty(PropertyName="margin")]
		[XmlAttribute("margin")]
		public string Margin { get; set; }

		[JsonProperty(PropertyName="fill")]
		[XmlAttribute("fill")]
		public string Fill { get; set; }

		/// <summary>
		/// The color attribute and the color child element share one XML name, which XML allows. A
		/// JSON object cannot hold two values under one key, so the element form uses color-entry.
		/// Thickness and margin follow the same pattern with thickness-entry and margin-entry.
		/// </summary>
		[JsonProperty(PropertyName="color-entry")]
		[XmlElement(ElementName="color")]
		public ClientColor ColorElement { get; set; }

		[JsonProperty(PropertyName="thickness-entry")]
		[XmlElement(ElementName="thickness")]
		public ClientValueCase ClientThickness { get; set; }

		[JsonProperty(PropertyName="margin-entry")]
		[XmlElement(ElementName="margin")]
		public ClientValueCase ClientMargin { get; set; }

	}

	/// <summary>
	/// A slider bound to one slot. Min, max and step are stored as text and are not checked here
	/// for numeric form or order.
	/// </summary>
	[Serializable]
	[XmlRoot("slider", Namespace="", IsNullable=false)]
	public class ClientSlider : ClientVeStateExtended, ClientPopupContent, ClientPopupLayout {

		public string ContentType { get; set; }

		[JsonProperty(PropertyName="layout")]
		[XmlAttribute("layout")]
		public string Layout { get; set; }

		[JsonProperty(PropertyName="grid")]
		[XmlAttribute("grid")]
		public string Grid { get; set; }

		[JsonProperty(PropertyName="type")]
		[XmlAttribute("type")]
		public string Type { get; set; }

		[JsonProperty(PropertyName="can_slide")]
		[XmlAttribute("can_slide")]
		public string Can_slide { get; set; }

		[JsonProperty(PropertyName="icon_bg")]
		[XmlAttribute("icon_bg")]
		public string Icon_bg { get; set; }

		[JsonProperty(PropertyName="icon_bar")]
		[XmlAttribute("icon_bar")]
		public string Icon_bar { get; set; }

		[JsonProperty(PropertyName="icon_knob")]
		[XmlAttribute("icon_knob")]
		public string Icon_knob { get; set; }

		[JsonProperty(PropertyName="slot")]
		[XmlAttribute("slot")]
		public string Slot { get; set; }

		[JsonProperty(PropertyName="min")]
		[XmlAttribute("min")]
		public string Min { get; set; }

		[JsonProperty(PropertyName="max")]
		[XmlAttribute("max")]
		public string Max { get; set; }

		[JsonProperty(PropertyName="step")]
		[XmlAttribute("step")]
		public string Step { get; set; }

	}

	[Serializable]
	public class ClientFix {

		[JsonProperty(PropertyName = "value")]
		[XmlAttribute("value")]
		public string Value { get; set; }
	}

	[Serializable]
	public class ClientSlot {

		[JsonProperty(PropertyName = "id")]
		[XmlAttribute("id")]
		public string Id { get; set; }

		[JsonProperty(PropertyName = "inverse")]
		[XmlAttribute("inverse")]
		public string Inverse { get; set; }

		[JsonProperty(PropertyName = "compare")]
		[XmlAttribute("compare")]
		public string Compare { get; set; }
	}

	/// <summary>
	/// Root of a template. Panels, popups and logic blocks appear as repeated children directly
	/// under template, and the timer appears as a single timer child.
	/// </summary>
	[Serializable]
	[XmlRoot("template")]
	public class ClientTemplate {

		[JsonProperty(PropertyName = "id")]
		[XmlAttribute("id")]
		public string Id { get; set; }

		[JsonProperty(PropertyName = "panel")]
		[XmlElement(ElementName = "panel")]
		public List<ClientPanel> Panels { get; set; }

		[JsonProperty(PropertyName = "popup")]
		[XmlElement(ElementName = "popup")]
		public List<ClientPopup> Popups { get; set; }

		[JsonProperty(PropertyName = "logic")]
		[XmlElement(ElementName = "logic")]
		public List<ClientLogic> Logics { get; set; }

		[JsonProperty(PropertyName = "timer")]
		[XmlElement(ElementName = "timer")]
		public ClientTimer Timer { get; set; }
	}

	/// <summary>
	/// Here color is a child element holding ClientContent rather than an attribute. Because no
	/// attribute shares that name, JSON can keep the plain color key. Visible is a separate child
	/// element of type ClientVisible.
	/// </summary>
	[Serializable]
	[XmlRoot("text", Namespace = "", IsNullable = false)]
	public class ClientText : ClientVeStateExtended, ClientIconText, ClientPopupContent, ClientPanelLayout, ClientPopupLayoutCell, ClientPopupLayout, ClientVeState {
		public string ContentType { get; set; }

		[JsonProperty(PropertyName = "layout")]
		[XmlAttribute("layout")]
		public string Layout { get; set; }

		[JsonProperty(PropertyName = "cell")]
		[XmlAttribute("cell")]
		public string Cell { get; set; }

		[JsonProperty(PropertyName="grid")]
		[XmlAttribute("grid")]
		public string Grid { get; set; }

		[JsonProperty(PropertyName = "prefix")]
		[XmlAttribute("prefix")]
		public string Prefix { get; set; }

		[JsonProperty(PropertyName = "len")]
		[XmlAttribute("len")]
		public string Len { get; set; }

		[JsonProperty(PropertyName = "prec")]
		[XmlAttribute("prec")]
		public string Prec { get; set; }

		[JsonProperty(PropertyName="unit")]
		[XmlAttribute("unit")]
		public string Unit { get; set; }

		[JsonProperty(PropertyName="font")]
		[XmlAttribute("font")]
		public string Font { get; set; }

		[JsonProperty(PropertyName="align")]
		[XmlAttribute("align")]
		public string Align { get; set; }

		[JsonProperty(PropertyName="size")]
		[XmlAttribute("size")]
		public string Size { get; set; }

		[JsonProperty(PropertyName="value")]
		[XmlAttribute("value")]
		public string Value { get; set; }
		
		[JsonProperty(PropertyName="color")]
		[XmlElement(ElementName="color")]
		public ClientContent Color { get; set; }

		[JsonProperty(PropertyName="visible")]
		[XmlElement(ElementName="visible")]
		public ClientVisible Visible { get; set; }
	}

	/// <summary>
	/// Carries the same attributes as ClientText plus def_value and a content child element. Like
	/// ClientText it implements the content interfaces for both panels and popups, so it can appear
	/// in either list when read from JSON.
	/// </summary>
	[Serializable]
	[XmlRoot("text_dyn", Namespace = "", IsNullable = false)]
	public class ClientTextDyn : ClientVeStateExtended, ClientIconText, ClientPopupContent, ClientPanelLayout, ClientPopupLayoutCell, ClientPopupLayout, ClientVeState {
		public string ContentType { get; set; }

		[JsonProperty(PropertyName = "layout")]
		[XmlAttribute("layout")]
		public string Layout { get; set; }

		[JsonProperty(PropertyName = "cell")]
		[XmlAttribute("cell")]
		public string Cell { get; set; }

		[JsonProperty(PropertyName="grid")]
		[XmlAttribute("grid")]
		public string Grid { get; set; }

		[JsonProperty(PropertyName = "prefix")]
		[XmlAttribute("prefix")]
		public string Prefix { get; set; }

		[JsonProperty(PropertyName = "len")]
		[XmlAttribute("len")]
		public string Len { get; set; }

		[JsonProperty(PropertyName = "prec")]
		[XmlAttribute("prec")]
		public string Prec { get; set; }

		[JsonProperty(PropertyName="unit")]
		[XmlAttribute("unit")]
		public string Unit { get; set; }

		[JsonProperty(PropertyName="font")]
		[XmlAttribute("font")]
		public string Font { get; set; }

		[JsonProperty(PropertyName="align")]
		[XmlAttribute("align")]
		public string Align { get; set; }

		[JsonProperty(PropertyName="size")]
		[XmlAttribute("size")]
		public string Size { get; set; }

		[JsonProperty(PropertyName="value")]
		[XmlAttribute("value")]
		public string Value { get; set; }
		[JsonProperty(PropertyName="def_value")]
		[XmlAttribute("def_value")]
		public string Def_value { get; set; }

		[JsonProperty(PropertyName="content")]
		[XmlElement(ElementName="content")]
		public ClientContent Content { get; set; }

		[JsonProperty(PropertyName="visible")]
		[XmlElement(ElementName="visible")]
		public ClientVisible Visible { get; set; }
		
		[JsonProperty(PropertyName="color")]
		[XmlElement(ElementName="color")]
		public ClientContent Color { get; set; }

	}

	/// <summary>
	/// The pin_slot and used_slot attributes sit on the timer element, and each action is a
	/// repeated action child.
	/// </summary>
	[XmlRoot("timer", Namespace = "", IsNullable = false)]
	public class ClientTimer {

		[JsonProperty(PropertyName = "action")]
		[XmlElement(ElementName = "action")]
		public List<ClientAction> Actions { get; set; }

		[JsonProperty(PropertyName = "pin_slot")]
		[XmlAttribute("pin_slot")]
		public string Pin_slot { get; set; }

		[JsonProperty(PropertyName = "used_slot")]
		[XmlAttribute("used_slot")]
		public string Used_slot { get; set; }
	}

	/// <summary>
	/// Pairs a case slot name and a value slot name with a list of case entries that appear as
	/// repeated case children. ClientShape uses this type for its thickness and margin elements.
	/// </summary>
	[Serializable]
	public class ClientValueCase {

		[JsonProperty(PropertyName="case_slot")]
		[XmlAttribute("case_slot")]
		public string CaseSlot { get; set; }

		[JsonProperty(PropertyName="value_slot")]
		[XmlAttribute("value_slot")]
		public string ValueSlot { get; set; }

		[JsonProperty(PropertyName = "case")]
		[XmlElement(ElementName = "case")]
		public List<ClientCase> Cases { get; set; }

	}

	/// <summary>
	/// Only visible_slot, enable_slot, on_value and the plain from/to pair are mapped to XML
	/// attributes. The _visible and _enable variants carry only a JSON name. XmlSerializer ignores
	/// Newtonsoft attributes, so it writes any non-null variant as a child element named after the
	/// property.
	/// </summary>
	public class ClientVeStateExtended: ClientVeState {
		
		[JsonProperty(PropertyName="visible_slot")]
		[XmlAttribute("visible_slot")]
		public string Visible_slot { get; set; }

		[JsonProperty(PropertyName="enable_slot")]
		[XmlAttribute("enable_slot")]
		public string Enable_slot { get; set; }

		[JsonProperty(PropertyName="on_value")]
		[XmlAttribute("on_value")]
		public string On_value { get; set; }

		[JsonProperty(PropertyName="on_value_visible")]
		public string On_value_visible { get; set; }

		[JsonProperty(PropertyName="on_value_enable")]
		public string On_value_enable { get; set; }

		[JsonProperty(PropertyName="from")]
		[XmlAttribute("from")]
		public string From { get; set; }

		[JsonProperty(PropertyName="from_type")]
		[XmlAttribute("from_type")]
		public string From_type { get; set; }

		[JsonProperty(PropertyName="to")]
		[XmlAttribute("to")]
		public string To { get; set; }

		[JsonProperty(PropertyName="to_type")]
		[XmlAttribute("to_type")]
		public string To_type { get; set; }

		[JsonProperty(PropertyName="from_visible")]
		public string From_visible { get; set; }

		[JsonProperty(PropertyName="from_type_visible")]
		public string From_type_visible { get; set; }

		[JsonProperty(PropertyName="to_visible")]
		public string To_visible { get; set; }

		[JsonProperty(PropertyName="to_type_visible")]
		public string To_type_visible { get; set; }

		[JsonProperty(PropertyName="from_enable")]
		public string From_enable { get; set; }

		[JsonProperty(PropertyName="from_type_enable")]
		public string From_type_enable { get; set; }

		[JsonProperty(PropertyName="to_enable")]
		public string To_enable { get; set; }

		[JsonProperty(PropertyName="to_type_enable")]
		public string To_type_enable { get; set; }
	}

	/// <summary>
	/// Has the same slot and from/to attribute set as the base state class, but as a standalone
	/// child element. ClientText and ClientTextDyn use it for their visible element.
	/// </summary>
	[Serializable]
	public class ClientVisible {

		[JsonProperty(PropertyName="slot")]
		[XmlAttribute("slot")]
		public string Slot { get; set; }

		[JsonProperty(PropertyName="from")]
		[XmlAttribute("from")]
		public string From { get; set; }

		[JsonProperty(PropertyName="from_type")]
		[XmlAttribute("from_type")]
		public string From_type { get; set; }

		[JsonProperty(PropertyName="to")]
		[XmlAttribute("to")]
		public string To { get; set; }

		[JsonProperty(PropertyName="to_type")]
		[XmlAttribute("to_type")]
		public string To_type { get; set; }
	}

	/// <summary>
	/// Inherits the slot, min_value and max_value mapping of ClientLeft unchanged and adds no
	/// members.
	/// </summary>
	[Serializable]
	public class ClientWidth: ClientLeft {}
}
