/*
 * A store location with name, address, distance, phone, hours, a service flag and directions. Its
 * identity is the integer StoreLocationId alone, for both equality and hashing, so two stores with
 * the same id match in sets and dictionary keys.
 */
using Newtonsoft.Json;
using System;

namespace Ralmevik.DTO
{
    public class RalmevikStore : IEquatable<RalmevikStore>
    {
        /// <summary>
        /// Skipped by JSON. The Latitude and Longitude properties write through to it, and it
        /// starts non-null so those setters can run during deserialization.
        /// </summary>
        [JsonIgnore]
        public Coordinates Coordinates { get; set; } = new Coordinates();

        public int StoreLocationId { get; set; }

        public string Name { get; set; }

        public Address Address { get; set; }

        public double Distance { get; set; }

        public double Latitude
        {
            get => Coordinates.Latitude;
            set => Coordinates.Latitude = value;
        }

        public double Longitude
        {
            get => Coordinates.Longitude;
            set => Coordinates.Longitude = value;
        }

        public string Phone { get; set; }

        public Hours[] Hours { get; set; }

        public bool Service { get; set; }

        public string Directions { get; set; }

        public bool Equals(RalmevikStore other)
        {
            if (other == null)
            {
                return false;
            }

            return other.StoreLocationId == this.StoreLocationId;
        }

        /// <summary>
        /// Routes through as, so a null or non-store object reaches the typed Equals as null and
        /// gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as RalmevikStore);
        }

        public override int GetHashCode()
        {
            return StoreLocationId.GetHashCode();
        }
    }
}
