/*
 * Holds the placement of one map object (its grid origin, size, prefab name and rotation flag) and
 * keeps a derived rectangle in step with them. Setting Position or Dimensions rebuilds the
 * rectangle from the new value and the other half of the current rectangle, so Rectangle must hold
 * a value before either setter runs. Newtonsoft writes Position, Dimensions, prefabName and
 * rotated, and the rectangle is rebuilt as those setters run on load.
 */
using UnityEngine;
using Newtonsoft.Json;

public class BloodMapObjectData
{
    [JsonIgnore]
    public IntRect2 Rectangle
    {
        get
        {
            return this.rectangle;
        }
        private set
        {
            this.rectangle = value;
        }
    }

    public IntVector2 Position
    {
        get
        {
            return this.position;
        }
        set
        {
            this.position = value;
            this.Rectangle = new IntRect2(this.position, this.Rectangle.Size);
        }
    }

    public IntVector2 Dimensions
    {
        get
        {
            return this.dimensions;
        }
        set
        {
            this.dimensions = value;
            this.Rectangle = new IntRect2(this.Rectangle.Origin, this.dimensions);
        }
    }

    public BloodMapObjectData(int x, int y, int length, int width, string prefabName, bool rotate)
    {
        IntVector2 position = new IntVector2(x, y);
        // Width goes in x and length in y, so length 3 and width 2 give dimensions (2, 3).
        IntVector2 dimensions = new IntVector2(width, length);
        // Set first so the Position and Dimensions setters below read a valid Origin and Size.
        Rectangle = new IntRect2(position, dimensions);
        this.Position = position;
        this.Dimensions = dimensions;
        this.prefabName = prefabName;
        this.rotated = rotate;
    }
    public BloodMapObjectData(BloodMapObjectData data)
    {
        this.Position = data.Position;
        this.Dimensions = data.Dimensions;
        this.prefabName = data.prefabName;
        this.rotated = data.rotated;
    }


    public BloodMapObjectData()
    {
        this.Rectangle = new IntRect2(IntVector2.zero, IntVector2.one);
        this.Position = IntVector2.zero;
        this.Dimensions = IntVector2.zero;
    }

    IntRect2 rectangle;
    IntVector2 position = IntVector2.zero;
    IntVector2 dimensions = IntVector2.zero;
    /// <summary>
    /// the full resource name of the prefab this object was built from.
    /// </summary>
    public string prefabName;

    /// <summary>
    /// Designates whether this object should be rotated when it is constructed on a map
    /// </summary>
    public bool rotated;
}
