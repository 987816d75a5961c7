/*
 * Builds a bUnit context with the page's services, so tests can render DynamicPage at a path, wait
 * for it to load and stop its timer before the context goes. The EdgeIF is the caller's, such as
 * an HmiServ fixture's, or else a fresh one with a null logger. The two flags reach the page
 * through AppSettings options.
 */
using System.Reflection;
using Bunit;
using HMI_Base;
using HMI_Base.Components.Pages;
using HMI_CommonLibrary;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Xunit;

namespace HmiTests
{
    /// <summary>A page of the web HMI rendered with the services Program.cs gives it.</summary>
    public sealed class Web : IDisposable
    {
        public readonly BunitContext Context = new BunitContext();
        public IRenderedComponent<DynamicPage> Page;

        public Web(bool updateTile = true, bool displayCoord = false, EdgeIF edge = null)
        {
            Context.JSInterop.Mode = JSRuntimeMode.Loose;
            Context.Services.AddSingleton(edge ?? new EdgeIF(NullLogger<EdgeIF>.Instance));
            Context.Services.AddSingleton(Options.Create(new AppSettings { UpdateTile = updateTile, DisplayCoord = displayCoord }));
            Context.Services.AddSingleton<IHttpContextAccessor, HttpContextAccessor>();
            Context.Services.AddScoped<IpAddressService>();
            Context.Services.AddScoped<ClientConnectionHandler>();
            Context.Services.AddScoped(sp => new HttpClient());
        }

        /// <summary>
        /// The current address shows where the page navigated, for example one ending in /404.
        /// </summary>
        public string Uri => Context.Services.GetRequiredService<NavigationManager>().Uri;

        /// <summary>Renders the page at path and waits until it has left "Loading...".</summary>
        public IRenderedComponent<DynamicPage> Open(string path)
        {
            Page = Context.Render<DynamicPage>(p => p.Add(x => x.SetPath, path));
            // Re-checked as the page re-renders, for up to 15 s.
            Page.WaitForAssertion(() => Assert.DoesNotContain("Loading...", Page.Markup), TimeSpan.FromSeconds(15));
            return Page;
        }

        /// <summary>Stops the page's timer as the end of its circuit does.</summary>
        public void Dispose()
        {
            if (Page != null)
            {
                // The private cleanup is found by name through reflection, so renaming it breaks
                // this lookup. It runs before the context is disposed, while the page instance
                // still exists.
                typeof(DynamicPage).GetMethod("HandleCleanupRequested", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Page.Instance, null);
            }
            Context.Dispose();
        }
    }
}
