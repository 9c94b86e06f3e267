/*
 * Sends one log source to the mapping service and returns the response body as the query for the
 * use case service. The log source is sent by POST as indented camelCase JSON to the URL under
 * EndpointUrls:MappingService, which is read from appsettings.json on every call.
 */
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using webApiGateway.Objects;
using webApiGateway.Objects.Objects;

namespace webApiGateway.HttpRequests;

public class MappingService
{
    private static ILogger Logger = Logging.LoggerFactory.CreateLogger<MappingService>();
    public static async Task<string> SendLogSource(LogSource LogSource)
    {
        Logger.LogInformation("LogSource input to ms-mappingService: " + JsonConvert.SerializeObject(LogSource));
        
        //send a request to ms-mappingService with specific LogSource
        var settings = new JsonSerializerSettings
        {
            ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
        };
        // The camelCase resolver changes the property names, e.g. AdditionalInfo is sent as
        // additionalInfo.
        var json = JsonConvert.SerializeObject(LogSource, Formatting.Indented, settings);

        var builder = new ConfigurationBuilder()
            .AddJsonFile("appsettings.json");
        var configuration = builder.Build();
        var URL = configuration.GetValue<string>("EndpointUrls:MappingService");
        using HttpClient httpClient = new HttpClient();
        using HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, URL)
        {
            Content = new StringContent(json, Encoding.UTF8, "application/json")
        };
        
        // An error status throws; otherwise the body is treated as the query.
        var response = await httpClient.SendAsync(request);
        response.EnsureSuccessStatusCode();
        
        var query = await response.Content.ReadAsStringAsync();
        Logger.LogInformation("Query returned: " + query);
        // Returned unparsed; MainMapping passes it straight to UseCaseService.GetUseCases.
        return query;
    }
}
