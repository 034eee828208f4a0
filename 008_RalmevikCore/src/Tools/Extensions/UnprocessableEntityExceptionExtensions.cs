/*
 * Reads the email validation codes of an unprocessable-entity error to detect
 * "validation.relate_only" and "validation.unique". It then writes the matching message and title
 * into a dialog's AlertConfig.
 */
using Acr.UserDialogs;
using Ralmevik.SAL;
using System;
using System.Linq;

namespace Ralmevik.Core.Tools.Extensions
{
	public static class UnprocessableEntityExceptionExtensions
	{
		public static bool IsRelateOnlyError(this UnprocessableEntityException uee)
		{
			var error = uee.ErrorResponse;
			// A null error response or email list gives false. Codes are compared ignoring case.
			if (error?.Email != null)
			{
				return error.Email.Any((c) => c.Equals("validation.relate_only", StringComparison.InvariantCultureIgnoreCase));
			}
			return false;
		}

		public static bool IsExistingEmailError(this UnprocessableEntityException uee)
		{
			var error = uee.ErrorResponse;
			if (error?.Email != null)
			{
				return error.Email.Any((c) => c.Equals("validation.unique", StringComparison.InvariantCultureIgnoreCase));
			}
			return false;
		}

		public static AlertConfig HandleRelateOnlyError(this UnprocessableEntityException uee, AlertConfig cfg, string emailAddress)
		{
			var error = uee.ErrorResponse;
			string message = null;
			string title = null;
			if (IsRelateOnlyError(uee))
			{
				// The email address fills the format's first placeholder, and the title switches
				// to Reset_Password.
				message = string.Format(Strings.Relate_Only_Error_Format, emailAddress);
                title = Strings.Reset_Password;
			}
			// When the error does not match, the existing message and title are kept. The same cfg
			// instance is changed and returned.
			cfg.Message = message ?? cfg.Message;
			cfg.Title = title ?? cfg.Title;
			return cfg;
		}

		public static AlertConfig HandleExistingEmailError(this UnprocessableEntityException uee, AlertConfig cfg)
		{
			var error = uee.ErrorResponse;
			string message = null;
			string title = cfg.Title;
			if (IsExistingEmailError(uee))
			{
				if (error.Email.Any((c) => c.Equals("validation.unique", StringComparison.InvariantCultureIgnoreCase)))
				{
					message = Strings.existing_email_prompt;
					title = Strings.Oops_Server;
				}
			}
			// An unmatched error leaves cfg's message and title as they were.
			cfg.Message = message ?? cfg.Message;
			cfg.Title = title;
			return cfg;
		}
	}
}
