/*
 * Pairs one log source with the use cases found for it.
 */
namespace webApiGateway.Objects.Objects;

public class Result
{
    public LogSource LogSource { get; set; } = null!;
    public List<UseCase> UseCases { get; set; } = null!;
}
