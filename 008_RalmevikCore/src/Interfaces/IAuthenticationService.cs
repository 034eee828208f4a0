namespace Ralmevik.Core.Interfaces
{
    using System.Threading;
    using System.Threading.Tasks;
    using Ralmevik.DTO.Requests;
    using Ralmevik.SAL.Models;

    /// <summary>
    /// Authentication service.
    /// </summary>
    public interface IAuthenticationService
    {

        /// <summary>
        /// Logins the async.
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="email">Email.</param>
        /// <param name="pwd">Password.</param>
        Task<Session> LoginAsync(
            string email,
            string pwd,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Logins the anonymous account.
        /// </summary>
        /// <returns>The anonymous account.</returns>
        Task LoginGuestAsync(CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Refreshes the token async.
        /// </summary>
        /// <returns>The token async.</returns>
        /// <param name="token">Token.</param>
        Task RefreshTokenAsync(CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Regs the async.
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="registrationRequest">Registration request.</param>
        Task RegisterAsync(
            RegistrationRequest registrationRequest,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Logout the user.
        /// </summary>
        /// <returns>The async.</returns>
        Task LogoutAsync(CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Forgots the password async.
        /// </summary>
        /// <returns>The password async.</returns>
        /// <param name="emailAddress">Email address.</param>
        Task ForgotPasswordAsync(
            string emailAddress,
            CancellationToken token = default(CancellationToken));
    }
}
