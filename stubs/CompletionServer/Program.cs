// Stand-in for the LLM completion endpoint that ApiMethods posts to. It is no language model: it checks
// the key header and the request's shape, and answers with one alternative built from the last user message.
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json.Nodes;
using System.Text.Unicode;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

var builder = WebApplication.CreateBuilder(args);
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.Encoder = JavaScriptEncoder.Create(UnicodeRanges.All));
var app = builder.Build();

app.MapPost("/foundationModels/v1/completion", async (HttpRequest request) =>
{
    if (!request.Headers.Authorization.ToString().StartsWith("Api-Key "))
    {
        return Results.Json(new { error = "Authorization: Api-Key is required" }, statusCode: 401);
    }
    var body = await JsonNode.ParseAsync(request.Body);
    if (body?["modelUri"] == null || body["messages"] is not JsonArray messages)
    {
        return Results.Json(new { error = "modelUri and messages are required" }, statusCode: 400);
    }
    var question = messages.LastOrDefault(m => (string)m?["role"] == "user")?["text"]?.ToString();
    var text = "Карты отвечают на ваш запрос «" + question + "»: вас ждут перемены к лучшему.";
    return Results.Json(new { result = new { alternatives = new[] { new { message = new { role = "assistant", text } } } } });
});

app.Run();
