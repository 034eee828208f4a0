/*
 * Cacheable wrapper around a single pool profile id; the id is set in the constructor and
 * DateLastCached is left out of JSON.
 */
using System;
using Ralmevik.DTO;
using MonkeyCache.FileStore;
using Newtonsoft.Json;

namespace Ralmevik.Core.Models
{
    public class PoolProfileIdStore : ICachedEntity<string>
    {
        public PoolProfileIdStore(string id)
        {
            Id = id;
        }
        public string Id { get; set; }
        [JsonIgnore]
        public DateTime DateLastCached { get; set; }
    }
}
