namespace HMI_Base;

/// <summary>
/// The "AppSettings" section of appsettings.json.
/// </summary>
public class AppSettings
{
    /// <summary>Shows the mouse coordinates over the page.</summary>
    public bool DisplayCoord { get; set; }

    /// <summary>Reads the tags on every timer tick; false leaves the tiles as they are.</summary>
    public bool UpdateTile { get; set; } = true;
}
