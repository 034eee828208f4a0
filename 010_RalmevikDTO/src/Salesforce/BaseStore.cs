/*
 * Abstract base for store records: id, postal and state codes, an enum country code, and a name.
 */
using Ralmevik.DTO.Enums;

namespace Ralmevik.DTO.Salesforce
{
	public abstract class BaseStore
	{
		public string Id { get; set; }
		public string PostalCode { get; set; }
		public string StateCode { get; set; }
		public CountryCodeEnum CountryCode { get; set; }
		public string Name { get; set; }
	}
}
