/*
 * A position and an Euler rotation stored as a serializable pair.
 */
using System;
using UnityEngine;

[Serializable]
public class PosRot
{
	public Vector3 pos;
	public Vector3 rot;
}
