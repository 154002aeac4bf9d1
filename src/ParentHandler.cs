/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class ParentHandler : MonoBehaviour {

	void Start () {

	}

	void Update () {

	}
}
