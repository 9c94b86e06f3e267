/*
 * GUI request body: the chosen framework name and the log sources to map.
 */
using webApiGateway.Objects.Objects;

namespace webApiGateway.Objects.GUI;

public class Data
{
    public string Framework { get; set; } = null!;
    public List<LogSource> LogSources { get; set; } = null!;
}
