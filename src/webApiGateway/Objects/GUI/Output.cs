/*
 * Response body returned to the GUI: one result per log source.
 */
using webApiGateway.Objects.Objects;

namespace webApiGateway.Objects.GUI;

public class Output
{
    public List<Result> Results { get; set; } = null!;
}
