/*
 * Builds a Supabase client from an environment URL and a fixed key, wraps it in CarsService and
 * checks the first card row fetched against known values, so the test passes only against a
 * database holding that data.
 */
using System.Threading.Tasks;
using Library;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnitTests
{
    [TestClass]
    public class CardsTests
    {
        private readonly ICardService _cardsService;

        public CardsTests()
        {
            // When SUPABASE_URL is unset the client falls back to a fixed default host.
            var url = System.Environment.GetEnvironmentVariable("SUPABASE_URL") ?? "https://tarot-project.example";
            var key =
                "YOUR_SUPABASE_ANON_KEY";

            var clientFactory = new SupabaseClientFactory(url, key);
            var supabaseClient = clientFactory.CreateClient();

            _cardsService = new CarsService(supabaseClient);
        }

        [TestMethod]
        public async Task GetAllCardsAsync_ReturnsCards_WhenDataExists()
        {
            var cards = await _cardsService.GetAllCardsAsync();

            Assert.IsNotNull(cards);
            // Only index 0 is checked, so the test relies on the service returning this card
            // first.
            Assert.AreEqual(cards[0].Title, "Двойка жезлов");
            Assert.IsNotNull(cards[0].Image);
            Assert.AreEqual(cards[0].Id_arcan, 2);
            Assert.AreEqual(cards[0].Id_suit, 1);
        }
    }
}
