using UnityEngine;

public static class PluginFactory
{
    private static IPluginHelper currentHelper;

    /// <summary>
    /// Creates one helper on first call and returns that same instance afterwards.
    /// </summary>
    public static IPluginHelper GetPluginHelper()
    {
        if (currentHelper != null)
        {
            return currentHelper;
        }

        switch (Application.platform)
        {
            // Only Android gets the native bridge. The editor and all other platforms get
            // FakePluginHelper.
            case RuntimePlatform.Android:
                currentHelper = new AndroidPluginHelper();
                break;
            default:
                currentHelper = new FakePluginHelper();
                break;
        }

        return currentHelper;
    }
}
