/*
 * A cacheable entity that holds a Bluetooth device id; its cache timestamp is left out of JSON
 * serialization.
 */
using Ralmevik.DTO;
using Newtonsoft.Json;

namespace Ralmevik.Core.Models {
    public class BleDeviceIdStore : ICachedEntity<string> {
        public string Id { get; set; }
        [JsonIgnore]
        public DateTime DateLastCached { get; set; }

        public BleDeviceIdStore(string id) {
            Id = id;
        }
    }
}
