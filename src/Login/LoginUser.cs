namespace UltraWave_Suite.Login
{
    /// <summary>
    /// A user of the program, as read from tbl_mast_users.
    /// </summary>
    public class LoginUser
    {
        public int? UserID { get; set; }
        public string UserName { get; set; }
        public LoginUserManager.UserRights Rights { get; set; }

        public override string ToString()
        {
            return UserName;
        }
    }
}
