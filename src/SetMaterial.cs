/*
 * Shows a button, also in edit mode, that gives emptyMaterial to this transform's grandchildren.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetMaterial : MonoBehaviour
{
	public Material emptyMaterial;
		
    void OnGUI ()
    {
        if(GUI.Button(new Rect(10, 10, 150, 100), "Filter Incompleted\nand Duplicated\nBuildings"))
        {
			// Direct children and deeper levels keep their materials.
			foreach (Transform child in transform)
			{	foreach (Transform grandKid in child)
				{	grandKid.gameObject.renderer.material = emptyMaterial;
				}
			}
        }
     }
}
