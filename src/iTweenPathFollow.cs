/*
 * When autoStart is set, moves the object along a named iTweenPath with iTween, after recording
 * its start position. With enableCallback on, each completed run switches between RavenPath01 and
 * RavenPath02 and restarts, so the object alternates between the two paths.
 */
using UnityEngine;

public class iTweenPathFollow : MonoBehaviour {

    public float timePath;
    public string pathName;
		public bool autoStart = true;
    public bool orientedPath;
    public iTween.LoopType loopType;
    public iTween.EaseType easeType;
    public Vector3 startPosition;
    public bool enableCallback;

    void Start()
    {
        startPosition = transform.position;

        // Stopping first keeps refresh from stacking a second tween on the same object.
        iTween.Stop(gameObject);

			if (autoStart) {
				iTween.MoveTo(gameObject, iTween.Hash ("path", iTweenPath.GetPath (pathName), "time", timePath, "looptype", loopType, 
				              				      "orienttopath", orientedPath, "looktime", 1, "easetype", easeType,
												"oncomplete", "onComplete", "oncompletetarget", this.gameObject));
			}
    }

    public void refresh()
    {
        Start();
    }

    public void onComplete()
    {
        if(enableCallback)
        {
            if (pathName == "RavenPath01")
                pathName = "RavenPath02";
            else
                pathName = "RavenPath01";
            refresh();
        }
    }
}
