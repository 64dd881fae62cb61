/*
 * Entity mapped to the Admins set, holding an id, username, password and status.
 */
using System.Web;

namespace SavyMobileSS.Models
{
    public class Admin
    {
        public int Id { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Status { get; set; }
    }
}
