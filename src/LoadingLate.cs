/*
 * Spawns copies of queued scene objects near an aircraft. Every half second, each of three queues
 * clones the objects within its own distance of the aircraft and keeps the rest for later. One
 * further queue is cloned in full once, three seconds in. The three timed passes share one scratch
 * list.
 */
using System.Collections;
using UnityEngine;

public class LoadingLate : MonoBehaviour
{

    public GameObject[] quadsTerrenos;
    public GameObject[] runways;
    public GameObject[] aiportTextures;
    public GameObject[] aiportBuildings;
    public GameObject[] buildinsCenario;
    public GameObject[] lateLoad;

    public ArrayList toLoadAirport;
    public ArrayList toLoadQuadsTerrentos;
    public ArrayList toLoadCenarioItens;
    public ArrayList toLoadLate;
    //auxiliar
    public ArrayList listaTemp;

    int indiceQuads;
    Aircraft aircraft;

    public int distanciaTerrenos = 25000;
    public int distanciaAirports = 8000;
    public int distanciaItens = 5000;

    void Start()
    {
        this.toLoadAirport = new ArrayList();
        this.toLoadQuadsTerrentos = new ArrayList();
        this.listaTemp = new ArrayList();
        this.toLoadCenarioItens = new ArrayList();
        this.toLoadLate = new ArrayList();
        // The first tick only finds the aircraft, so distance checks start on the second tick, one
        // second in.
        InvokeRepeating("loadingManager", 0.5f, 0.5f);
        Invoke("loadLate",3f);
    }

    void loadingManager()
    {
        if (aircraft == null)
        {
            aircraft = FindObjectOfType<Aircraft>();
            return;
        }

        // Each queue is replaced by what remains; once a queue empties, checkList returns null and
        // it stays null.
        toLoadQuadsTerrentos = checkList(toLoadQuadsTerrentos,distanciaTerrenos); 
        toLoadAirport = checkList(toLoadAirport, distanciaAirports);
        toLoadCenarioItens = checkList(toLoadCenarioItens, distanciaItens);
    }

    void loadLate()
    {
        foreach (GameObject o in this.toLoadLate)
        {
            // Clones every entry regardless of distance, and the list is not cleared afterwards.
            GameObject obj = (GameObject)Instantiate(o, o.transform.position, o.transform.rotation);
            obj.name = "000:  "+ obj;
        }
    }

    public ArrayList checkList(ArrayList lst, float minDistance)
    {
        if (lst != null && lst.Count > 0)
        {
            if (listaTemp.Count > 0)
            {
                listaTemp.RemoveRange(0, listaTemp.Count);
            }
            foreach (GameObject o in lst)
            {
                float distance = Vector3.Distance(o.transform.position, aircraft.transform.position);

                // With distanciaTerrenos at 25000, a quad 20000 away is cloned and dropped from
                // the queue, while one 30000 away is kept for later ticks.
                if (distance < minDistance)
                {
                    GameObject obj = (GameObject) Instantiate(o, o.transform.position, o.transform.rotation);
                    obj.name = "000:  " + obj;
                }
                else
                    listaTemp.Add(o);
            }

            lst.RemoveRange(0,lst.Count);
            // Survivors are copied out of listaTemp so the returned list doesn't alias the scratch
            // list, which the next call clears.
            lst = new ArrayList();
            foreach (GameObject ob in listaTemp)
            {
                lst.Add(ob);
            }
            return (lst);
        }

        return null;
    }


}
