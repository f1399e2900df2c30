/*
 * Shows a temporary material whose texture offset jumps to random spots between 0.1 and 0.9 every
 * frame, then switches the renderer to mainMaterial; Start and OnEnable both restart the effect.
 */
using System;
using UnityEngine;

public class AppearanceAnimationScript : MonoBehaviour
{
    public Material material;
    public Material mainMaterial;

    private float currentTime;
    private bool endAnimation;

    private void Start()
    {
        currentTime = 0;
        endAnimation = false;

        renderer.material = material;
    }

    void OnEnable()
    {
        currentTime = 0;
        endAnimation = false;

        renderer.material = material;
    }

    private void Update()
    {
        if (endAnimation)
            return;

        currentTime += Time.deltaTime;

        material.mainTextureOffset = new Vector2(UnityEngine.Random.Range(0.1f,0.9f),UnityEngine.Random.Range(0.1f,0.9f));

        // Once the accumulated time passes one second, the final material goes on and the flag
        // stops all later jitter.
        if (currentTime > 1f)
        {
            renderer.material = mainMaterial;
            endAnimation = true;
        }
    }
}
