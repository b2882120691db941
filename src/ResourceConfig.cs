/*
 * An asset, created from Unity's Create menu, that lists resource loader entries.
 */
using System.Collections.Generic;
using P31RestKit;
using UnityEngine;

[CreateAssetMenu]
public class ResourceConfig : ScriptableObject 
{
	public List<RESOURCE_LOADER> resourceLoaderList;
}
