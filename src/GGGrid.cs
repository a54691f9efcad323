using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A path grid over the field: square nodes of nodeSize from origin (its bottom left corner). Obstacles
/// block nodes for good (setNode); units take and free the nodes they stand on.
/// </summary>
public class GGGrid {
	public Vector3 origin;
	public float nodeSize;
	public int sizeX, sizeY;
	public Node[,] nodes;
	public bool[,] blocked;

	public GGGrid(Vector3 origin, float width, float height, float nodeSize){
		this.origin = origin;
		this.nodeSize = nodeSize;
		sizeX = Mathf.RoundToInt(width / nodeSize);
		sizeY = Mathf.RoundToInt(height / nodeSize);
		nodes = new Node[sizeX, sizeY];
		blocked = new bool[sizeX, sizeY];
		for (int x = 0; x < sizeX; x++) {
			for (int y = 0; y < sizeY; y++) {
				nodes[x, y] = new Node(true, origin + new Vector3((x + 0.5f) * nodeSize, (y + 0.5f) * nodeSize), x, y);
			}
		}
	}

	/// <summary>The node under a world point; points off the grid give its nearest edge node.</summary>
	public Node NodeFromWorldPoint(Vector3 pos){
		int x = Mathf.Clamp(Mathf.FloorToInt((pos.x - origin.x) / nodeSize), 0, sizeX - 1);
		int y = Mathf.Clamp(Mathf.FloorToInt((pos.y - origin.y) / nodeSize), 0, sizeY - 1);
		return nodes[x, y];
	}

	/// <summary>An obstacle's node: walkable false blocks it for good.</summary>
	public void setNode(int x, int y, bool walkable){
		nodes[x, y].walkable = walkable;
		blocked[x, y] = !walkable;
	}

	public List<Node> getNeighbours(Node node){
		List<Node> lst = new List<Node>();
		for (int x = node.gridX - 1; x <= node.gridX + 1; x++) {
			for (int y = node.gridY - 1; y <= node.gridY + 1; y++) {
				if ((x != node.gridX || y != node.gridY) && x >= 0 && y >= 0 && x < sizeX && y < sizeY) {
					lst.Add(nodes[x, y]);
				}
			}
		}
		return lst;
	}
}
