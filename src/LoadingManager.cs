/*
 * Swaps scenery placeholders near the aircraft for full prefabs loaded from Resources. Start
 * gathers every transform under pivotTerrenoParent as terrain placeholders, polls loadingManager
 * every two seconds and calls loadLate once after three seconds. firstThingsFirst has to run
 * before that call, because it creates the lists that loadLate and checkList use. Each poll checks
 * the active terrain pivots, runways and buildings against distance ranges, spawns the matching
 * prefabs and deactivates each placeholder so later polls skip it.
 */
using UnityEngine;
using System.Collections;

public class LoadingManager : MonoBehaviour {

	/// <summary>
	/// Filled in Start, and this includes pivotTerrenoParent itself, because
	/// GetComponentsInChildren returns the root's own Transform too.
	/// </summary>
	public GameObject[] quadsTerrenos;
	public GameObject[] runways;
	public GameObject[] buildinsCenario;
	public GameObject[] lateLoad;

	public System.Collections.ArrayList toLoadCenarioItens;
	public System.Collections.ArrayList toLoadLate;
	public System.Collections.ArrayList listaTemp;

	private int indiceQuads;
	private Aircraft aircraft;
	private GameObject lateLoading;

	public GameObject pivotTerrenoParent;

	public int distanciaTerrenos = 25000;
	public int distanciaBuildings = 5000;
	public int distanciaAirports = 8000;
	public int distanciaItens = 5000;

	void Start (){
		lateLoading = new GameObject ("LATE_LOADING");
		Transform[] terrainTransform = pivotTerrenoParent.GetComponentsInChildren<Transform> ();

		quadsTerrenos = new GameObject[terrainTransform.Length];
		for (int i=0; i<quadsTerrenos.Length; i++) {
			quadsTerrenos [i] = terrainTransform [i].gameObject;
		}

		// The first poll comes after two seconds. Any poll that finds no aircraft only looks one
		// up, so streaming starts at the second poll at the earliest.
		InvokeRepeating ("loadingManager", 2f, 2f);

		Invoke ("loadLate", 3f);
	}

