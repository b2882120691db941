/*
 * Holds a text label and a renderer whose material texture serves as the icon.
 */
using UnityEngine;

public class CreatureScrollerPrefab : MonoBehaviour {

	public TextMesh textMesh;
	public Renderer iconMount;

    public void SetText(string text)
    {
        textMesh.text = text;
    }

    public void MountIcon(Texture tex)
    {
        iconMount.material.mainTexture = tex;
    }
}
