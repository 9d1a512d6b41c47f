/*
 * Holds rectangle limits on the X and Z axes, editable in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class Done_Boundary 
{
	public float xMin, xMax, zMin, zMax;
}
