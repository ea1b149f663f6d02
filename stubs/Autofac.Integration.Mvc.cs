// Stand-in for Autofac's MVC integration (Autofac.Mvc5), which NuGet does not serve here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;

[assembly: PreApplicationStartMethod(typeof(Autofac.Integration.Mvc.RequestLifetimeScopeHttpModule), "Start")]

namespace Autofac.Integration.Mvc
{
    public static class RegistrationExtensions
    {
        /// <summary>
        /// Returns nothing, unlike Autofac's own method, which returns the registration builder so
        /// callers can chain lifetime settings.
        /// </summary>
        public static void RegisterControllers(this ContainerBuilder builder, params Assembly[] assemblies)
        {
            builder.RegisterAssemblyTypes(assemblies)
                .Where(t => typeof(IController).IsAssignableFrom(t) && t.Name.EndsWith("Controller"));
        }
    }

    // Resolves from one lifetime scope per request, ended with the request.
    public class AutofacDependencyResolver : IDependencyResolver
    {
        private readonly ILifetimeScope _container;

        public AutofacDependencyResolver(ILifetimeScope container)
        {
            _container = container;
        }

        /// <summary>
        /// Autofac's own integration begins the request scope tagged AutofacWebRequest; this
        /// untagged scope cannot serve InstancePerRequest registrations.
        /// </summary>
        private ILifetimeScope RequestLifetimeScope
        {
            get
            {
                var items = HttpContext.Current.Items;
                var scope = items[typeof(ILifetimeScope)] as ILifetimeScope;
                if (scope == null)
                    items[typeof(ILifetimeScope)] = scope = _container.BeginLifetimeScope();
                return scope;
            }
        }

        public object GetService(Type serviceType)
        {
            return RequestLifetimeScope.ResolveOptional(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            return ((IEnumerable<object>)RequestLifetimeScope.Resolve(typeof(IEnumerable<>).MakeGenericType(serviceType))).ToList();
        }
    }

    // Ends the request's lifetime scope with the request.
    public class RequestLifetimeScopeHttpModule : IHttpModule
    {
        public static void Start()
        {
            HttpApplication.RegisterModule(typeof(RequestLifetimeScopeHttpModule));
        }

        public void Init(HttpApplication application)
        {
            application.EndRequest += (sender, e) => (application.Context.Items[typeof(ILifetimeScope)] as IDisposable)?.Dispose();
        }

        public void Dispose()
        {
        }
    }
}
