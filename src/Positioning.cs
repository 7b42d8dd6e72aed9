/*
 * Mutable route point: pose, sequence index and visited flag (state).
 */
using UnityEngine;

public class Positioning {
    public int indice;
    public Vector3 pos;
    public Quaternion rot;
    public int state = 0;// 0 = not found 	1 = found

	public Positioning() {
	}
}
