/*
 * Exercises UserService against a live Supabase backend: lookup and update by id, email sign-up
 * and sign-in, and attaching profile data to a newly registered user. The tests depend on fixed
 * rows and a fixed account already in the database. Registration tests use random addresses so
 * that repeated runs do not collide with accounts created earlier.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Library;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Supabase.Gotrue;

namespace UnitTests
{
    [TestClass]
    public class UsersTests
    {
        private readonly IUserService _userService;

        public UsersTests()
        {
            var url = System.Environment.GetEnvironmentVariable("SUPABASE_URL") ?? "https://tarot-project.example";
            var key =
                "YOUR_SUPABASE_ANON_KEY";

            var clientFactory = new SupabaseClientFactory(url, key);
            var supabaseClient = clientFactory.CreateClient();

            _userService = new UserService(supabaseClient);
        }

        [TestMethod]
        public async Task GetUserByIdAsync_ReturnsUser_WhenDataExists()
        {
            // Row 1 must exist with the values asserted below.
            int id = 1;
            var users = await _userService.GetUserById(id);

            Assert.IsNotNull(users);
            Assert.AreEqual(1, users.Count);
            Assert.AreEqual(users[0].Name, "Анна");
            Assert.AreEqual(users[0].Date_of_birth, new DateTime(2004, 12, 02));
            Assert.AreEqual(users[0].Id_gender, 1);
            Assert.AreEqual(users[0].UID, "4584e154-96db-4fbf-a26a-83187c7ae636");
        }

        [TestMethod]
        public async Task GetUserByIdAsync_ReturnsEmptyList_WhenNoRowHasId()
        {
            // An id that matches no row is expected to give an empty list, not null.
            var users = await _userService.GetUserById(-1);

            Assert.IsNotNull(users);
            Assert.AreEqual(0, users.Count);
        }

        [TestMethod]
        public async Task UpdateUserByIdAsync_ReturnsUser_WhenDataExists()
        {
            int id = 2;
            // Only the id is passed, and the returned row is expected to still hold row 2's stored
            // values.
            var users = await _userService.UpdateUserById(id);

            Assert.IsNotNull(users);
            Assert.AreEqual(1, users.Count);
            Assert.AreEqual(users[0].Name, "Алексей");
            Assert.AreEqual(users[0].Date_of_birth, new DateTime(2000, 05, 14));
            Assert.AreEqual(users[0].Id_gender, 2);
            Assert.AreEqual(users[0].UID, "92c159f5-c368-4a44-a3f4-9d9d206be89a");
        }

        /// <summary>
        /// One shared generator serves every call, so strings made in the same run come from a
        /// single sequence.
        /// </summary>
        private static Random random = new Random();
        public static string RandomString(int length)
        {
            // Repeats the alphabet length times and picks one random character from each copy; for
            // example, a length of 5 yields five lowercase letters.
            return new string(Enumerable.Repeat("abcdefghigklmnopqrstuvwxyz", length).Select(s => s[random.Next(s.Length)]).ToArray());
        }

        [TestMethod]
        public async Task UserRegistrationWithEmailAndPassword_ReturnsSession()
        {
            // A random five-letter local part keeps each run from reusing an address registered
            // before.
            string email = RandomString(5) + "@mail.ru";
            string password = "user12345";
            var session = await _userService.UserRegistrationWithEmailAndPassword(email, password);

            Assert.IsNotNull(session);
            // The new user's app metadata is expected to hold exactly two entries.
            Assert.AreEqual(2, session.User.AppMetadata.Count);
            Assert.AreEqual(session.User.Email, email);
        }

        [TestMethod]
        public async Task UserAuthWithEmailAndPassword_ReturnsSession()
        {
            // This account must already exist with this password for sign-in to succeed.
            string email = "user@user.example";
            string password = "user12345";
            var session = await _userService.UserAuthWithEmailAndPassword(email, password);

            Assert.IsNotNull(session);
            Assert.AreEqual(2, session.User.AppMetadata.Count);
            Assert.AreEqual(session.User.Email, email);
        }

        [TestMethod]
        public async Task UserAuthWithEmailAndPassword_ReturnsEmptySession_WhenPasswordIsWrong()
        {
            // A wrong password is expected to yield a session object whose User is null rather
            // than an exception.
            var session = await _userService.UserAuthWithEmailAndPassword("user@user.example", "wrong-password");

            Assert.IsNotNull(session);
            Assert.IsNull(session.User);
        }

        [TestMethod]
        public async Task RegisteredUserAddData_ReturnsUser()
        {
            string name = "User";
            DateTime date_of_birth = new DateTime(2000, 1, 2);
            int id_gender = 1;
            // Registration has to come first: RegisteredUserAddData takes no user id, and the
            // final assertion checks that the new row's UID matches the registered user's Id.
            var session = await _userService.UserRegistrationWithEmailAndPassword(RandomString(8) + "@mail.ru", "user12345");
            var user = await _userService.RegisteredUserAddData(name, date_of_birth, id_gender);

            Assert.IsNotNull(user);
            Assert.AreEqual(1, user.Count);
            Assert.AreEqual(user[0].Name, "User");
            Assert.AreEqual(user[0].Date_of_birth, new DateTime(2000, 1, 2));
            Assert.AreEqual(user[0].Id_gender, 1);
            Assert.AreEqual(session.User.Id, user[0].UID);
        }
    }
}
