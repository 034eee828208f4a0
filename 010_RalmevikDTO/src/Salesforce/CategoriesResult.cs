/*
 * Wraps a top-level category response: its id, page title and description, two flags, and the list
 * of child categories.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class CategoriesResult
    {
        public List<Category> Categories { get; set; }

        public string Id { get; set; }

        public string PageDescription { get; set; }

        public string PageTitle { get; set; }

        public bool CEnableCompare { get; set; }

        public bool CShowInMenu { get; set; }
    }
}
