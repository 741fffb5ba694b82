// Stand-in for 2D Toolkit (tk2d): sprites keep the name they were set to, animators what they play,
// and a button raises ButtonDownEvent when it is clicked.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName;

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

public class tk2dClippedSprite : tk2dSprite
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string clip;
    public bool isPlaying;

    public void Play()
    {
        isPlaying = true;
    }

    public void Play(string name)
    {
        clip = name;
        Play();
    }
}

public class tk2dButton : MonoBehaviour
{
    public event Action<tk2dButton> ButtonDownEvent;

    void OnClick()
    {
        if (ButtonDownEvent != null)
        {
            ButtonDownEvent(this);
        }
    }
}
