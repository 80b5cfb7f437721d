/*
 * Holds one dependency's operand and operator objects in a list the constructor starts empty.
 */
using System.Collections.Generic;

namespace Pellabex.Xml.Processing.Dependencies
{
    public class DependencyInfo
    {
        public IList<IDependencyObject> DependencyObjects { get; set; }

        public DependencyInfo()
        {
            DependencyObjects = new List<IDependencyObject>();
        }

    }
}
