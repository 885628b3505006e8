using System;

using NE.Hsp;

/// <summary>
/// HSPUi launcher.
/// </summary>
public class HSPUiLauncher
{
    /// <summary>
    /// Created on first use and reused afterwards. The launcher has no state of its own, and
    /// listeners live in HSPEventListener.
    /// </summary>
    private static HSPUiLauncher instance = null;

    /// <summary>
    /// Gets the singleton instance of HSPUiLauncher.
    /// </summary>
    /// <returns>The instance.</returns>
    public static HSPUiLauncher GetInstance()
    {
        if (instance == null)
        {
            instance = new HSPUiLauncher();
        }
        return instance;
    }

    /// <summary>
    /// HspUiEventListener interface.
    /// </summary>
    public interface HSPUiEventListener
    {
        void OnShow();
        void OnHide();
        void OnClose();
    }

    /// <summary>
    /// Launch HSP UI with the specified HSPUiUri instance.
    /// </summary>
    /// <param name="uiUri">HSPUiUri instance to show.</param>
    public bool Launch(HSPUiUri uiUri)
    {
        // A null uiUri returns false without calling the bridge, so a failed GetUiUri makes the
        // launch fail quietly.
        return uiUri != null ? HspNativeBridge.UiGet<bool>(HspNativeBridge.UiGetAction.LAUNCH_HSP_UI, uiUri._index) : false;
    }

    /// <summary>
    /// Gets the current view.
    /// </summary>
    /// <returns>HSPUiUri instance which represents the current HSP UI.</returns>
    public HSPUiUri GetCurrentView()
    {
		// Each call wraps a new HSPUiUri around the index the bridge returns. Dispose that wrapper
		// to release the native object.
		return new HSPUiUri(HspNativeBridge.UiGet<int>(HspNativeBridge.UiGetAction.GET_CURRENT_VIEW));
    }

    /// <summary>
    /// Closes all the HSP UI.
    /// </summary>
    public void CloseAllView()
    {
		HspNativeBridge.UiCall(HspNativeBridge.UiCallAction.CLOSE_ALL_VIEW, null);
    }

    /// <summary>
    /// Returns true if any HSP UI is showing.
    /// </summary>
    /// <returns><c>true</c>, if HSP UI is shown, <c>false</c> otherwise.</returns>
    public bool IsShow()
    {
		return HspNativeBridge.UiGet<bool>(HspNativeBridge.UiGetAction.IS_SHOW);
    }

    /// <summary>
    /// Adds the UI event listener.
    /// </summary>
    /// <param name="listener">Listener.</param>
    public void AddUiEventListener(HSPUiEventListener listener)
    {
        // Listeners go into the shared HSPEventListener set, not into this launcher.
        HSPEventListener.sUiEventListnerSet.Add(listener);
    }

    /// <summary>
    /// Removes the UI event listener.
    /// </summary>
    /// <param name="listener">Listener.</param>
    public void RemoveUiEventListener(HSPUiEventListener listener)
    {
        // Removing a listener that was never added does nothing.
        if (HSPEventListener.sUiEventListnerSet.Contains(listener))
        {
            HSPEventListener.sUiEventListnerSet.Remove(listener);
        }        
    }
}
