using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A soldier's path finder: the shortest way over a grid's walkable nodes (A*, 10 straight, 14 diagonal).
/// </summary>
public class GGPathfinding : MonoBehaviour {

	/// <summary>
	/// The next node from start towards target, passing no blocked or locked node (the target itself may be
	/// taken, as a unit stands on it); with no way there, towards the reachable node nearest the target.
	/// </summary>
	public Node findNode(GGGrid grid, Node start, Node target, List<Node> lockNode){
		start = grid.nodes[start.gridX, start.gridY];
		List<Node> open = new List<Node>();
		HashSet<Node> seen = new HashSet<Node>();
		HashSet<Node> closed = new HashSet<Node>();
		start.gCost = 0;
		start.hCost = distance(start, target);
		start.parent = null;
		open.Add(start);
		seen.Add(start);
		Node best = start;
		while (open.Count > 0) {
			Node current = open[0];
			for (int i = 1; i < open.Count; i++) {
				if (open[i].fCost < current.fCost || (open[i].fCost == current.fCost && open[i].hCost < current.hCost)) {
					current = open[i];
				}
			}
			open.Remove(current);
			closed.Add(current);
			if (current.hCost < best.hCost) {
				best = current;
			}
			if (current == target) {
				break;
			}
			foreach (Node n in grid.getNeighbours(current)) {
				if (closed.Contains(n) || (n != target && (!n.walkable || isLocked(lockNode, n)))) {
					continue;
				}
				int cost = current.gCost + distance(current, n);
				if (!seen.Contains(n) || cost < n.gCost) {
					n.gCost = cost;
					n.hCost = distance(n, target);
					n.parent = current;
					if (seen.Add(n)) {
						open.Add(n);
					}
				}
			}
		}
		while (best.parent != null && best.parent != start) {
			best = best.parent;
		}
		return best;
	}

	static bool isLocked(List<Node> lockNode, Node n){
		foreach (Node l in lockNode) {
			if (l != null && l.gridX == n.gridX && l.gridY == n.gridY) {
				return true;
			}
		}
		return false;
	}

	static int distance(Node a, Node b){
		int dx = Mathf.Abs(a.gridX - b.gridX);
		int dy = Mathf.Abs(a.gridY - b.gridY);
		return dx > dy ? 14 * dy + 10 * (dx - dy) : 14 * dx + 10 * (dy - dx);
	}
}
