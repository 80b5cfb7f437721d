using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.Services.Controllers
{
    /// <summary>
    /// Predefined languages.
    /// </summary>
    public enum ControllerLanguage
    {
        /// <summary>Bulgarian</summary>
        Bulgarian,
        /// <summary>Chinese</summary>
        Chinese,
        /// <summary>Czech</summary>
        Czech,
        /// <summary>Danish</summary>
        Danish,
        /// <summary>Dutch</summary>
        Dutch,
        /// <summary>English</summary>
        English,
        /// <summary>French</summary>
        French,
        /// <summary>German</summary>
        German,
        /// <summary>Grek</summary>
        Greek,
        /// <summary>Hungarian</summary>
        Hungarian,
        /// <summary>Italian</summary>
        Italian,
        /// <summary>Polish</summary>
        Polish,
        /// <summary>Portuguese</summary>
        Portuguese,
        /// <summary>Russian</summary>
        Russian,
        /// <summary>Spanish</summary>
        Spanish,
        /// <summary>Swedish</summary>
        Swedish,
        /// <summary>Turkish</summary>
        Turkish
    }
}
