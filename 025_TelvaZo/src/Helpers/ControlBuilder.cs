/*
 * Builds theme controls and forms for a node host. GetControl does the core work: it creates a
 * control by reflection from a ControlTypeInfo, then wires object, value, function, multi-object
 * and link references according to each interface the control implements. Finally it initializes
 * the control unless noInit is set. GetValueControl builds one value control chosen by name. The
 * two GetForm overloads gather a node's value and function controls into a Frame, either all of
 * them or a named selection. A null host yields an uninitialized TextValue or an empty Frame.
 */
using System.Collections.Generic;
using System.Linq;
using BOSCommon.Data;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using BOSCommon.NameSpace;
using TelvaZo.Common;
using TelvaZo.Controls;
using TelvaZo.Nodes;
using TelvaZo.References;
using BOSCommon.Object.Namespace;
using System;
using BOSCommon.References;
using BOSCommon.Interfaces;

namespace TelvaZo.Helpers
{
	public static class ControlBuilder
	{
		
		/// <summary>
		/// Scans the host's value controls in order and builds the first whose ValueName equals
		/// value, bound to the host's own path. When nothing matches, the fallback TextValue is
		/// returned unbound and not initialized.
		/// </summary>
		public static ControlBase GetValueControl(NodeHost host, string value, IThemePanel panel)
		{
			if (host == null)
				return new TextValue();

			foreach (ValueControlTypeInfo cti in host.NodeTypeInfo.GetValueControls())
			{
				if (cti.ValueName == value)
				{
					return ControlBuilder.GetControl(host, cti, host.Path, host.Name, false, panel);
				}
			}

			return new TextValue();
		}

		/// <summary>
		/// The result lists available controls first, then value controls, then function controls.
		/// GetForm relies on this one list to find both kinds.
		/// </summary>
		public static List<ControlTypeInfo> GetNodeControls(NodeHost host, bool addMainValue)
		{
			List<ControlTypeInfo> ctrls = host.NodeTypeInfo.GetAvailableControls().ToList();
			List<ValueControlTypeInfo> cti = host.NodeTypeInfo.GetValueControls();
			ctrls.AddRange(cti);
			List<FunctionControlTypeInfo> fti = host.NodeTypeInfo.GetFunctionControls();
			ctrls.AddRange(fti);
			return ctrls;
			
		}

		/// <summary>
		/// Type.GetType must resolve nsi.Type to a type deriving from ControlBase, or the cast
		/// fails. The interface checks below are independent, so a control implementing several of
		/// them receives every matching setup.
		/// </summary>
		public static ControlBase GetControl(NodeHost host, ControlTypeInfo nsi, string objectPath, string objectName, bool useObjectName, IThemeControl parent, bool noInit = false)
		{
			ControlBase c = (ControlBase)Reflector.CreateInstance(Type.GetType(nsi.Type));
			c.Name = nsi.ToString();
			c.Host = host;

			if (c is IObjectControl ioc)
			{
				ThemeObjectReference tor = new ThemeObjectReference() { ObjectName = objectPath };
				ioc.CMObject = tor;
				ioc.Text = objectName;
			}

			// This branch requires nsi to be a ValueControlTypeInfo. Value data comes from the
			// node at objectPath, and its ValueType is copied from that node's object. The
			// template is applied only after the reference is filled.
			if (c is IValueControl ivc)
			{
				NodeHost vHost = host.MainNode.GetNode(objectPath);
				string valueName = ((ValueControlTypeInfo)nsi).ValueName;
				BOSCommon.Node.Attributes.NodeValueData data = vHost.GetValueData(valueName);
				data.Host = vHost;
				data.ValueType = host.MainNode.GetNode(objectPath).NodeObject.GetValueData(valueName).ValueType;

				ivc.ObjectValue.ReferencedHost = vHost;
				ivc.ObjectValue.ObjectName = objectPath;
				ivc.ObjectValue.PropertyName = valueName;
				ivc.ObjectValue.ValueData = data;

				data.SetTemplateToControl(c, true);

				// For example, a value named Level gives the text [Level] unless useObjectName
				// requests the node name.
				ivc.Text = useObjectName ? objectName : $"[{valueName}]";
			}

			if (c is IFunctionControl ifc)
			{
				ThemeFunctionReference tfr = new ThemeFunctionReference() { ObjectName = objectPath, FunctionName = ((FunctionControlTypeInfo)nsi).FunctionName };
				ifc.ObjectFunction = tfr;
				ifc.Text = useObjectName ? objectName : $"[{tfr.FunctionName}]";
				if (ifc is IValueDataImage)
				{
					((IValueDataImage)c).Image = new BOSCommon.References.ImageReference(((FunctionControlTypeInfo)nsi).Icon);
				}
			}

			if (c is MultipleObjectControl moc)
			{
				moc.CMObjects = new List<ThemeObjectReference>();
				ThemeObjectReference tor = new ThemeObjectReference() { ObjectName = objectPath };
				moc.CMObjects.Add(tor);
			}

			// The link image is read from the target node's Image setting. It is assigned only
			// when a node exists at objectPath.
			if (c is ILinkControl lc)
			{
				lc.TargetPanel = new ThemePanelReference() { ObjectName = objectPath };
				lc.Text = objectName;
				NodeHost n = host.MainNode.GetNode(objectPath);
				if (n != null)
				{
					((ButtonBase)c).Image = (BOSCommon.References.ImageReference)n.GetSetting("Image");
				}
			}

			// With noInit true, the caller must call Init itself later. Otherwise the parent is
			// passed as a HostObject.
			if (noInit == false)
			{
				c.Init(host, (HostObject)parent);
			}

			return c;
		}

