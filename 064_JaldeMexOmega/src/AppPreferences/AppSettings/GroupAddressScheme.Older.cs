/*
 * Offers the two group address schemes as shared instances, each pairing a GroupAddressSchemeEnum
 * value with a localized label. A scheme can be resolved from an enum value or from stored text.
 * Every input that cannot be resolved falls back to Incremental.
 */
namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    using System.Collections.Generic;
    using Resources = Omega.AppPreferences.Resources.Resources_Preferences;

    /// <summary>
    /// Group address scheme.
    /// </summary>
    public sealed class GroupAddressScheme
    {
        /// <summary>
        /// The <see cref="GroupAddressScheme"/> incremental value.
        /// </summary>
        public static readonly GroupAddressScheme Incremental = new GroupAddressScheme(GroupAddressSchemeEnum.Incremental, Resources.txtGrpAddrRuleIncremental);

        /// <summary>
        /// The <see cref="GroupAddressScheme"/> structured value.
        /// </summary>
        public static readonly GroupAddressScheme Structured = new GroupAddressScheme(GroupAddressSchemeEnum.Structured, Resources.txtGrpAddrRuleStructured);

        private const string incremental = "Incremental";
        /// <summary>
        /// Text read back is compared with this constant, not with the label. The label comes from
        /// resources and can differ from it, for instance in another language.
        /// </summary>
        private const string structured = "Structured Scheme";

        /// <summary>
        /// The label is read from resources once, when the static instances are created, so
        /// ToString keeps that text after a later culture change.
        /// </summary>
        private readonly string label;
        private readonly GroupAddressSchemeEnum scheme;

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupAddressScheme"/> class.
        /// </summary>
        /// <param name="scheme">Group address value.</param>
        /// <param name="label">The scheme label.</param>
        public GroupAddressScheme(GroupAddressSchemeEnum scheme, string label)
        {
            this.label = label;
            this.scheme = scheme;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>The scheme label.</returns>
        public override string ToString()
        {
            return this.label;
        }

        /// <summary>
        /// Returns the related group address scheme enum value.
        /// </summary>
        /// <returns>The group address scheme enum value.</returns>
        public GroupAddressSchemeEnum ToEnum()
        {
            return this.scheme;
        }

        /// <summary>
        /// Returns the group address schemes.
        /// </summary>
        /// <returns>The group address schemes.</returns>
        public static List<GroupAddressScheme> GetGroupAddressSchemes()
        {
            // A new list is returned on each call, in the order Incremental then Structured,
            // holding the shared instances.
            return new List<GroupAddressScheme>
            {
                Incremental,
                Structured
            };
        }

        /// <summary>
        /// Returns a <see cref="GroupAddressScheme"/> object given an enum.
        /// </summary>
        /// <param name="value">The group address value.</param>
        /// <returns>The related <see cref="GroupAddressScheme"/> object.</returns>
        public static GroupAddressScheme GetGroupAddressSchemeFromEnum(object value)
        {
            // Incremental is the starting value, so null or an argument of any other type resolves
            // to Incremental.
            GroupAddressSchemeEnum groupAddressScheme = GroupAddressSchemeEnum.Incremental;

            if (value is GroupAddressSchemeEnum)
            {
                var newenum = (GroupAddressSchemeEnum)value;
                groupAddressScheme = newenum;
            }
            else if (value is string)
            {
                // Only the exact, case-sensitive text "Structured Scheme" selects Structured;
                // every other string, such as "structured scheme", gives Incremental.
                groupAddressScheme = (string)value == structured ? GroupAddressSchemeEnum.Structured : GroupAddressSchemeEnum.Incremental;
            }

            switch (groupAddressScheme)
            {
                case GroupAddressSchemeEnum.Incremental:
                    return Incremental;
                case GroupAddressSchemeEnum.Structured:
                    return Structured;
                // An undefined enum value, such as one cast from an integer, also falls back to
                // Incremental.
                default:
                    return Incremental;
            }
        }
    }
}
