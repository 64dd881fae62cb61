/*
 * Serves one network's package pages. Each action queries the Packages set of a new
 * SavvyAppDbEntitiesN2 context for rows whose Network equals networkName and whose PackageCategory
 * equals one fixed category string. It then renders the view matching the action name with that
 * list. No state besides networkName is shared between the actions.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SavyMobileSS.Models;
using System.Data.Entity;

namespace SavyMobileSS.Controllers
{
    public class ZongController : Controller
    {
        /// <summary>
        /// Only rows whose Network matches this string are listed by any action in this controller.
        /// </summary>
        private string networkName = "zong";
        public ActionResult Calls()
        {
            SavvyAppDbEntitiesN2 db = new SavvyAppDbEntitiesN2();

            var packag = db.Packages;

            var foreign_packages = (from x in packag where x.Network.Equals(networkName) && x.PackageCategory.Equals("Call") select x).ToList();

            return View(foreign_packages);

        }
        public ActionResult SMS()
        {

            SavvyAppDbEntitiesN2 db = new SavvyAppDbEntitiesN2();

            var packag = db.Packages;
            // Both conditions must hold, so a row for this network with a category other than sms
            // is left out.
            var localpackages = (from x in packag where x.Network.Equals(networkName) && x.PackageCategory.Equals("sms") select x).ToList();
            return View(localpackages);
        }


        public ActionResult International()
        {
            SavvyAppDbEntitiesN2 db = new SavvyAppDbEntitiesN2();

            var packag = db.Packages;

            // The query runs at ToList before the view renders, and a category with no rows yields
            // an empty list rather than null.
            var foreign_packages = (from x in packag where x.Network.Equals(networkName) && x.PackageCategory.Equals("international") select x ).ToList();
            return View(foreign_packages);
        }
        public ActionResult Internet()
        {

            SavvyAppDbEntitiesN2 db = new SavvyAppDbEntitiesN2();

            var packag = db.Packages;
            var foreign_packages = (from x in packag where x.Network.Equals(networkName) && x.PackageCategory.Equals("internet") select x).ToList();
            return View(foreign_packages);
        }

        public ActionResult Bundles()
        {

            SavvyAppDbEntitiesN2 db = new SavvyAppDbEntitiesN2();

            var packag = db.Packages;
            var foreign_packages = (from x in packag where x.Network.Equals(networkName) && x.PackageCategory.Equals("hybrid") select x).ToList();
            return View(foreign_packages);
        }
    }
}
