/*
 * Returns the web build manager's referenced assemblies whose simple name starts with Vigilance,
 * which keeps other libraries out of the start-up scan.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Compilation;

namespace Vigilance.Core.Infrastructure
{
    public class WebAppTypeFinder : ITypeFinder
    {
        public IList<Assembly> GetAssemblies()
        {
            return BuildManager.GetReferencedAssemblies().Cast<Assembly>()
                .Where(a => a.GetName().Name.StartsWith("Vigilance")).ToList();
        }
    }
}
