using System;
using System.Threading.Tasks;
using Microsoft.JSInterop;

namespace HMI_ButtonLinkRect
{
    // This class provides an example of how JavaScript functionality can be wrapped
    // in a .NET class for easy consumption. The associated JavaScript module is
    // loaded on demand when first needed.

    public class ExampleJsInterop : IAsyncDisposable
    {
        /// <summary>
        /// Wrapped in Lazy so the module import runs once, on first use, and every caller shares
        /// the same task.
        /// </summary>
        private readonly Lazy<Task<IJSObjectReference>> moduleTask;

        public ExampleJsInterop(IJSRuntime jsRuntime)
        {
            moduleTask = new (() => jsRuntime.InvokeAsync<IJSObjectReference>(
                                      "import", "./_content/HMI_ButtonLinkRect/exampleJsInterop.js").AsTask());
        }

        public async ValueTask<string> Prompt(string message)
        {
            var module = await moduleTask.Value;
            return await module.InvokeAsync<string>("showPrompt", message);
        }

        public async ValueTask DisposeAsync()
        {
            // Skips disposal when no call ever created the module, so disposing never triggers an
            // import.
            if (moduleTask.IsValueCreated)
            {
                var module = await moduleTask.Value;
                await module.DisposeAsync();
            }
        }
    }
}
