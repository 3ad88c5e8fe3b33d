/*
 * Moves a named scene object along a path whose waypoints are the children of start, taking
 * totalTime in all. OnStart snaps the object to the first child, records every waypoint, and gives
 * each segment a share of totalTime in proportion to its length. OnUpdate moves the object
 * linearly along the current segment, updates its sorting order and the Animator direction, and
 * advances index until the last segment is done.
 */
using UnityEngine;

public class EventMove : EventBase {
    public float totalTime;
    public string entity;
    public GameObject start;

    private GameObject entityObject;
    private Transform entityTrans;
    private Animator entityAnim;
    /// <summary>
    /// index is the waypoint the object is heading to, so the current segment's time is times[index
    /// - 1].
    /// </summary>
    private int index = 1;
    private Vector3 startPos;
    private Vector3 endPos;
    private float timer;
    private Vector3[] positions;
    private float[] times;

    public override void OnStart() {
        entityObject = GameObject.Find(entity);
        entityTrans = entityObject.transform;
        entityAnim = entityObject.GetComponent<Animator>();

        Transform startTrans = start.transform;
        Transform first = startTrans.GetChild(0);
        entityTrans.position = first.position;
        positions = new Vector3[startTrans.childCount];
        float distance = 0;
        // distance is the total path length; e.g. waypoints at (0,0), (3,0) and (3,4) give 3 + 4 =
        // 7.
        for (int i = 0; i < startTrans.childCount - 1; i++) {
            Transform child = startTrans.GetChild(i);
            distance += Vector3.Distance(child.position, startTrans.GetChild(i + 1).position);
            positions[i] = child.position;
        }
        positions[positions.Length - 1] = startTrans.GetChild(startTrans.childCount - 1).position;
        times = new float[startTrans.childCount - 1];
        for (int i = 0; i < times.Length; i++) {
            // Continuing that example with totalTime 7, the segment times are 3 and 4 seconds.
            times[i] = Vector3.Distance(startTrans.GetChild(i).position, startTrans.GetChild(i + 1).position) / distance * totalTime;
        }
        startPos = positions[0];
        endPos = positions[index];
    }

    public override void OnUpdate() {
        if (IsCompleted) { return; }
        if (entityAnim != null) {
            entityAnim.SetBool("moving", true);
        }
        timer += Time.deltaTime;
        float progress = Mathf.Clamp(timer / times[index - 1], 0, 1);
        entityTrans.position = Vector3.Lerp(startPos, endPos, progress);

        SpriteRenderer sr = entityObject.GetComponent<SpriteRenderer>();
        if(sr != null){
            // The sort order uses the sprite's bottom edge times -100, so lower objects draw in
            // front.
            sr.sortingOrder = (int)((entityTrans.position.y - (sr.size.y / 2)) * -100);
        }

        if (entityAnim != null) {
            Vector2 direction = (endPos - startPos).normalized;
            int x = 0;
            int y = 0;
            // Only the dominant axis is passed to the Animator, and an equal split goes to the
            // vertical axis.
            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y)) {
                if (direction.x > 0) {
                    x = 1;
                } else {
                    x = -1;
                }
            } else {
                if (direction.y > 0) {
                    y = 1;
                } else {
                    y = -1;
                }
            }
            entityAnim.SetFloat("x", x);
            entityAnim.SetFloat("y", y);
        }

        if (progress >= 1) {
            // Reset to zero instead of carrying over, so time past the end of a segment is
            // dropped.
            timer = 0;
            index++;
            if (index - 1 >= times.Length) {
                if (entityAnim != null) {
                    entityAnim.SetBool("moving", false);
                }
                OnCompleted();
            } else {
                startPos = positions[index - 1];
                endPos = positions[index];
            }
        }
    }

}
