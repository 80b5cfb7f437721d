/*
 * Reads a values byte stream by walking the layout tree, starting from the element named
 * "description". For each element it calls the element action, reads each attribute's bytes and
 * passes them to the attribute action, and then reads the children. Set elements read a count and
 * then a two-byte tag that picks each child. Other elements read a count for each child in turn.
 * The down and up actions bracket every descent, and the attribute and element actions must be
 * registered before IterateLayouts.
 */
using Pellabex.Binary.Iterator.Utils;
using Pellabex.Binary.Iterator;
using Pellabex.Binary.Models;
using Pellabex.Binary.Values.Tokens;
using Pellabex.Binary.XmlGenerators.Values;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Pellabex.Binary.Values
{
    public class LayoutIterator : ILayoutIterator
    {
        private Action<AttributeElement,ValueToken> _onAttribiuteAction;
        private Action<BinaryLayoutElement> _onElementAction;
        private Action _onDownAction;
        private Action _onUpAction;


        /// <summary>
        /// An override must return a ValuesIterator or a subclass, because IterateLayouts casts the
        /// result to that type.
        /// </summary>
        protected virtual IBinaryIterator CreateValuesIterator() => new ValuesIterator();

        public void IterateLayouts(Stream valuesStream, IEnumerable<BinaryLayoutElement> binaryLayouts)
        {
            CheckActions();
            using (var valuesIterator = CreateValuesIterator())
            {
                valuesIterator.SetStream(valuesStream);
                 var binaryLayoutElement = binaryLayouts.FirstOrDefault(x => x.ElementTag.Name == "description");

                IterateLayout(binaryLayoutElement, (ValuesIterator)valuesIterator);
            }
        }

        private void IterateLayout(BinaryLayoutElement binaryLayoutElement, ValuesIterator valuesIterator)
        {
            _onElementAction(binaryLayoutElement);

            foreach (var attribute in binaryLayoutElement.AttributesElements)
            {
                var attributeTokenValue = ReadAttribiuteValue(attribute, valuesIterator);
                _onAttribiuteAction(attribute, attributeTokenValue);
            }

            // Moves the stream back by a single byte, whatever length the last attribute had.
            if (binaryLayoutElement.Combined)
            {
                valuesIterator.BackToPreviousPosition();
            }

            // In a set, each child is chosen by a two-byte tag read from the data, so children may
            // appear in any order and may repeat. For each one the count says how many tags are
            // read.
            if (binaryLayoutElement.Set)
            {
                var childsCount = ReadChildCount(binaryLayoutElement, valuesIterator);

                for (var i = 0; i < childsCount; i++)
                {
                    var tagVal = GetChildLayout(binaryLayoutElement, valuesIterator);
                    _onDownAction();
                    IterateLayout(tagVal, valuesIterator);
                    _onUpAction();
                }
            }
            else
            {
                foreach (var child in binaryLayoutElement.Children)
                {
                    // The parent's LargeCount picks a 1- or 2-byte count, read again for each
                    // child. The bytes are consumed even when the child is combined and the count
                    // is then forced to 1.
                    var childsCount = ReadChildCount(binaryLayoutElement, valuesIterator);
                    if (child.Combined)
                    {
                        childsCount = 1;
                    }

                    // A zero count skips the child, and the down and up actions are not called for
                    // it.
                    if (childsCount > 0)
                    {
                        _onDownAction();
                        // All repeats of one child sit between a single down and up pair, while in
                        // the set branch every child gets its own pair.
                        while (childsCount > 0)
                        {
                            childsCount--;
                            IterateLayout(child, valuesIterator);
                        }

                        _onUpAction();
                    }
                }
            }
        }

        public void SetOnAttribiuteAction(Action<AttributeElement,ValueToken> onAttribiuteAction)
        {
            if (onAttribiuteAction == null)
            {
                throw new ArgumentNullException("onAttribiuteAction cannot be null");
            }

            _onAttribiuteAction = onAttribiuteAction;
        }

        public void SetOnElementAction(Action<BinaryLayoutElement> onElementAction)
        {
            if (onElementAction == null)
            {
                throw new ArgumentNullException("onElementAction cannot be null");
            }

            _onElementAction = onElementAction;
        }

        public void SetXmlManipulatingActions(Action onDown, Action onUp)
        {
            if (onUp == null)
            {
                throw new ArgumentNullException("onUp cannot be null");
            }

            if (onDown== null)
            {
                throw new ArgumentNullException("onDown cannot be null");
            }

            _onUpAction = onUp;
            _onDownAction = onDown;
        }

        private void CheckActions()
        {
            if (_onAttribiuteAction == null)
            {
                throw new ArgumentNullException("onAttribiuteAction are not setted");
            }

            if (_onElementAction == null)
            {
                throw new ArgumentNullException("onElementAction are not setted");
            }
        }

        /// <summary>
        /// The requested byte count stays set on the iterator and is replaced by the next call.
        /// </summary>
        private ValueToken ReadToken(int length, ValuesIterator valueIterator)
        {
            valueIterator.SetRequestedBytesCount(length);
            valueIterator.ToNext();
            return valueIterator.Current() as ValueToken;
        }

        private ValueToken ReadAttribiuteValue(AttributeElement element, ValuesIterator valuesIterator)
        {
            // Needs a resolved AttributeTag; its Length is read as hexadecimal, so "0A" reads 10
            // bytes.
            var length = Convert.ToInt32(element.AttributeTag.Length,16);
            return ReadToken(length, valuesIterator);
        }

        private int ReadChildCount(BinaryLayoutElement binaryLayoutElement, ValuesIterator valuesIterator)
        {
            var countBytes = ReadToken(binaryLayoutElement.LargeCount ? 2 : 1, valuesIterator);
            return BinaryOperationUtil.CalculateChildCount(countBytes.Value);
        }

        private BinaryLayoutElement GetChildLayout(BinaryLayoutElement binaryLayoutElement, ValuesIterator valuesIterator)
        {
            var valueToken = ReadToken(2, valuesIterator); // just reading tag bytes
            var tagId = BinaryOperationUtil.CalculateTagId(valueToken.Value);

            // Matches the tag id against each child's element token value and returns null when
            // none matches.
            return binaryLayoutElement.Children.FirstOrDefault(x => x.BinaryElementToken.TagValue == tagId);
        }
    }
}
