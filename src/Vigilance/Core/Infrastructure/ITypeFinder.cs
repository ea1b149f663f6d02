/*
 * Supplies the assemblies that start-up scans for registration classes.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Vigilance.Core.Infrastructure
{
    public interface ITypeFinder
    {
        IList<Assembly> GetAssemblies();
    }
}
