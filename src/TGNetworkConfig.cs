using UnityEngine;

/// <summary>
/// One entry of TGMediation.NetworkList. The shown code reads only adType.
/// </summary>
public class TGNetworkConfig
{
	public TGMediation.NetworkType network;

	public TGMediation.AdType adType;
	
	public int range;
	
	public string appid;
	
	public string zoneid;
}
