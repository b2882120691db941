/*
 * A definition entry that holds one integer value next to its inherited id.
 */
using P31RestKit;
using UnityEngine;
using Com.P31.Union.RestModule.JsonData;

public class GearModifierData : DefinitionBase
{
    public int value;

    public GearModifierData()
    {

    }

    public override string ToString()
    {
        // The '}}' prints one literal brace.
        return string.Format("ID: {0} Value: {1} }}", id, value);
    }
}
