/*
 * Maps Web API requests under api/, taking the controller from the path, so api/x/5 passes 5 as id
 * and api/x leaves it out.
 */
using System.Web.Http;

namespace SavyMobileSS
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
