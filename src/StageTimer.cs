/*
 * Copies the player base camp's activeTimer into two labels each frame while the camp exists and
 * is active; Init resets both labels to "00".
 */
using UnityEngine;

public class StageTimer : MonoBehaviour
{
    public UILabel secondLabel;
    public UILabel nsLabel;

    public void Init()
    {
        secondLabel.text = string.Format("{0:00}", 0);
        nsLabel.text = string.Format("{0:00}", 0);
    }

    public void Update()
    {
        if (ObjectManager.Instance.playerBaseCamp != null && ObjectManager.Instance.playerBaseCamp.isActive)
        {
            secondLabel.text = string.Format("{0:00}", Mathf.FloorToInt(ObjectManager.Instance.playerBaseCamp.activeTimer));
            // The two-digit fractional part is scaled by 0.6 into 0–59; e.g. activeTimer 12.5
            // shows "12" and "30".
            nsLabel.text = string.Format("{0:00}", Mathf.FloorToInt(ObjectManager.Instance.playerBaseCamp.activeTimer * 100f % 100f * 0.6f));
        }
    }
}
