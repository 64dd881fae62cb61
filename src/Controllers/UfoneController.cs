/*
 * Lists Ufone packages by category, in the same way as the Telenor controller. Each action creates
 * a database context, filters Packages by the networkName field and one fixed category string,
 * materializes the result and hands it to the view named after the action.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using SavyMobileSS.Models;

namespace SavyMobileSS.Controllers
{
    public class UfoneController : Controller
    {

        /// <summary>
        /// This field is the network value matched by all five queries.
        /// </summary>
        String networkName="ufone";
        public ActionResult Calls()
        {
            var db = new SavvyAppDbEntitiesN2();

            // The query executes at ToList; with no matching rows, the view still gets a list,
            // just an empty one.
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

            // Bundles maps to the "hybrid" category value, not to a category named after the
            // action.
            var myModelData = db.Packages.Where<Package>(x => x.Network == networkName && x.PackageCategory == "hybrid").ToList();

            return View(myModelData);
        }
    }
}
