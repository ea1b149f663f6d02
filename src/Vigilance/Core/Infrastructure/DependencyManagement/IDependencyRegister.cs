/*
 * Start-up registration contract; registers with lower Order values run first on the shared
 * builder.
 */
using Autofac;

namespace Vigilance.Core.Infrastructure.DependencyManagement
{
    public interface IDependencyRegister
    {
        int Order { get; }

        void Register(ContainerBuilder builder, ITypeFinder typeFinder);
    }
}
