/*
 * STAND-IN for the engineering program's internal object model (the project engine, not in the code
 * base). This file holds its base types: every element has an ID, a parent, property values that raise
 * PropertyChanged, and collections that raise CollectionChanged. Each change of a value or of a
 * collection inside a project is recorded in the project's open undo marker (see UndoRedo.cs), so
 * undo and redo replay it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Cyteza.Ets.Common.Types.Enumerations;

namespace Cyteza.Ets.ObjectModel
{
    /// <summary>Identity of an element: the id its file gives it, else a number unique in the process.</summary>
    public sealed class ID : IEquatable<ID>
    {
        private static long s_next;
        private readonly string _value;

        internal ID()
        {
            _value = "O-" + Interlocked.Increment(ref s_next);
        }

        internal ID(string value)
        {
            _value = value;
        }

        public bool Equals(ID other) => other != null && other._value == _value;

        public override bool Equals(object obj) => Equals(obj as ID);

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value;
    }

    /// <summary>An element of the object model.</summary>
    public abstract class DomObject : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        protected DomObject()
        {
            Id = new ID();
        }

        public ID Id { get; internal set; }

        /// <summary>The element (or, for a collection, the owner) this element belongs to.</summary>
        public DomObject ParentInternal { get; internal set; }

        public Root Root => this as Root ?? ParentInternal?.Root;

        public SplitAndMergeEditRuleResults? SplitAndMergeEditRuleResult { get => Get<SplitAndMergeEditRuleResults?>(); set => Set(value); }

        public SplitAndMergeEditRuleResults? SplitAndMergeDeleteRuleResult { get => Get<SplitAndMergeEditRuleResults?>(); set => Set(value); }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The project this element lies in, or null.</summary>
        internal Project.Project OwningProject
        {
            get
            {
                DomObject current = this;
                while (current != null && !(current is Project.Project))
                {
                    current = current.ParentInternal;
                }
                return (Project.Project)current;
            }
        }

        protected T Get<T>([CallerMemberName] string name = null)
        {
            return _values.TryGetValue(name, out object value) ? (T)value : default(T);
        }

        /// <summary>Stores a value; the change is recorded in the project's open undo marker.</summary>
        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            T old = Get<T>(name);
            if (Equals(old, value) && _values.ContainsKey(name))
            {
                return;
            }
            bool existed = _values.ContainsKey(name);
            Store(name, value);
            RecordChange(() => { if (existed) Store(name, old); else Remove(name); }, () => Store(name, value));
        }

        private void Store(string name, object value)
        {
            _values[name] = value;
            OnPropertyChanged(name);
        }

        private void Remove(string name)
        {
            _values.Remove(name);
            OnPropertyChanged(name);
        }

        internal void RecordChange(Action undo, Action redo)
        {
            OwningProject?.RecordChange(undo, redo);
        }

        protected internal void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public override string ToString()
        {
            string name = _values.TryGetValue("Name", out object value) ? value as string : null;
            return string.IsNullOrEmpty(name) ? GetType().Name : GetType().Name + " '" + name + "'";
        }
    }

    /// <summary>An element that belongs to a project.</summary>
    public abstract class ProjectRelatedDomObject : DomObject
    {
        public Project.Project ParentProject => OwningProject;
    }

    /// <summary>
    /// A collection of elements. Adding and removing go through the typed subclasses; both are
    /// recorded for undo and raise CollectionChanged.
    /// </summary>
    public class ReadOnlyDomCollection : DomObject, IEnumerable, INotifyCollectionChanged
    {
        private readonly List<DomObject> _items = new List<DomObject>();
        private readonly bool _ownsItems;

        /// <param name="owner">The element the collection belongs to.</param>
        /// <param name="ownsItems">False for collections that refer to elements owned elsewhere.</param>
        internal ReadOnlyDomCollection(DomObject owner, bool ownsItems = true)
        {
            ParentInternal = owner;
            _ownsItems = ownsItems;
        }

        public int Count => _items.Count;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public bool Has(ID id) => _items.Any(i => i.Id.Equals(id));

        public bool Contains(DomObject item) => _items.Contains(item);

        internal IEnumerable<DomObject> Items => _items;

        public IEnumerator GetEnumerator() => _items.ToList().GetEnumerator();

        internal void InsertItem(DomObject item)
        {
            InsertAt(_items.Count, item);
            RecordChange(() => RemoveAt(item), () => InsertAt(_items.Count, item));
        }

        internal void RemoveItem(DomObject item)
        {
            int index = _items.IndexOf(item);
            if (index < 0)
            {
                return;
            }
            RemoveAt(item);
            RecordChange(() => InsertAt(Math.Min(index, _items.Count), item), () => RemoveAt(item));
        }

        private void InsertAt(int index, DomObject item)
        {
            _items.Insert(index, item);
            if (_ownsItems)
            {
                item.ParentInternal = ParentInternal;
            }
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
        }

        private void RemoveAt(DomObject item)
        {
            int index = _items.IndexOf(item);
            _items.RemoveAt(index);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
        }
    }

    /// <summary>A collection of elements of one type.</summary>
    public class DomCollection<T> : ReadOnlyDomCollection, IEnumerable<T> where T : DomObject
    {
        internal DomCollection(DomObject owner, bool ownsItems = true) : base(owner, ownsItems)
        {
        }

        public T this[int index] => (T)Items.ElementAt(index);

        public new IEnumerator<T> GetEnumerator() => Items.Cast<T>().ToList().GetEnumerator();

        internal void Add(T item) => InsertItem(item);

        internal void Remove(T item) => RemoveItem(item);
    }

    /// <summary>A collection that refers to elements owned by other collections.</summary>
    public class RefCollection : ReadOnlyDomCollection
    {
        internal RefCollection(DomObject owner, bool ownsItems = false) : base(owner, ownsItems)
        {
        }

        public void Add(DomObject item)
        {
            if (!Contains(item))
            {
                InsertItem(item);
            }
        }

        public void RemoveItems(IEnumerable<DomObject> items)
        {
            foreach (DomObject item in items.ToList())
            {
                RemoveItem(item);
            }
        }
    }

    /// <summary>
    /// A typed collection of references; the collections of group ranges, group addresses and trades
    /// own their items (ownsItems).
    /// </summary>
    public class RefCollection<T> : RefCollection, IEnumerable<T> where T : DomObject
    {
        internal RefCollection(DomObject owner, bool ownsItems = false) : base(owner, ownsItems)
        {
        }

        public T this[int index] => (T)Items.ElementAt(index);

        public new IEnumerator<T> GetEnumerator() => Items.Cast<T>().ToList().GetEnumerator();
    }
}
