/*
 * Lists Telenor packages by category. Each of the five actions opens a new database context and
 * selects Packages whose Network equals the networkName field and whose PackageCategory equals one
 * fixed string. It runs the query with ToList and passes the list as the model to the view named
 * after the action.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SavyMobileSS.Models;


namespace SavyMobileSS.Controllers
{
    public class TelenorController : Controller
    {

        /// <summary>
        /// Every action's filter reads this value, so changing it changes which network's rows all
        /// five pages show.
        /// </summary>
        String networkName="telenor";
        public ActionResult Calls()
        {
            var db = new SavvyAppDbEntitiesN2();

            // ToList runs the query here, so the view receives loaded rows; when nothing matches,
            // it gets an empty list rather than null.
            var myModelData = db.Packages.Where<Package>(x => x.Network == networkName && x.PackageCategory == "Call").ToList();
       
            return View(myModelData);
        }

        
        public ActionResult SMS()
        {
            var db = new SavvyAppDbEntitiesN2();

            var myModelData = db.Packages.Where<Package>(x => x.Network == networkName &&  x.PackageCategory == "sms").ToList();

            return View(myModelData);
        }

        public ActionResult International()
        {
            var db = new SavvyAppDbEntitiesN2();

            var myModelData = db.Packages.Where<Package>(x => x.Network == networkName && x.PackageCategory == "international").ToList();

            return View(myModelData);
        }

        public ActionResult Internet()
        {
            var db = new SavvyAppDbEntitiesN2();

            var myModelData = db.Packages.Where<Package>(x => x.Network == networkName && x.PackageCategory == "internet").ToList();

            return View(myModelData);
        }

        public ActionResult Bundles()
        {

            var db = new SavvyAppDbEntitiesN2();

            // The Bundles page shows rows whose category is "hybrid"; there is no "bundles"
            // category value.
            var myModelData = db.Packages.Where<Package>(x => x.Network == networkName && x.PackageCategory == "hybrid").ToList();

            return View(myModelData);
        }
    }
}
