	/// <summary>
	/// Plain data for one mission: airport and waypoint names, runway indices, reward and other
	/// fields kept as text, plus its plane.
	/// </summary>
	public class Mission
	{
		public string aeroportoInicial;
		public string aeroportoFinal;
		public string takeoffRunway;
		public string direction;
		public string landingRunway;
		public string engineFail;
		public string wheater;
		public string missionDistance;
		public string reward;
		public string fuel;
		public MissionPlane missionPlane;
		public Mission ()
		{
		}
	}
