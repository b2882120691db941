/*
 * Lists skirmish layouts by node count: five, seven or nine.
 */
using UnityEngine;

public enum SkirmishVariant
{
    NodeCount5,
    NodeCount7,
    NodeCount9
}
