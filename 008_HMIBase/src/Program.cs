using HMI_Base;
using HMI_Base.Components;
using HMI_CommonLibrary;
using Microsoft.AspNetCore.Components.Server.Circuits;

var builder = WebApplication.CreateBuilder(args);
// The tile libraries' files (_content/<library>/...) are served from the build output too.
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

app.UseStaticFiles();
app.UseAntiforgery();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();

/// <summary>The web HMI's start; public so that tests can host it.</summary>
public partial class Program
{
}
