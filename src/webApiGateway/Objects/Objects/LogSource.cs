/*
 * A log source as given by the GUI and forwarded downstream.
 */
namespace webApiGateway.Objects.Objects;

public class LogSource
{
    public string Name { get; set; } = null!;
    public string Type { get; set; } = null!;
    public string AdditionalInfo { get; set; } = null!;
}
