/*
 * Tracks one unit's respawn cooldown. StartDelay begins it, and UpdateTimer must be called each
 * frame to advance it and report progress. Once the timer passes respawnTime, it ends itself
 * through StopDelay. Three optional listeners are told of the start, progress and end.
 */
using UnityEngine;

public class RespawnInfo
{
    public delegate void RespawnDelayStart();

    public delegate void RespawnDelayUpdate(float time);

    public delegate void RespawnDelayEnd();

    private RespawnDelayStart m_delayStart;
    private RespawnDelayUpdate m_delayUpdate;
    private RespawnDelayEnd m_delayEnd;

	/// <summary>
	/// unitItem must not be null, since its unitID is read here.
	/// </summary>
	public RespawnInfo(Unit unitItem, float respawnTime, int price = 0)
    {
        this.unitItem = unitItem;
		this.unitID = unitItem.unitID;
        this.respawnTime = respawnTime;
        this.respawnTimer = 0f;
        this.price = price;
        
        this.isDelay = false;
    }

    /// <summary>
    /// Copies the unit and time only: price stays 0, the listeners are not copied, and the copy
    /// starts idle.
    /// </summary>
    public RespawnInfo(RespawnInfo other)
    {
        this.unitItem = other.unitItem;
		this.unitID = other.unitID;
        this.respawnTime = other.respawnTime;
        this.respawnTimer = 0f;

        this.isDelay = false;
    }

    #region properties
    public Unit unitItem { get; private set; }
    public int unitID{ get; private set; }
    public int price { get; private set; }
    public float respawnTimer { get; private set; }
    public float respawnTime { get; private set; }
    public bool isDelay { get; private set; }

    /// <summary>
    /// Looked up in UnitTable on each access.
    /// </summary>
    public UnitData unitData
    {
        get { return UnitTable.GetUnitData(unitID); }
    }

    #endregion

    public float GetDelayPercent()
    {
        // Elapsed fraction in 0–1; for example, 1 s of a 4 s delay gives 0.25.
        return Mathf.Clamp(respawnTimer / respawnTime, 0f, 1f);
    }

    public void UpdateTimer()
    {
        if (isDelay)
        {
            respawnTimer += Time.deltaTime;

            if (m_delayUpdate != null)
            {
                // Listeners get the remaining fraction instead: 1 s of 4 s reports 0.75, bottoming
                // out at 0.
                m_delayUpdate(1f - Mathf.Min(respawnTimer / respawnTime, 1f));
            }

            // Strictly greater, so the update at exactly respawnTime still counts as delaying.
            if (respawnTimer > respawnTime)
            {
                StopDelay();
            }
        }
    }

    public void StartDelay()
    {
        // Repeated starts are ignored, so the start listener fires once per delay.
        if (isDelay == true)
        {
            return;
        }

        isDelay = true;

        if (m_delayStart != null)
        {
            m_delayStart();
        }
    }

    /// <summary>
    /// Replaces all three listeners; any that are omitted become null.
    /// </summary>
    public void SetEventListener(RespawnDelayStart startListener = null, RespawnDelayUpdate updateListener = null, RespawnDelayEnd endListener = null)
    {
        m_delayStart = startListener;
        m_delayUpdate = updateListener;
        m_delayEnd = endListener;
    }

    public void StopDelay()
    {
        if (isDelay)
        {
            isDelay = false;
            respawnTimer = 0f;

            if (m_delayEnd != null)
            {
                m_delayEnd();
            }
        }
    }
}
