/*
 * Creates a Supabase-backed GenderService the same way as the other test classes and checks that
 * the genders table returns exactly the expected rows in a fixed order.
 */
using System.Threading.Tasks;
using Library;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTests
{
    [TestClass]
    public class GenderTests
    {
        private readonly IGenderService _genderService;

        public GenderTests()
        {
            // The URL comes from SUPABASE_URL when set, otherwise from the fixed default.
            var url = System.Environment.GetEnvironmentVariable("SUPABASE_URL") ?? "https://tarot-project.example";
            var key =
                "YOUR_SUPABASE_ANON_KEY";

            var clientFactory = new SupabaseClientFactory(url, key);
            var supabaseClient = clientFactory.CreateClient();

            _genderService = new GenderService(supabaseClient);
        }

        [TestMethod]
        public async Task GetAllGendersAsync_ReturnsGenders_WhenDataExists()
        {
            var genders = await _genderService.GetAllGendersAsync();

            Assert.IsNotNull(genders);
            // An exact count of two plus index-based title checks means any added row or changed
            // ordering breaks the test.
            Assert.AreEqual(2, genders.Count);
            Assert.AreEqual(genders[0].Title, "Женский");
            Assert.AreEqual(genders[1].Title, "Мужской");
        }
    }
}
