using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

[ExecuteInEditMode]
public class AdjustForward : MonoBehaviour
{
    public Transform other;
    public bool Execute;
    public bool AdjustOther = true, AutoRemove = true;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Execute && other != null)
        {
            Execute = false;

            Vector3 direction = other.position - transform.position;

            transform.rotation = Quaternion.LookRotation(direction);
            if (AdjustOther)
            {
                other.rotation = Quaternion.LookRotation(-direction);
            }

            if (AutoRemove)
                DestroyImmediate(this);
        }
	}
}
