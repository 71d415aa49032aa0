namespace GARTATRO
{
    /// <summary>
    /// Checks a Windows account that is to be stored as a scanning credential.
    /// </summary>
    public static class UserValidator
    {
        public enum CredentialStatus
        {
            Success,
            LoginFailure
        }

        /// <summary>
        /// Checks login and password with the sign-in service. login is "domain\user", "user@domain"
        /// or a bare "user" (a local account, ".\user"); validatedLogin gets the form to store.
        /// </summary>
        public static CredentialStatus ValidateCredentials(string login, string password, ref string validatedLogin)
        {
            string domain, user;
            string[] parts = login.Split('\\');
            if (parts.Length > 1)
            {
                domain = parts[0];
                user = parts[1];
                validatedLogin = login;
            }
            else if (login.Contains("@"))
            {
                user = login.Split('@')[0];
                domain = login.Substring(user.Length + 1);
                validatedLogin = login;
            }
            else
            {
                domain = ".";
                user = login;
                validatedLogin = ".\\" + login;
            }
            if (domain == ".")
            {
                domain = System.Environment.MachineName;
            }

            string code = CheckNTUser.Check(user, password, domain, domain).Emsg;
            return code == "0" || code == "1" || code == "2" || code == "4" ? CredentialStatus.Success : CredentialStatus.LoginFailure;
        }
    }
}
