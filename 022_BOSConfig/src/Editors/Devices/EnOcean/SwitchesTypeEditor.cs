/*
 * Edits an EnOceanSwitch array from a property grid in a modal SwitchesEditorForm. The current
 * value is deep-copied by a binary serialize/deserialize round trip using the configuration
 * surrogate selector, so changes in a cancelled dialog never reach the original. The value is
 * replaced only when the form returns OK.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using BOSCommon.Helpers;
using RenriLia.EnOcean.Common;
using static System.Drawing.Design.UITypeEditorEditStyle;

namespace BOSConfig.Editors.Devices.EnOcean
{
	public class SwitchesTypeEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// Fetched from the provider and kept on the instance, so a later call with a null provider
		/// reuses the previous service.
		/// </summary>
		private IWindowsFormsEditorService mWfes;


		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			return Modal;
		}

		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			SwitchesEditorForm form;
			object Switches = null;

			if (provider != null)
			{
				mWfes = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			}

			if (mWfes != null)
			{
				using (Stream stream = new MemoryStream())
				{
					BinaryFormatter formatter = new BinaryFormatter
					{
						SurrogateSelector = ConfigurationHelper.SurrogateSelector
					};

					// A null value skips the copy, and the form receives a null array.
					if (value != null)
					{
						formatter.Serialize(stream, value);

						stream.Position = 0;
						Switches = formatter.Deserialize(stream);
					}
				}

				// The cast requires the copied value to be an EnOceanSwitch array, otherwise it
				// throws.
				form = new SwitchesEditorForm((EnOceanSwitch[])Switches);
				form.ShowDialog();

				if (form.DialogResult == DialogResult.OK)
				{
					value = form.Switches;
				}

				form.Dispose();
			}

			return value;
		}
	}
}
