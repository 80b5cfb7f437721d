/*
 * Supplies a property description that is looked up in resources on every read, so it follows the
 * current UI culture. A missing or empty entry shows the key in double brackets, e.g. "[[Door]]".
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace Selsatia.QC.Floorplan
{
  public class LocalizedDescriptionAttribute: DescriptionAttribute
        {
            private readonly string _resourceKey;
            private readonly ResourceManager _resource;

            public LocalizedDescriptionAttribute(string resourceKey, Type resourceType)
            {
                _resource = new ResourceManager(resourceType);
                _resourceKey = resourceKey;
            }

            public override string Description
            {
                get
                {
                    string displayName = _resource.GetString(_resourceKey);

                    return string.IsNullOrEmpty(displayName)
                        ? string.Format("[[{0}]]", _resourceKey)
                        : displayName;
                }
            }
        }                                       
}
