/*
 * Lays out a 20-by-20 grid of trigger zones and runs offline jobs that prepare building data
 * files. One second after start it creates 400 child objects, each with a flat trigger BoxCollider
 * and a PivotColision component, and it hands the material list to CreateMesh. Inspector flags,
 * checked in Update, schedule one-shot jobs a second later. The job shown merges five .dat files
 * per zone into one .bytes file. Jobs are started by Invoke with string names, so renaming one of
 * these methods breaks its call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Collections;
[System.Serializable]
//classe que persiste um ponto.
public class PointPersist
{
    public float x, z;
    
    public PointPersist(Vector2 positionXZ)
    {
        this.x = positionXZ.x;
        // The Vector2's y component carries the world z coordinate, so it is stored as z.
        this.z = positionXZ.y;
    }
}
public class MeshCreator : MonoBehaviour
{
    //Configure the Order of buildings in a static mesh is important for batching
    public Material[] listOfMaterials;
    public bool createDatFiles, createMeshs, createRealFileName,createByArea;
    FileInfo[] info;
    public float offsetX, offsetY;
    void Start()
    {
        Resources.Load("dataset");
        Invoke("addMeshColiderToPivot", 1f);
        CreateMesh.listOfMaterials = listOfMaterials;
    }
    void addMeshColiderToPivot()
    {
        float pX = 0;
        float pZ = 0;
        // Zones step 2779.88 along z and move 4211.8 along x after each 20th; for example, i=19
        // sets pX to 4211.8, so zone 20 sits at (4211.8, 0, 0).
        for (int i = 0; i < 400; i++)
        {
            GameObject go = new GameObject("" + i);
            go.transform.parent = this.gameObject.transform;
            go.transform.localPosition = new Vector3(pX, 0, pZ);
            BoxCollider boxCollider = go.AddComponent<BoxCollider>();
            // The collider has zero height, and the offsets enlarge it without changing the
            // spacing, so positive offsets make neighbouring zones overlap.
            boxCollider.size = new Vector3(offsetX + 4211.8f, 0, offsetY + 2779.88f);
            boxCollider.isTrigger = true;
            go.layer = this.gameObject.layer;
            go.AddComponent<PivotColision>();
            pZ += 2779.88f;
            // After every 20 zones the next column starts.
            if (i % 20 == 19)
            {
                pX += 4211.8f;
                pZ = 0;
            }
        }
    }
    void Update() {
        // Each flag is cleared right after scheduling, so a job is queued only once per tick of
        // the flag.
        if (createMeshs) {
            Invoke("createMeshsFromFile", 1f);
            createMeshs = false;
        }
        if (createDatFiles) {
            Invoke("createDatFilesFromFiles", 1f);
            createDatFiles = false;
        }
        if (createRealFileName) {
            Invoke("changeForRealNames", 1f);
            createRealFileName = false;
        }
        if (createByArea) {
            Invoke("createFileByArea", 1f);
            createByArea = false;
        }
    }
    /// <summary>
    /// Orders by the product of the three scales, largest first; for example, 2*3*4=24 sorts before
    /// 1*1*10=10, and equal products compare as 0.
    /// </summary>
    public class ComparadorDeArea : IComparer
    {
        int IComparer.Compare(object x, object y)
        {
            BuildingPersist pX = (BuildingPersist)x;
            BuildingPersist pY = (BuildingPersist)y;
            float areaX = pX.scaleX * pX.scaleY * pX.scaleZ;
            float areaY = pY.scaleX * pY.scaleY * pY.scaleZ;
            if (areaX > areaY)
            {
                return -1;
            }
            else if (areaX < areaY)
            {
                return 1;
            }
            else return 0;

        }
    }
    void createFileByArea()
    {
        for (int i = 0; i < 400; i++)
        {
            // Each zone index has five banded source files, and all five are read and merged.
            String strFile1 = "OSM-"+i+".xml_00_10.dat";
            String strFile2 = "OSM-" + i + ".xml_10_30.dat";
            String strFile3 = "OSM-" + i + ".xml_30_50.dat";
            String strFile4 = "OSM-" + i + ".xml_50_70.dat";
            String strFile5 = "OSM-" + i + ".xml_70_100.dat";
            String[] files = {strFile1, strFile2, strFile3,strFile4,strFile5};
            ArrayList listToPersist = new ArrayList();
            bool salva = false;
            for (int c = 0; c < 5; c++)
            {
                FileSerializableManager filePersist = new FileSerializableManager(files[c]);
                ArrayList buildings = filePersist.loadFile();
                // salva becomes true when any file has entries, even if the size filter later
                // rejects them all, and in that case an empty list is saved.
                if (buildings.Count > 0)
                {
                    salva = true;
                    for (int j = 0; j < buildings.Count; j++)
                    {
                        BuildingPersist building = (BuildingPersist)buildings[j];
                        // Only buildings smaller than 500 on both x and z are kept.
                        if (building.scaleX < 500 && building.scaleZ < 500)
                        { 
                            listToPersist.Add(building);
                        }
                    }
                }
            }
            if (salva)
            {
                ComparadorDeArea c = new ComparadorDeArea();
                listToPersist.Sort(c);
                int maxBuildings = 300;
                // After sorting, only the 300 largest remain; with 450 buildings, 150 are removed
                // starting at index 300.
                if(listToPersist.Count > maxBuildings)
                {
                    listToPersist.RemoveRange(maxBuildings, listToPersist.Count-maxBuildings);
                }
                // Output is named by zone index alone, such as "7.bytes".
                FileSerializableManager filePersist = new FileSerializableManager(i+".bytes");
                filePersist.saveFile(listToPersist);
            }
        }
        Debug.Log("Terminou");

    }
}
