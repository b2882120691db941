/*
 * Adds capture scoring and radius settings to the indestructible sized map object.
 */
using UnityEngine;

public class CapturePointData : IndestructableSizedMapObjectData
{
    public int pointsPerTick;
    public int ticksBeforePointsStartGathering;
    public int captureAreaRadius;
}
