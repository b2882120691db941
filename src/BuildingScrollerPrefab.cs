/*
 * Sets a TextMesh label and parents an icon object under a mount point, sizing it against the
 * renderer that Awake finds among this object's children, so Awake must run before MountSprite.
 */
using UnityEngine;

public class BuildingScrollerPrefab : MonoBehaviour
{
    public TextMesh textMesh;
    public Transform mountPoint;

    private Renderer rendererToUse;

    void Awake()
    {
        rendererToUse = GetComponentInChildren<Renderer>();
    }

    public void SetText(string text)
    {
        textMesh.text = text;
    }

    public void MountSprite(GameObject icon)
    {
        icon.layer = LayerMask.NameToLayer("GUI");

        icon.transform.parent = mountPoint;
        icon.transform.localPosition = Vector3.zero;
        icon.transform.localEulerAngles = Vector3.zero;

        var spriteRenderer = icon.GetComponentInChildren<Renderer>();
        if (spriteRenderer != null)
        {
            // The icon's larger world side is scaled to three times the reference renderer's
            // height: a reference height of 2 and a sprite bound of 4 by 1 give 2 / 4 * 3 = 1.5.
            icon.transform.localScale = Vector3.one*(rendererToUse.bounds.size.y/
                                        Mathf.Max(spriteRenderer.bounds.size.x, spriteRenderer.bounds.size.y)) * 3;
            icon.transform.localPosition = new Vector3(0, -10, 0);
        }
    }
}
