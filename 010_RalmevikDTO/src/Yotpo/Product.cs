/*
 * A reviewed product: its URL as a Uri, an integer id, and a name.
 */
using System;

namespace Ralmevik.DTO.Yotpo
{
    public class Product
    {
        public Uri ProductUrl { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
