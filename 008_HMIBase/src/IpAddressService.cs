namespace HMI_Base;

/// <summary>
/// The address of the client of the current request.
/// </summary>
public class IpAddressService
{
    private readonly IHttpContextAccessor httpContextAccessor;

    public IpAddressService(IHttpContextAccessor httpContextAccessor)
    {
        this.httpContextAccessor = httpContextAccessor;
    }

    /// <summary>The remote address, or "" where there is no request (inside a circuit).</summary>
    public string GetIpAddress()
    {
        return httpContextAccessor.HttpContext?.Connection.RemoteIpAddress?.ToString() ?? "";
    }
}
