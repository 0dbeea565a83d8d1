// Stand-in for the 2D Toolkit plug-in: a button that sends its message to its target when its
// collider is tapped, a clipped sprite, and a sprite animator that reports when its clip has run.
using System;
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName;

    void OnMouseUpAsButton()
    {
        if (enabled && targetObject) targetObject.SendMessage(messageName);
    }
}

public class tk2dClippedSprite : Behaviour
{
    public Rect ClipRect;
}

public class tk2dSpriteAnimationClip
{
    public int frames;
    public float fps;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip DefaultClip;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    public bool Playing;
    float left;

    public void Play()
    {
        Playing = true;
        left = DefaultClip.frames / DefaultClip.fps;
    }

    /// <summary>The clip runs its length, frames / fps.</summary>
    void Update()
    {
        if (!Playing || (left -= Time.deltaTime) > 0f) return;
        Playing = false;
        AnimationCompleted?.Invoke(this, DefaultClip);
    }
}
