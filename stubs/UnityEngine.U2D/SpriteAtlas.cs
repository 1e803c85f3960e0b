// Stand-in for the Unity engine (UnityEngine.U2D.SpriteAtlas), written for this project.
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object { }
}
