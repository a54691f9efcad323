using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Debug helper that casts a line between two transforms against the unwalkable layers on each
/// frame and passes two ellipse shapes built at those points to an EllipseCollision. The hits are
/// kept in col so that OnDrawGizmos can mark the corners of each blocking box and draw the line in
/// the scene view.
/// </summary>
public class MapCollider : MonoBehaviour {
	public Transform tran1;
	public Transform tran2;
	public LayerMask unwalkableMask;
	
	/// <summary>
	/// Filled by Update and read by OnDrawGizmos; it stays null until the first Update, so gizmos
	/// drawn before then show only the line.
	/// </summary>
	RaycastHit2D[] col;

	EllipseCollision collision = new EllipseCollision(10);
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 target = new Vector2 (tran1.position.x, tran1.position.y);
		Vector2 final = new Vector2 (tran2.position.x, tran2.position.y);

		col = Physics2D.LinecastAll(target, final, unwalkableMask);
		float xCenter = tran1.position.x;
		float yCenter = tran1.position.y;
		float radiusToCenter = 0.5f;
		float angle = 45;
		// At 45 degrees this is 0.5 * cos(45°), about 0.354, which is half the major radius times
		// about 0.707.
		float minorRadius = radiusToCenter * Mathf.Cos(Mathf.Deg2Rad * angle);

		float xTan = tran2.position.x;
		float yTan = tran2.position.y;

		float radiusXTan =  0.5f;
		float radiusYTan = radiusToCenter * Mathf.Cos(Mathf.Deg2Rad * angle);
		collision.collide (xCenter, yCenter, radiusToCenter, minorRadius, xTan, yTan, radiusXTan, radiusYTan);
	}

	void OnDrawGizmos() {
		List<Vector3> lst = new List<Vector3>();
		lst.Add (tran1.position);
		if (col != null) {
			Gizmos.color = Color.red;
			foreach (RaycastHit2D c in col) {
				// The cast assumes each hit in the mask has a BoxCollider2D; a hit on any other
				// collider type throws InvalidCastException.
				BoxCollider2D box = (BoxCollider2D)c.collider;  
				Vector2 size = box.size;  
				Vector3 positionTransform = box.transform.TransformPoint(box.offset);  
				  
				// The rect is sized from the collider's size and then centred on its world offset
				// point; the four cubes mark its corners.
				Rect rectDrawer = new Rect(0, 0, size.x, size.y);  
				rectDrawer.center = new Vector2(positionTransform.x, positionTransform.y);  
				Vector3[] vertices = new Vector3[]  
				{  
					new Vector3(rectDrawer.xMin, rectDrawer.yMax, 0),  
					new Vector3(rectDrawer.xMax, rectDrawer.yMax, 0),  
					new Vector3(rectDrawer.xMin, rectDrawer.yMin, 0),  
					new Vector3(rectDrawer.xMax, rectDrawer.yMin, 0)  
				};

				for (int i = 0; i < vertices.Length; i++) {  
					Gizmos.DrawCube(vertices[i], Vector3.one * 0.1f);
				}
			}
		}

		lst.Add (tran2.position);
		// With two points in lst, this pair loop draws exactly one line, from tran1 to tran2.
		for (int i = 0; i < lst.Count - 1; i ++) {
			for (int j = i +1; j < lst.Count; j++) {
				Gizmos.DrawLine(lst[i], lst[j]);
			}
		}
	}
}
