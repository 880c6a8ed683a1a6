/*
 * Data for a camera zone. PlayerControl sets cameraControl.PosY to OnPos on entry and to OutPos on
 * exit.
 */
using UnityEngine;

public class changPosCamera : MonoBehaviour {

	public float OnPos;
	public float OutPos;
}
