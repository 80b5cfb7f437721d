/*
 * Edits image values in a property grid, whether they are stored as ImageReference objects or as
 * plain string paths. EditValue wraps the incoming value in an ImageReference and opens a modal
 * ImagesEditor dialog with the configuration taken from the grid context. It returns the selection
 * in the same shape the value came in. PaintValue draws a thumbnail in the grid cell, and the
 * isString flag set by EditValue decides whether GetPaintValueSupported allows that painting.
 */
using BOSCommon;
using BOSCommon.Config.Helpers;
using BOSCommon.Interfaces;
using BOSCommon.References;
using BOSConfig.Editors.Common.Config.Media;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace BOSConfig.Editors.TypeEditors {
    public class ImagePathTypeEditor : UITypeEditor {
        /// <summary>
        /// Set to true by EditValue when the edited value arrives as a string; read later to choose
        /// the result type and whether thumbnails are painted.
        /// </summary>
        private bool isString = false;
        IConfig mConfig;

        /// <summary>
        /// called by the grid to display different edit features (not editable, up/down "..." )
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context) {
            // Read-only properties get no edit button; every other property gets the "..." button
            // that opens the modal dialog.
            if (context?.PropertyDescriptor != null
                && context.PropertyDescriptor.IsReadOnly == true)
                return UITypeEditorEditStyle.None;
            else
                return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// called by the grid when the User presses the edit button
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object? value) {

            mConfig = SettingsInfoGridAdapterHelpers.GetIConfigFromContext(context)!;

            // Kept so that a cancelled dialog, or one closed without a selection, returns the
            // value untouched, including null.
            object? original = value;
            if (value == null)
                value = new ImageReference();

            // A string path is wrapped so the dialog always receives an ImageReference; for
            // example "a.png" becomes new ImageReference("a.png").
            if (value is string) {
                value = new ImageReference((string)value);
                isString = true;
            }

            using ImagesEditor myEditor = new ImagesEditor();
            var item = (ImageReference)value;

            // The property name is passed only when the grid is showing a SettingsInfoGridAdapter.
            if (context != null && context.Instance is SettingsInfoGridAdapter)
                myEditor.ShowData(mConfig, item, context.PropertyDescriptor!.Name);
            else
                myEditor.ShowData(mConfig, item, null);

            myEditor.ShowDialog();

            if (myEditor.DialogResult == System.Windows.Forms.DialogResult.OK && myEditor.SelectedItem != null) {
                // The result keeps the input's shape: string input gets the selected item itself,
                // and other input gets a new ImageReference built from it.
                if (isString == false)
                    return new ImageReference(myEditor.SelectedItem);
                else
                    return myEditor.SelectedItem;
            }

            return original;
        }

        /// <summary>
        /// called when the editor needs to paint its image
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetPaintValueSupported(ITypeDescriptorContext? context) {
            return isString == false;
        }

        /// <summary>
        /// display the image to the user
        /// </summary>
        /// <param name="e"></param>
        public override void PaintValue(PaintValueEventArgs e) {

            mConfig = SettingsInfoGridAdapterHelpers.GetIConfigFromContext(e.Context)!;

            if (e.Value is ImageReference) {
                Bitmap? image = null;
                var item = (ImageReference)e.Value;

                // The bitmap is requested at the cell height and then drawn into the full cell
                // bounds.
                image = BitmapGet.GetMedia(mConfig.Configuration, item, e.Bounds.Height);

                if (image != null)
                    e.Graphics.DrawImage(image, e.Bounds);
            }
        }
    }
}
