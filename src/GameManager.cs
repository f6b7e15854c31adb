/*
 * Sets up a gameplay level from two saved values. Vehicle, which runs from 1 to 3 and is written
 * by the selection screen, chooses and activates one entry of vehicles. Level, which is one-based,
 * chooses the matching spawnPoint child for the vehicle's position and rotation and the matching
 * parkingPoint child, the only one left active. The children of that parking point are collected
 * into childPassengers and hidden; Start then shows only the first.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject parkingPoint;

    public GameObject spawnPoint;

    public GameObject[] vehicles;

    [HideInInspector]
    public List<GameObject> childPassengers = new List<GameObject>();

    List<GameObject> parkingPoints = new List<GameObject>();
    List<GameObject> spawnPoints = new List<GameObject>();
    [HideInInspector]
    public GameObject Vehicle;

    [HideInInspector]
    public int currentGroup;
    int levelpref;
    GameObject currentLevel;

    void Awake()
    {
        levelpref = PlayerPrefs.GetInt("Level");

        for (int i = 0; i < spawnPoint.transform.childCount; i++)
        {
            spawnPoints.Add(spawnPoint.transform.GetChild(i).gameObject);
            // Both lists are filled at the same index, so parkingPoint needs at least as many
            // children as spawnPoint.
            parkingPoints.Add(parkingPoint.transform.GetChild(i).gameObject);
        }

        if (PlayerPrefs.GetInt("Vehicle") == 1)
        {
            Vehicle = vehicles[0];
            Vehicle.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Vehicle") == 2)
        {
            Vehicle = vehicles[1];
            Vehicle.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Vehicle") == 3)
        {
            Vehicle = vehicles[2];
            Vehicle.SetActive(true);
        }


        // Level 3 uses spawnPoints[2]. A Vehicle value outside 1 to 3 leaves Vehicle unset, so
        // this line needs one of those three values.
        Vehicle.transform.position = spawnPoints[levelpref - 1].transform.position;

        Vehicle.transform.rotation = spawnPoints[levelpref - 1].transform.rotation;

        for (int i = 0; i < parkingPoints.Count; i++)
        {
            parkingPoints[i].SetActive(false);
        }

        parkingPoints[levelpref - 1].SetActive(true);



        currentLevel = parkingPoints[levelpref - 1];

        for (int i = 0; i < currentLevel.transform.childCount; i++)
        {
            childPassengers.Add(currentLevel.transform.GetChild(i).gameObject);
            childPassengers[i].SetActive(false);
        }
    }

    void Start()
    {
        currentGroup = 0;
        // Needs the chosen parking point to have at least one child.
        childPassengers[currentGroup].SetActive(true);
    }
}
