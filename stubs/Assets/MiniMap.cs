// Stand-in for the UGUI MiniMap package's bl_MiniMapItem (a marker on the minimap): a plain stand-in that records DestroyItem and HideItem.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    /// <summary>True once DestroyItem was called; the item is then disabled.</summary>
    public bool isDestroyed;
    /// <summary>True once HideItem was called.</summary>
    public bool isHidden;

    public void DestroyItem(bool inmediate)
    {
        isDestroyed = true;
        enabled = false;
    }

    public void HideItem()
    {
        isHidden = true;
    }
}
