/*
 * Wraps a JavaScript module import in a Lazy task, so the module loads on the first Prompt call
 * and later calls reuse the same import.
 */
namespace HMI_Frame;
using System;
using System.Threading.Tasks;
using Microsoft.JSInterop;
public class ExampleJsInterop : IAsyncDisposable
{
    private readonly Lazy<Task<IJSObjectReference>> moduleTask;

    public ExampleJsInterop(IJSRuntime jsRuntime)
    {
        moduleTask = new(() => jsRuntime.InvokeAsync<IJSObjectReference>(
            "import", "./_content/HMI_Frame/exampleJsInterop.js").AsTask());
    }

    public async ValueTask<string> Prompt(string message)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("showPrompt", message);
    }

    public async ValueTask DisposeAsync()
    {
        // Checking IsValueCreated first means disposal never starts an import just to release it.
        if (moduleTask.IsValueCreated)
        {
            var module = await moduleTask.Value;
            await module.DisposeAsync();
        }
    }
}
