/*
 * Exposes POST /wag, which stores the GUI's framework and log sources in GuiInput, runs the
 * mapping and naming pipeline, and returns its results as JSON, logging both request and reply in
 * full.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using webApiGateway.HttpRequests;
using webApiGateway.Objects;
using webApiGateway.Objects.GUI;
using webApiGateway.Processing;

namespace webApiGateway.Controllers;

[ApiController]
[Route("/wag")]
public class WebController : ControllerBase
{
    private static ILogger Logger = Logging.LoggerFactory.CreateLogger<WebController>();
    
    [HttpPost]
    public async Task<IActionResult> MapLesToUseCases([FromBody] Data input)
    {
        Logger.LogInformation("Input object: " + JsonConvert.SerializeObject(input));

        // Must be set before MapLesToUseCases runs, because it reads the request from here instead
        // of taking parameters.
        GuiInput.Input = input;
        
        var output = new Output
        {
            Results = await MainMapping.MapLesToUseCases()
        };
        
        Logger.LogInformation("Output object: " + JsonConvert.SerializeObject(output));
        
        Response.Headers.Add("Access-Control-Allow-Headers", "Content-Type");
        return Content(JsonConvert.SerializeObject(output), "application/json");
    }
}
