// Stand-in for the configurator's object picker: a dialog listing the project's objects of some types; the user
// picks one (or none) and the caller reads it with GetResult.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using de.cyteza.config_net.data;

namespace de.cyteza.config_net
{
    public class FSelectObject : Form
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, Name = "list" };
        private string filter;

        public FSelectObject()
        {
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(list);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        /// <summary>"isChild": only objects that sit under another object (archive columns, entries) can be picked.</summary>
        public void SetFilter(string filter)
        {
            this.filter = filter;
        }

        public void InitTree(int type, int selectedID)
        {
            InitTree(new[] { type }, selectedID);
        }

        /// <summary>Lists the objects of these types (with the filter, their children), the one with selectedID selected.</summary>
        public void InitTree(int[] types, int selectedID)
        {
            IEnumerable<CMetaObject> objects = types.SelectMany(t => CHsProject.Project.GetData(t) ?? new List<CMetaObject>());
            if (filter == "isChild")
            {
                objects = objects.SelectMany(o => o.Childs);
            }
            list.Items.Clear();
            foreach (CMetaObject item in objects)
            {
                list.Items.Add(item);
                if (item.ID == selectedID)
                {
                    list.SelectedItem = item;
                }
            }
        }

        public object GetResult()
        {
            return list.SelectedItem;
        }

        public void FullClear()
        {
            list.Items.Clear();
            filter = null;
        }
    }
}
