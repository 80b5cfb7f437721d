/*
 * Defines a fixed set of link business categories, each pairing a stable key with a localized
 * label. ToKey gives the key, which ChannelViewModel stores as BusinessCat, while ToString gives
 * the label shown in lists. GetBusinessCategories returns the five shared instances in a fixed
 * order.
 */
namespace JaldeMex.Omega.UI.Design.OmegaProduct
{
    using JaldeMex.Omega.Common.Toolkit;
    using System.Collections.Generic;
    using Resources;

    /// <summary>
    /// Business category.
    /// </summary>
    public sealed class BusinessCategory : NotifyPropertyChangedBase
    {
        #region int members

        /// <summary>
        /// Lighting category.
        /// </summary>
        public static readonly BusinessCategory Lighting = new BusinessCategory("lighting", Resources_Design.txtLinkCategoryLighting);

        /// <summary>
        /// Blind category.
        /// </summary>
        public static readonly BusinessCategory Blind = new BusinessCategory("blind", Resources_Design.txtLinkCategoryBlind);

        /// <summary>
        /// Hvac category.
        /// </summary>
        public static readonly BusinessCategory Hvac = new BusinessCategory("hvac", Resources_Design.txtLinkCategoryHvac);

        /// <summary>
        /// Socket category.
        /// </summary>
        public static readonly BusinessCategory Socket = new BusinessCategory("socket", Resources_Design.txtLinkCategorySocket);

        /// <summary>
        /// Other category.
        /// </summary>
        public static readonly BusinessCategory Other = new BusinessCategory("other", Resources_Design.txtLinkCategoryOther);

        #endregion

        /// <summary>
        /// Localized display text, read from resources when each static instance is created.
        /// </summary>
        readonly string label;

        /// <summary>
        /// Language-independent key returned by ToKey, e.g. "hvac" for the Hvac category.
        /// </summary>
        readonly string key;

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessCategory"/> class.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="label">Label.</param>
        public BusinessCategory(string key, string label)
        {
            // The constructor is public, so instances beyond the five shared ones can be created.
            this.key = key;
            this.label = label;
        }
        #endregion

        #region override
        /// <summary>
        /// Return the label associated.
        /// </summary>
        /// <returns>The label.</returns>
        public override string ToString()
        {
            // Returns the label, so controls that display items through ToString show the
            // translated name.
            return this.label;
        }

        /// <summary>
        /// Get the string key corresponding to the BusinessCatogory element.
        /// </summary>
        /// <returns>string key.</returns>
        public string ToKey()
        {
            // Gives the key instead of the label, for comparisons with stored category strings.
            return this.key;
        }
        #endregion

        #region public methods

        /// <summary>
        /// Get all the business categories.
        /// </summary>
        /// <returns>Business categories list.</returns>
        public static List<BusinessCategory> GetBusinessCategories()
        {
            // A new list on each call, so callers may change it without affecting others; the
            // elements are the shared static instances, in the order Lighting, Blind, Hvac,
            // Socket, Other.
            return new List<BusinessCategory>()
            {
                BusinessCategory.Lighting,
                BusinessCategory.Blind,
                BusinessCategory.Hvac,
                BusinessCategory.Socket,
                BusinessCategory.Other
            };
        }
        #endregion
    }
}
