/*
 * Forwards the whole list of log sources to the LES service in one POST. The list is sent as
 * indented camelCase JSON, and the target URL is read from EndpointUrls:LesService in
 * appsettings.json on every call.
 */
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using webApiGateway.Objects;
using webApiGateway.Objects.Objects;

namespace webApiGateway.HttpRequests;

public class LesService
{
    private static ILogger Logger = Logging.LoggerFactory.CreateLogger<LesService>();
    public static async Task SendLogSources(List<LogSource> LogSources)
    {
        var settings = new JsonSerializerSettings
        {
            ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
        };
        var json = JsonConvert.SerializeObject(LogSources, Formatting.Indented, settings);

        var builder = new ConfigurationBuilder()
            .AddJsonFile("appsettings.json");
        var configuration = builder.Build();
        var URL = configuration.GetValue<string>("EndpointUrls:LesService");
        using HttpClient httpClient = new HttpClient();
        using HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, URL)
        {
            Content = new StringContent(json, Encoding.UTF8, "application/json")
        };
        // The response status is not checked, so a non-success reply does not throw here, and the
        // message below is logged either way.
        await httpClient.SendAsync(request);

        Logger.LogInformation("Log sources were sent to ms-lesService.");
    }
}
