using UnityEngine;

public class DisableUnityFSFromPrefab : MonoBehaviour {
    public Aircraft[] lstAircraft;

	void Start () {
        foreach (Aircraft craft in lstAircraft)
        {
            AircraftInfo info = craft.gameObject.GetComponent<AircraftInfo>();

            Debug.Log(info.gameObject.name+" Categoria: " + info.aircraftGroup);
        }

        foreach (Aircraft lae in lstAircraft)
        {
            Transform model = lae.transform.FindChild("Model");
            model.parent = lae.transform.parent;
            model.gameObject.SetActive(true);

			JetEngineManager[] jetsConfigToRemove = model.GetComponentsInChildren<JetEngineManager>();
			if (jetsConfigToRemove != null) {
				foreach (JetEngineManager jet in jetsConfigToRemove) {
					jet.gameObject.SetActive (false);
				}
			}
        }

        foreach (Aircraft craft in lstAircraft)
        {
            craft.enabled = false;
        }
	}
}
