using UnityEngine;
using System.Collections.Generic;

#if UNITY_EDITOR
using UnityEditor;
#endif

[ExecuteInEditMode]
public class CalculateDistance : MonoBehaviour {

    public Transform t1, t2;
    public bool Execute;
    public List<float> resultCache, deltaX, deltaY, deltaZ;
    public bool ClearCache;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Execute)
        {
            Execute = false;

            if (t1 != null && t2 != null)
            {
                resultCache.Add(Vector3.Distance(t1.position, t2.position));
                deltaY.Add(Mathf.Abs(t1.position.y) - Mathf.Abs(t2.position.y));
                deltaZ.Add(Mathf.Abs(t1.position.z) - Mathf.Abs(t2.position.z));
                deltaX.Add(Mathf.Abs(t1.position.x) - Mathf.Abs(t2.position.x));
            }
        }

        if(ClearCache)
        {
            ClearCache = false;
            resultCache.Clear();
            deltaX.Clear();
            deltaY.Clear();
            deltaZ.Clear();
        }
	}
}
