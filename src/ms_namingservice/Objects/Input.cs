/*
 * Naming-service request body: a use case's title, description, tags and log source.
 */
using webApiGateway.Objects.Objects;

namespace ms_namingservice.Objects;

public class Input
{
    public string? Title { get; set; }
    public string? Description { get; set; }
    public string[]? Tags { get; set; }
    public LogSource LogSource { get; set; } = null!;
}
