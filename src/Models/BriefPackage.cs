/*
 * Lightweight id-and-name pair, with each property backed by an explicit private field and no
 * checks in the setters.
 */
using System.Web;

namespace SavyMobileSS.Models
{
    public class BriefPackage
    {
        private int id;
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
    }
}
