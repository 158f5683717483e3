/*
 * Maps a user profile row whose Id_gender column refers to a gender id and whose UID column links
 * the row to an auth account.
 */
using System;
using Supabase;
using Supabase.Postgrest.Attributes;
using Supabase.Postgrest.Models;

namespace Library.Models
{
    public class Users : BaseModel
    {
        [PrimaryKey("id", false)]
        public int Id { get; set; }

        [Supabase.Postgrest.Attributes.Column("Name")]
        public string Name { get; set; }

        [Supabase.Postgrest.Attributes.Column("Date_of_birth")]
        public DateTime Date_of_birth { get; set; }

        [Supabase.Postgrest.Attributes.Column("Id_gender")]
        public int Id_gender { get; set; }

        [Supabase.Postgrest.Attributes.Column("Avatar")]
        public string Avatar { get; set; }

        /// <summary>
        /// RegisteredUserAddData fills this from the signed-in auth user's id.
        /// </summary>
        [Supabase.Postgrest.Attributes.Column("UID")]
        public string UID { get; set; }
    }
}
