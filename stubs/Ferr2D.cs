// Stand-in for the Ferr2D terrain tool's material asset (Ferr2DT_Material): src/ only loads it
// (TextureConfig.TerrainTextrue through Resources.Load) and hands it on; none of its members is
// called, so it holds nothing of its own.
using UnityEngine;

public class Ferr2DT_Material : ScriptableObject
{
}
