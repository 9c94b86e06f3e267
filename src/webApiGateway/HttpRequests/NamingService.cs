/*
 * Asks the naming service for generated names for one use case and returns the name for the
 * framework chosen in the current request. The input is sent with default property casing, unlike
 * the camelCase used for the other services. The reply is read as a list of frameworks, and the
 * first one whose Name equals GuiInput.Input.Framework is used.
 */
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using ms_namingservice.Objects;

namespace webApiGateway.HttpRequests;

public class NamingService
{
    private static ILogger Logger = Objects.Logging.LoggerFactory.CreateLogger<NamingService>();
    public static async Task<string> GetGeneratedName(Input input)
    {
        Logger.LogInformation("Input object into ms-namingservice: " + JsonConvert.SerializeObject(input));

        var builder = new ConfigurationBuilder()
            .AddJsonFile("appsettings.json");
        var configuration = builder.Build();
        var URL = configuration.GetValue<string>("EndpointUrls:NamingService");
        using HttpClient httpClient = new HttpClient();
        
        var jsonString = JsonConvert.SerializeObject(input);
        var content = new StringContent(jsonString, Encoding.UTF8, "application/json");
        var response = await httpClient.PostAsync(URL, content);
        
        // A failure is logged, then throws.
        if (!response.IsSuccessStatusCode)
        {
            Logger.LogError("Bad response from ms-namingService: " + response);
            response.EnsureSuccessStatusCode();
        }

        var responseContent = await response.Content.ReadAsStringAsync();

        var output = JsonConvert.DeserializeObject<Output>(responseContent);

        foreach (var framework in output!.Frameworks)
        {
            // string.Equals is ordinal and case-sensitive, so "X" does not match "x".
            if (framework.Name!.Equals(GuiInput.Input.Framework))
            {
                Logger.LogInformation("Generated name returned: " + framework.GeneratedName);
                return framework.GeneratedName!;
            }
        }
        // Returned when no framework name matches, so the caller still gets a string.
        return "null-null_null-null_null:null";
    }
}
