/*
 * Tests the gateway's /wag endpoint end to end. The shared Hosts fixture runs the Stubs.Services
 * app and an in-memory gateway once for the whole class, and each test posts JSON through PostWag
 * and reads the returned Results array. The expected names follow the Stubs tables as
 * category-subcategory_type-name_title:reference, with "null" for any field that has no entry.
 */
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;
using Xunit;

namespace webApiGateway.Tests;

/// <summary>
/// Starts the downstream stand-ins at their URLs and hosts the gateway's own Program (in the
/// Development environment) beside them.
/// </summary>
public class Hosts : IAsyncLifetime
{
    /// <summary>
    /// Create only builds the app; it starts listening at Services.Url when InitializeAsync runs.
    /// </summary>
    private readonly WebApplication stubs = Stubs.Services.Create([]);
    private readonly WebApplicationFactory<Program> gateway = new();

    public HttpClient Client => gateway.CreateClient();

    public Task InitializeAsync() => stubs.StartAsync();

    public async Task DisposeAsync()
    {
        await gateway.DisposeAsync();
        await stubs.DisposeAsync();
    }
}

// One class, so no other test's request reaches the stand-ins while one reads Received.
public class GatewayTests(Hosts hosts) : IClassFixture<Hosts>
{
    private const string Fw01 = """{"name": "fw01", "type": "firewall", "additionalInfo": ""}""";
    private const string Dc01 = """{"name": "dc01", "type": "windows", "additionalInfo": ""}""";
    private const string TwoSources = "[" + Fw01 + ", " + Dc01 + "]";

    private async Task<JToken> PostWag(string framework, string logSources = TwoSources)
    {
        // In a $$ raw string, {{...}} interpolates and single braces stay literal JSON. The
        // framework text is inserted unescaped, so it must already be valid inside a JSON string.
        var body = $$"""{"framework": "{{framework}}", "logSources": {{logSources}}}""";
        var response = await hosts.Client.PostAsync("/wag", new StringContent(body, Encoding.UTF8, "application/json"));
        response.EnsureSuccessStatusCode();
        return JObject.Parse(await response.Content.ReadAsStringAsync())["Results"]!;
    }

    private static IEnumerable<string> Names(JToken results) =>
        results.SelectMany(r => r["UseCases"]!).Select(u => (string)u["GeneratedName"]!);

    [Fact]
    public async Task WagNamesEachSourcesUseCasesInInputOrder()
    {
        var results = await PostWag("MITRE ATT&CK");

        // Received is static and keeps growing across every test in the process, so only its last
        // two entries come from this request.
        Assert.Equal(["fw01", "dc01"], Stubs.Services.Received.TakeLast(2).Select(l => l.Name));
        Assert.Equal(["fw01", "dc01"], results.Select(r => (string)r["LogSource"]!["Name"]!));
        // Worked case: fw01 has type firewall, which /mapping turns into "type:firewall". That
        // matches Port scan, whose tag discovery maps in the MITRE table to TA0007, Discovery,
        // T1046. Service installed is tagged persistence, which has no MITRE entry, so all three
        // of its fields are "null".
        Assert.Equal(
            [
                "TA0007-Discovery_firewall-fw01_Port scan:T1046",
                "TA0010-Exfiltration_firewall-fw01_Denied outbound traffic:T1048",
                "TA0006-CredentialAccess_windows-dc01_Brute force logon:T1110",
                "null-null_windows-dc01_Service installed:null",
            ],
            Names(results));
    }

    [Fact]
    public async Task WagGivesThePlaceholderForAnUnknownFramework()
    {
        var names = Names(await PostWag("ISO 27001")).ToList();

        // Without this check, Assert.All would pass on an empty list.
        Assert.NotEmpty(names);
        Assert.All(names, name => Assert.Equal("null-null_null-null_null:null", name));
    }

    [Fact]
    public async Task ConcurrentWagRequestsKeepTheirOwnInput()
    {
        // Task.WhenAll returns results in the order of this sequence, so even indices hold
        // MITRE/fw01 requests and odd indices hold NIST/dc01 requests.
        var requests = Enumerable.Range(0, 10).SelectMany(_ => new[]
        {
            PostWag("MITRE ATT&CK", "[" + Fw01 + "]"),
            PostWag("NIST CSF", "[" + Dc01 + "]"),
        });
        var results = await Task.WhenAll(requests);

        Assert.All(results.Where((_, i) => i % 2 == 0).SelectMany(Names), name => Assert.Matches("^TA.*fw01", name));
        // Both dc01 use cases are NIST-tagged: credential-access maps to PR and persistence maps
        // to DE.
        Assert.All(results.Where((_, i) => i % 2 == 1).SelectMany(Names), name => Assert.Matches("^(PR|DE).*dc01", name));
    }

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
        // A disallowed origin gets no Allow-Origin header at all, not a different value.
        Assert.False((await Preflight("http://elsewhere.test")).Headers.Contains("Access-Control-Allow-Origin"));
    }

    [Fact]
    public async Task SwaggerDocumentsPostWagInDevelopment()
    {
        var document = JObject.Parse(await hosts.Client.GetStringAsync("/swagger/v1/swagger.json"));

        Assert.NotNull(document["paths"]?["/wag"]?["post"]);
    }
}
