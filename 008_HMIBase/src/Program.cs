using HMI_Base;
using HMI_Base.Components;
using HMI_CommonLibrary;
using Microsoft.AspNetCore.Components.Server.Circuits;

var builder = WebApplication.CreateBuilder(args);
// The tile libraries' files (_content/<library>/...) and the framework's are found from the build
// output in every environment, not in Development alone.
builder.WebHost.UseStaticWebAssets();

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddAuthorization();
builder.Services.Configure<AppSettings>(builder.Configuration.GetSection("AppSettings"));
builder.Services.AddSingleton<EdgeIF>();
builder.Services.AddHttpContextAccessor();
builder.Services.AddScoped<IpAddressService>();
builder.Services.AddScoped<ClientConnectionHandler>();
builder.Services.AddScoped<CircuitHandler>(sp => sp.GetRequiredService<ClientConnectionHandler>());
builder.Services.AddScoped(sp => new HttpClient());

var app = builder.Build();

// Static files as endpoints, so that they come before the pages' catch-all route.
app.MapStaticAssets();
app.UseAntiforgery();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();

/// <summary>The web HMI's start; public so that tests can host it.</summary>
public partial class Program
{
}
