/*
 * Keeps a project URL and key and builds a new, uninitialized Supabase.Client from them on each
 * CreateClient call.
 */
namespace Library
{
    public class SupabaseClientFactory
    {
        private readonly string _url;
        private readonly string _key;
        public SupabaseClientFactory(string url, string key)
        {
            _url = url;
            _key = key;
        }
        public Supabase.Client CreateClient()
        {
            return new Supabase.Client(_url, _key);
        }
    }
}
