/*
 * A page of categories: Count for this page, and a nullable Total.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class CategoryResult
    {
        public int Count { get; set; }

        public List<Category> Data { get; set; }

        public int? Total { get; set; }
    }
}
