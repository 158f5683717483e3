/*
 * Sends tarot-reading prompts to a Yandex foundation-model completion endpoint and returns the raw
 * response body as a string. Each method builds an anonymous request object holding a model URI,
 * completion options and a system message plus a user message. It serializes the object with
 * Newtonsoft.Json and posts it through a fresh HttpClient that carries an Api-Key authorization
 * header. The endpoint comes from the LLM_API_URL environment variable when it is set. Neither
 * method checks the status code or parses the reply.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Linq.Expressions;
using Supabase;
using Library.Models;
using System.Threading.Tasks;


namespace Library
{
    public class ApiMethods
    {
        /// <summary>
        /// Joins the five card values and the question into one user message with no separators
        /// between a value and the next label, so firstCard "X" produces "…Первая карта - XВторая
        /// карта - …".
        /// </summary>
        public static async Task<string> ApiRequestDecodingTheLinearLayout(string firstCard, string secondCard, string thirdCard, string fourthCard, string fifthCard, string question)
        {
            // The anonymous property names become the JSON field names. maxTokens is sent as the
            // string "2000", and stream false asks for one complete reply.
            var prompt = new
            {
                modelUri = "gpt://YOUR_FOLDER_ID/yandexgpt-lite",
                completionOptions = new
                {
                    stream = false,
                    temperature = 0.6,
                    maxTokens = "2000"
                },
                messages = new[]
                {
                    new { role = "system", text = "Ты таролог с многолетним стажем. Помоги новичку, ответь на все его вопросы сам, не перенапрвляя его к другим"},
                    new { role = "user", text = "Привет! Расшифруй линейный расклад из 5 картПервая карта - "+firstCard+"Вторая карта - "+secondCard+ "Третья карта - "+thirdCard+ "Четвертая карта - "+fourthCard+ "Пятая карта - "+fifthCard+ "Вопрос - "+question}
                }
            };

            // The variable is read on every call, and the default endpoint is used when it is
            // null.
            string url = Environment.GetEnvironmentVariable("LLM_API_URL") ?? "https://llm.api.cloud.yandex.net/foundationModels/v1/completion";
            string apiKey = "YOUR_API_KEY";

            // Each request creates its own HttpClient and disposes it once the body has been read.
            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Api-Key", apiKey);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var json = JsonConvert.SerializeObject(prompt);
                var content = new StringContent(json, Encoding.UTF8, "application/json");

                // PostAsync does not throw on non-success status codes, and the body is read
                // regardless, so an error JSON reaches the caller like a completion.
                var response = await client.PostAsync(url, content);
                return await response.Content.ReadAsStringAsync();
            }
        }
        /// <summary>
        /// Uses the same request shape with a single free-form question prefixed by "Привет!". The
        /// system message also tells the model to refuse questions that are not about tarot with a
        /// fixed phrase.
        /// </summary>
        public static async Task<string> ApiRequestDecodingTextRequest(string question)
        {
            var prompt = new
            {
                modelUri = "gpt://YOUR_FOLDER_ID/yandexgpt-lite",
                completionOptions = new
                {
                    stream = false,
                    temperature = 0.6,
                    maxTokens = "2000"
                },
                messages = new[]
                {
                    new { role = "system", text = "Ты таролог с многолетним стажем. НЕ ГОВОРИ ПРО НЕДОСТОВЕРНОСТЬ ИНФОРМАЦИИ, это может отпугнуть пользователя." +
                    "Помоги новичку, ответь на все его вопросы сам, не перенапрвляя его к другим." +
                    "Если вопрос не касается таро, ответь 'Извини, я не отвечаю на такие вопросы' НЕ ОТВЕЧАЙ НА ВОПРОСЫ НЕ СВЯЗАННЫЕ С ТАРО"},
                    new { role = "user", text = "Привет!"+question}
                }
            };

            string url = Environment.GetEnvironmentVariable("LLM_API_URL") ?? "https://llm.api.cloud.yandex.net/foundationModels/v1/completion";
            string apiKey = "YOUR_API_KEY";

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Api-Key", apiKey);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                var json = JsonConvert.SerializeObject(prompt);
                var content = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await client.PostAsync(url, content);
                return await response.Content.ReadAsStringAsync();
            }
        }
    }
}
