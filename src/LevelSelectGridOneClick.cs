/*
 * Empty MonoBehaviour whose Start and Update contain no code.
 */
using UnityEngine;

public class LevelSelectGridOneClick : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}


}
