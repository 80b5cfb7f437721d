/*
 * Builds the layout tree from a stream of two-byte layout tokens. Element tokens open new nodes,
 * attribute tokens attach to the most recent node, and instruction tokens push that node as the
 * parent of the following elements or pop back out. Tag names and attribute definitions come from
 * the external data provider's binary tag info. The result is a flat list of every element, each
 * also linked into its parent's Children, sorted by path depth and then by path segments.
 */
using Pellabex.Binary.Iterator;
using Pellabex.Binary.Iterator.Layout.Tokens;
using Pellabex.Binary.Iterator.Utils;
using Pellabex.Binary.Layout.BinaryTags.Models;
using Pellabex.Binary.Models;
using Pellabex.Binary.XmlGenerators;
using Pellabex.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Pellabex.Binary.Layout.Tokens
{
    public class BinaryLayoutElementsGenerator : IBinaryLayoutElementsGenerator
    {
        private readonly IExternalDataProvider _externalDataProvider;

        public BinaryLayoutElementsGenerator(IExternalDataProvider externalDataProvider)
        {
            if (externalDataProvider == null)
            {
                throw new ArgumentNullException("externalDataProvider cannot be null");
            }

            _externalDataProvider = externalDataProvider;
        }

        public IEnumerable<IBinarySerializedElementNode> Generate(Stream stream)
        {
            return GenerateBinaryElementTags(stream); 
        }

        private IEnumerable<IBinarySerializedElementNode> GenerateBinaryElementTags(Stream stream)
        {
            // Holds every element no matter how deep it sits; nesting is kept only through
            // Children and Path.
            List<BinaryLayoutElement> result = new List<BinaryLayoutElement>();
            using (IBinaryIterator binaryReader = new LayoutIterator())
            {
                binaryReader.SetStream(stream);
                // The latest element read. Attribute and instruction tokens that follow it apply
                // to it until the next element token.
                BinaryLayoutElement currentNode = null;
                // Open parents, innermost on top. Element tokens attach to the top entry, and
                // their paths are built from the whole stack.
                Stack<BinaryLayoutElement> layoutStack = new Stack<BinaryLayoutElement>();
                while (binaryReader.IsNext())
                {
                    binaryReader.ToNext();
                    var tagToken = binaryReader.Current() as ILayoutToken;

                    // The LayoutTokenFactory can return tokens that do not implement ILayoutToken,
                    // so each token's type is checked here.
                    if (tagToken == null)
                    {
                        throw new ArgumentException("Incorrect token type. It must be ILayoutToken");
                    }

                    switch (tagToken.Type)
                    {
                        case TagType.Attribiute:
                            HandleAttribiuteToken(tagToken as AttributeToken, currentNode);
                            break;
                        case TagType.Element:
                            currentNode = HandleElementToken(tagToken as ElementToken, layoutStack);
                            result.Add(currentNode);
                            break;
                        case TagType.Instruction:
                            HandleInstructionToken(tagToken as InstructionToken, currentNode, layoutStack);
                            break;
                        default:
                            throw new ArgumentException("Unknown layout token type");
                    }
                }
            }

            // Uses BinaryLayoutElement.CompareTo, so shallower paths come first; for example "a"
            // sorts before "a/b".
            result.Sort();
            return result;
        }

        private void HandleInstructionToken(InstructionToken currentToken, BinaryLayoutElement currentNode, Stack<BinaryLayoutElement> layoutStack)
        {
            var fieldValue = currentToken.TagValue;
            // This id closes the current nesting level. With no open level, Stack.Pop throws
            // InvalidOperationException.
            if (fieldValue == 65280)
            {
                layoutStack.Pop();
            }
            else if (BinaryOperationUtil.BinaryAnd(fieldValue, InstructionBits.INSTRUCTION) > 0
                && (BinaryOperationUtil.BinaryAnd(fieldValue, InstructionBits.INSTRUCTION_CHILD_SEQUENCE) > 0 || BinaryOperationUtil.BinaryAnd(fieldValue, InstructionBits.INSTRUCTION_CHILD_SET) > 0))
            {
                // The instruction must carry the INSTRUCTION bit and either the child sequence or
                // the child set bit. The current element becomes the parent of the elements that
                // follow, and its remaining bits set its flags.
                layoutStack.Push(currentNode);
                if (BinaryOperationUtil.BinaryAnd(fieldValue, InstructionBits.INSTRUCTION_COMBINED) > 0)
                {
                    currentNode.Combined = true;
                }

                if (BinaryOperationUtil.BinaryAnd(fieldValue, InstructionBits.INSTRUCTION_LARGE_COUNT) > 0)
                {
                    currentNode.LargeCount = true;
                }

                if (BinaryOperationUtil.BinaryAnd(fieldValue, InstructionBits.INSTRUCTION_CHILD_SET) > 0)
                {
                    currentNode.Set = true;
                }
            }
            else
            {
                throw new ArgumentException(string.Format("invalid instuction id ${0}", fieldValue));
            }
        }

        private BinaryLayoutElement HandleElementToken(ElementToken token, Stack<BinaryLayoutElement> layoutStack)
        {
            if (token == null)
            {
                throw new ArgumentException("ElementToken can't be null");
            }

            if (layoutStack == null)
            {
                throw new ArgumentException("Stack<BinaryLayoutElement> can't be null");
            }

            // The tag may be null when the provider has no matching id; the XML output then writes
            // "tag:" followed by the number instead of a name.
            var currentNode = new BinaryLayoutElement(token, ReadElementTag(token));
            CalculateElementPath(currentNode, layoutStack);

            // Only elements at the top level, with an empty stack, get no parent link.
            if (layoutStack.Count > 0)
            {
                layoutStack.Peek().Children.Add(currentNode);
            }

            return currentNode;
        }

        private void CalculateElementPath(BinaryLayoutElement binaryLayoutElement, Stack<BinaryLayoutElement> layoutStack)
        {
            var currentElement = binaryLayoutElement.ElementTag != null ? binaryLayoutElement.ElementTag.Name : string.Empty;
            // A Stack enumerates from the top down, so Reverse puts the outermost parent first.
            // For example, with "description" at the bottom and "item" on top, a new element "x"
            // gets the path "description/item/x".
            var stackStr = string.Join("/", layoutStack.Reverse().Select(x => x.ElementTag != null ? x.ElementTag.Name : string.Empty));
            binaryLayoutElement.Path = string.IsNullOrWhiteSpace(stackStr) ? currentElement : $"{stackStr}/{currentElement}";

        }

        private ElementTag ReadElementTag(ElementToken token)
        {
            // Compares each tag's id, after it goes through CalculateTagId, with the token's
            // value, and takes the first match or null.
            return _externalDataProvider.ProvideBinaryTagInfo().ElementTags.FirstOrDefault(x => BinaryOperationUtil.CalculateTagId(x.Id) == token.TagValue);
        }

        private void HandleAttribiuteToken(AttributeToken token, BinaryLayoutElement element)
        {
            if (token == null)
            {
                throw new ArgumentException("AttributeToken can't be null");
            }

            // An attribute token that arrives before any element token stops generation here.
            if (element == null)
            {
                throw new ArgumentException("BinaryLayoutElement can't be null");
            }

            var binaryTagsInfo = _externalDataProvider.ProvideBinaryTagInfo();
            element.AttributesElements.Add(new AttributeElement(token, element, binaryTagsInfo));
        }
    }
}
