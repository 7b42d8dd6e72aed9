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
			foreach (Transform child in parent)
			{
				// Drops a child named like its previous sibling or having exactly one child; the
				// first of a run stays.
				if((child.gameObject.name == anterior) || (child.transform.childCount == 1 ))
				{
					anterior = child.gameObject.name;
					Destroy(child.gameObject);
					Debug.Log("EQUAL: "+anterior);
				}
				else
					anterior = child.gameObject.name;
			}
		}
	}
}
