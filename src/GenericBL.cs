namespace GenericBL
{
    /// <summary>
    /// Second-level authentication: a one-time cipher that the sign-in service sends to the user and
    /// then checks before an action such as a position conversion.
    /// </summary>
    public class SecondLevelAuthBL
    {
        /// <summary>
        /// Has a cipher issued to the user and returns the message to show.
        /// </summary>
        public string GenerateCipher(string strUserId)
        {
            return Stubs.SignInService.IssueCipher(strUserId);
        }

        /// <summary>
        /// True only for the cipher last issued to the user, and only once.
        /// </summary>
        public bool AuthenticateCipher(string strUserId, string strCipher)
        {
            return Stubs.SignInService.CheckCipher(strUserId, strCipher);
        }
    }
}
