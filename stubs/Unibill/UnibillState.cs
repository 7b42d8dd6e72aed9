// Stand-in for the Unibill store plugin (a billing service that is not rebuilt): the state
// that Unibiller.onBillerReady reports.

public enum UnibillState {
	SUCCESS,
}
