using System.Collections.Generic;
using System.Reflection;

namespace Vigilance.Core.Infrastucture
{
    public interface ITypeFinder
    {
        IList<Assembly> GetAssemblies();
    }
}
