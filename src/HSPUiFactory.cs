using System;

using NE.Hsp;

/// <summary>
/// HSPUi factory.
/// </summary>
public class HSPUiFactory
{
    /// <summary>
    /// Gets the UiUri for UI.
    /// </summary>
    /// <returns>The UiUri instance.</returns>
    /// <param name="action">Action value in HSPUiUri.HSPUiUriAction. Pass null or empty string to get default HSP UI.</param>
    public static HSPUiUri GetUiUri(string action)
    {
		int index = HspNativeBridge.UiGet<int>(HspNativeBridge.UiGetAction.GET_UI_URI, action);

		// The bridge returns -1 when it cannot create the URI. Callers get null, and Launch
		// returns false for null.
		if (index == -1)
		{
			HSPLog.Error("Login or LoadServiceProperties must be called.");
			return null;
		}

		return new HSPUiUri(index);
    }
}
