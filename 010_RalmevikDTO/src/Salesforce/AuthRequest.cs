/*
 * An authentication request carrying only its AuthRequestTypeEnum type.
 */
using Ralmevik.DTO.Enums;

namespace Ralmevik.DTO.Salesforce
{
	public class AuthRequest
	{
		public AuthRequestTypeEnum Type { get; set; }
	}
}
