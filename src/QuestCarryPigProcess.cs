/*
 * Makes a quest animal follow the player when the distance is between stopDist and traceDist,
 * playing Walk in that range and Idle otherwise. While Walk plays, it turns toward the player in
 * the horizontal plane and moves forward at speed through its CharacterController.
 */
using UnityEngine;

public class QuestCarryPigProcess : MonoBehaviour 
{
	public float speed;
	public float traceDist;
	public float stopDist;
	
	private float distance;
	private Transform playerPos;
	private Animation _ani;
	private CharacterController _cc;

	void Start () 
	{
		playerPos = GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ();
		_ani = transform.GetComponent<Animation> ();
		_cc = transform.GetComponent<CharacterController> ();
		_ani.Play ("Idle");
	}

	void Update () 
	{
		distance = Vector3.Distance (playerPos.position, transform.position);
		if (distance < traceDist && distance > stopDist)
		{
			_ani.Play("Walk");	
		} 
		else
		{
			_ani.Play("Idle");
		}

		// Movement is driven by the animation state just chosen, so the animal moves only on
		// frames where Walk was played.
		if (_ani.IsPlaying ("Walk")) 
		{
			RotateToDir (transform, playerPos.transform);
			MKnockBack (speed);
		}
	}

	private void RotateToDir(Transform self, Transform target)
	{
		Vector3 dir = target.position - self.position;
		Vector3 xzDir = new Vector3(dir.x, 0, dir.z);
		// LookRotation needs a non-zero direction, so turning is skipped when the player is
		// straight above or below.
		if (xzDir == Vector3.zero)
		{ return; }

		// Turns at most 720 degrees per second toward the player.
		self.rotation = Quaternion.RotateTowards(self.rotation, Quaternion.LookRotation(xzDir), 720 * Time.deltaTime);
	}

	void MKnockBack(float speed)
	{
		Vector3 moveDirection = Vector3.zero;
		moveDirection = new Vector3 (0, 0, 1);
		moveDirection = transform.TransformDirection (moveDirection);
		moveDirection *= speed;
		// Vertical motion is zeroed after converting to world space, so a tilted facing cannot
		// lift or sink the animal.
		moveDirection.y = 0;
		_cc.Move (moveDirection * Time.deltaTime);
	}
}
