using UnityEngine;

/// <summary>
/// Holds the state of a single touch: its phase, positions and times.
/// </summary>
public class CustomTouchInfo : Nullable
{
    public int fingerId;
    public TouchPhase phase;

    /// <summary>
    /// screen space vector2 for the touchs positions.
    /// </summary>
    public Vector2 startPos, endPos;
    public Vector2 deltaPos, prevPos;

    /// <summary>
    /// Time in seconds at which the touch started and was last updated.
    /// </summary>
    public float startTime, endTime;

    /// <summary>
    /// Whether or not this touch has been subject to logic and therefore completely set.
    /// </summary>
    public bool visited;

    public GameObject pickObject;

    public CustomTouchInfo()
    {
        // A fingerId of -1 with phase Canceled marks an unused entry, and Active is false for it.
        fingerId = -1;
        phase = TouchPhase.Canceled;
        startPos = new Vector2(0, 0);
        endPos = new Vector2(0, 0);
        deltaPos = new Vector2(0, 0);
        prevPos = new Vector2(0, 0);
        startTime = 0;
        endTime = 0;
        visited = false;
        this.pickObject = null;
    }
    /// <summary>
    /// Builds a Began touch at one point without setting visited, so a following non-Began Set
    /// leaves deltaPos and prevPos unchanged.
    /// </summary>
    public CustomTouchInfo(Vector2 position)
    {
        fingerId = 0;
        phase = TouchPhase.Began;

        startPos = position;
        endPos = position;

        deltaPos = new Vector2(0, 0);
        prevPos = new Vector2(0, 0);

        startTime = 0;
        endTime = 0;

        visited = false;
    }
    public CustomTouchInfo(Touch touch)
    {
        Set(touch);
    }
    public void Set(Touch touch)
    {
        phase = touch.phase;

        // Began records the start; later phases update deltaPos only after a Began has been seen.
        if (phase == TouchPhase.Began)
        {
            startPos = touch.position;
            prevPos = touch.position;

            startTime = Time.time;

            deltaPos.Set(0, 0);

            visited = true;
        }
        else if (visited == true)
        {
            // deltaPos is the old position minus the new one, so it points against the movement:
            // moving from (10,0) to (15,0) gives (-5,0). This must run before endPos is
            // overwritten.
            deltaPos = endPos - touch.position;
            prevPos = endPos;

        }

        endPos = touch.position;
        endTime = Time.time;

        fingerId = touch.fingerId;

    }
    /// <summary>
    /// Sets the touch from the mouse, for debugging.
    /// </summary>
    /// <param name="touchPhase">The type of touch.</param>
    /// <param name="mousePosition">The position of the mouse within the game window.</param>
    public void DebugSet(TouchPhase touchPhase, Vector2 mousePosition)
    {
        phase = touchPhase;

        if (phase == TouchPhase.Began)
        {
            startPos = mousePosition;
            startTime = Time.time;
            deltaPos.Set(0, 0);
            visited = true;
        }
        else if (visited == true)
        {
            // Unlike Set, this does not update prevPos.
            deltaPos = endPos - mousePosition;
        }

        endPos = mousePosition;
        endTime = Time.time;

        fingerId = 99999;
    }
    public void Reset()
    {
        fingerId = -1;
        // Reset uses Ended rather than Canceled, and either way Active is false. prevPos is left
        // as it was.
        phase = TouchPhase.Ended;
        startPos.Set(0, 0);
        endPos.Set(0, 0);
        deltaPos.Set(0, 0);
        startTime = 0;
        endTime = 0;
        pickObject = null;
        visited = false;
    }

    public bool Active { get {
            return phase == TouchPhase.Began || phase == TouchPhase.Moved || phase == TouchPhase.Stationary;
        } }
}
