/*
 * Scrolls a texture's offset every frame at uvAnimationRate per second, falling back to the
 * renderer's material when none is assigned.
 */
using UnityEngine;

public class scrollUv : MonoBehaviour
{
    public Material mat;
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";

    Vector2 uvOffset = Vector2.zero;

    void Start()
    {
        if (mat == null)
        {
            mat = GetComponent<Renderer>().material;
        }
    }

    void LateUpdate()
    {
        // The offset accumulates without wrapping, growing by one per second on x at the default
        // rate.
        uvOffset += (uvAnimationRate * Time.deltaTime);
        mat.SetTextureOffset(textureName, uvOffset);
    }
}
