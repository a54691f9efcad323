/*
 * Moves the object in a straight line toward a target point over a set duration, mirroring and
 * turning it to face along the path, and deactivates it once the duration has passed. initData
 * must run first to set the target, speed and facing, and Update then steps the motion each frame.
 */
using UnityEngine;

public class GGMoving : MonoBehaviour
{   
    private float speed = -1;
    private Vector3 from;
    private Vector3 to;
    private float time;
    private float tmpTime;
    private bool run;

    public void initData(Vector3 from, Vector3 to, float time)
    {
        this.from = from;
        this.to = to;
        this.time = time;
        // Constant speed is distance over duration, e.g. 10 units in 2 seconds gives 5 units per
        // second.
        this.speed = Vector3.Distance(from, to) / time;
        run = true;
        tmpTime = 0;
        transform.localRotation = setRotation(from, to);
    }
    public Quaternion setRotation(Vector3 pointFrom, Vector3 pointTo)
    {
        Vector3 v = pointTo - pointFrom;
        Vector3 defaultVector;
        if (v.x <= 0)
        {
            defaultVector = new Vector3(-1, 0);
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
            defaultVector = new Vector3(1, 0);
        }
       
        float myAngle = Vector3.Angle(v, defaultVector);
        // Example: v=(-1,1) faces left, lies 45 degrees from (-1,0), and becomes -45.
        if ((v.x <= 0 && v.y > 0) || ((v.x > 0 && v.y < 0)))
            myAngle = -myAngle;
        return Quaternion.Euler(0, 0, myAngle);
    }

    void Update()
    {
        if (run)
        {
            tmpTime += Time.deltaTime;
            // Clamping makes the frame that reaches the duration deactivate the object instead of
            // moving it.
            if (tmpTime >= time)
            {
                tmpTime = time;
            }
            if (tmpTime < time)
            {
                transform.position = Vector3.MoveTowards(transform.position, to, speed * Time.deltaTime);
            }
            else
            {
                gameObject.SetActive(false);
                run = false;
            }
        }
    }
}
