/*
 * Moves ObjectToFollow along a path made of this object's child transforms, taken in hierarchy
 * order. Update alternates between two steps. A setup step snaps the object to the current node
 * and computes Direction and DistanceToGo for the next segment. A travel step translates it at
 * speed until DistanceGone reaches that length. At the last node the object is released into
 * falling motion (Fall), retraces the path in reverse (Backwards) or wraps to node 0. Nothing
 * moves unless Move is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class TraCKeYBOi : MonoBehaviour
{
    List<GameObject> NodesOriginal = new List<GameObject>();
    GameObject[] Nodes;
    public GameObject ObjectToFollow;
    public int StartingIndex;
    int index;
    public float speed;
    float DistanceToGo, DistanceGone;
    float HorizantalRelease, VerticalMovement;
    bool IsGoing = false;
    bool GoingBackwards = false;
    public bool Fall,Backwards,Move,MArRioControl;
    Vector2 Direction,Original,Before,After; 
    // Start is called before the first frame update
    void Start()
    {
        // Nodes is rebuilt from the list after each child, so after the loop it holds all
        // children. Update indexes index+1 and index-1, so it needs at least two.
        foreach(Transform child in transform)
        {
            NodesOriginal.Add(child.gameObject);
            Nodes = NodesOriginal.ToArray();
        }
        // index is the node a segment starts from. The value -1 marks the wrap segment from the
        // last node to node 0. While GoingBackwards, the segment runs from index toward index-1.
        index = StartingIndex;
    }
    // Update is called once per frame
    void Update()
    {
        if (Move)
        {
                if (!MArRioControl)
                {
                if (IsGoing)
                {
                    ObjectToFollow.transform.Translate(Direction * Time.deltaTime * speed);
                    DistanceGone += Time.deltaTime * speed;
                    // The object can overshoot by up to one frame's step. The next forward or
                    // backward setup snaps it back onto its node.
                    if (DistanceToGo <= DistanceGone)
                    {
                        // Take 4 nodes starting at index 0. The segments 0→1, 1→2 and 2→3 pass
                        // through here. Once index is 2 (Length-2) the last node has been reached
                        // and the flags below decide. Fall is checked before Backwards.
                        if (Nodes.Length - 2 != index && !GoingBackwards)
                        {
                            index += 1;
                        }
                        else
                        if(GoingBackwards)
                        {
                            // Finishing segment 1→0 clears the reversal, so the next setup runs
                            // 0→1 forward again.
                            if (index == 1)
                            {
                                GoingBackwards = false;
                            }
                            index -= 1;
                        }
                        else if (Fall)
                        {
                            // The release keeps the segment's velocity: Direction (1,0) at speed 5
                            // gives 5 horizontal and 0 vertical.
                            HorizantalRelease = (Direction * speed).x;
                            VerticalMovement = (Direction * speed).y;
                            print(HorizantalRelease);
                            MArRioControl = true;
                        }
                        else if (Backwards)
                        {
                            // Reversing starts from the final node, retracing the last segment.
                            GoingBackwards = true;
                            index += 1;
                        }
                        else
                        {
                            index = -1;
                        }
                        IsGoing = false;
                    }
                }
                else
                {
                    if (GoingBackwards)
                    {
                        Original = Nodes[index].transform.position;

                        DistanceToGo = Vector2.Distance(Original, Nodes[index-1].transform.position);
                        Direction = (Nodes[index-1].transform.position - Nodes[index].transform.position).normalized;
                        Debug.DrawLine(Nodes[index].transform.position, Original + (Direction * 1), Color.red, Mathf.Infinity);
                        ObjectToFollow.transform.position = Original;
                    }
                    else
                    if (index != -1)
                    {
                        Original = Nodes[index].transform.position;

                        DistanceToGo = Vector2.Distance(Original, Nodes[index + 1].transform.position);
                        Direction = (Nodes[index + 1].transform.position - Nodes[index].transform.position).normalized;
                        Debug.DrawLine(Nodes[index].transform.position, Original + (Direction * 1), Color.red, Mathf.Infinity);
                        ObjectToFollow.transform.position = Original;
                    }
                    else
                    {
                        // Wrap segment from the final node back to node 0.
                        Original = Nodes[Nodes.Length - 1].transform.position;

                        DistanceToGo = Vector2.Distance(Original, Nodes[0].transform.position);
                        Direction = (Nodes[0].transform.position - Nodes[Nodes.Length - 1].transform.position).normalized;
                    }
                    IsGoing = true;
                    DistanceGone = 0;
                }
            }
            // This runs after the path code, so a Fall release begins falling in the same frame.
            if (MArRioControl)
            {
                // Gravity of 9.8 per second squared is applied by hand. One second after the
                // example release, the object moves at (5, -9.8).
                VerticalMovement -= 9.8f * Time.deltaTime;
                Vector2 movementVector = new Vector2(HorizantalRelease, VerticalMovement);
                movementVector *= Time.deltaTime;
                ObjectToFollow.transform.Translate(movementVector);
                Vector3 viewPos = Camera.main.WorldToViewportPoint(ObjectToFollow.transform.position);
                bool onScreen = viewPos.y > 0 && viewPos.y < 1;
            }
        }
    }
}
