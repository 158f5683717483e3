/*
 * Calls the two request builders in ApiMethods with fixed Russian tarot inputs and checks that the
 * JSON reply echoes those inputs back, using ReplyText to pull the first alternative's message
 * text out of the raw response string.
 */
using System.Threading.Tasks;
using Library;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Newtonsoft.Json.Linq;

namespace UnitTests
{
    [TestClass]
    public class ApiTests
    {
        [TestMethod]
        public async Task ApiRequestDecodingTheLinearLayout()
        {
            // The five card names are passed in spread order before the question, so the assertion
            // that the fifth card is Шут depends on this argument position.
            var response = await ApiMethods.ApiRequestDecodingTheLinearLayout(
                "Тройка мечей",
                "Двойка пентакли",
                "Королева мечей",
                "Паж жезлов",
                "Шут",
                "Как сложатся отношения с коллегами на новой работе");

            Assert.IsNotNull(response);
            var text = ReplyText(response);
            StringAssert.Contains(text, "Пятая карта - Шут");
            StringAssert.Contains(text, "Вопрос - Как сложатся отношения с коллегами на новой работе");
        }

        [TestMethod]
        public async Task ApiRequestDecodingTextRequest()
        {
            var response = await ApiMethods.ApiRequestDecodingTextRequest(
                "Что означает карта тройка мечей?");

            Assert.IsNotNull(response);
            // The greeting is expected directly joined to the question with no space between them,
            // so any change to the reply's spacing fails this check.
            StringAssert.Contains(ReplyText(response), "Привет!Что означает карта тройка мечей?");
        }

        private static string ReplyText(string response)
        {
            // Walks result, then the first element of alternatives, then message.text; if a key
            // along that path is absent, the next index throws instead of returning null.
            return (string)JObject.Parse(response)["result"]["alternatives"][0]["message"]["text"];
        }
    }
}
