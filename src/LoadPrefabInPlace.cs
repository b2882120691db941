/*
 * On Awake, replaces this object with an instance of a prefab that has the same position,
 * rotation, name and parent, then destroys this object.
 */
using UnityEngine;


public class LoadPrefabInPlace : MonoBehaviour {

	[SerializeField] private GameObject prefab;

	private void Awake () {
	    var instance = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
	    instance.name = name;
	    instance.transform.parent = transform.parent;
	    // The world map's story node entry for this object is pointed at the new instance.
	    var i = WorldMapController.Instance.storyNodes.IndexOf(gameObject);
	    if (i >= 0)
	        WorldMapController.Instance.storyNodes[i] = instance;
        Destroy(gameObject);
	}

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawCube(transform.position, Vector3.one*15);
    }
}
