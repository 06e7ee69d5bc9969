/*
 * Fetches named strings from the assembly's embedded rfid.api.Resource resources through one
 * shared ResourceManager built by the static constructor.
 */
using System.Resources;

internal class ResourceStrings
{
    private static ResourceManager resourceManager;

    static ResourceStrings()
    {
        resourceManager = new ResourceManager("rfid.api.Resource", typeof(ResourceStrings).Assembly);
    }

    /// <summary>
    /// ResourceManager.GetString returns null when no resource has the given name.
    /// </summary>
    public static string GetString(string name)
    {
        return resourceManager.GetString(name);
    }
}
