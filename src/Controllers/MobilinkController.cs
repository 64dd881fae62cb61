/*
 * Public, read-only listings of Package rows for one network. Each action filters the Packages
 * table by the networkName field and one fixed category string, then passes the resulting list to
 * its view.
 */
using SavyMobileSS.Models;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Script.Serialization;

namespace SavyMobileSS.Controllers
{
    public class MobilinkController : Controller
    {
        /// <summary>
        /// All five actions share this field, and every query compares Network with it.
        /// </summary>
        private string networkName = "mobilink";
        public ActionResult Calls()
        {
            SavvyAppDbEntitiesN2 se = new SavvyAppDbEntitiesN2();
            // The filter is translated into the database query. ToList loads the rows before the
            // view renders, and a network or category with no rows gives an empty list.
            List<Package> mobilinkPackages = se.Packages.Where(x => x.Network == networkName && x.PackageCategory == "Call").ToList();
            return View(mobilinkPackages);
        }
        public ActionResult SMS()
        {
            SavvyAppDbEntitiesN2 se = new SavvyAppDbEntitiesN2();
            List<Package> mobilinkPackages = se.Packages.Where(x => x.Network == networkName && x.PackageCategory == "sms").ToList();
            return View(mobilinkPackages);
        }
        public ActionResult International()
        {
            SavvyAppDbEntitiesN2 se = new SavvyAppDbEntitiesN2();
            List<Package> mobilinkPackages = se.Packages.Where(x => x.Network == networkName && x.PackageCategory == "international").ToList();
            return View(mobilinkPackages);
        }
        public ActionResult Internet()
        {
            SavvyAppDbEntitiesN2 se = new SavvyAppDbEntitiesN2();
            List<Package> mobilinkPackages = se.Packages.Where(x => x.Network == networkName && x.PackageCategory == "internet").ToList();
            return View(mobilinkPackages);
        }
        public ActionResult Bundles()
        {
            SavvyAppDbEntitiesN2 se = new SavvyAppDbEntitiesN2();
            // The Bundles page lists packages whose category is stored as "hybrid".
            List<Package> mobilinkPackages = se.Packages.Where(x => x.Network == networkName && x.PackageCategory == "hybrid").ToList();
            return View(mobilinkPackages);
        }
    }
}
