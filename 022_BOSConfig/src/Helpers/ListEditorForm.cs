using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;

namespace BOSConfig.Helpers
{
    /// <summary>
    /// Edits a list in place: the items on the left (add, remove, move), the selected item's properties on the right.
    /// New items are made by NewItem; host objects get the edited node as their host.
    /// </summary>
    public class ListEditorForm<T> : DialogForm where T : class
    {
        protected readonly IList<T> Items;
        private readonly ListBox mList = new ListBox { Dock = DockStyle.Left, Width = 180, IntegralHeight = false };
        private readonly PropertyGrid mGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

        public ListEditorForm(IList<T> items)
        {
            Items = items;
            Text = typeof(T).Name;
            ClientSize = new Size(560, 360);
            var tools = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            tools.Items.Add("Add", null, (s, e) => Add());
            tools.Items.Add("Remove", null, (s, e) => Remove());
            tools.Items.Add("Up", null, (s, e) => Move(-1));
            tools.Items.Add("Down", null, (s, e) => Move(1));
            Body.Controls.Add(mGrid);
            Body.Controls.Add(new Splitter { Dock = DockStyle.Left });
            Body.Controls.Add(mList);
            Body.Controls.Add(tools);
            mList.SelectedIndexChanged += (s, e) => mGrid.SelectedObject = mList.SelectedItem;
            mGrid.PropertyValueChanged += (s, e) => Fill(mList.SelectedIndex);
            Shown += (s, e) => Fill(0);
        }

        public NodeHost Host { get; set; }

        protected virtual T NewItem() => (T)Activator.CreateInstance(typeof(T), true);

        private void Fill(int selected)
        {
            mList.Items.Clear();
            foreach (var item in Items) mList.Items.Add(item);
            if (mList.Items.Count > 0) mList.SelectedIndex = Math.Max(0, Math.Min(selected, mList.Items.Count - 1));
            else mGrid.SelectedObject = null;
        }

        private void Add()
        {
            var item = NewItem();
            if (item is HostObject hostObject && Host != null) hostObject.Init(Host, null);
            Items.Add(item);
            Fill(Items.Count - 1);
        }

        private void Remove()
        {
            var index = mList.SelectedIndex;
            if (index < 0) return;
            Items.RemoveAt(index);
            Fill(index);
        }

        private void Move(int step)
        {
            var index = mList.SelectedIndex;
            if (index < 0 || index + step < 0 || index + step >= Items.Count) return;
            var item = Items[index];
            Items.RemoveAt(index);
            Items.Insert(index + step, item);
            Fill(index + step);
        }
    }
}
