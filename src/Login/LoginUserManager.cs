#region Using Directives

using System;
using System.Security.Cryptography;
using System.Text;

#endregion

namespace UltraWave_Suite.Login
{
    /// <summary>
    /// The users and their rights. Passwords are kept as SHA-256 hashes.
    /// </summary>
    public static class LoginUserManager
    {
        #region Enums

        /// <summary>
        /// Each right includes the ones below it.
        /// </summary>
        public enum UserRights
        {
            None = 0,
            Read = 1,
            Write = 2
        }

        #endregion

        /// <summary>
        /// The user a new database starts with; MainForm logs in with it when no one else has.
        /// </summary>
        internal const string DefaultUserName = "garralia";
        internal const string DefaultPassword = "garralia";

        #region Methods

        /// <summary>
        /// Creates the users table with the default user.
        /// </summary>
        public static bool InitializeLogin()
        {
            try
            {
                return new LoginDataAccess().CreateDatabaseObjects(DefaultUserName, HashPassword(DefaultPassword), UserRights.Write);
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "LoginUserManager", "InitializeLogin()");
            }
        }

        /// <summary>
        /// The active user of that name and password; null when there is none.
        /// </summary>
        public static LoginUser RetrieveLoginUser(string UserName, string Password)
        {
            try
            {
                LoginUser user = new LoginDataAccess().GetLoginUser(UserName, HashPassword(Password ?? string.Empty));
                if (user == null)
                    Log.Instance.LogMsg("Login refused for user " + UserName, Log.Level.Warning);
                return user;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "LoginUserManager", "RetrieveLoginUser(string UserName, string Password)");
            }
        }

        /// <summary>
        /// Whether the user holds the right; no user holds none.
        /// </summary>
        public static bool AllowToProceed(LoginUser User, UserRights Right)
        {
            bool allowed = User != null && User.Rights >= Right;
            if (!allowed)
                Log.Instance.LogMsg("Not allowed: " + Right + " for " + (User == null ? "no user" : User.UserName), Log.Level.Warning);
            return allowed;
        }

        private static string HashPassword(string Password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Password));
                StringBuilder text = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                    text.Append(b.ToString("x2"));
                return text.ToString();
            }
        }

        #endregion
    }
}
