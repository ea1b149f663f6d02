using Autofac;

namespace Vigilance.Core.Infrastucture.DependencyManagement
{
    public interface IDependencyRegister
    {
        int Order { get; }

        void Register(ContainerBuilder builder, ITypeFinder typeFinder);
    }
}
