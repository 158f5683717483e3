/*
 * Prints every gender, suit and card row, then the user with id 1, then signs in with a fixed
 * email and password and prints that account's email, and last prints the tarot reader's answer to
 * a question. Each step awaits the one before, so an exception from an earlier call ends the run
 * before the later ones.
 */
using System;
using System.Threading.Tasks;
using Library;

namespace Example
{
    /// <summary>
    /// Runs the library's jobs against the services named by SUPABASE_URL and LLM_API_URL; the
    /// first argument is the question for the tarot reader.
    /// </summary>
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            // One client, built from the SUPABASE_URL variable and a literal key, is shared by
            // every service below.
            var client = new SupabaseClientFactory(Environment.GetEnvironmentVariable("SUPABASE_URL"), "YOUR_SUPABASE_ANON_KEY").CreateClient();

            foreach (var gender in await new GenderService(client).GetAllGendersAsync())
            {
                Console.WriteLine($"Gender {gender.Id}: {gender.Title}");
            }
            foreach (var suit in await new SuitService(client).GetAllSuitsAsync())
            {
                Console.WriteLine($"Suit {suit.Id}: {suit.Title}");
            }
            foreach (var card in await new CarsService(client).GetAllCardsAsync())
            {
                Console.WriteLine($"Card {card.Id}: {card.Title} (arcan {card.Id_arcan}, suit {card.Id_suit}, {card.Image})");
            }

            var users = new UserService(client);
            // GetUserById yields a sequence, so an id with no matching row prints nothing here.
            foreach (var user in await users.GetUserById(1))
            {
                Console.WriteLine($"User {user.Id}: {user.Name}, born {user.Date_of_birth:yyyy-MM-dd}, gender {user.Id_gender}, UID {user.UID}");
            }
            var session = await users.UserAuthWithEmailAndPassword("user@user.example", "user12345");
            Console.WriteLine($"Signed in: {session.User.Email}");

            // Only the first argument is used and any others are ignored. With no arguments, a
            // fixed question is asked.
            var question = args.Length > 0 ? args[0] : "Что означает карта Шут?";
            Console.WriteLine(await ApiMethods.ApiRequestDecodingTextRequest(question));
        }
    }
}
