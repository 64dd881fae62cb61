/*
 * Registers the MVC global filters, here only the error-handling attribute applied to every
 * action.
 */
using System.Web;
using System.Web.Mvc;

namespace SavyMobileSS
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
