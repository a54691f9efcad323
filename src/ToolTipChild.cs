using UnityEngine;

/// <summary>
/// A tutorial step's tooltip, placed where the step says when it forces a position.
/// </summary>
public class ToolTipChild : MonoBehaviour {
	public void initPos(Vector3 pos){
		transform.localPosition = pos;
	}
}
