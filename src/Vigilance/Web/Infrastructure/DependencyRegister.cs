/*
 * Registers the web layer's services with Autofac: all MVC and Web API controllers in the
 * assemblies the type finder supplies, the database context, a generic repository and the
 * user-management services. Each registration is per lifetime scope, so in the MVC integration one
 * instance is shared within a request. LoginController receives its IUserService and IWorkContext
 * from these registrations.
 */
using System.Linq;
using Autofac;
using Autofac.Integration.Mvc;
using Autofac.Integration.WebApi;
using Vigilance.Core.Infrastructure.DependencyManagement;
using Vigilance.Core.Infrastructure;
using Vigilance.Service.DbHelper;
using Vigilance.Service.UserManagement;

namespace Vigilance.Web.Infrastructure
{
    public class DependencyRegister : IDependencyRegister
    {
        public int Order
        {
            get
            {
                return 0;
            }
        }

        public virtual void Register(ContainerBuilder builder, ITypeFinder typeFinder)
        {
            builder.RegisterControllers(typeFinder.GetAssemblies().ToArray());
            builder.RegisterApiControllers(typeFinder.GetAssemblies().ToArray());

            // One AppObjectContext per scope, so every repository and service resolved in the same
            // request shares that context.
            builder.Register<IDbContext>(c => new AppObjectContext()).InstancePerLifetimeScope();
            // Open generic registration: a request for IRepository<T> of any entity type is
            // satisfied by EfRepository<T>.
            builder.RegisterGeneric(typeof(EfRepository<>)).As(typeof(IRepository<>)).InstancePerLifetimeScope();

            builder.RegisterType<EmployeeService>().As<IEmployeeService>().InstancePerLifetimeScope();
            builder.RegisterType<RoleService>().As<IRoleService>().InstancePerLifetimeScope();
            builder.RegisterType<PermissionService>().As<IPermissionService>().InstancePerLifetimeScope();
            builder.RegisterType<UserService>().As<IUserService>().InstancePerLifetimeScope();
            builder.RegisterType<WorkContext>().As<IWorkContext>().InstancePerLifetimeScope();
        }
    }
}
