using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Grappling rope. Left mouse casts toward the pointer and anchors a DistanceJoint2D at the hit.
/// While attached, polygon corners between the player and the newest point become wrap points, so
/// the rope bends around geometry. Right mouse releases.
/// </summary>
public class RopeSystem : MonoBehaviour {

    public  LineRenderer   ropeRenderer;
    public  LayerMask      ropeLayerMask;
    private float          ropeMaxCastDistance = 20f;
    private List<Vector2>  ropePositions = new List<Vector2>();
    public  GameObject     ropeHingeAnchor;
    public  DistanceJoint2D ropeJoint;
    public  Transform      crosshair;
    public  SpriteRenderer crosshairSprite;
    public  PlayerController   playerMovement;
    public float climbSpeed = 3f;
    public GameObject player;
    public bool            isSwinging;

    private bool           ropeAttached;
    private Vector2        playerPosition;
    private Rigidbody2D    ropeHingeAnchorRb;
    private SpriteRenderer ropeHingeAnchorSprite;
    private bool distanceSet;

    private Dictionary<Vector2, int> wrapPointsLookup = new Dictionary<Vector2, int>();

    private bool isColliding;
    public GameObject ropeVisualPoint;

    void Awake() {

        ropeJoint.enabled = false;
        playerPosition = transform.position; //gets the position of the player
        ropeHingeAnchorRb = ropeHingeAnchor.GetComponent<Rigidbody2D>(); //joins rope hook with rope
        ropeHingeAnchorSprite = ropeHingeAnchor.GetComponent<SpriteRenderer>(); //aesthetic

    }
    
    
    /// <summary>
    /// Returns the world-space polygon vertex nearest the hit, or zero if the polygon has no
    /// points. Keys are distances, so two vertices equally far from the hit make ToDictionary
    /// throw.
    /// </summary>
    private Vector2 GetClosestColliderPointFromRaycastHit(RaycastHit2D hit, PolygonCollider2D polyCollider)
    {
        var distanceDictionary = polyCollider.points.ToDictionary<Vector2, float, Vector2>(position => Vector2.Distance(hit.point, polyCollider.transform.TransformPoint(position)), position => polyCollider.transform.TransformPoint(position));
        var orderedDictionary = distanceDictionary.OrderBy(e => e.Key);
        return orderedDictionary.Any() ? orderedDictionary.First().Value : Vector2.zero;
    }

    void Update() {

        // The rest of this frame still runs after these components are turned off.
        if (GetComponent<PlayerHealth>().dying) //destroys rope if player has died
        {
            GetComponent<DistanceJoint2D>().enabled = false;
            GetComponent<LineRenderer>().enabled = false;
            GetComponent<RopeSystem>().enabled = false;
        }

        var worldMousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
        Vector3 distance = worldMousePosition-transform.position;
        // Atan2 gives -π to π. Adding 2π maps this to 0 to 2π, e.g. -π/2 becomes 3π/2 (straight
        // down). It is then converted to degrees for the aim rotation.
        float theta = Mathf.Atan2(distance.y, distance.x);
        //gets difference between player and mouse position and then grabs the angle of the player and mouse
        if (theta < 0f) theta += 2 * Mathf.PI;
        Vector3 aimDirection = Quaternion.Euler(0f, 0f, theta * (180/Mathf.PI)) * Vector2.right;

        playerPosition = transform.position; //gets the player's position

        if (!ropeAttached)
        {
            SetCrosshairPosition(theta);           //sets cursor position outisde the mouse position
            playerMovement.isSwinging = false;    //disables swing
        }
        else
        {
            playerMovement.isSwinging = true; 
            // The hook the player swings from is always the newest rope point.
            playerMovement.ropeHook = ropePositions.Last(); 
            crosshairSprite.enabled = false;            
            if (ropePositions.Count > 0) 
            {
                var lastRopePoint = ropePositions.Last();
                // The ray stops 0.1 short of the last point so it does not hit the surface that
                // point sits on.
                var playerToCurrentNextHit = Physics2D.Raycast(playerPosition, (lastRopePoint - playerPosition).normalized,
                    Vector2.Distance(playerPosition, lastRopePoint) - 0.1f, ropeLayerMask);
                if (playerToCurrentNextHit) //if rope hits wall on the way back, add collider position to array
                {
                    var colliderWithVertices = playerToCurrentNextHit.collider as PolygonCollider2D;
                    if (colliderWithVertices != null)
                    {
                        var closestPointToHit = GetClosestColliderPointFromRaycastHit(playerToCurrentNextHit, colliderWithVertices);

                        // Wrapping onto a corner already in the lookup drops the whole rope
                        // instead of adding it again.
                        if (wrapPointsLookup.ContainsKey(closestPointToHit))
                        {
                            ResetRope(); //resets rope if glitched or if its above something that causes it to go wild
                            return;
                        }

                        ropePositions.Add(closestPointToHit);
                        wrapPointsLookup.Add(closestPointToHit, 0);
                        // Clearing distanceSet makes UpdateRopePositions set the joint length to
                        // the new, shorter segment.
                        distanceSet = false; //if no glitch show that a position is taken
                    }
                }
            }
        }

        UpdateRopePositions(); //reads the player positions to keep it taut
        HandleRopeLength(); //handles min and max rope length (for not climbing off rope)
        HandleInput(aimDirection); //gets all the bits of code together to handle input
    }

