/*
 * Lists the assemblies loaded in the current application domain as AssemblyItem values, leaving
 * out those flagged anonymous, and returns them sorted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DiagnosticLibrary.AssemblyInfo
{
    public class AssemblyTools
    {
        public static IEnumerable<AssemblyItem> GetListOfAssemblies()
        {
            var listOfAssemblies = new List<AssemblyItem>();
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var assembly in assemblies)
            {
                var assemblyItem = new AssemblyItem(assembly);
                if (assemblyItem.IsAnonymous == false)
                {
                    listOfAssemblies.Add(assemblyItem);
                }
            }

            // The second OrderBy makes Path the main sort key. Because OrderBy is stable,
            // assemblies with equal paths keep their Name order.
            return listOfAssemblies.OrderBy(n => n.Name).OrderBy(n => n.Path);
        }
    }
}
