/*
 * Runs the site's controllers against a new, empty SQLite database for every test. The constructor
 * points DataDirectory at a fresh temporary folder and runs schema.sql over a connection taken
 * from the site's entity context, so tables exist before any test seeds data. Most tests call
 * HomeController actions directly, which skips MVC filters. Execute instead runs a request through
 * IController.Execute, with a wrapper that reports the chosen HTTP verb, so that authorization,
 * verb and anti-forgery attributes take effect. The listing theory finds each network's controller
 * by reflection and checks that it filters on both network and category.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Script.Serialization;
using System.Web.Security;
using SavyMobileSS.Controllers;
using SavyMobileSS.Models;
using Xunit;

namespace SavyMobileSS.Tests
{
    /// <summary>
    /// Calls the site's controllers against a fresh SQLite database made from App_Data/schema.sql,
    /// through the connection strings of the site's Web.config.
    /// </summary>
    public class SiteTests
    {
        /// <summary>
        /// Once System.Web is in use it reads settings as a hosted site does, from the Web.config of
        /// the application folder: here the site's own, copied beside the tests.
        /// </summary>
        static SiteTests()
        {
            // A static constructor runs once, before any test instance exists, so these paths are
            // set before System.Web first reads configuration.
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
        }

        public SiteTests()
        {
            // xUnit builds a new instance for each test, so each test gets its own folder and
            // therefore its own database file.
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // Connection strings that use |DataDirectory| resolve into this folder, so the context
            // opens a file that does not exist yet.
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            using (var connection = Open())
            using (var command = new SQLiteCommand(File.ReadAllText("schema.sql"), connection))
            {
                // The whole script runs as one command, creating every table before Seed or any
                // controller touches the context.
                command.ExecuteNonQuery();
            }
        }

        static SQLiteConnection Open()
        {
            // Borrowing the context's own connection sends raw SQL to the same database file the
            // site uses. The caller owns the returned connection and disposes it.
            var connection = (SQLiteConnection)new SavvyAppDbEntitiesN2().Database.Connection;
            connection.Open();
            return connection;
        }

        static Package Seed(string network, string category)
        {
            var db = new SavvyAppDbEntitiesN2();
            // The name joins network and category, so Seed("zong", "Call") stores "zong Call".
            // Later checks match on this name.
            var pkg = db.Packages.Add(new Package { PackageName = network + " " + category, Network = network, PackageCategory = category });
            db.SaveChanges();
            // After SaveChanges the returned entity carries its generated Id, which tests pass to
            // the actions.
            return pkg;
        }

        /// <summary>
        /// Runs an action through MVC's pipeline, filters included, as the given user (null for an
        /// anonymous visitor), and answers the status code and the body written.
        /// </summary>
        static string Execute(string action, string method, string query, string user)
        {
            var output = new StringWriter();
            var context = new HttpContext(new HttpRequest("", "http://localhost/Home/" + action, query), new HttpResponse(output));
            // A null user becomes an empty name, and GenericIdentity reports an empty name as not
            // authenticated.
            context.User = new GenericPrincipal(new GenericIdentity(user ?? ""), null);
            // Code that reads HttpContext.Current sees this request and writes into output.
            HttpContext.Current = context;
            var route = new RouteData();
            route.Values["controller"] = "Home";
            route.Values["action"] = action;
            ((IController)new HomeController()).Execute(new RequestContext(new Http(context, method), route));
            // A result of "401 " means the status was 401 and nothing was written to the body.
            return context.Response.StatusCode + " " + output;
        }

        class Http : HttpContextWrapper
        {
            readonly HttpRequestBase request;
            public Http(HttpContext context, string method) : base(context) { request = new Verb(context.Request, method); }
            public override HttpRequestBase Request => request;

            class Verb : HttpRequestWrapper
            {
                readonly string method;
                public Verb(HttpRequest request, string method) : base(request) { this.method = method; }
                public override string HttpMethod => method;
            }
        }

        static string RedirectAction(ActionResult result)
        {
            // Any result other than a route redirect fails the cast, and that fails the test.
            return (string)((RedirectToRouteResult)result).RouteValues["action"];
        }

        [Fact]
        public void ValidateUserRedirectsToMainOnlyForAMatchingAdmin()
        {
            var db = new SavvyAppDbEntities();
            // The password is stored as a Crypto.HashPassword hash, so ValidateUser must verify
            // the hash rather than compare plain text.
            db.Admins.Add(new Admin { Username = "admin", Password = Crypto.HashPassword("secret"), Status = "active" });
            db.SaveChanges();

            // FormsAuthentication writes its cookie to the current response, so a context must
            // exist even for direct calls.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            Assert.Equal("Index", RedirectAction(new HomeController().ValidateUser(new Admin { Username = "admin", Password = "wrong" })));
            Assert.DoesNotContain(FormsAuthentication.FormsCookieName, HttpContext.Current.Response.Cookies.AllKeys);
            Assert.Equal("Main", RedirectAction(new HomeController().ValidateUser(new Admin { Username = "admin", Password = "secret" })));
            // Decrypting the cookie shows that the ticket carries the admin's name.
            Assert.Equal("admin", FormsAuthentication.Decrypt(HttpContext.Current.Response.Cookies.Get(FormsAuthentication.FormsCookieName).Value).Name);
        }

        [Fact]
        public void AdminPagesTurnAwayAnonymousVisitorsAndForgedDeletes()
        {
            var pkg = Seed("zong", "Call");
            // The query supplies an Id and field values, so an action that ran would have had
            // input to change or add a package.
            var query = "Id=" + pkg.Id + "&PackageName=changed&pn=new";

            foreach (var action in new[] { "Main", "AddPkg", "EditPackage", "DeletePackage", "ConfirmEdit" })
                Assert.Equal("401 ", Execute(action, "GET", query, null));
            // With no action that accepts GET, MVC raises HttpException 404.
            Assert.Equal(404, Assert.Throws<HttpException>(() => Execute("ConfirmDelete", "GET", query, "admin")).GetHttpCode());
            // A POST without an anti-forgery token is rejected before the delete can run.
            Assert.Throws<HttpAntiForgeryException>(() => Execute("ConfirmDelete", "POST", query, "admin"));
            // The seeded row survives every rejected request unchanged.
            Assert.Equal("zong Call", new SavvyAppDbEntitiesN2().Packages.Single().PackageName);
        }

        [Fact]
        public void AddPkgStoresEachValueInItsOwnColumn()
        {
            var result = new HomeController().AddPkg("pn", "subcode", "unsubcode", "submsg", "unsubmsg", "zong", "Call", "validity", "details", "charges");

            // The JsonResult's Data is the boolean true.
            Assert.Equal(true, result.Data);
            using (var connection = Open())
            using (var reader = new SQLiteCommand("SELECT PackageName, PackageSubCode, PackageUnSubCode, PackageSubMsg, PackageUnSubMsg, Network, PackageCategory, Validity, Package_Details, Package_Charges FROM Packages", connection).ExecuteReader())
            {
                Assert.True(reader.Read());
                // Values are read in SELECT order, so a mapping error would show up as swapped
                // values.
                var row = Enumerable.Range(0, reader.FieldCount).Select(reader.GetString);
                Assert.Equal(new[] { "pn", "subcode", "unsubcode", "submsg", "unsubmsg", "zong", "Call", "validity", "details", "charges" }, row);
                // Exactly one row was inserted.
                Assert.False(reader.Read());
            }
        }

        [Fact]
        public void EditSavesChangesAndFailsWhenNothingChanged()
        {
            var pkg = Seed("ufone", "sms");

            Assert.Equal("ufone sms", ((Package)((ViewResult)new HomeController().EditPackage(pkg.Id)).Model).PackageName);

            pkg.PackageName = "renamed";
            Assert.Equal("Success", RedirectAction(new HomeController().ConfirmEdit(pkg)));
            Assert.Equal("renamed", new SavvyAppDbEntitiesN2().Packages.Single().PackageName);
            // Saving the same values again changes nothing, and the action then redirects to
            // Failure.
            Assert.Equal("Failure", RedirectAction(new HomeController().ConfirmEdit(pkg)));
        }

        [Fact]
        public void DeleteShowsThePackageThenRemovesIt()
        {
            var pkg = Seed("warid", "internet");

            Assert.Equal(pkg.Id, ((Package)((ViewResult)new HomeController().DeletePackage(pkg.Id)).Model).Id);
            Assert.Equal("Success", RedirectAction(new HomeController().ConfirmDelete(pkg.Id)));
            Assert.Empty(new SavvyAppDbEntitiesN2().Packages);
        }

        static readonly string[] Networks = { "warid", "zong", "mobilink", "telenor", "ufone" };
        /// <summary>
        /// Keys are action method names and values are the stored category, so the Bundles action
        /// lists "hybrid" packages.
        /// </summary>
        static readonly Dictionary<string, string> Categories = new Dictionary<string, string>
        {
            { "Calls", "Call" }, { "SMS", "sms" }, { "International", "international" }, { "Internet", "internet" }, { "Bundles", "hybrid" }
        };

        public static IEnumerable<object[]> Listings()
        {
            // The cross product gives 5 networks × 5 actions = 25 cases.
            return from network in Networks from action in Categories.Keys select new object[] { network, action };
        }

        [Theory]
        [MemberData(nameof(Listings))]
        public void ListingShowsOnlyItsNetworkAndCategory(string network, string action)
        {
            // All 25 combinations are seeded, so a listing passes only if it filters on both
            // network and category.
            foreach (var n in Networks)
                foreach (var category in Categories.Values)
                    Seed(n, category);
            // For example, "warid" resolves to SavyMobileSS.Controllers.WaridController in the
            // SavyMobileSS assembly.
            var controller = Type.GetType("SavyMobileSS.Controllers." + char.ToUpper(network[0]) + network.Substring(1) + "Controller, SavyMobileSS");

            var result = (ViewResult)controller.GetMethod(action).Invoke(Activator.CreateInstance(controller), null);

            var pkg = Assert.Single((List<Package>)result.Model);
            // For example, ("zong", "Bundles") expects exactly one package named "zong hybrid".
            Assert.Equal(network + " " + Categories[action], pkg.PackageName);
        }

        [Fact]
        public void GetJSONAnswersTheSampleAsAnObject()
        {
            // Cutting off the "200 " prefix leaves only the JSON body and confirms the status was
            // 200.
            var json = Execute("GetJSON", "GET", "", null).Substring("200 ".Length);

            // Deserializing into HomeController.Packages requires an object with a WaridPackages
            // property, not an array.
            var sample = new JavaScriptSerializer().Deserialize<HomeController.Packages>(json).WaridPackages;
            Assert.Equal(new[] { "s", "t", "d", "c", "v", "s", "u" }, new[] { sample.Network, sample.PackageName, sample.Package_Details, sample.Package_Charges, sample.Validity, sample.PackageSubCode, sample.PackageUnSubCode });
        }
    }
}
