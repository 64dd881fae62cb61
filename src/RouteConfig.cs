/*
 * Sets up MVC URL routing: requests for .axd handlers are skipped, and other paths map to a
 * controller, an action and an optional id.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace SavyMobileSS
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // For example, /Zong/SMS runs ZongController.SMS, and an empty path falls back to
            // Home/Index.
            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
