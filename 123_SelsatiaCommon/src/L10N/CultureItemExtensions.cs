#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Selsatia.Common.L10N
{
    #region CultureItemExtension

    /// <summary>
    /// Extension i.e. conversions and filter functions for culture items.
    /// </summary>
    public static class CultureItemExtensions
    {
        #region Methods

        #region Culture

        /// <summary>
        /// The whole cultures string as cultures collection.
        /// </summary>
        /// <param name="cultures">Availabe cultures.</param>
        /// <param name="codes">Culture string collection to be used as filter.</param>
        public static ICollection<T> ConvertFromCultures<T>(this ICollection<T> cultures, ICollection<string> codes) where T : CultureItem
        {
            return cultures.Where(c => codes.Contains(c.Name)).ToList();
        }

        /// <summary>
        /// The whole cultures string as cultures collection.
        /// </summary>
        /// <param name="cultures">Availabe cultures.</param>
        /// <param name="codes">Culture string to be used as filter.</param>
        public static ICollection<T> ConvertFromCulturesAsString<T>(this ICollection<T> cultures, string codes) where T : CultureItem
        {
            return cultures.ConvertFromCultures(codes.Split(new[] { ',' }));
        }

        /// <summary>
        /// Converts a collection of cultures to a collection containing culture names.
        /// </summary>
        public static ICollection<string> ConvertToCultures<T>(this ICollection<T> cultures) where T : CultureItem
        {
            return cultures.Select(c => c.Name).ToList();
        }

        /// <summary>
        /// Converts a collection of cultures to a comma separated string containing culture names.
        /// </summary>
        public static string ConvertToCulturesAsString<T>(this ICollection<T> cultures, bool sorted = false) where T : CultureItem
        {
            var codes = cultures.ConvertToCultures();
            return !sorted 
                ? string.Join(",", codes) 
                : string.Join(",", codes.OrderBy(s => s));
        }
        #endregion

        #region Languages

        /// <summary>
        /// The whole cultures string as cultures collection.
        /// </summary>
        /// <param name="cultures">Availabe cultures.</param>
        /// <param name="codes">Language string collection to be used as filter.</param>
        public static ICollection<T> ConvertFromLanguages<T>(this ICollection<T> cultures, ICollection<string> codes) where T : CultureItem
        {
            return cultures.Where(c => codes.Contains(c.Language)).ToList();
        }

        /// <summary>
        /// The whole cultures string as cultures collection.
        /// </summary>
        /// <param name="cultures">Availabe cultures.</param>
        /// <param name="codes">Language string to be used as filter.</param>
        public static ICollection<T> ConvertFromLanguagesAsString<T>(this ICollection<T> cultures, string codes) where T : CultureItem
        {
            return cultures.ConvertFromLanguages(codes.Split(new[] { ',' }));
        }

        /// <summary>
        /// Converts a collection of cultures to a collection containing languages.
        /// </summary>
        public static ICollection<string> ConvertToLanguages<T>(this ICollection<T> cultures) where T : CultureItem
        {
            return cultures.Select(c => c.Language).ToList();
        }

        /// <summary>
        /// Converts a collection of cultures to a comma separated string containing languages.
        /// </summary>
        public static string ConvertToLanguagesAsString<T>(this ICollection<T> cultures, bool sorted = false) where T : CultureItem
        {
            var codes = cultures.ConvertToLanguages();
            return !sorted
                ? string.Join(",", codes)
                : string.Join(",", codes.OrderBy(s => s));
        }
        #endregion

        #region Converters
        /// <summary>
        /// Converts the item which match the culture string from the dataenumeration to the multilingual item.
        /// </summary>
        public static T ConvertFromCulture<T>(this ICollection<T> cultures, string culture) where T : CultureItem
        {
            return cultures.FirstOrDefault(c => c.Name == culture);
        }

        /// <summary>
        /// Returns the culture item whose culture name matches the given value.
        /// </summary>
        /// <typeparam name="T">The culture type parameter</typeparam>
        /// <param name="cultures">The culture items to be queried.</param>
        /// <param name="language">The culture name to be matched.</param>
        /// <returns>The matching culture item or <c>null</c> if there are no matching items.</returns>
        public static T ConvertFromLanguage<T>(this ICollection<T> cultures, string language) where T : CultureItem
        {
            return cultures.FirstOrDefault(c => c.Name == language);
        }

        /// <summary>
        /// Returns the culture item whose keyboard layout matches the given value.
        /// </summary>
        /// <typeparam name="T">The culture type parameter</typeparam>
        /// <param name="cultures">The culture items to be queried.</param>
        /// <param name="keyboard">The keyboard layout to be matched.</param>
        /// <returns>The matching culture item or <c>null</c> if there are no matching items.</returns>
        public static T ConvertFromKeyboard<T>(this ICollection<T> cultures, string keyboard) where T : CultureItem
        {
            return cultures.FirstOrDefault(c => c.Keyboard == keyboard);
        }
        #endregion
        #endregion
    }
    #endregion
}
