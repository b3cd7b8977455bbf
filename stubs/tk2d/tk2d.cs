// Stand-in for the 2D Toolkit UI kit: the members the game calls. Art is a blank placeholder, so a
// sprite is just its name.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
    public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    public Vector3 scale = Vector3.one;
}

public class tk2dSlicedSprite : MonoBehaviour
{
    public string spriteName = string.Empty;
    public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
}

/// <summary>A tappable UI item; the host hands one, named after the button, to the screen's OnButton.</summary>
public class tk2dUIItem : MonoBehaviour
{
}
