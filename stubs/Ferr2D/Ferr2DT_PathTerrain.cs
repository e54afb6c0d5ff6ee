// Stand-in for Ferr2D's path terrain (not to be had here): the vertex colour that src/ tints; there is no mesh to rebuild.
using UnityEngine;

public class Ferr2DT_PathTerrain : MonoBehaviour
{
    public Color vertexColor = new Color(1f, 1f, 1f, 1f);

    public void RecreatePath(bool aFullBuild)
    {
    }
}
