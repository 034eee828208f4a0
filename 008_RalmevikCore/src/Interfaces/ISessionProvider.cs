namespace Ralmevik.Core.Interfaces
{
	using System.Threading.Tasks;
	using Ralmevik.DTO.Salesforce;
	using Ralmevik.SAL.Models;

	/// <summary>
	/// Session provider.
	/// </summary>
	public interface ISessionProvider
	{
		/// <summary>
		/// Gets the session.
		/// </summary>
		/// <value>The session.</value>
		Session Session
		{
			// The current session; check HasSession before reading it.
			get;
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="T:Ralmevik.Core.Interfaces.ISessionProvider"/> has session.
		/// </summary> <value><c>true</c> if has session; otherwise, <c>false</c>.</value>
		bool HasSession
		{
			// True whenever a session exists, whether it belongs to a registered user or a guest.
			get;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is user logged in.
		/// </summary>
		/// <value><c>true</c> if this instance is user logged in; otherwise, <c>false</c>.</value>
		bool IsUserLoggedIn
		{
			// True only for a registered user's session, not for a guest's.
			get;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is guest logged in.
		/// </summary>
		/// <value><c>true</c> if this instance is guest logged in; otherwise, <c>false</c>.</value>
		bool IsGuestLoggedIn
		{
			// True for a guest session; guests and users get separate flows, such as separate
			// water test submission.
			get;
		}

		/// <summary>
		/// Gets my store identifier.
		/// </summary>
		/// <returns>The my store identifier.</returns>
		string GetMyStoreId();

		/// <summary>
		/// Updates the session customer.
		/// </summary>
		/// <returns>The session customer.</returns>
		/// <param name="customer">Customer.</param>
		Task UpdateSessionCustomer(Customer customer);
    }
}
