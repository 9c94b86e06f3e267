/*
 * Weather reading with a derived Fahrenheit value.
 */
namespace webApiGateway;

public class WeatherForecast
{
    public DateTime Date { get; set; }

    public int TemperatureC { get; set; }

    /// <summary>
    /// For example, 100 °C gives 100 / 0.5556 ≈ 179.99, which is truncated to 179, so the result is
    /// 211.
    /// </summary>
    public int TemperatureF => 32 + (int) (TemperatureC / 0.5556);

    public string? Summary { get; set; }
}
