/*
 * Console logger factory shared by the gateway classes for their loggers.
 */
using Microsoft.Extensions.Logging;

namespace webApiGateway.Objects;

public class Logging
{
    public static ILoggerFactory LoggerFactory = Microsoft.Extensions.Logging.LoggerFactory.Create(builder => builder.AddConsole());
}
