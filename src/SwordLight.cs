/*
 * Light-sword MeleeWeapon that stretches a line renderer between two transforms each frame and
 * scrolls the texture on its second shared material. It can also switch its box collider and every
 * line renderer on itself and its children on or off.
 */
using UnityEngine;

public class SwordLight : MeleeWeapon 
{
    public Transform startPosition;
    public Transform endPosition;

    float textureOffset = 0.0f;

    LineRenderer lineRenderer;

    // Use this for initialization
    void Start()
    {
        // Sets the same audio pitch as MeleeWeapon.Start and also caches the line renderer.
        _audioSource = GetComponent<AudioSource>();
        _audioSource.pitch = 1.4f;
        lineRenderer = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        lineRenderer.SetPosition(0, startPosition.position);
        lineRenderer.SetPosition(1, endPosition.position);

        textureOffset -= Time.deltaTime * 2;

        // Wraps the offset so it stays between -10 and 0 while scrolling at 2 units a second:
        // -10.03 becomes -0.03.
        if (textureOffset < -10)
        {
            textureOffset += 10;
        }
        lineRenderer.sharedMaterials[1].SetTextureOffset("_MainTex", new Vector2(textureOffset, 0));
    }

    void DisableLightSaber()
    {
        GetComponent<LineRenderer>().enabled = false;
        GetComponent<BoxCollider>().enabled = false;
        LineRenderer[] lineRenderers = GetComponentsInChildren<LineRenderer>();
        foreach (LineRenderer line in lineRenderers)
        {
            line.enabled = false;
        }
    }

    void EnableLightSaber()
    {
        GetComponent<LineRenderer>().enabled = true;
        LineRenderer[] lineRenderers = GetComponentsInChildren<LineRenderer>();
        foreach (LineRenderer line in lineRenderers)
        {
            line.enabled = true;
        }
        GetComponent<BoxCollider>().enabled = true;
    }
}
