using UnityEngine;

/// <summary>
/// Action data: the unit to move and where to move it.
/// </summary>
public class GGMoveUnit : GGActionGame {


    public Unit data;

    public Vector3 targetPos;

	// Use this for initialization
	public GGMoveUnit () {
	
	}
}
