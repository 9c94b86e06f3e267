using webApiGateway.Objects.GUI;

namespace webApiGateway.HttpRequests;

public class GuiInput
{
    /// <summary>
    /// The current request's body, kept apart for each request's async flow; downstream steps read
    /// Framework and LogSources from here.
    /// </summary>
    private static readonly AsyncLocal<Data> input = new();
    public static Data Input { get => input.Value!; set => input.Value = value; }
}
