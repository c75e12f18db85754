/*
 * Each frame, writes Color and outline into this renderer's _ScriptColor and _Float0 shader
 * properties through a MaterialPropertyBlock, so the shared material is not instanced per object.
 */
using UnityEngine;

public class SetOutlineColor : MonoBehaviour
{
    public float outline = 0.008f;
    public Color Color;

    private Renderer _renderer;
    private MaterialPropertyBlock _propBlock;

    void Awake()
    {
        _propBlock = new MaterialPropertyBlock();
        _renderer = GetComponent<Renderer>();
    }

    void Update ()
    {
        _renderer.GetPropertyBlock(_propBlock);
        _propBlock.SetColor("_ScriptColor", Color);
        _propBlock.SetFloat("_Float0", outline);
        _renderer.SetPropertyBlock(_propBlock);
    }
}
