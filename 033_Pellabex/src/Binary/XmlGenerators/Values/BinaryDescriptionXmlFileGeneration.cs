/*
 * Turns a values stream into the description XML by walking the layout with a LayoutIterator and
 * building elements from its callbacks. Generate registers four callbacks that share two captured
 * locals, parent and lastElement. New elements are appended under parent and attributes go on
 * lastElement, while the two navigation actions move these references down and up the tree. After
 * IterateLayouts finishes, the element held in parent becomes the document content of a
 * Description XmlFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

using Pellabex.Binary.Models;
using Pellabex.Binary.Values;
using Pellabex.Binary.Values.Tokens;

namespace Pellabex.Binary.XmlGenerators.Values
{
    public class BinaryDescriptionXmlFileGeneration : IXmlGenerator
    {
        private readonly Stream _valuesStream;
        private readonly ILayoutIterator _layoutIterator;

        public BinaryDescriptionXmlFileGeneration(Stream valuesStream)
        {
            if (valuesStream == null) { throw new ArgumentNullException("values stream cannot be null"); }

            _valuesStream = valuesStream;
            _layoutIterator = new LayoutIterator();
        }

        public XmlFile Generate(IEnumerable<IBinarySerializedElementNode> binaryElementNode)
        {
            var xmlDocument = CreateXmlDocumentWithDeclaration();

            XElement parent = null;
            XElement lastElement = null;
            _layoutIterator.SetOnElementAction(x =>
            {
                // The first element reported becomes the root and also the current element; it is
                // not attached to anything until the end.
                if (parent == null)
                {
                    parent = new XElement(x.ElementTag.Name);
                    lastElement = parent;
                    return;
                }

                lastElement = new XElement(x.ElementTag.Name);

                parent.Add(lastElement);

                return;
            });

            _layoutIterator.SetOnAttribiuteAction((AttributeElement x, ValueToken y) => 
            { 
                // An element callback must come before any attribute: right after the
                // go-to-element action lastElement is null.
                lastElement.Add(new XAttribute(x.AttributeTag.Name, y.ToString()));
                return;
            });

            _layoutIterator.SetXmlManipulatingActions(

            //go to element
            new Action(() =>
            {
                parent = lastElement;
                lastElement = null;
                return;
            }),
            //go to parent element
            new Action(() =>
            {
                lastElement = parent;

                // At the root, parent has no parent, so it stays put and lastElement then points
                // at the root as well.
                if (parent != null && parent.Parent != null)
                {
                    parent = parent.Parent;
                }

                return;
            }));

            _layoutIterator.IterateLayouts(_valuesStream, binaryElementNode as IEnumerable<BinaryLayoutElement>);

            // The document receives the element parent holds at this point, which is the root only
            // when the navigation calls have climbed back to it.
            xmlDocument.Add(parent);

            return new XmlFile(XmlFileType.Description, xmlDocument);
        }

        private XDocument CreateXmlDocumentWithDeclaration()
        {
            return new XDocument() { Declaration = new XDeclaration("1.0", "utf-8", null) };
        }
    }
}
