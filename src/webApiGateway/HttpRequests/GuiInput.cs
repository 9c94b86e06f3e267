using webApiGateway.Objects.GUI;

namespace webApiGateway.HttpRequests;

public class GuiInput
{
    /// <summary>
    /// Process-wide static holding the latest request body; downstream steps read Framework and
    /// LogSources from here.
    /// </summary>
    public static Data Input { get; set; } = null!;
}
