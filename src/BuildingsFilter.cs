using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class BuildingsFilter : MonoBehaviour
{
	public Transform parent;

	void OnGUI()
	{
		if(GUI.Button(new Rect(10,10,150,100), "Filter Buildings"))
		{
			string anterior = null;
			// Over a copy of the child list, since DestroyImmediate (Destroy is refused in edit
			// mode) takes each child out at once.
			foreach (Transform child in parent.Cast<Transform>().ToArray())
			{
				// Drops a child named like its previous sibling or having exactly one child; the
				// first of a run stays.
				if((child.gameObject.name == anterior) || (child.transform.childCount == 1 ))
				{
					anterior = child.gameObject.name;
					DestroyImmediate(child.gameObject);
					Debug.Log("EQUAL: "+anterior);
				}
				else
					anterior = child.gameObject.name;
			}
		}
	}
}
