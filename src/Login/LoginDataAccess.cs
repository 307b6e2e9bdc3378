/*
 * Creates the users table with a first user and looks users up by name and password hash, in
 * PostgreSQL syntax with ':' placeholders written directly. The class's own PrepareCommand opens
 * the connection and attaches the database's current transaction. Each method closes the
 * connection in a finally block once its command has run.
 */
#region Using Directives

using System;
using System.Data;
using UltraWave_Suite.Database;

#endregion

namespace UltraWave_Suite.Login
{
    /// <summary>
    /// The users table tbl_mast_users.
    /// </summary>
    public class LoginDataAccess : DataAccess
    {
        private string CreateUsers()
        {
            // user_name is unique, which the insert's on conflict clause relies on; active
            // defaults to true, so a newly inserted user can log in at once.
            return @"CREATE TABLE IF NOT EXISTS tbl_mast_users
                    (
                      user_id serial NOT NULL,
                      user_name character varying(50) NOT NULL,
                      user_password character varying(64) NOT NULL,
                      user_rights smallint NOT NULL,
                      active boolean DEFAULT true,
                      CONSTRAINT pk_mast_users PRIMARY KEY (user_id),
                      CONSTRAINT uq_mast_users UNIQUE (user_name)
                    );";
        }

        /// <summary>
        /// Creates the table and the first user (kept when it is there).
        /// </summary>
        public bool CreateDatabaseObjects(string UserName, string PasswordHash, LoginUserManager.UserRights Rights)
        {
            try
            {
                ExecuteSQL(CreateUsers());
                // When the name is already present the insert does nothing, so a second run
                // neither fails nor changes that user's password or rights.
                IDbCommand command = PrepareCommand("insert into tbl_mast_users (user_name, user_password, user_rights) values (:name, :password, :rights) on conflict (user_name) do nothing;");
                try
                {
                    _Database.SetParameter(command, DbType.String, "name", UserName);
                    _Database.SetParameter(command, DbType.String, "password", PasswordHash);
                    // The rights enum is passed as a 16-bit value to match the smallint column.
                    _Database.SetParameter(command, DbType.Int16, "rights", (short)Rights);
                    command.ExecuteNonQuery();
                }
                finally
                {
                    _Database.CloseConnection();
                }
                // Success returns true; any failure, including table creation, throws instead of
                // returning false.
                return true;
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "LoginDataAccess", "CreateDatabaseObjects(string UserName, string PasswordHash, LoginUserManager.UserRights Rights)");
            }
        }

        public LoginUser GetLoginUser(string UserName, string PasswordHash)
        {
            try
            {
                // Only an active row whose name and hash both match is found; a wrong name, a
                // wrong hash and a deactivated user all give null.
                IDbCommand command = PrepareCommand("select user_id, user_name, user_rights from tbl_mast_users where user_name = :name and user_password = :password and active;");
                try
                {
                    _Database.SetParameter(command, DbType.String, "name", UserName);
                    _Database.SetParameter(command, DbType.String, "password", PasswordHash);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        if (!reader.Read())
                            return null;
                        LoginUser user = new LoginUser();
                        user.UserID = Convert.ToInt32(reader["user_id"]);
                        user.UserName = reader["user_name"].ToString();
                        // The stored smallint is cast to UserRights as it is, so a number without
                        // a named member still gives an enum value.
                        user.Rights = (LoginUserManager.UserRights)Convert.ToInt32(reader["user_rights"]);
                        return user;
                    }
                }
                finally
                {
                    _Database.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                throw new SDTException(ex.Message, "LoginDataAccess", "GetLoginUser(string UserName, string PasswordHash)");
            }
        }

        private IDbCommand PrepareCommand(string SQL)
        {
            IDbCommand command = _Database.GetCommand();
            command.CommandText = SQL;
            command.Connection = _Database.GetConnection();
            _Database.OpenConnection();
            // Attaching CurrentTransaction lets these commands join a transaction already open on
            // _Database; the connection stays open for the caller to close.
            command.Transaction = _Database.CurrentTransaction;
            return command;
        }
    }
}