	private void loadingManager(){

		// While no aircraft is known, each poll looks one up and sets the ranges. For example, a
		// far clip plane of 30000 gives terrain 15000, airports 7500 and items 7500.
		if (aircraft == null) {
			aircraft = FindObjectOfType<Aircraft> ();
			distanciaTerrenos = (int)(Camera.main.farClipPlane * 0.5f);
			distanciaAirports = distanciaTerrenos / 2;
			distanciaItens = distanciaAirports;
		} else {
			//CHECK QUAD TERRAINS
			foreach (GameObject obj in quadsTerrenos) {
				if (obj.activeInHierarchy) {
					float dist = Vector3.Distance (obj.transform.position, aircraft.transform.position);
					// Only names containing Pivot_Terreno are swapped, so other transforms under
					// the pivot parent, including the parent itself, are skipped.
					if (dist < distanciaTerrenos && obj.name.IndexOf ("Pivot_Terreno") >= 0) {
						// Name parts from index 2 onward rebuild the Resources path suffix.
						// Indices 3 and 4 hold the grid numbers used by the mirrored cases.
						string[] sufixos = obj.name.Split ('_');
						string nome = string.Empty;
						int tempIndice = 0;
						int subindiceTop = 0;
						int subindiceLeft = 0;
						int scaleY = -1;

						Vector3 posCustom = Vector3.zero;

						// In the Left case the last name part is dropped. Index 4 is remapped 3→0,
						// 2→1, 1→2 and anything else→3, and scaleY stays -1 to mirror the tile.
						if (obj.name.IndexOf ("_Left") >= 0) {// CASO A LISTA DE TERRENO ESTEJA ENCOSTADA NA ESQUERDA (BORDA 0)
							for (int j=2; j<sufixos.Length-1; j++) {
								if (j == 4) {
									tempIndice = int.Parse (sufixos [j]);
									if (tempIndice == 3) {
										tempIndice = 0;
									} else if (tempIndice == 2) {
										tempIndice = 1;
									} else if (tempIndice == 1) {
										tempIndice = 2;
									} else {
										tempIndice = 3;
									}
									nome = nome + "_" + tempIndice;
								} else {
									nome = nome + "_" + sufixos [j];
								}
							}

							// The offset uses the raw index 4 value. For example,
							// Pivot_Terreno_5_1_2_Left loads Terrain_5_1_1 at x = -63773.05 - 3 ×
							// 4211.805 = -76408.465.
							subindiceLeft = int.Parse (sufixos [4]) + 1; // SUFIXO DO TERRENO X+1
							posCustom.x = -63773.05f - (subindiceLeft * (4211.805f));

						} else if (obj.name.IndexOf ("_Top") >= 0) { // CASO A LISTA DE TERRENO ESTEJA ENCOSTADA EM CIMA (BORDA 1)
							for (int j=2; j<sufixos.Length-1; j++) {
								nome = nome + "_" + sufixos [j];
							}

							subindiceLeft = int.Parse (sufixos [4]) + 1;
							subindiceTop = int.Parse (sufixos [3]) + 1;

							posCustom.x = -63773.05f - (subindiceLeft * (4211.805f));
							posCustom.z = 29520.84f + (subindiceTop * (2779.873f));
						} else if (obj.name.IndexOf ("_copy") >= 0) {
							for (int j=2; j<sufixos.Length-1; j++) {
								if (j == 3) {
									tempIndice = int.Parse (sufixos [j]);
									if (tempIndice == 3) {
										tempIndice = 0;
									} else if (tempIndice == 2) {
										tempIndice = 1;
									} else if (tempIndice == 1) {
										tempIndice = 2;
									} else {
										tempIndice = 3;
									}
									nome = nome + "_" + tempIndice;
								} else {
									nome = nome + "_" + sufixos [j];
								}
							}

							subindiceTop = tempIndice + 1;
							posCustom.z = 29520.84f + (subindiceTop * (2779.873f));

						} else {
							for (int j=2; j<sufixos.Length; j++) {
								nome = nome + "_" + sufixos [j];
							}
							scaleY = 1;
						}
						// nome starts with an underscore, giving a path such as
						// NewTerrain/Terrain_5_1_1.
						GameObject terrainPrefab = (GameObject)Resources.Load ("NewTerrain/Terrain" + nome);

						// A zero coordinate means "not set" and falls back to the prefab's own
						// position. Since y is never set, it always comes from the prefab.
						posCustom = new Vector3 (posCustom.x == 0 ? terrainPrefab.transform.position.x : posCustom.x,
							posCustom.y == 0 ? terrainPrefab.transform.position.y : posCustom.y,
							posCustom.z == 0 ? terrainPrefab.transform.position.z : posCustom.z);

						GameObject terrainInstance = (GameObject)Instantiate (terrainPrefab, posCustom, terrainPrefab.transform.rotation);
						terrainInstance.name = "zzz: " + terrainInstance.name;
						terrainInstance.transform.parent = lateLoading.transform;
						terrainInstance.transform.localScale = new Vector3 (terrainInstance.transform.localScale.x,
							terrainInstance.transform.localScale.y * scaleY, terrainInstance.transform.localScale.z);
						obj.SetActive (false);
					}
				}
			}

			//CONTINUAR O PROCESSAMENTO DOS AERPORTOS
			foreach (GameObject obj in runways) {
				if (obj.activeInHierarchy) {
					float dist = Vector3.Distance (obj.transform.position, aircraft.transform.position);
					if (dist < distanciaAirports) {
						string nomeAeroporto = obj.name.Split ('_') [1];
						// A missing prefab makes Instantiate throw, and the exception is only
						// logged. Clones made before the failure remain, and the placeholder is
						// still deactivated, so it is not retried.
						try {
							GameObject terrainPrefab = (GameObject)Resources.Load ("Texture/Texture_" + nomeAeroporto);
							GameObject runwayPrefab = (GameObject)Resources.Load ("Runway/Runway_" + nomeAeroporto);
							GameObject buildingsPrefab = (GameObject)Resources.Load ("Buildings/Buildings_" + nomeAeroporto);

							GameObject terrainClone = (GameObject)Instantiate (terrainPrefab, terrainPrefab.transform.position, terrainPrefab.transform.rotation);
							GameObject runwayClone = (GameObject)Instantiate (runwayPrefab, runwayPrefab.transform.position, runwayPrefab.transform.rotation);
							GameObject buildingsClone = (GameObject)Instantiate (buildingsPrefab, buildingsPrefab.transform.position, buildingsPrefab.transform.rotation);

							terrainClone.name = "zzz: " + terrainClone.name;
							runwayClone.name = "zzz: " + runwayClone.name;
							buildingsClone.name = "zzz: " + buildingsClone.name;

							terrainClone.transform.parent = lateLoading.transform;
							runwayClone.transform.parent = lateLoading.transform;
							buildingsClone.transform.parent = lateLoading.transform;
						} catch (System.Exception e) {
							Debug.Log (e.ToString ());
						}

						obj.SetActive (false);
					}
				}
			}

			// CONTINUAR CARREGANDO OS BUILDINGS
			foreach (GameObject obj in buildinsCenario) {
				if (obj.activeInHierarchy) {
					float dist = Vector3.Distance (obj.transform.position, aircraft.transform.position);
					if (dist < distanciaItens) {
						// The name split sits inside the try here, so a malformed name is logged
						// as well. In either case the placeholder is deactivated.
						try {
							string nomeBuilding = obj.name.Split ('_') [1];
							GameObject buildingPrefab = (GameObject)Resources.Load ("item_" + nomeBuilding);
							GameObject itensClone = (GameObject)Instantiate (buildingPrefab, buildingPrefab.transform.position, buildingPrefab.transform.rotation);
							itensClone.name = "zzz: " + itensClone.name;
							itensClone.transform.parent = lateLoading.transform;
						} catch (System.Exception e) {
							Debug.Log (e.ToString ());
						}

						obj.SetActive (false);
					}
				}
			}

		}
	}

