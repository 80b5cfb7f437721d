/*
 * Strips a base URI's absolute string from the front of another URI's, ignoring case, and returns
 * the remaining text as the suffix; the vocabulary builder uses it to key absolute terms.
 */
using System;

namespace Cyteza.Kim.Vocabularies
{
    public static class Utilities
    {
        public static bool TryGetSuffix(Uri @base, Uri full, out string suffix)
        {
            if (@base == null)
            {
                throw new ArgumentNullException(nameof(@base));
            }

            if (full == null)
            {
                throw new ArgumentNullException(nameof(full));
            }

            var bs = @base.AbsoluteUri;
            var fs = full.AbsoluteUri;
            var ic = StringComparison.OrdinalIgnoreCase;

            if (fs.StartsWith(bs, ic))
            {
                suffix = fs.Substring(bs.Length);
                // If the full URI equals the base, the suffix is empty, so this returns false even
                // though the suffix has been set.
                return !string.IsNullOrWhiteSpace(suffix);
            }

            suffix = null;
            return false;
        }
    }
}
