using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using webApiGateway.Objects;
using webApiGateway.Objects.Objects;

namespace webApiGateway.HttpRequests;

public class UseCaseService
{
    private static ILogger Logger = Logging.LoggerFactory.CreateLogger<UseCaseService>();
    /// <summary>
    /// Sends the query as a URL parameter of a GET request; a null query is sent as an empty value.
    /// </summary>
    public static async Task<List<UseCase>> GetUseCases(string query)
    {
        Logger.LogInformation("Query input into ms-useCaseService: " + query);
        List<UseCase> useCases = new List<UseCase>();
        
        //send a request to ms-useCaseService with the query
        var builder = new ConfigurationBuilder()
            .AddJsonFile("appsettings.json");
        var configuration = builder.Build();
        // The endpoint comes from appsettings.json, which is read again on each call.
        var URL = configuration.GetValue<string>("EndpointUrls:UseCaseService");
        //used getURL because in order to send a GET request avoiding having body, which can be void,
        //url query has to be used
        
        var getURL = URL + "?query=" + Uri.EscapeDataString(query ?? "");
        
        using HttpClient httpClient = new HttpClient();
        var response = await httpClient.GetAsync(getURL);
        response.EnsureSuccessStatusCode();

        var responseBody = await response.Content.ReadAsStringAsync();

        // The response is expected to be a JSON array of use cases; an empty body gives an empty
        // list.
        useCases = JsonConvert.DeserializeObject<List<UseCase>>(responseBody) ?? useCases;
        
        Logger.LogInformation("Use cases output from ms-useCaseService: " + JsonConvert.SerializeObject(useCases));
        
        return useCases;
    }
}
