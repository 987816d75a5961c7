/*
 * Tracks the id of the circuit it serves and runs the cleanup actions registered for a circuit
 * once that circuit closes.
 */
using Microsoft.AspNetCore.Components.Server.Circuits;

namespace HMI_Base;

/// <summary>
/// One per circuit: knows the circuit's id, and runs the actions registered for it when it closes.
/// </summary>
public class ClientConnectionHandler : CircuitHandler
{
    private readonly List<(string CircuitId, Action Action)> cleanupActions = new();

    /// <summary>
    /// Stays "" until the circuit opens.
    /// </summary>
    public string NowCircuitId { get; private set; } = "";

    public override Task OnCircuitOpenedAsync(Circuit circuit, CancellationToken cancellationToken)
    {
        NowCircuitId = circuit.Id;
        return Task.CompletedTask;
    }

    public void RegisterCleanupAction(string circuitId, Action action)
    {
        lock (cleanupActions)
        {
            // A duplicate registration runs twice.
            cleanupActions.Add((circuitId, action));
        }
    }

    public override Task OnCircuitClosedAsync(Circuit circuit, CancellationToken cancellationToken)
    {
        List<(string CircuitId, Action Action)> closing;
        lock (cleanupActions)
        {
            // Matching actions are taken out under the lock, then run outside it in registration
            // order, so other callers are not blocked while they run.
            closing = cleanupActions.FindAll(c => c.CircuitId == circuit.Id);
            cleanupActions.RemoveAll(c => c.CircuitId == circuit.Id);
        }
        closing.ForEach(c => c.Action());
        return Task.CompletedTask;
    }
}
