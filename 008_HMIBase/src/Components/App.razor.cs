/*
 * Decides at start-up whether the user may stay. If the AuthenticationSettings:IsLoginEnabled
 * setting is false or missing, everyone counts as authenticated; otherwise the current
 * authentication state decides. An unauthenticated user is sent to /Login.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Configuration;

namespace HMI_Base.Components
{
    public partial class App
    {
        [Inject]
        private IConfiguration Configuration { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

        private bool isAuthenticated;

        protected override async Task OnInitializedAsync()
        {
            var isAuthEnabled = Configuration.GetValue<bool>("AuthenticationSettings:IsLoginEnabled");

            if (!isAuthEnabled)
            {
                isAuthenticated = true;
            }
            else
            {
                // 認証状態を取得
                var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
                // A missing state, user or identity leaves isAuthenticated false, which sends the
                // user to the login page.
                if (authState?.User?.Identity != null)
                {
                    isAuthenticated = authState.User.Identity.IsAuthenticated;
                }
            }

            if (!isAuthenticated)
            {
                // forceLoad true makes the browser load the page afresh instead of routing within
                // the app.
                NavigationManager.NavigateTo("/Login", true);
            }
        }
    }
}
