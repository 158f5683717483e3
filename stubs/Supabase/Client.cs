// Stand-in for the Supabase client, which NuGet does not serve: only the members this project calls.
// Tables are read and written in PostgreSQL through Npgsql: the url is an Npgsql connection string,
// and the key is not checked.
using Supabase.Gotrue;
using Supabase.Postgrest;
using Supabase.Postgrest.Models;

namespace Supabase
{
    public class Client
    {
        private readonly string _connectionString;

        public Client(string url, string key)
        {
            _connectionString = url;
            Auth = new AuthClient(url);
        }

        public AuthClient Auth { get; }

        public Table<T> From<T>() where T : BaseModel, new()
        {
            return new Table<T>(_connectionString);
        }
    }
}
