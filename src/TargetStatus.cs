/*
 * Holds a GameObject and a Sprite as one serializable entry.
 */
using UnityEngine;

[System.Serializable]
public class TargetStatus {
	public GameObject particleObject;
	public Sprite sprite;
}
