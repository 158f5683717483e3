/*
 * Maps a suit row with an id and a title for Supabase Postgrest queries.
 */
using Supabase;
using Supabase.Postgrest.Attributes;
using Supabase.Postgrest.Models;

namespace Library.Models
{
    public class Suits : BaseModel
    {
        [PrimaryKey("id", false)]
        public int Id { get; set; }

        [Supabase.Postgrest.Attributes.Column("Title")]
        public string Title { get; set; }
    }
}
