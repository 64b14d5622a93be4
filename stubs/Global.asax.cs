// Stand-in for the CMS host: it starts the add-on, signs its admins in and locates its services.
using System.Security.Principal;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using static EPiServer.AvataxConnector.UI.Controllers.AvataxConfigurationController;

namespace EPiServer.AvataxConnector.UI
{
    public class Global : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute(Routes.Index, "{controller}", new { action = "Index" });
            RouteTable.Routes.MapRoute(Routes.Update, "{controller}/Update", new { action = "Update" });
            RouteTable.Routes.MapRoute(Routes.Ping, "{controller}/Ping", new { action = "Ping" });
        }

        protected void Application_AuthenticateRequest()
        {
            Context.User = new GenericPrincipal(new GenericIdentity("admin"), new[] { "CommerceAdmins" });
        }
    }
}

namespace EPiServer.ServiceLocation
{
    public class ServiceLocator
    {
        public static ServiceLocator Current { get; } = new ServiceLocator();

        /// <summary>
        /// Returns a new T each call, unlike EPiServer's ServiceLocator, which resolves registered
        /// services from its container.
        /// </summary>
        public T GetInstance<T>() where T : new() => new T();
    }
}
