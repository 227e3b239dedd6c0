/*
 * At Start, logs the distance from mainTr to tr1, the distance from mainTr to tr2, and the average
 * of the two.
 */
using UnityEngine;

public class DistanceForEditor : MonoBehaviour {

    public Transform mainTr;
    public Transform tr1;
    public Transform tr2;
	// Use this for initialization
	void Start () 
    {
        Debug.Log(Vector3.Distance(mainTr.position, tr1.position));
        Debug.Log(Vector3.Distance(mainTr.position, tr2.position));
        Debug.Log((Vector3.Distance(mainTr.position, tr1.position) + Vector3.Distance(mainTr.position, tr2.position)) / 2);
	}
	
}
