/*
 * Entity mapped to the Packages set. Charges, validity and the subscribe and unsubscribe codes and
 * messages are all held as strings.
 */
using System.Web;

namespace SavyMobileSS.Models
{
    public class Package
    {
        public int Id { get; set; }
        public string PackageName { get; set; }
        public string Package_Details { get; set; }
        public string Package_Charges { get; set; }
        public string PackageSubCode { get; set; }
        public string PackageUnSubCode { get; set; }
        public string PackageSubMsg { get; set; }
        public string PackageUnSubMsg { get; set; }
        /// <summary>
        /// The controllers match this against "Call", "sms", "international", "internet" and
        /// "hybrid".
        /// </summary>
        public string PackageCategory { get; set; }
        public string Network { get; set; }
        public string Validity { get; set; }
    }
}
