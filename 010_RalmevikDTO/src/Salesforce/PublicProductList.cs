/*
 * Describes a public product list: its registrant and co-registrant, the event it is for, its
 * items and items link, its shipping address, its type and its visibility.
 */
using Ralmevik.DTO.Enums;
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class PublicProductList
    {
        public ProductListRegistrant CoRegistrant { get; set; }

        public DateTime CreationDate { get; set; }

        public string Description { get; set; }

        public ProductListEvent Event { get; set; }

        public string Id { get; set; }

        public ProductSimpleLink ItemsLink { get; set; }

        /// <summary>
        /// LastModified is nullable but CreationDate is not. A missing creation date reads as
        /// DateTime.MinValue, while a missing change date stays null.
        /// </summary>
        public DateTime? LastModified { get; set; }

        public string Name { get; set; }

        public List<PublicProductListItem> ProductListItems { get; set; }

        public ProductListShippingAddress ProductListShippingAddress { get; set; }

        public bool Public { get; set; }

        public ProductListRegistrant Registrant { get; set; }

        public ProductListLinkTypeEnum Type { get; set; }
    }
}
