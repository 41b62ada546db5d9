namespace EnigmaSoundToLight.Properties
{
    /// <summary>
    /// The part's resources; the main window names this namespace, no file names a resource of it.
    /// </summary>
    internal static class Resources
    {
    }
}
