using System.Text;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;
using Xunit;

namespace webApiGateway.Tests;

/// <summary>
/// Hosts the gateway's own Program in the Development environment.
/// </summary>
public class Hosts : IDisposable
{
    private readonly WebApplicationFactory<Program> gateway = new();

    public HttpClient Client => gateway.CreateClient();

    public void Dispose() => gateway.Dispose();
}

public class GatewayTests(Hosts hosts) : IClassFixture<Hosts>
{
    [Fact]
    public async Task WagWithoutFrameworkIsRejected()
    {
        var response = await hosts.Client.PostAsync("/wag",
            new StringContent("""{"logSources": []}""", Encoding.UTF8, "application/json"));

        Assert.Equal(400, (int)response.StatusCode);
        Assert.Contains("Framework", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task CorsAllowsOnlyTheGuiOrigin()
    {
        async Task<HttpResponseMessage> Preflight(string origin)
        {
            var request = new HttpRequestMessage(HttpMethod.Options, "/wag");
            request.Headers.Add("Origin", origin);
            request.Headers.Add("Access-Control-Request-Method", "POST");
            return await hosts.Client.SendAsync(request);
        }

        var gui = await Preflight("http://localhost:3000");
        Assert.Equal("http://localhost:3000", gui.Headers.GetValues("Access-Control-Allow-Origin").Single());
        Assert.False((await Preflight("http://elsewhere.test")).Headers.Contains("Access-Control-Allow-Origin"));
    }

    [Fact]
    public async Task SwaggerDocumentsPostWagInDevelopment()
    {
        var document = JObject.Parse(await hosts.Client.GetStringAsync("/swagger/v1/swagger.json"));

        Assert.NotNull(document["paths"]?["/wag"]?["post"]);
    }
}
