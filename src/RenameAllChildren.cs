using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
using System;
#endif

[ExecuteInEditMode]
public class RenameAllChildren : MonoBehaviour
{
    public bool Execute;
    public string toSearch, toWrite;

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

            if (toSearch.Length > 0)
            {
                foreach (Transform t in transform)
                {
                    t.gameObject.name = t.gameObject.name.Replace(toSearch, toWrite);
                }
            }
            else
            {
                foreach (Transform t in transform)
                {
                    t.gameObject.name = toWrite + t.gameObject.name;
                }
            }
        }
	}
}
