/*
 * Gives the layout the bound AppSettings values through an injected IOptions.
 */
using HMI_Base;

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Options;

namespace HMI_Base.Components.Layout
{
    public partial class MainLayout
    {
        [Inject]
        private IOptions<AppSettings> appSettings { get; set; }
    }
}
