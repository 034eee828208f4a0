using System.Runtime.CompilerServices;

namespace Ralmevik.SAL.Salesforce
{
    /// <summary>
    /// Raised when an account is being created for someone who is already an AccuBlue member.
    /// </summary>
    public class ExistingAccuBlueMemberException : SALException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance for an already existing member.
        /// </summary>
        /// <param name="message">The message.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExistingAccuBlueMemberException(string message)
            : base(message)
        {
        }

        #endregion Constructors
    }
}
