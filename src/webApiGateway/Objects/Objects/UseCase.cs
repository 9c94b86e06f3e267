/*
 * Use case from the use case service; MainMapping fills in GeneratedName afterwards.
 */
namespace webApiGateway.Objects.Objects;

public class UseCase
{
    public string Title { get; set; } = null!;
    public string Description { get; set; } = null!;
    public string[] Tags { get; set; } = null!;
    public string GeneratedName { get; set; } = null!;
}
