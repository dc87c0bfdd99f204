/*
 * Result of a user operation, pairing a success flag and an error code with the affected user.
 */
namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// To hold the user details and the error code for the user creation operation
    /// </summary>
    public class OperationResponse
    {
        /// <summary>
        /// Starts as a success with NO_ERROR and a non-null, empty UserInfo.
        /// </summary>
        public OperationResponse()
        {
            IsSucessful = true;
            ErrorCode = ErrorCode.NO_ERROR;
            UserInfo = new UserInfo();
        }

        public bool IsSucessful { get; set; }

        public ErrorCode ErrorCode { get; set; }

        public UserInfo UserInfo { get; set; }
    }
}
