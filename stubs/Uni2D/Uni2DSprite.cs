// Stand-in for the Uni2D plug-in's sprite component (Uni2DSprite). Nothing is drawn here, so the
// sprite only keeps the vertex colour the game gives it.
using UnityEngine;

public class Uni2DSprite : MonoBehaviour
{
    Color vertexColor = Color.white;

    /// <summary>The colour the sprite's vertices are tinted with; white by default.</summary>
    public Color VertexColor
    {
        get { return vertexColor; }
        set { vertexColor = value; }
    }
}
