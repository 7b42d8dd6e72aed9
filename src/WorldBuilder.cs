/*
 * Builds terrain lazily through a queue. InstantiateNewTerrain creates an empty named placeholder
 * under a parent and queues it. LateUpdate handles one entry per frame, starting with the newest.
 * For each entry it loads a prefab with the placeholder's name from Resources and parents it under
 * the placeholder, then gives it the material of the same name or the water material. LateUpdate
 * also widens the game camera's far clip plane step by step. WBTriggerInstantiate only holds
 * references.
 */
using System.Collections.Generic;
using UnityEngine;

public class WBInstantiate : MonoBehaviour
{
    public List<GameObject> instantiateList;

    //water mask
    public Material waterMaterial;

    private TGGameCamera gamecam;

    private void Start()
    {
        // Start replaces any serialized list with a new empty one.
        instantiateList = new List<GameObject>();
    }

    private void LateUpdate()
    {
        if (instantiateList.Count > 0)
        {
            GameObject go = instantiateList[instantiateList.Count - 1];

            // A placeholder without a prefab of its name is dropped like a destroyed one.
            Object prefab = go != null ? Resources.Load(go.name, typeof(GameObject)) : null;
            if (prefab != null)
            {
                GameObject inst = Instantiate(prefab) as GameObject;
                // Passing true keeps the prefab's world position instead of offsetting it by the
                // placeholder's transform.
                inst.transform.SetParent(go.transform, true);
                Material mat = Resources.Load(go.name, typeof(Material)) as Material;
                if (mat == null) mat = waterMaterial;
                MeshRenderer meshRenderer = inst.GetComponent<MeshRenderer>();
                if (meshRenderer != null) meshRenderer.sharedMaterial = mat;
            }

            // Removed even when the placeholder was destroyed or had no prefab, so the queue keeps
            // draining.
            instantiateList.Remove(go);
            // The camera is only looked up while the queue has entries.
            if (gamecam == null)
                gamecam = FindObjectOfType<TGGameCamera>();
        }
        if (gamecam != null && gamecam.gameCamera.farClipPlane < 20000)
            gamecam.gameCamera.farClipPlane = Mathf.Clamp(gamecam.gameCamera.farClipPlane + 100, 100, 20000);
    }

    public GameObject InstantiateNewTerrain(Transform parent, string terrainName)
    {
        GameObject go = new GameObject();

        go.name = terrainName;
        go.transform.SetParent(parent, true);
        instantiateList.Add(go);

        return go;
    }
}

public class WBTriggerInstantiate : MonoBehaviour
{
    public GameObject instance;

    public WBInstantiate wbInstantiate;
}
