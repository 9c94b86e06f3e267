/*
 * Naming-service reply, read to find the requested framework's generated name.
 */
using webApiGateway.Objects.Objects;

namespace ms_namingservice.Objects;

public class Output
{
    public List<Framework> Frameworks { get; set; } = null!;
    public LogSource LogSource { get; set; } = null!;
}
