// Stand-in for the Supabase sign-in service: a plain replacement that keeps accounts in the
// PostgreSQL table auth.users (auth.sql beside this file), passwords hashed with pgcrypto.
using System.Collections.Generic;
using System.Threading.Tasks;
using Npgsql;

namespace Supabase.Gotrue
{
    public class User
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public Dictionary<string, object> AppMetadata { get; set; }
    }

    public class Session
    {
        public User User { get; set; }
    }

    public class AuthClient
    {
        private readonly string _connectionString;

        public AuthClient(string connectionString)
        {
            _connectionString = connectionString;
        }

        public User CurrentUser { get; private set; }

        /// <summary>
        /// Stores a new account; a taken email stores nothing and gives null.
        /// </summary>
        public Task<Session> SignUp(string email, string password)
        {
            return Start("INSERT INTO auth.users (email, encrypted_password) VALUES ($1, crypt($2, gen_salt('bf'))) " +
                         "ON CONFLICT (email) DO NOTHING RETURNING id::text", email, password);
        }

        /// <summary>
        /// Gives null unless the email and password match an account.
        /// </summary>
        public Task<Session> SignIn(string email, string password)
        {
            return Start("SELECT id::text FROM auth.users WHERE email = $1 AND encrypted_password = crypt($2, encrypted_password)",
                         email, password);
        }

        private async Task<Session> Start(string sql, string email, string password)
        {
            await using var connection = new NpgsqlConnection(_connectionString);
            await connection.OpenAsync();
            await using var command = new NpgsqlCommand(sql, connection);
            command.Parameters.Add(new NpgsqlParameter { Value = email });
            command.Parameters.Add(new NpgsqlParameter { Value = password });
            if (!(await command.ExecuteScalarAsync() is string id))
            {
                return null;
            }
            CurrentUser = new User
            {
                Id = id,
                Email = email,
                AppMetadata = new Dictionary<string, object> { ["provider"] = "email", ["providers"] = new[] { "email" } }
            };
            return new Session { User = CurrentUser };
        }
    }
}
