/*
 * Holds the two group address numbering schemes as shared instances, each pairing an enum value
 * with a localized label. It also turns a stored enum value or string back into one of them.
 */
using JaldeMex.Omega.AppPreferences.Resources;
using System.Collections.Generic;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    public sealed class GroupAddressScheme
    {
        private const string incremental = "Incremental";
        /// <summary>
        /// The only string that GetGroupAddressSchemeFromEnum treats as Structured, and it must
        /// match exactly, case included.
        /// </summary>
        private const string structured = "Structured Scheme";

        private readonly string label;
        private readonly GroupAddressSchemeEnum scheme;

        /// <summary>
        /// Labels are read from resources once, in the UI culture current when the type is first
        /// used.
        /// </summary>
        public static readonly GroupAddressScheme Incremental = new GroupAddressScheme(GroupAddressSchemeEnum.Incremental, Resources_Preferences.txtGrpAddrRuleIncremental);
        public static readonly GroupAddressScheme Structured = new GroupAddressScheme(GroupAddressSchemeEnum.Structured, Resources_Preferences.txtGrpAddrRuleStructured);

        public GroupAddressScheme(GroupAddressSchemeEnum scheme, string label)
        {
            this.label = label;
            this.scheme = scheme;
        }

        public override string ToString()
        {
            return label;
        }

        public GroupAddressSchemeEnum ToEnum()
        {
            return scheme;
        }

        /// <summary>
        /// Builds a new list on every call, so callers may change it freely.
        /// </summary>
        public static List<GroupAddressScheme> GetGroupAddressSchemes()
        {
            return new List<GroupAddressScheme>()
            {
                GroupAddressScheme.Incremental,
                GroupAddressScheme.Structured,
            };
        }

        /// <summary>
        /// Accepts an enum value or a string. "Structured Scheme" gives Structured, while
        /// "structured scheme", null, any other type or an undefined enum value all give
        /// Incremental.
        /// </summary>
        public static GroupAddressScheme GetGroupAddressSchemeFromEnum(object value)
        {
            var scheme = GroupAddressSchemeEnum.Incremental;

            if (value is GroupAddressSchemeEnum enumValue)
            {
                scheme = enumValue;
            }
            else if (value is string stringValue)
            {
                scheme = stringValue == structured ? GroupAddressSchemeEnum.Structured : GroupAddressSchemeEnum.Incremental;
            }

            switch (scheme)
            {
                default:
                case GroupAddressSchemeEnum.Incremental:
                    return GroupAddressScheme.Incremental;

                case GroupAddressSchemeEnum.Structured:
                    return GroupAddressScheme.Structured;
            }
        }
    }
}
