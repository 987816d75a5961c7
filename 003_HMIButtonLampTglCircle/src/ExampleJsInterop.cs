/*
 * Wraps a lazily imported JavaScript module behind a Prompt call that returns the user's input.
 */
using System;
using System.Threading.Tasks;
using Microsoft.JSInterop;
namespace HMI_ButtonLampTglCircle;

public class ExampleJsInterop : IAsyncDisposable
{
    private readonly Lazy<Task<IJSObjectReference>> moduleTask;
    public ExampleJsInterop(IJSRuntime jsRuntime)
    {
        // The import starts only on the first Prompt call, and later calls share the same task.
        moduleTask = new (
         () => jsRuntime.InvokeAsync<IJSObjectReference>("import", "./_content/HMI_ButtonLampTglCircle/exampleJsInterop.js").AsTask());
    }

    public async ValueTask<string> Prompt(string message)
    {
        var module = await moduleTask.Value;
        return await module.InvokeAsync<string>("showPrompt", message);
    }

    public async ValueTask DisposeAsync()
    {
        // If Prompt was never called, no import was started, so disposal does nothing.
        if (moduleTask.IsValueCreated)
        {
            var module = await moduleTask.Value;
            await module.DisposeAsync();
        }
    }
}
