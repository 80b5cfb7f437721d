using System.Reflection;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.KimClassesCore.Templates;

namespace Cyteza.Kim.Ext
{
    /// <summary>Templates and instances of the Kim ontology, property annotations and datapoint filtering.</summary>
    public interface IKimUtilities
    {
        ICollection<KimTemplate> GetAllDpas();

        ICollection<KimTemplate> GetAllFunctionalBlocks();

        ICollection<TInstance> GetInstancesOfType<TInstance>();

        List<string> ObtainCommentFor(PropertyInfo property, string language = null);

        List<ILanguageTaggedString> ObtainLabelFor(PropertyInfo property, string language = null);

        ICollection<En5009062.Core.IDatapoint> Filter(string filterString, ICollection<En5009062.Core.IDatapoint> inputCollection);
    }
}