		/// <summary>
		/// Starts as a five-row vertical frame with an iconic five-column bottom menu. Value
		/// controls fill the body and function controls fill the menu; the available controls that
		/// are neither kind are skipped.
		/// </summary>
		public static Frame GetForm(NodeHost host, IThemePanel panel)
		{
			if (host == null)
				return new Frame();

			Frame f = new Frame
			{
				Rows = 5,
				Columns = 1,
				Orientation = FrameOrientation.Vertical,
				Padding = 5,
				Roundness = 5,
				Text = host.Name,
				BackColor = new BOSCommon.Drawing.Color("Frame"),
				BottomMenu = true,
				BottomMenuFrame = new Frame
				{
					Style = FrameStyle.Automatic,
					Rows = 1,
					Iconic = true,
					Columns = 5,
					Orientation = FrameOrientation.Horizontal,
					Padding = 0
				}
			};

			List<ControlTypeInfo> ctrls = ControlBuilder.GetNodeControls(host, false);
			foreach (ControlTypeInfo cti in ctrls)
			{
				if (cti is ValueControlTypeInfo)
				{
					var c = ControlBuilder.GetControl(host, cti, host.Path, host.Name, false, panel);
					f.Controls.Add(c);
				}
				if (cti is FunctionControlTypeInfo)
				{
					var c = ControlBuilder.GetControl(host, cti, host.Path, host.Name, false, panel);
					f.BottomMenuFrame.Controls.Add(c);
				}
			}

			// With no function controls, the bottom menu is dropped and the body gains a sixth
			// row.
			if (f.BottomMenuFrame.Controls.Count == 0)
			{
				f.BottomMenu = false;
				f.Rows = 6;
				f.Columns = 1;
			}

			return f;
		}

		/// <summary>
		/// Controls follow the order of valuesAndFunctions, not the node's order, and all go into
		/// the body. A name with no match adds nothing, and a repeated name adds its control again.
		/// A name matching both a value and a function adds both. For example, ["Level", "Off"]
		/// yields the Level value control followed by the Off function control.
		/// </summary>
		public static Frame GetForm(NodeHost host, IThemePanel panel, List<string> valuesAndFunctions, int rows = 6, int columns = 1, FrameOrientation orientation = FrameOrientation.Vertical)
		{
			if (host == null)
				return new Frame();

			Frame f = new Frame
			{
				Rows = rows,
				Columns = columns,
				Text = host.Name,
				Orientation = orientation,
				Style = FrameStyle.Automatic,
				BackColor = new BOSCommon.Drawing.Color("Frame")
			};

			List<ControlTypeInfo> ctrls = ControlBuilder.GetNodeControls(host, false);
			foreach (string vf in valuesAndFunctions)
			{
				foreach (ControlTypeInfo cti in ctrls)
				{
					if (cti is ValueControlTypeInfo vctrl && vctrl.ValueName == vf)
					{
						ControlBase c = ControlBuilder.GetControl(host, cti, host.Path, host.Name, false, panel);
						f.Controls.Add(c);
					}
					if (cti is FunctionControlTypeInfo fctrl && fctrl.FunctionName == vf)
					{
						ControlBase c = ControlBuilder.GetControl(host, cti, host.Path, host.Name, false, panel);
						f.Controls.Add(c);
					}
				}
			}

			return f;
		}
	}
}
