using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using System.Web.Script.Serialization;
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
        public SiteTests()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            AppDomain.CurrentDomain.SetData("DataDirectory", dir);
            using (var connection = Open())
            using (var command = new SQLiteCommand(File.ReadAllText("schema.sql"), connection))
            {
                command.ExecuteNonQuery();
            }
        }

        static SQLiteConnection Open()
        {
            var connection = (SQLiteConnection)new SavvyAppDbEntitiesN2().Database.Connection;
            connection.Open();
            return connection;
        }

        static Package Seed(string network, string category)
        {
            var db = new SavvyAppDbEntitiesN2();
            var pkg = db.Packages.Add(new Package { PackageName = network + " " + category, Network = network, PackageCategory = category });
            db.SaveChanges();
            return pkg;
        }

        static string RedirectAction(ActionResult result)
        {
            return (string)((RedirectToRouteResult)result).RouteValues["action"];
        }

        [Fact]
        public void ValidateUserRedirectsToMainOnlyForAMatchingAdmin()
        {
            var db = new SavvyAppDbEntities();
            db.Admins.Add(new Admin { Username = "admin", Password = "secret", Status = "active" });
            db.SaveChanges();

            Assert.Equal("Main", RedirectAction(new HomeController().ValidateUser(new Admin { Username = "admin", Password = "secret" })));
            Assert.Equal("Index", RedirectAction(new HomeController().ValidateUser(new Admin { Username = "admin", Password = "wrong" })));
        }

        [Fact]
        public void AddPkgStoresEachValueInItsOwnColumn()
        {
            var result = new HomeController().AddPkg("pn", "subcode", "unsubcode", "submsg", "unsubmsg", "zong", "Call", "validity", "details", "charges");

            Assert.Equal(true, result.Data);
            using (var connection = Open())
            using (var reader = new SQLiteCommand("SELECT PackageName, PackageSubCode, PackageUnSubCode, PackageSubMsg, PackageUnSubMsg, Network, PackageCategory, Validity, Package_Details, Package_Charges FROM Packages", connection).ExecuteReader())
            {
                Assert.True(reader.Read());
                var row = Enumerable.Range(0, reader.FieldCount).Select(reader.GetString);
                Assert.Equal(new[] { "pn", "subcode", "unsubcode", "submsg", "unsubmsg", "zong", "Call", "validity", "details", "charges" }, row);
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
        static readonly Dictionary<string, string> Categories = new Dictionary<string, string>
        {
            { "Calls", "Call" }, { "SMS", "sms" }, { "International", "international" }, { "Internet", "internet" }, { "Bundles", "hybrid" }
        };

        public static IEnumerable<object[]> Listings()
        {
            return from network in Networks from action in Categories.Keys select new object[] { network, action };
        }

        [Theory]
        [MemberData(nameof(Listings))]
        public void ListingShowsOnlyItsNetworkAndCategory(string network, string action)
        {
            foreach (var n in Networks)
                foreach (var category in Categories.Values)
                    Seed(n, category);
            var controller = Type.GetType("SavyMobileSS.Controllers." + char.ToUpper(network[0]) + network.Substring(1) + "Controller, SavyMobileSS");

            var result = (ViewResult)controller.GetMethod(action).Invoke(Activator.CreateInstance(controller), null);

            var pkg = Assert.Single((List<Package>)result.Model);
            Assert.Equal(network + " " + Categories[action], pkg.PackageName);
        }

        [Fact]
        public void GetJSONAnswersTheSerializedSample()
        {
            var json = (string)new HomeController().GetJSON().Data;

            var sample = new JavaScriptSerializer().Deserialize<HomeController.Packages>(json).WaridPackages;
            Assert.Equal(new[] { "s", "t", "d", "c", "v", "s", "u" }, new[] { sample.Network, sample.PackageName, sample.Package_Details, sample.Package_Charges, sample.Validity, sample.PackageSubCode, sample.PackageUnSubCode });
        }
    }
}