    void HandleInput(Vector2 aimDirection)
    {

        if (Input.GetMouseButton(0)) //if left mouse button is pressed
        {

            // Only one rope at a time; holding the button while attached does nothing more.
            if (ropeAttached) return;

            ropeRenderer.enabled = true; //make the rope show

            var hit = Physics2D.Raycast(playerPosition, aimDirection, ropeMaxCastDistance, ropeLayerMask);

            if (hit.collider != null)
            {
                
                ropeAttached = true; //uses rope
                // The first point also goes into the lookup, so wrapping back onto it later resets
                // the rope.
                if (!ropePositions.Contains(hit.point)) //anchors the rope
                {

                    ropePositions.Add(hit.point); //saves rope position
                    wrapPointsLookup.Add(hit.point, 0); 
                    print(hit.point.x + hit.point.y);
                    ropeJoint.connectedAnchor = new Vector2(hit.point.x,hit.point.y); 
                    // The joint length starts at the current distance to the hit, so attaching
                    // does not pull the player.
                    ropeJoint.distance = Vector2.Distance(playerPosition, hit.point); 
                    ropeJoint.enabled = true; //do physics for max distance
                    ropeHingeAnchorSprite.enabled = true; //aesthetic
                }
            }
            else
            {
                ropeRenderer.enabled = false; //stops rope from being drawn
                ropeAttached = false; //stops rope from being used
                ropeJoint.enabled = false; //stops rope from doing physics
            }
        }

        if (Input.GetMouseButton(1))
        {
            ResetRope(); //resets rope if gets what button it would like to
        }
    }

    void ResetRope()
    {
        ropeJoint.enabled = false; //turns off physics
        ropeAttached = false; //turns off rope
        playerMovement.isSwinging = false; //turns off swign state
        // Two points both at the player collapse the line so no old segment stays drawn.
        ropeRenderer.positionCount = 2;
        ropeRenderer.SetPosition(0, transform.position);
        ropeRenderer.SetPosition(1, transform.position);
        ropePositions.Clear(); 
        wrapPointsLookup.Clear(); //resets lookup
        ropeHingeAnchorSprite.enabled = false; //turns off swing hook sprite
    }

    void SetCrosshairPosition(float aimAngle) //sets cursor from angle
    {
        if (!crosshairSprite.enabled) 
        {
            crosshairSprite.enabled = true;
        }

        // The crosshair sits one unit from the player along the aim angle.
        var x = transform.position.x + 1f * Mathf.Cos(aimAngle);
        var y = transform.position.y + 1f * Mathf.Sin(aimAngle);

        var crossHairPosition = new Vector3(x, y, 0);
        crosshair.transform.position = crossHairPosition; //basically just saves it and sets it appropiately
    }

    /// <summary>
    /// Up input of 0.25 or more shortens the rope by climbSpeed per second, stopping at 1.5 or
    /// while touching a trigger. Input below -0.25 lengthens it with no limit.
    /// </summary>
    private void HandleRopeLength()
    {
        //when moving uo, shortened rope length, when down, lenghtens rope
        if (Input.GetAxis("Vertical") >= 0.25f && ropeAttached && !isColliding && ropeJoint.distance >1.5f)
        {
            ropeJoint.distance -= Time.deltaTime * climbSpeed;
        }
        else if (Input.GetAxis("Vertical") < -0.25f && ropeAttached)
        {
            ropeJoint.distance += Time.deltaTime * climbSpeed;
        }
    }

    void UpdateRopePositions() //uses rope turning code if something is in the way
    {

        if (ropeAttached)
        {

            // One point per rope position, plus the last one for the player's end.
            ropeRenderer.positionCount = ropePositions.Count + 1;

            // Walks back from the player's end. The last index is drawn at ropeVisualPoint, the
            // others at the stored points.
            for (var i = ropeRenderer.positionCount - 1; i >= 0; i--)
            {
                if (i != ropeRenderer.positionCount - 1) //if not the hook
                {

                    ropeRenderer.SetPosition(i, ropePositions[i]); //draws the rope and makes it look good

                    // Only the newest point moves the hinge and the joint anchor; older points are
                    // only drawn.
                    if (i == ropePositions.Count - 1 || ropePositions.Count == 1)
                    {

                        if (ropePositions.Count == 1)
                        {
                            var ropePosition = ropePositions[ropePositions.Count - 1];
                            ropeHingeAnchorRb.transform.position = ropePosition;
                            ropeJoint.connectedAnchor = new Vector2(ropePosition.x, ropePosition.y); //for turning rope

                            if (!distanceSet)
                            {

                                ropeJoint.distance = Vector2.Distance(transform.position, ropePosition);
                                distanceSet = true;

                            }
                        }
                        else
                        {

                            var ropePosition = ropePositions[ropePositions.Count - 1];
                            ropeHingeAnchorRb.transform.position = ropePosition;
                            ropeJoint.connectedAnchor = new Vector2(ropePosition.x, ropePosition.y);

                            if (!distanceSet)
                            { 
                                ropeJoint.distance = Vector2.Distance(transform.position, ropePosition);
                                distanceSet = true;
                            }        

                        }

                    }
                    else if (i - 1 == ropePositions.IndexOf(ropePositions.Last()))
                    {

                        var ropePosition = ropePositions.Last();
                        ropeHingeAnchorRb.transform.position = ropePosition;

                        if (!distanceSet)
                        {
                            ropeJoint.distance = Vector2.Distance(transform.position, ropePosition);
                            distanceSet = true;
                        }

                    }

                }
                else
                {
                    ropeRenderer.SetPosition(i, ropeVisualPoint.transform.position);
                }
            }
        }
    }

    //physics for collision, if when climbing up it hits a surface, stops climbing up
    void OnTriggerStay2D(Collider2D colliderStay) 
    {
        // Any trigger overlap counts, whatever its tag or layer.
        isColliding = true;
    }

    void OnTriggerExit2D(Collider2D colliderOnExit)
    {
        isColliding = false;
    }
}
