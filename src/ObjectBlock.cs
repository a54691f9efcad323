/*
 * Marks the grid cells covered by this object's BoxCollider2D as unwalkable in both of
 * BattleGame's path grids.
 */
using UnityEngine;

public class ObjectBlock : MonoBehaviour
{
    public int unitId;
    public BoxCollider2D box;
    // Use this for initialization
    void Start()
    {
    }
    public void createColider()
    {
        box = GetComponent<BoxCollider2D>();
        if (box != null)
        {
            Vector2 size = box.size;
            // For unitId 0 the collider size is scaled by the absolute transform scale. Other ids
            // use the raw collider size.
            if (unitId == 0)
            {
                size = new Vector2(Mathf.Abs(transform.localScale.x) * box.size.x, Mathf.Abs(transform.localScale.y) * box.size.y);
            }
            BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();
            // The offset points to the top-left corner: the box offset moved left by half the
            // width and up by half the height.
            Vector3 offset = new Vector3(box.offset.x - size.x / 2, box.offset.y + size.y / 2);
            Vector3 firstPos = transform.position + offset;
            // Samples at 0.1 spacing with inclusive bounds. A 1 by 0.5 box gives 11 by 6 = 66
            // points, and each is mapped through NodeFromWorldPoint in both grids.
            int countX = Mathf.RoundToInt(size.x / 0.1f);
            int countY = Mathf.RoundToInt(size.y / 0.1f);
            for (float i = 0; i <= countX; i++)
            {
                for (float j = 0; j <= countY; j++)
                {
                    Vector3 samplePos = firstPos + new Vector3(i * 0.1f, -(j * 0.1f));
                    Node node = game.gridMap.NodeFromWorldPoint(samplePos);
                    Node nodeGround2 = game.gridMapGround2.NodeFromWorldPoint(samplePos);
                    game.gridMap.setNode(node.gridX, node.gridY, false);
                    game.gridMapGround2.setNode(nodeGround2.gridX, nodeGround2.gridY, false);

                }
            }
        }
    }
    /// <summary>
    /// Editor outline, drawn only for unitId 0, around the transform position without the collider
    /// offset.
    /// </summary>
    void OnDrawGizmos()
    {
        if (unitId == 0)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(transform.position, new Vector3(Mathf.Abs(transform.localScale.x) * box.size.x, Mathf.Abs(transform.localScale.y) * box.size.y, 1));
        }
    }
}
