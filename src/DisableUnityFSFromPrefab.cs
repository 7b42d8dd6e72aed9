/*
 * Turns each listed aircraft into a static display: it logs the aircraft's group, shows its
 * "Model" child with the jet-engine objects hidden, then disables every Aircraft component.
 */
using UnityEngine;

public class DisableUnityFSFromPrefab : MonoBehaviour {
    public Aircraft[] lstAircraft;

	void Start () {
        foreach (Aircraft craft in lstAircraft)
        {
            AircraftInfo info = craft.gameObject.GetComponent<AircraftInfo>();

            Debug.Log(info.gameObject.name+" Categoria: " + info.aircraftGroup);
        }

        foreach (Aircraft craft in lstAircraft)
        {
            Transform model = craft.transform.FindChild("Model");
            // Reparenting lifts the model out from under the aircraft object, so it sits beside
            // the aircraft in the hierarchy rather than beneath it.
            model.parent = craft.transform.parent;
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
