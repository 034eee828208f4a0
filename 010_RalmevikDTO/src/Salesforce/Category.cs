/*
 * Describes one category as a node in a tree: Categories holds its children, each another
 * Category, and ParentCategoryId points back up to the parent. Most other fields are display and
 * menu settings.
 */
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class Category
    {
        public List<Category> Categories { get; set; }

        public string Description { get; set; }

        public string Id { get; set; }

        public string Image { get; set; }

        public string Name { get; set; }

        public string PageDescription { get; set; }

        public string PageKeywords { get; set; }

        public string PageTitle { get; set; }

        public string ParentCategoryId { get; set; }

        public string Thumbnail { get; set; }

        public string Type { get; set; }

        public bool CEnableCompare { get; set; }

        public bool CShowInMenu { get; set; }

        public string CAlternativeUrl { get; set; }

        public string CCatFlyoutMenu { get; set; }

        public string CHeaderMenuBanner { get; set; }

        public string CHeaderMenuBannerTwo { get; set; }

        public string  CAmplienceCategoryBannerImage { get; set; }

        public string CHeaderLinkGrid { get; set; }

        public string CSlotBannerImage { get; set; }

        /// <summary>
        /// The c_ JSON names are bound explicitly, so renaming these two properties leaves the wire
        /// names unchanged.
        /// </summary>
        [JsonProperty("c_amplienceLink")]
        public string CAmplienceLink { get; set; }
        [JsonProperty("c_showInMobileAppMenu")]
        public bool ShowInMobileAppMenu { get; set; }

        /// <summary>
        /// Joins the three parts with no separator and no encoding, so base "img/" and link "shoes"
        /// give "img/shoes?w=200". A null link yields the base followed by "?w=200".
        /// </summary>
        public string ImageUrl(string baseUrl)
        {
            return baseUrl + CAmplienceLink + "?w=200";
        }
    }
}
