/*
 * Maps a card row for Supabase Postgrest. The column names in the attributes must match the table
 * exactly, including case.
 */
using Supabase;
using Supabase.Postgrest.Attributes;
using Supabase.Postgrest.Models;

namespace Library.Models
{
    public class Cards : BaseModel
    {
        /// <summary>
        /// The false argument keeps Id out of insert payloads, so the database assigns it.
        /// </summary>
        [PrimaryKey("id", false)]
        public int Id { get; set; }

        [Supabase.Postgrest.Attributes.Column("Title")]
        public string Title { get; set; }

        [Supabase.Postgrest.Attributes.Column("Id_arcan")]
        public int Id_arcan { get; set; }

        [Supabase.Postgrest.Attributes.Column("Id_suit")]
        public int Id_suit { get; set; }

        [Supabase.Postgrest.Attributes.Column("Image")]
        public string Image { get; set; }
    }
}
