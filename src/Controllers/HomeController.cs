/*
 * Back end for the package admin screens. ValidateUser checks a posted username and password
 * against the hashed passwords in the Admins table and sets a forms-authentication cookie, which
 * the [Authorize] actions require. Those actions then add, edit and delete Package rows. Each
 * action opens its own context, and its SaveChanges count decides between a JSON true/false or a
 * Success/Failure redirect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using SavyMobileSS.Models;

namespace SavyMobileSS.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
        [Authorize]
        public ActionResult Main()
        {
            return View();
        }
        [Authorize]
        public JsonResult AddPkg(string pn,string subcode,string unsubcode,string submsg,string unsubmsg,string network,string cat,string validity,string details,string charges)
        {
            // Package actions use the SavvyAppDbEntitiesN2 context, while login uses
            // SavvyAppDbEntities, so admins and packages are read through separate contexts.
            SavvyAppDbEntitiesN2 se = new SavvyAppDbEntitiesN2();
            Package pkg = new Package();
            bool success = false;
            pkg.PackageName = pn;
            pkg.PackageSubCode = subcode;
            pkg.PackageUnSubCode = unsubcode;
            pkg.PackageSubMsg = submsg;
            pkg.PackageUnSubMsg = unsubmsg;
            pkg.Network = network;
            pkg.PackageCategory = cat;
            pkg.Validity = validity;
            pkg.Package_Details = details;
            pkg.Package_Charges = charges;
            se.Packages.Add(pkg);
            // SaveChanges returns the number of rows written. One insert gives 1, which sets
            // success to true, and the client receives a bare JSON true or false.
            int x = se.SaveChanges();
            if(x > 0)
            {
                success = true;
            }
            // AllowGet lets a plain GET request receive this JSON.
            return Json(success, JsonRequestBehavior.AllowGet);
        }
        public ActionResult Success()
        {
            return View();
        }
        public ActionResult Failure()
        {
            return View();
        }
        [HttpPost]
        public ActionResult ValidateUser(Admin adm)
        {
            SavvyAppDbEntities se = new SavvyAppDbEntities();
            int count = 0;
            // The username filter runs in the database. AsEnumerable moves the password check into
            // memory, because VerifyHashedPassword cannot be translated to SQL. Rows with a null
            // stored hash are skipped, and a null submitted password is checked as an empty
            // string.
            var user = se.Admins.Where(x => x.Username == adm.Username).AsEnumerable().Where(x => x.Password != null && System.Web.Helpers.Crypto.VerifyHashedPassword(x.Password, adm.Password ?? ""));
            // The loop only tests whether any row matched, and break stops at the first one, so
            // count ends as 0 or 1.
            foreach(var u in user)
            {
                count++;
                break;
            }
            if(count > 0)
            {
                // Passing false makes the cookie non-persistent, so it lasts only for the browser
                // session.
                FormsAuthentication.SetAuthCookie(adm.Username, false);
                return RedirectToAction("Main");
            }
            return RedirectToAction("Index");
        }
        [Authorize]
        public ActionResult EditPackage(int Id)
        {
            SavvyAppDbEntitiesN2 se = new SavvyAppDbEntitiesN2();
            // First throws InvalidOperationException when no package has this Id, rather than
            // passing null to the view.
            Package package = se.Packages.First(x => x.Id == Id);
            return View(package);
        }
        [Authorize]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult ConfirmDelete(int Id)
        {
            SavvyAppDbEntitiesN2 se = new SavvyAppDbEntitiesN2();
            // As in EditPackage, a missing Id throws here. Removing the row and saving gives
            // affected = 1, which leads to Success.
            Package pkg = se.Packages.First(x => x.Id == Id);
            se.Packages.Remove(pkg);
            int affected = se.SaveChanges();
            if(affected > 0)
            {
                return RedirectToAction("Success");
            }
            return RedirectToAction("Failure");
        }
        [Authorize]
        public ActionResult DeletePackage(int Id)
        {
            // This GET action only shows the package for confirmation. The row is removed by the
            // ConfirmDelete POST, which also checks the anti-forgery token.
            SavvyAppDbEntitiesN2 se = new SavvyAppDbEntitiesN2();
            Package package = se.Packages.First(x => x.Id == Id);
            return View(package);
        }
        [Authorize]
        public ActionResult ConfirmEdit(Package pkg)
        {
            SavvyAppDbEntitiesN2 se = new SavvyAppDbEntitiesN2();
            // The tracked entity is loaded and each posted field is copied onto it, so the change
            // tracker sees the edits. If every posted value equals the stored one, SaveChanges
            // returns 0 and the user is sent to Failure.
            Package package = se.Packages.First(x => x.Id == pkg.Id);
            package.Id = pkg.Id;
            package.PackageName = pkg.PackageName;
            package.PackageSubCode = pkg.PackageSubCode;
            package.PackageUnSubCode = pkg.PackageUnSubCode;
            package.PackageSubMsg = pkg.PackageSubMsg;
            package.PackageUnSubMsg = pkg.PackageUnSubMsg;
            package.Validity = pkg.Validity;
            package.Package_Details = pkg.Package_Details;
            package.Package_Charges = pkg.Package_Charges;
            package.PackageCategory = pkg.PackageCategory;
            package.Network = pkg.Network;
            int x = 0;
            x = se.SaveChanges();
            if (x > 0)
            {
                return RedirectToAction("Success");
            }
            return RedirectToAction("Failure");
        }
        /// <summary>
        /// This wrapper makes the JSON an object with one named property that holds a Package.
        /// </summary>
        public class Packages
        {
            public Package WaridPackages;
        }

        public JsonResult GetJSON()
        {
            // Builds a fixed package with one-letter values. PackageCategory and the message
            // fields are not set and keep their defaults.
            var pkgJSON = new Packages
            {
                WaridPackages = new Package
                {
                    Network = "s",
                    PackageName = "t",
                    Package_Details = "d",
                    Package_Charges = "c",
                    Validity = "v",
                    PackageSubCode = "s",
                    PackageUnSubCode = "u"
                }
            };

            // Serialising 
            System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            serializer.Serialize(pkgJSON); //Not being used
            // JsonResult serializes Data itself when the result executes, so the response body
            // comes from this object.
            JsonResult jRes = new JsonResult();
            jRes.Data = pkgJSON;
            jRes.JsonRequestBehavior = JsonRequestBehavior.AllowGet;
            return jRes;
        }
    }
}
