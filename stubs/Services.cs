// Stand-in for the four downstream services that the gateway calls: ms-lesService,
// ms-mappingService, ms-useCaseService and ms-namingservice. They are other programs and are not
// part of this repository; this one small program serves all four at the URLs that
// src/appsettings.json names, computing each answer from the request.
namespace Stubs;

public record LogSource(string Name, string Type, string AdditionalInfo);

public record UseCase(string Type, string Title, string Description, string[] Tags);

public record NamingInput(string Title, string Description, string[] Tags, LogSource LogSource);

public record Framework(string Name, string GeneratedName, string Category, string Subcategory, string Reference);

public static class Services
{
    public const string Url = "http://localhost:5100";

    // The log sources that ms-lesService was sent, in the order they came.
    public static readonly List<LogSource> Received = new();

    // The use cases that ms-useCaseService knows, each for one log source type.
    private static readonly UseCase[] Catalogue =
    {
        new("firewall", "Port scan", "Many ports probed from one address", new[] { "discovery" }),
        new("firewall", "Denied outbound traffic", "Outbound connections blocked by policy", new[] { "exfiltration" }),
        new("windows", "Brute force logon", "Repeated failed logons to one account", new[] { "credential-access" }),
        new("windows", "Service installed", "A new service was created on a host", new[] { "persistence" }),
    };

    // Each framework's own table: use case tag -> category, subcategory and reference.
    private static readonly Dictionary<string, Dictionary<string, (string, string, string)>> Frameworks = new()
    {
        ["MITRE ATT&CK"] = new()
        {
            ["discovery"] = ("TA0007", "Discovery", "T1046"),
            ["exfiltration"] = ("TA0010", "Exfiltration", "T1048"),
            ["credential-access"] = ("TA0006", "CredentialAccess", "T1110"),
        },
        ["NIST CSF"] = new()
        {
            ["discovery"] = ("DE", "CM", "DE.CM-1"),
            ["credential-access"] = ("PR", "AC", "PR.AC-1"),
            ["persistence"] = ("DE", "CM", "DE.CM-7"),
        },
    };

    public static void Main(string[] args) => Create(args).Run();

    public static WebApplication Create(string[] args)
    {
        var app = WebApplication.CreateBuilder(args).Build();
        app.Urls.Add(Url);

        app.MapPost("/les", (List<LogSource> logSources) =>
        {
            lock (Received) Received.AddRange(logSources);
            app.Logger.LogInformation("ms-lesService received: {Names}", string.Join(", ", logSources.Select(l => l.Name)));
            return Results.Ok();
        });
        app.MapPost("/mapping", (LogSource logSource) => "type:" + logSource.Type.ToLowerInvariant());
        app.MapGet("/usecases", (string? query) => Catalogue.Where(uc => "type:" + uc.Type == query));
        app.MapPost("/naming", (NamingInput input) => new
        {
            Frameworks = Frameworks.Select(f => Name(f.Key, f.Value, input)),
            input.LogSource
        });
        return app;
    }

    private static Framework Name(string framework, Dictionary<string, (string, string, string)> table, NamingInput input)
    {
        var (category, subcategory, reference) = input.Tags.Where(table.ContainsKey).Select(t => table[t])
            .FirstOrDefault(("null", "null", "null"));
        var source = input.LogSource;
        return new(framework, $"{category}-{subcategory}_{source.Type}-{source.Name}_{input.Title}:{reference}",
            category, subcategory, reference);
    }
}
