/*
 * Keeps a process-wide table of named values that can be written to and read from a file with
 * BinaryFormatter, and uses it to remember window placement. SaveFormBounds stores state, size and
 * location under keys built from the form's Name. ApplyFormBounds reads them back, using the
 * form's current values as fallbacks, and moves windows that fall outside every screen's working
 * area. LoadFromDisk has to run before ApplyFormBounds for saved values to take effect.
 */
using BOSCommon.Helpers;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace BOSConfig.Editors.Common.Config.Helpers
{
    public static class AppDataStorage
    {
        public static Hashtable DataTable { get; set; }
        public static Hashtable FromSizes { get; set; }
        public static void SaveFormBounds(Form form)
        {
            SetData(form.Name + "WindowState", form.WindowState);
            // Size and location are recorded only in the normal state, so a maximized form keeps
            // whatever bounds were stored before.
            if (form.WindowState == FormWindowState.Normal)
            {
                SetData(form.Name + "Size", form.Size);
                SetData(form.Name + "Location", form.Location);
            }
        }

        public static void ApplyFormBounds(Form form)
        {
            form.WindowState = (FormWindowState)GetData(form.Name + "WindowState", form.WindowState);
            form.Size = (Size)GetData(form.Name + "Size", form.Size);
            form.Location = (Point)GetData(form.Name + "Location", form.Location);
            // A form saved while minimized is reopened in the normal state rather than minimized.
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }
            
            if (form.WindowState == FormWindowState.Normal)
            {
                // (0,0) is treated as no usable saved position, so the form is centered on its
                // parent and StartPosition is not set to Manual.
                if (form.Location.X == 0 && form.Location.Y == 0)
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    return;
                }

                if (!IsOnScreen(form))
                {
                    EnsureVisible(form);
                }
            }            
            form.StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// True only when the whole form rectangle lies inside a single screen's working area, so a
        /// form straddling two monitors counts as off screen.
        /// </summary>
        public static bool IsOnScreen(Form form)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                Rectangle formRectangle = new Rectangle(form.Left, form.Top, form.Width, form.Height);

                if (screen.WorkingArea.Contains(formRectangle))
                {
                    return true;
                }
            }

            return false;
        }

        private static void EnsureVisible(Control ctrl)
        {
            Rectangle formRectangle = ctrl.DisplayRectangle;
            formRectangle.Y = ctrl.Top;
            formRectangle.X = ctrl.Left;
            Rectangle screen = Screen.GetWorkingArea(ctrl);
            // Shifts the form left by any overhang past the right edge: screen Left 0, Width 1920
            // with form Left 1800, Width 400 gives 1920-1800-400 = -280, so Left becomes 1520.
            ctrl.Left += Math.Min(0, screen.Left + screen.Width - ctrl.Left - ctrl.Width);
            // Then pulls a form that starts left of the screen back to its edge, e.g. Left -50
            // becomes 0.
            ctrl.Left -= Math.Min(0, ctrl.Left - screen.Left);
            ctrl.Top += Math.Min(0, screen.Top + screen.Height - ctrl.Top - ctrl.Height);
            ctrl.Top -= Math.Min(0, ctrl.Top - screen.Top);   
        }


        public static void SetData(String objectName, Object obj)
        {
            if (DataTable == null) DataTable = new Hashtable();
            if (DataTable.Contains(objectName)) DataTable[objectName] = obj;
            else DataTable.Add(objectName, obj);
        }

        /// <summary>
        /// Returns the stored value only when its runtime type matches the fallback's, so value
        /// must not be null. A missing key, a missing table or a type mismatch yields the fallback.
        /// </summary>
        public static object GetData(String objectName, Object value)
        {
            if (DataTable == null) return value;
            if (DataTable.Contains(objectName))
            {
                if (DataTable[objectName].GetType() == value.GetType()) return DataTable[objectName];
                return value;
            }

            return value;
        }

        public static void SaveToDisk(string path)
        {
            try
            {
                // With nothing stored yet, an empty table is still written, replacing any existing
                // file.
                if (DataTable == null) DataTable = new Hashtable();
                using (Stream data = File.Create(new FileInfo(path).ToString()))
                {
                    BinaryFormatter formatter = new()
                    {
                        SurrogateSelector = ConfigurationHelper.SurrogateSelector
                    };
                    formatter.Serialize(data, DataTable);
                    data.Close();
                }
            }
            catch (Exception e)
            {
                // Failures are reported to the user and not rethrown.
                MessageBox.Show("AppDataStorage Error: " + e.Message + ".");
            }
        }

        public static void LoadFromDisk(string path)
        {
            try
            {
                // A missing file leaves DataTable as it is; otherwise the file's table replaces it
                // entirely.
                if (File.Exists(path))
                {
                    using (Stream data = File.OpenRead(path))
                    {
                        BinaryFormatter formatter = new()
                        {
                            SurrogateSelector = ConfigurationHelper.SurrogateSelector
                        };
                        DataTable = (Hashtable)formatter.Deserialize(data);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("AppDataStorage Error: " + e.Message + ".");
            }
        }
    }
}
