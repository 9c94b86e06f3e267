/*
 * Runs the gateway pipeline for the request stored in GuiInput. It first posts all log sources to
 * the LES service. Then, one log source at a time, it gets a query from the mapping service and
 * the matching use cases from the use case service. Finally it asks the naming service for a
 * generated name for each use case. Each call is awaited before the next one starts.
 */
using webApiGateway.HttpRequests;
using webApiGateway.Objects.Objects;

namespace webApiGateway.Processing;

using ms_namingservice.Objects;

public class MainMapping
{
    public static async Task<List<Result>> MapLesToUseCases()
    {
        // first, send log sources to lesService
        await LesService.SendLogSources(GuiInput.Input.LogSources);
        
        var results = await MappingServiceCommunication();
        
        foreach (var result in results)
        {
            var les = result.LogSource;
            foreach (var uc in result.UseCases)
            {
                var namingInput = new Input
                {
                    Title = uc.Title,
                    Description = uc.Description,
                    Tags = uc.Tags,
                    LogSource = les
                };
                
                // Sets the name on the use case object itself, so the returned results carry the
                // names.
                uc.GeneratedName = await NamingService.GetGeneratedName(namingInput);
            }
        }
        return results;
    }
    
    // Requests for ms-mappingService
    public static async Task<List<Result>> MappingServiceCommunication()
    {
        var results = new List<Result>();
        foreach (var les in GuiInput.Input.LogSources)
        {
            var query = await MappingService.SendLogSource(les);
            var useCases = await UseCaseService.GetUseCases(query);
            var result = new Result
            {
                LogSource = les,
                UseCases = useCases
            };
            results.Add(result);
        }

        return results;
    }
}
