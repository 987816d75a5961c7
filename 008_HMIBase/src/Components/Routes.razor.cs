/*
 * Gives the Routes component the app configuration, the navigation manager and the
 * authentication-state provider through property injection.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;

namespace HMI_Base.Components
{
    public partial class Routes
    {
        [Inject]
        private IConfiguration Configuration { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

    }
}
