// Stand-in for Real World Terrain's RealWorldTerrainVector2i: a pair of ints (the terrain grid's size).
public struct RealWorldTerrainVector2i
{
	public int x;
	public int y;
}
