// Stand-in for LeanTween's LTRect (a rect that tweens can animate; LeanTween is not served by
// NuGet): it holds the rect.
using UnityEngine;

public class LTRect
{
    public Rect rect;

    public LTRect(float x, float y, float width, float height) => rect = new Rect(x, y, width, height);
}
