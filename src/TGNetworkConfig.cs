using UnityEngine;

/// <summary>
/// One entry of TGMediation.NetworkList. Only adType is read (by TGMediation's isReady methods).
/// </summary>
public class TGNetworkConfig
{
	public TGMediation.NetworkType network;

	public TGMediation.AdType adType;
	
	public int range;
	
	public string appid;
	
	public string zoneid;
}
