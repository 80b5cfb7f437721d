using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml;

namespace dalnetix.UI.Components
{
    using Panel = System.Windows.Controls.Panel;
    /// <summary>
    /// Provides functions to create user interface components.
    /// </summary>
    public static class ComponentFactory
    {
        /// <summary>
        /// Store content.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="node"></param>
        public static void Store(string id, XmlReader node)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            Store(id.GetHashCode(), node);
        }

        /// <summary>
        /// Store content.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="node"></param>
        public static void Store(int id, XmlReader node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream))
                {
                    writer.WriteNode(node, false);
                    writer.Flush();
                }

                if (stream.Length > 0)
                {
                    Contents.Add(id, stream.ToArray());
                }
            }
        }

        /// <summary>
        /// Create.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id"></param>
        /// <returns></returns>
        public static T Create<T>(string id) where T : UIElement, new()
        {
            return Create<T>(id, null);
        }

        /// <summary>
        /// Create.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static T Create<T>(string id, UIElement parent) where T : UIElement, new()
        {
            return Create<T>(id, parent, -1);
        }

        /// <summary>
        /// Create.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id"></param>
        /// <param name="parent"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static T Create<T>(string id, UIElement parent, int index) where T : UIElement, new()
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            // Do create with ID hash value.
            return Create<T>(id.GetHashCode(), parent, index);
        }

        /// <summary>
        /// Create.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id"></param>
        /// <returns></returns>
        public static T Create<T>(int id) where T : UIElement, new()
        {
            return Create<T>(id, null);
        }

        /// <summary>
        /// Create.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static T Create<T>(int id, UIElement parent) where T : UIElement, new()
        {
            return Create<T>(id, parent, -1);
        }

        /// <summary>
        /// Create.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id"></param>
        /// <param name="parent"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static T Create<T>(int id, UIElement parent, int index) where T : UIElement, new()
        {
            T element = default(T);

            byte[] contents;
            Contents.TryGetValue(id, out contents);
            if (contents != null && contents.Length > 0)
            {
                using (XmlReader reader = XmlReader.Create(new MemoryStream(contents)))
                {
                    element = Create<T>(reader, parent, index);
                }
            }

            return element;
        }

        /// <summary>
        /// Create.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="node"></param>
        /// <returns></returns>
        public static T Create<T>(XmlReader node) where T : UIElement, new()
        {
            return Create<T>(node, null, -1);
        }

        /// <summary>
        /// Create.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="node"></param>
        /// <param name="parent"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static T Create<T>(XmlReader node, UIElement parent, int index) where T : UIElement, new()
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            // Load node.
            var element = XamlReader.Load(node) as T;
            if (element == null)
            {
                // Create default instance.
                element = new T();
            }

            if (parent != null)
            {
                // Add to the parent element.
                Type type = parent.GetType();
                if (typeof(Panel).IsAssignableFrom(type))
                {
                    Panel panel = (Panel)parent;
                    if (index >= 0 && index <= panel.Children.Count)
                    {
                        panel.Children.Insert(index, element);
                    }
                    else
                    {
                        panel.Children.Add(element);
                    }
                }
                else if (typeof(ItemsControl).IsAssignableFrom(type))
                {
                    ItemsControl control = (ItemsControl)parent;
                    if (index >= 0 && index <= control.Items.Count)
                    {
                        control.Items.Insert(index, element);
                    }
                    else
                    {
                        control.Items.Add(element);
                    }
                }
                else if (typeof(ContentControl).IsAssignableFrom(type))
                {
                    ContentControl control = (ContentControl)parent;
                    control.Content = element;
                }
                else if (typeof(Decorator).IsAssignableFrom(type))
                {
                    Decorator control = (Decorator)parent;
                    control.Child = element;
                }
            }

            return element;
        }

        /// <summary>
        /// Merge style sheets.
        /// </summary>
        /// <param name="node"></param>
        public static void MergeStyle(XmlReader node)
        {
            var dict = XamlReader.Load(node) as ResourceDictionary;
            if (dict != null)
            {
                Application.Current.Resources.MergedDictionaries.Add(dict);
            }
            else
            {
                throw new InvalidCastException("Content is not a ResourceDictionary.");
            }
        }

        /// <summary>
        /// Content set.
        /// </summary>
        /// <remarks>
        /// Contains xml content data.
        /// 
        /// Key : Unique identifier
        /// Value : Xml content data
        /// </remarks>
        private readonly static IDictionary<int, byte[]> Contents = new Dictionary<int, byte[]>();
    }
}
