/*
 * Maps the default route, with Login/Login for an empty path. It then builds the Autofac container
 * from every concrete IDependencyRegister in the assemblies WebAppTypeFinder lists, running them
 * by ascending Order on one builder, and installs the container as the MVC dependency resolver.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Autofac;
using Autofac.Integration.Mvc;
using Vigilance.Core.Infrastructure;
using Vigilance.Core.Infrastructure.DependencyManagement;

namespace Vigilance.Web
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Login", action = "Login", id = UrlParameter.Optional });

            var builder = new ContainerBuilder();
            var typeFinder = new WebAppTypeFinder();
            // Each register is created through Activator.CreateInstance, so it needs a public
            // parameterless constructor or start-up throws here.
            var registers = typeFinder.GetAssemblies()
                .SelectMany(a => a.GetTypes())
                .Where(t => typeof(IDependencyRegister).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract)
                .Select(t => (IDependencyRegister)Activator.CreateInstance(t))
                .OrderBy(r => r.Order);
            foreach (var register in registers)
                register.Register(builder, typeFinder);
            DependencyResolver.SetResolver(new AutofacDependencyResolver(builder.Build()));
        }
    }
}
