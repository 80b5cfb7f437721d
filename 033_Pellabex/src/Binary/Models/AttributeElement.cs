/*
 * Links an attribute token to its definition from the binary tag info. It first looks in the
 * owning element's own attribute tags, then in the element's attribute group, then up each group's
 * parent chain through AttrGroup. AttributeTag stays null when nothing matches.
 */
using Pellabex.Binary.Iterator.Layout.Tokens;
using Pellabex.Binary.Iterator.Utils;
using Pellabex.Binary.Layout.BinaryTags.Models;
using System.Linq;

namespace Pellabex.Binary.Models
{
    public class AttributeElement
    {
        public AttributeToken Token { get; private set; }
        public AttributeTag AttributeTag { get; private set; }

        public AttributeElement(AttributeToken token, BinaryLayoutElement currentNode, BinaryTagsInfo binaryTagsInfo)
        {
            Token = token;
            SetAttributeTagBasingOnBinaryTagsResource(binaryTagsInfo, currentNode.ElementTag);
        }

        private void SetAttributeTagBasingOnBinaryTagsResource(BinaryTagsInfo binaryTagsInfo, ElementTag elementTag)
        {
            // When the element's tag is unknown or has no attribute list, the group search is
            // skipped as well.
            if (elementTag == null || elementTag.AttributeTags == null)
            {
                return;
            }

            AttributeTag = elementTag.AttributeTags.FirstOrDefault(x => BinaryOperationUtil.CalculateTagId(x.Id) == Token.TagValue);

            // Only an element that names an attribute group can look further.
            if (AttributeTag == null && !string.IsNullOrWhiteSpace(elementTag.AttributeGroup))
            {
                SearchForAttribiuteInAttribiuteGroupsRecursively(binaryTagsInfo, elementTag);
            }            
        }

        private void SearchForAttribiuteInAttribiuteGroupsRecursively(BinaryTagsInfo binaryTagsInfo, ElementTag elementTag)
        {
            var currentAttrGroup = binaryTagsInfo.AttributeGroups.FirstOrDefault(x => x.Handle.Equals(elementTag.AttributeGroup));

            // The walk ends at the first group holding a matching id, at a group with no parent
            // handle, or at a handle with no matching group. In the last two cases AttributeTag is
            // left null.
            while(currentAttrGroup != null)                
            { 
                AttributeTag = currentAttrGroup.AttributeTags.FirstOrDefault(x => BinaryOperationUtil.CalculateTagId(x.Id) == Token.TagValue);

                if (AttributeTag != null)
                {
                    break;
                }

                currentAttrGroup = !string.IsNullOrWhiteSpace(currentAttrGroup.AttrGroup) ? binaryTagsInfo.AttributeGroups.FirstOrDefault(x => x.Handle.Equals(currentAttrGroup.AttrGroup)) : null;
            }       
        }
    }
}