	private void loadLate(){
		foreach (GameObject obj in toLoadLate) {
			GameObject newGO = (GameObject)Instantiate (obj, obj.transform.position, obj.transform.rotation);
			newGO.name = "zzz:  " + newGO.name;
			newGO.transform.parent = lateLoading.transform;
		}

		GameObject luzesAeroportos = (GameObject)Resources.Load ("AIRPORTS_LIGHTS");
		GameObject lampInstance = (GameObject)Instantiate (luzesAeroportos, luzesAeroportos.transform.position, luzesAeroportos.transform.rotation);
		lampInstance.name = "zzz: " + lampInstance.name;
		lampInstance.transform.parent = lateLoading.transform;
	}

	/// <summary>
	/// Spawns each object closer than minDistance to the aircraft and returns a new list holding
	/// the rest. It returns null for a null or empty list. For example, objects at 100, 6000 and
	/// 9000 with minDistance 5000 spawn the first and return the other two.
	/// </summary>
	public System.Collections.ArrayList checkList(System.Collections.ArrayList lst, float minDistance){

		if (lst != null) {
			if (lst.Count > 0) {
				if (listaTemp.Count > 0) {
					listaTemp.RemoveRange (0, listaTemp.Count);
				}

				foreach (GameObject obj in lst) {//VERIFICAR SE CARREGA OU NAO
					float dist = Vector3.Distance (obj.transform.position, aircraft.transform.position);
					if (dist < minDistance) {
						GameObject newGO = (GameObject)Instantiate (obj, obj.transform.position, obj.transform.rotation);
						newGO.name = "zzz:  " + newGO.name;
					} else {
						listaTemp.Add (obj);
					}
				}

				// The caller's list is emptied, so callers have to use the returned list.
				lst.RemoveRange (0, lst.Count);
				lst = new System.Collections.ArrayList ();
				foreach (GameObject obj in listaTemp) {
					lst.Add (obj);
				}
				return lst;
			}
		}
		return null;
	}

	/// <summary>
	/// Takes the mission from MissionCreator, then MissionTutorial, or else creates a new Mission
	/// with aeroportoInicial NONE. It spawns that airport's three prefabs without a parent and
	/// disables runway placeholders whose names contain the key, case-insensitively, so polling
	/// won't spawn them again.
	/// </summary>
	public void firstThingsFirst(){
		Mission tempMission = MissionCreator.mission;
		if (tempMission == null) {
			tempMission = MissionTutorial.mission;
		}

		if (tempMission == null) {
			tempMission = new Mission ();
			tempMission.aeroportoInicial = "NONE";
		}

		listaTemp = new System.Collections.ArrayList ();
		toLoadCenarioItens = new System.Collections.ArrayList ();
		toLoadLate = new System.Collections.ArrayList ();

		GameObject terrainPrefab = (GameObject)Resources.Load ("Texture/Texture_" + tempMission.aeroportoInicial);
		GameObject runwayPrefab = (GameObject)Resources.Load ("Runway/Runway_" + tempMission.aeroportoInicial);
		GameObject buildingsPrefab = (GameObject)Resources.Load ("Buildings/Buildings_" + tempMission.aeroportoInicial);

		GameObject terrainClone = (GameObject)Instantiate (terrainPrefab, terrainPrefab.transform.position, terrainPrefab.transform.rotation);
		GameObject runwayClone = (GameObject)Instantiate (runwayPrefab, runwayPrefab.transform.position, runwayPrefab.transform.rotation);
		GameObject buildingsClone = (GameObject)Instantiate (buildingsPrefab, buildingsPrefab.transform.position, buildingsPrefab.transform.rotation);

		terrainClone.name = "zzz: " + terrainClone.name;
		runwayClone.name = "zzz: " + runwayClone.name;
		buildingsClone.name = "zzz: " + buildingsClone.name;

		//DESATIVAR O AEROPORTO INICIAL PARA PODER CARREGAR TUDO DEPOIS (LATE LOADING)
		foreach (GameObject obj in runways) {
			if (obj.name.ToLower ().IndexOf (tempMission.aeroportoInicial.ToLower ()) >= 0) {
				obj.SetActive (false);
			}
		}
		foreach (GameObject obj in lateLoad) {
			toLoadLate.Add (obj);
		}
	}

}
