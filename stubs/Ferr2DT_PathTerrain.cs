// Stand-in for the Ferr2D terrain asset: it keeps the vertex colour; Build makes no mesh here.
using UnityEngine;

public class Ferr2DT_PathTerrain : MonoBehaviour
{
	public Color vertexColor = Color.white;

	public void Build(bool aFullBuild) { }
}
