// Stand-in for Autofac's Web API integration (Autofac.WebApi2), which NuGet does not serve here.
using System.Linq;
using System.Reflection;

namespace Autofac.Integration.WebApi
{
    public static class RegistrationExtensions
    {
        public static void RegisterApiControllers(this ContainerBuilder builder, params Assembly[] assemblies)
        {
            builder.RegisterAssemblyTypes(assemblies)
                .Where(t => t.Name.EndsWith("Controller")
                    && t.GetInterfaces().Any(i => i.FullName == "System.Web.Http.Controllers.IHttpController"));
        }
    }
}
