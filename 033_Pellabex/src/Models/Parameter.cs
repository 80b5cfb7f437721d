using System.Xml.Serialization;
using Pellabex.Models.Info;

namespace Pellabex.Models
{
    public interface IParameter
    {
        /// <summary>
        /// Nazwa unikalna w ramach modelu parametru.
        /// </summary>
        string Id { get; set; }

        string Index { get; set; }

        ParameterInfo ParameterInfo { get; set; }
    }

    /// <summary>
    /// Określa źródło deskryptora urządzenia.
    /// </summary>
    public enum DescriptionSource
    {
        /// <summary>
        /// Deskryptor dostarczany razem z toolem.
        /// </summary>
        ProvidedWithTool,

        /// <summary>
        /// Deskryptor pobierany z sieci Internet.
        /// </summary>
        Internet,

        /// <summary>
        /// Deskryptor pobierany z zasobów samego urządzenia.
        /// </summary>
        Device,

        /// <summary>
        /// The description files embedded in the extension (038's name for ProvidedWithTool).
        /// </summary>
        File = ProvidedWithTool
    }
}
