/*
 * Wires SuitService to a Supabase client built from an environment URL and a fixed key, then
 * checks that all suits come back as four rows with titles in a set order.
 */
using System.Threading.Tasks;
using Library;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTests
{
    [TestClass]
    public class SuitsTests
    {
        private readonly ISuitService _suitService;

        public SuitsTests()
        {
            // The URL comes from SUPABASE_URL when set, otherwise from the fixed default.
            var url = System.Environment.GetEnvironmentVariable("SUPABASE_URL") ?? "https://tarot-project.example";
            var key =
                "YOUR_SUPABASE_ANON_KEY";

            var clientFactory = new SupabaseClientFactory(url, key);
            var supabaseClient = clientFactory.CreateClient();

            _suitService = new SuitService(supabaseClient);
        }

        [TestMethod]
        public async Task GetAllSuitsAsync_ReturnsSuits_WhenDataExists()
        {
            var suits = await _suitService.GetAllSuitsAsync();

            Assert.IsNotNull(suits);
            // The count and the per-index titles together pin both the number of suits and the
            // order the service returns them in.
            Assert.AreEqual(4, suits.Count);
            Assert.AreEqual(suits[0].Title, "Жезлы");
            Assert.AreEqual(suits[1].Title, "Мечи");
            Assert.AreEqual(suits[2].Title, "Кубки");
            Assert.AreEqual(suits[3].Title, "Пентакли");
        }
    }
}
