// A small working replacement of the outside CameraFade script, written from its callers: an
// overlay of one colour whose alpha goes from clear to opaque (or back, with isFadeIn) over the
// given seconds of scene time. Its object goes with the scene, as the overlay does.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
    public Color color;
    public float alpha;
    private bool isFadeIn;
    private float duration;
    private float elapsed;
    private static CameraFade instance;

    public static void StartAlphaFade(Color color, bool isFadeIn, float duration)
    {
        if (!instance)
            instance = new GameObject("CameraFade").AddComponent<CameraFade>();
        instance.color = color;
        instance.isFadeIn = isFadeIn;
        instance.duration = duration;
        instance.elapsed = 0;
        instance.alpha = isFadeIn ? 1 : 0;
        Engine.Print($"CameraFade: fade {(isFadeIn ? "in from" : "out to")} {color} over {duration} s");
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float done = Mathf.Min(1, elapsed / duration);
        alpha = isFadeIn ? 1 - done : done;
    }
}
