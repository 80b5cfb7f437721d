/*
 * Model object that carries a dependency index kept as a string.
 */
using Pellabex.Interfaces;
using System.Xml.Serialization;

namespace Pellabex.Models
{
    public interface IDependencyIndex
    {
        string DependencyIndex { get; set; }
    }
}
