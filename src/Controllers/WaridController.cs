/*
 * Lists mobile packages for the network named in networkName, with one action per package
 * category. Each action creates a SavvyAppDbEntitiesN2 context, filters its Packages by Network
 * and PackageCategory, and runs the query with ToList. It then hands the resulting list to the
 * view that MVC picks by the action's name. The actions share only networkName, so they can be
 * requested in any order.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SavyMobileSS.Models;
using System.Data.Entity;

namespace SavyMobileSS.Controllers
{
    public class WaridController : Controller
    {
        /// <summary>
        /// Every action compares Package.Network with this value, so changing it changes which rows
        /// all five pages show.
        /// </summary>
        private string networkName = "warid";
        public ActionResult Calls()
        {
            SavvyAppDbEntitiesN2 db = new SavvyAppDbEntitiesN2();

            var packag = db.Packages;

            // ToList runs the query here, so the view gets rows already loaded; no match gives an
            // empty list.
            var foreign_packages = (from x in packag where  x.Network.Equals(networkName) && x.PackageCategory.Equals("Call") select x).ToList();

            return View(foreign_packages);

        }
        public ActionResult SMS()
        {

            SavvyAppDbEntitiesN2 db = new SavvyAppDbEntitiesN2();

            var packag = db.Packages;
            var localpackages = (from x in packag where x.Network.Equals(networkName) && x.PackageCategory.Equals("sms") select x).ToList();
            return View(localpackages);
        }


        public ActionResult International()
        {
            SavvyAppDbEntitiesN2 db = new SavvyAppDbEntitiesN2();

            var packag = db.Packages;

            var foreign_packages = (from x in packag where  x.Network.Equals(networkName) && x.PackageCategory.Equals("international") select x).ToList();
            return View(foreign_packages);
        }
        public ActionResult Internet()
        {

            SavvyAppDbEntitiesN2 db = new SavvyAppDbEntitiesN2();

            var packag = db.Packages;
            var foreign_packages = (from x in packag where  x.Network.Equals(networkName) && x.PackageCategory.Equals("internet") select x).ToList();
            return View(foreign_packages);
        }

        public ActionResult Bundles()
        {

            SavvyAppDbEntitiesN2 db = new SavvyAppDbEntitiesN2();

            var packag = db.Packages;
            // Bundles are the rows stored with category "hybrid", not a category named after the
            // action.
            var foreign_packages = (from x in packag where  x.Network.Equals(networkName) && x.PackageCategory.Equals("hybrid") select x).ToList();
            return View(foreign_packages);
        }
    }
}
