/*
 * Scrolls the renderer's main texture by adding speed times frame time to a UV offset each frame.
 */
using UnityEngine;

public class vAnimateUV : MonoBehaviour
{
    public Vector2 speed;

    public Renderer _renderer;

    private Vector2 offSet;

    private void Update()
    {
        this.offSet.x = this.offSet.x + this.speed.x * Time.deltaTime;
        this.offSet.y = this.offSet.y + this.speed.y * Time.deltaTime;
        this._renderer.material.SetTextureOffset("_MainTex", this.offSet);
    }
}
