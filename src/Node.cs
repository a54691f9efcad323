/*
 * Grid cell for path search: walkability, world position, grid indices, a parent link, and g and h
 * costs whose sum is fCost.
 */
using UnityEngine;

public class Node
{
    public bool walkable;
    public Vector3 worldPosition;
    public int gridX;
    public int gridY;
    public int gCost;
    public int hCost;
    public Node parent;
    public Node(bool _walkable, Vector3 _worldPos, int _gridX, int _gridY) 
    {
        walkable = _walkable;
        worldPosition = _worldPos;
        gridX = _gridX;
        gridY = _gridY;
    }
    public int fCost
    {
        get
        {
            return gCost + hCost;
        }
    }
    /// <summary>
    /// MemberwiseClone copies field values, so the copy shares the same parent Node reference.
    /// </summary>
    public Node ShallowCopy()
    {
        return (Node)this.MemberwiseClone();
    }
}
