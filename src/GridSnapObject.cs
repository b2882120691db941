using UnityEngine;

/// <summary>
/// Class to be attached to any object that has a position on 
/// an integer grid space at some point.
/// Provides useful functions such as overlaps.
/// </summary>
/// 
public abstract class GridSnapObject : MonoBehaviour
{
    /// <summary>
    /// The length of the object. This is the longest on the X-axis.
    /// </summary>
    public int length;

    /// <summary>
    /// The Width of the building. This is the longest on the y-axis.
    /// </summary>
    public int width;

    /// <summary>
    /// Indicates whether the building is above ground or subterranean.
    /// </summary>
    public TerrainHeights height;
        /// <summary>
        /// Reads round to whole cells, while writes store the raw value. Setup also writes the
        /// field directly.
        /// </summary>
        public Vector2 TopCornerPos
        {
            get { return new Vector2(Mathf.RoundToInt(topCornerPos.x), Mathf.RoundToInt(topCornerPos.y)); }
            set { topCornerPos = value; }
        }
    [SerializeField]
    private Vector2 topCornerPos;

    /// <summary>
    /// Indicates whether the building should be deleted.
    /// </summary>
    public bool delete;

    public int priority;
    public int index;

    protected Transform myTransform;

    /// <summary>
    /// Initializes the object;
    /// </summary>
    protected virtual void Awake()
    {
        myTransform = transform;
    }

    /// <summary>
    /// Sets up the GridSnapObject, specifically its length, width, and topCornerPos.
    /// </summary>
    /// <param name="newLength">Length to set the Object's length to.</param>
    /// <param name="newWidth">Width to set the Object's width to</param>
    /// <param name="newTopCornerPos">Top corner position to set the Object's topCornerPos to.</param>
    protected void Setup(int newLength, int newWidth, Vector2 newTopCornerPos)
    {
        length = newLength;
        width = newWidth;
        topCornerPos = newTopCornerPos;
    }

    /// <summary>
    /// Checks if the deletion flag is up. Deletes itself if the flag turns up.
    /// </summary>
    protected virtual void Update()
    {
        if (delete)
        {
            // Destroy takes effect at the end of the frame, so the object stays usable until then.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Checks if a otherObject overlaps with the instance.
    /// </summary>
    /// <param name="other">The other GridSnapObject to compare. </param>
    /// <returns>Returns true if they overlap, otherwise false</returns>
    public bool Overlaps(GridSnapObject other)
    {
        // Each of this object's cells is tested against the other's footprint, starting from the
        // rounded corner. A zero length or width never overlaps.
        for (int i = 0; i < length; ++i)
        {
            for (int j = 0; j < width; ++j)
            {
                if (other.CoversPoint(TopCornerPos + new Vector2(i, j)))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Checks if the point passed in (x,y), overlaps with the building instance
    /// </summary>
    /// <param name="point">Point to test</param>
    /// <returns>Returns true if the it overlaps the instance, otherwise false</returns>
    public bool CoversPoint(Vector2 point)
    {
        // The ranges are half-open. Example: corner (2,3), length 2, width 1 covers x 2 to 3 at y
        // 3, so (4,3) lies outside.
        int xRounded = Mathf.RoundToInt(topCornerPos.x), yRounded = Mathf.RoundToInt(topCornerPos.y);
        return point.x >= xRounded && point.x < xRounded + length && point.y >= yRounded && point.y < yRounded + width;
    }
}
