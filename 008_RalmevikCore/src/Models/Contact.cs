/*
 * A person's first name, last name, phone number and email, plus their full name.
 */
namespace Ralmevik.Core.Models
{
    public class Contact
    {
        public string FirstName { get; set; } = null!;
        public string LastName { get; set; } = null!;
        /// <summary>
        /// Joins the two names with one space, for example "Ann" and "Lee" give "Ann Lee". A null
        /// part concatenates as empty, which leaves a stray space.
        /// </summary>
        public string Name => FirstName + " " + LastName;

        public string Phone { get; set; } = null!;
        public string Email { get; set; } = null!;
    }
}
