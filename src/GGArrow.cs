/*
 * Moves a projectile along a quadratic Bézier curve that runs from its launch point, through a
 * raised control point, to a target. fly sets up the curve and how long the flight lasts.
 * LateUpdate then moves the object each frame and either spins it or points it along its path. On
 * arrival it plays the "Hit" animation and the hit sound once.
 */
using UnityEngine;

public class GGArrow : MonoBehaviour
{
    public GameObject target;
    private bool rotate;
    private bool isDone;
    private Vector3 lastPos;

    public float time = 0;
    private bool followTarget;
    private Vector3 pos1;
    private Vector3 pos2;
    private Vector3 pos3;
    private float t;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Call this once per shot. It records the start position, resets t and isDone, and restarts
    /// the "Def" animation, so calling it again relaunches from wherever the object is now.
    /// </summary>
    public void fly(GameObject target, bool rotate, float height, bool followTarget)
    {
        this.target = target;
        this.followTarget = followTarget;
        pos1 = transform.position;
        t = 0;
        float distance = Vector3.Distance(pos1, target.transform.position);

        gameObject.GetComponent<Animator>().Play("Def");

        lastPos = target.transform.position;
        // Flight time grows with distance and arc height. Distance 6 and height 2 give 6/3 = 2,
        // which is above the 0.5 floor, plus 2/4, for 2.5 seconds. Distance 1 and height 0 give
        // 0.33, which is raised to 0.5.
        time = distance / 3;
        if (time < 0.5f)
            time = 0.5f;
        time += height / 4;

        // calculate pos mid
        pos2 = Vector3.Lerp(pos1, target.transform.position, 0.5f);
        // If the midpoint is lower than the launch point, the arc is lifted from the start's
        // height. Otherwise it is lifted from the target's height.
        if (pos2.y < pos1.y)
        {
            pos2.y = pos1.y + (height * 1.7f);
        }
        else
        {
            pos2.y = target.transform.position.y + height * 1.5f;
        }

        this.rotate = rotate;
        // Without following, LateUpdate keeps flying to the lastPos captured above rather than
        // tracking the moving target.
        if (!followTarget)
            this.target = null;
        isDone = false;
    }

    public Quaternion getRotation(Vector3 pointFrom, Vector3 pointTo)
    {
        Vector3 direction = pointTo - pointFrom;
        Vector3 axis;
        if (direction.x <= 0)
        {
            axis = new Vector3(-1, 0);
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
            axis = new Vector3(1, 0);

        }
        float angle = Vector3.Angle(direction, axis);
        // Vector3.Angle is unsigned, and leftward shots are mirrored by localScale. Direction
        // (-1,1) measures 45 against (-1,0) and becomes -45, which the mirror turns into an upward
        // tilt.
        if ((direction.x <= 0 && direction.y > 0) || (direction.x > 0 && direction.y < 0))
        {
            angle = -angle;
        }

        return Quaternion.Euler(0, 0, angle);
    }

    void LateUpdate()
    {
        if (isDone)
            return;

        if (target != null)
        {
            lastPos = target.transform.position;
        }

        t += Time.deltaTime;

        pos3 = lastPos;

        // Clamping makes the last frame land exactly on pos3 and lets the t == time check below
        // fire.
        if (t >= time)
            t = time;

        float tt = t / time;
        transform.position = (1 - tt) * (1 - tt) * pos1 + 2 * (1 - tt) * tt * pos2 + tt * tt * pos3;

        if (rotate)
        {
            transform.Rotate(0, 0, 10);
        }
        else
        {
            // check new rotation target reached
            float t2 = t + Time.deltaTime;

            if (t2 < time)
            {
                tt = t2 / time;

                Vector3 posNew = (1 - tt) * (1 - tt) * pos1 + 2 * (1 - tt) * tt * pos2 + tt * tt * pos3;

                transform.localRotation = getRotation(transform.position, posNew);
            }
        }

        if (t == time)
        {
            isDone = true;
            if (!followTarget)
                transform.rotation = Quaternion.identity;

            SkillSound sound = gameObject.GetComponent<SkillSound>();
            if (sound != null)
            {
                GGSoundManager.getInstance().playSFX(sound.sound_hit);
            }

            gameObject.GetComponent<Animator>().Play("Hit");
            target = null;
        }
    }
}
