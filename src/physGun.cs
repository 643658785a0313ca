/*
 * Lets the player grab a rigidbody tagged "canPickup" under the screen centre, hold it at a
 * scrollable distance ahead of the camera, and drop or launch it. Update switches on
 * holdingObject: when idle it raycasts on left click, and when holding it pulls the object toward
 * an aim point and draws a curved line with MakeSmoothCurve. Pickup turns off gravity and lightens
 * the mass, and release restores them from lastMass, so obj, lastMass and holdingObject change
 * together.
 */
using System.Collections.Generic;
using UnityEngine;

public class physGun : MonoBehaviour
{
	public float distance;

	public Material heldMat;

	private Material originalMat;

	private bool holdingObject;

	public float launchForce = 500f;

	private float moveSpeed;

	public Transform lineStart;

	private GameObject obj;

	public float retract;

	private bool wasHolding;

	public Camera RegularCam;

	public Camera VMCam;

	private float lastMass;

	private void Start()
	{
		VMCam.enabled = false;
		VMCam.enabled = true;
	}

	private void Update()
	{
		if (holdingObject)
		{
			Rigidbody body = obj.GetComponent<Rigidbody>();
			Vector3 screenPos = RegularCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, GetComponentInChildren<Camera>().nearClipPlane + distance));
			Vector3 startPos = new Vector3(lineStart.position.x, lineStart.position.y, lineStart.position.z);
			if (wasHolding)
			{
				GetComponentInChildren<LineRenderer>().enabled = holdingObject;
			}
			wasHolding = true;
			GetComponentInChildren<LineRenderer>().enabled = holdingObject;
			LineRenderer line = GetComponentInChildren<LineRenderer>();
			// The curve bends from the muzzle through the aim point to the object; three control
			// points at smoothness 15 give 45 line points.
			Vector3[] positions = MakeSmoothCurve(new Vector3[3] { startPos, screenPos, body.transform.position }, 15f);
			line.SetPositions(positions);
			// Letting go of the left button drops the object, and a right click while holding
			// launches it.
			if (!Input.GetMouseButton(0) || Input.GetMouseButtonDown(1))
			{
				GetComponentInChildren<LineRenderer>().enabled = false;
				GetComponentInChildren<LineRenderer>().SetPosition(1, new Vector3(0f, 0f, 0f));
				holdingObject = false;
				body.useGravity = true;
				body.mass = lastMass;
				if (Input.GetMouseButtonDown(1))
				{
					lineStart.gameObject.GetComponentInChildren<ParticleSystem>().Play();
					// Mass has just been restored, so the push scales with the real mass: a 1 kg
					// body gets five times launchForce.
					body.AddForce(GetComponentInChildren<Camera>().transform.forward * launchForce * (body.mass / 0.2f));
				}
				obj = null;
				return;
			}
			distance += Input.GetAxis("Mouse ScrollWheel") * 10f;
			distance = Mathf.Clamp(distance, 1.5f, 50f);
			// Speed eases a quarter of the way each frame toward 1500 per unit of remaining gap,
			// so the pull grows with distance while the velocity cut below damps motion.
			moveSpeed = Mathf.Lerp(moveSpeed, 1500f * Vector3.Distance(screenPos, obj.transform.position), 0.25f);
			body.AddForce((screenPos - obj.transform.position).normalized * moveSpeed * Time.deltaTime);
			body.velocity *= 0.25f;
		}
		else
		{
			wasHolding = false;
			Ray ray = GetComponentInChildren<Camera>().ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
			GetComponentInChildren<LineRenderer>().enabled = false;
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 1000f) && hit.transform.gameObject.tag == "canPickup" && Input.GetMouseButtonDown(0))
			{
				obj = hit.transform.gameObject;
				Rigidbody hitBody = hit.transform.gameObject.GetComponent<Rigidbody>();
				hitBody.useGravity = false;
				lastMass = hitBody.mass;
				// The body stays light while held, and its real mass waits in lastMass until
				// release.
				hitBody.mass = 0.1f;
				distance = Vector3.Distance(ray.origin, hit.transform.position);
				holdingObject = true;
				// A nonzero retract replaces the hit distance with a fixed holding distance.
				if (retract != 0f)
				{
					distance = retract;
				}
			}
		}
	}

	public static Vector3[] MakeSmoothCurve(Vector3[] arrayToCurve, float smoothness)
	{
		List<Vector3> points;
		int pointCount = 0;
		int curvedLength = 0;
		if (smoothness < 1f)
		{
			smoothness = 1f;
		}
		pointCount = arrayToCurve.Length;
		// For 3 points at smoothness 15 this is 44 segments, so the loop below emits 45 samples
		// with t running from 0 to 1.
		curvedLength = pointCount * Mathf.RoundToInt(smoothness) - 1;
		List<Vector3> curved = new List<Vector3>(curvedLength);
		float t = 0f;
		for (int i = 0; i < curvedLength + 1; i++)
		{
			t = Mathf.InverseLerp(0f, curvedLength, i);
			points = new List<Vector3>(arrayToCurve);
			// Each pass blends neighbouring points at t and leaves one fewer, until points[0]
			// holds the Bézier point for t.
			for (int level = pointCount - 1; level > 0; level--)
			{
				for (int j = 0; j < level; j++)
				{
					points[j] = (1f - t) * points[j] + t * points[j + 1];
				}
			}
			curved.Add(points[0]);
		}
		return curved.ToArray();
	}
}
