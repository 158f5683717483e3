/*
 * Wraps Supabase Auth and the Users table over a single client that the caller supplies. SignUp or
 * SignIn sets the client's current user, and RegisteredUserAddData reads that state. That method
 * must therefore run after a successful registration or sign-in on the same client instance. Table
 * methods return an empty list instead of null when the response has no models. The auth methods
 * return an empty Session instead of null.
 */
using Supabase;
using System;
using System.Threading.Tasks;
using Library.Models;
using System.Collections.Generic;
using Supabase.Gotrue;
using System.Linq;


namespace Library
{
    public interface IUserService
    {
        Task<List<Users>> GetUserById(int id);
        Task<List<Users>> UpdateUserById(int id);
        Task<Session> UserRegistrationWithEmailAndPassword(string email, string password);
        Task<List<Users>> RegisteredUserAddData(string name, DateTime date_of_birth, int id_gender);
        Task<Session> UserAuthWithEmailAndPassword(string email, string password);
    }

    public class UserService : IUserService
    {
        private readonly Supabase.Client _client;
        public UserService(Supabase.Client client)
        {
            _client = client;
        }
        public async Task<List<Users>> GetUserById(int id)
        {
            // Filters on the primary-key column with equality, so the list holds one row or none.
            var response = await _client.From<Users>().Filter("id", Supabase.Postgrest.Constants.Operator.Equals, id).Get();
            if (response != null && response.Models != null)
            {
                return response.Models; 
            }
            return new List<Users>();
        }

        public async Task<List<Users>> UpdateUserById(int id)
        {
            var response = await _client.From<Users>().Where(x=>x.Id== id).Set(x=>x.Name , "Алексей" ).Update();

            if (response != null && response.Models != null)
            {
                return response.Models;
            }
            return new List<Users>();
        }
        public async Task<Session> UserRegistrationWithEmailAndPassword(string email, string password)
        {
            // When SignUp yields null, an empty Session with no tokens is returned, so callers
            // must inspect its fields rather than test for null.
            var response = await _client.Auth.SignUp(email, password);
            if (response != null)
            {
                return response; 
            }
            return new Session();
        }
        public async Task<Session> UserAuthWithEmailAndPassword(string email, string password)
        {
            // A null result becomes an empty Session, as in registration, so a failed lookup
            // cannot be told apart by a null check.
            var response = await _client.Auth.SignIn(email, password);
            if (response != null)
            {
                return response; 
            }
            return new Session();
        }
        /// <summary>
        /// UID comes from CurrentUser, the account that signed up or signed in on this client; it is
        /// null without an active session and would then throw.
        /// </summary>
        public async Task<List<Users>> RegisteredUserAddData(string name, DateTime date_of_birth, int id_gender)
        {
            var user = new Users
            {
                Name = name,
                Date_of_birth = date_of_birth,
                Id_gender = id_gender,
                UID = _client.Auth.CurrentUser.Id
            };
            // Id is left at its default and is not sent, because of the primary-key setting. The
            // models carried by the response are passed back as they are.
            var response = await _client.From<Users>().Insert(user);
            if (response != null && response.Models != null)
            {
                return response.Models; 
            }
            return new List<Users>();
        }
    }
}
