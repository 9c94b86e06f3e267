/*
 * Builds and starts the web host: it registers controllers and Swagger, reads the GUI origin from
 * appsettings.json, and allows only that origin, with any header and method, under the CORS policy
 * named "GUI". Swagger and its UI are served only in the Development environment.
 */
using webApiGateway.Objects;

internal class Program
{
    private static void Main(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
    #region ConfigureServices
        builder.Services.AddControllers();
        builder.Services.AddEndpointsApiExplorer();
        builder.Services.AddSwaggerGen();
        
        // Reads appsettings.json directly from the build output, separately from the host
        // configuration.
        var configBuilder = new ConfigurationBuilder()
            .AddJsonFile("appsettings.json");
        var config = configBuilder.Build();
        string guiUrl = config.GetValue<string>("EndpointUrls:GUI");
        
        builder.Services.AddCors(options =>
        {
            options.AddPolicy("GUI", builder =>
            {
                builder.WithOrigins(guiUrl)
                    .AllowAnyHeader()
                    .AllowAnyMethod();
            });
        });
        
        var app = builder.Build();
    #endregion
    #region Configure

        if (app.Environment.IsDevelopment())
        {
            app.UseSwagger();
            app.UseSwaggerUI();
        }

        app.UseHttpsRedirection();

        app.UseAuthorization();

        app.MapControllers();
        
        // Applies the policy registered above, so the name here must match the one passed to
        // AddPolicy.
        app.UseCors("GUI");
        
        app.Run();

    #endregion
    }
}
