/*
 * Drives a rider's Animator from the bike's state and turns the rider into a ragdoll on a crash.
 * Start finds the parent BikeControl1, this object's Animator and a scene light named BrakeLight.
 * Update then copies speed, the parent's steer and grounded into Animator parameters every frame.
 * StartBike and DestroyBike set the speed field that Update and OnAnimatorIK read. The coroutines
 * wait a delay before they change dialogs or colliders, or reload the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Animator))]
public class BikeAnimation1 : MonoBehaviour
{
	public GameObject gameOverDialog;
	public GameObject gameCompleteDialog;
	public GameObject checkPointText;
	public float RestTime = 5f;
	protected Animator animator;
	
	private bool grounded = true;

	public GameObject GO;
	
	public bool ikActive = false;
	
	public Transform myBike;
	
	public AudioSource crashSound;
	public Transform player;
	public Transform playerRoot;
	public Transform eventPoint;
	//player IK setting
	public Transform rightHandObj = null;
	public Transform leftHandObj = null;
	public Transform rightFootObj = null;
	public Transform leftFootObj = null;
	
	private float AlphaColor;
	public Texture2D RestGUI;
	
	private int lapCount = 1;
	
	private BikeControl1 BikeScript;

	private Vector3 myPosition;
	private Quaternion myRotation;
	
	private float timer = 0;
	
	private float steer;
	private float speed;
	
	private float groundedTime;
	
	private bool isDestroyed;
	Light brakeLight;
	
	void Start()
    {
		// Needs a parent that carries BikeControl1, because Update and OnAnimatorIK read its steer
		// and speed every frame.
		BikeScript = transform.parent.GetComponent<BikeControl1>();
		animator = gameObject.GetComponent<Animator>();
		// GameObject.Find returns the first active object in the scene named BrakeLight, which
		// need not belong to this bike.
		brakeLight = GameObject.Find ("BrakeLight").GetComponent<Light>();
	}
	
	void Update()
    {		
		
		animator.SetFloat("speed", speed);
		animator.SetFloat("right",BikeScript.steer);
		animator.SetBool("grounded", grounded);
		
	}
	public void StartBike()
	{
		// The value 200 is above the -1 test in OnAnimatorIK, so the right hand and foot IK
		// targets apply.
		speed = 200;
		grounded = true;
		brakeLight.intensity = 0;
		
	}
	
	public void DestroyBike()
	{
		// Later calls return here, so each rider spawns only one explosion.
		if(isDestroyed)
			return;
		isDestroyed = true;
		
		speed = 0;
		
		// This local GO hides the public field GO, which stays unchanged. Parenting the explosion
		// to this object makes it follow the rider.
		GameObject GO = Instantiate(Resources.Load ("Prefab/explosion", typeof(GameObject))) as GameObject;
		GO.transform.position = transform.position;
		GO.transform.SetParent(transform);
        transform.parent.gameObject.audio.enabled = false;
		
		transform.root.GetComponent<SWS.splineMove>().Stop();

        // With isKinematic off, physics moves the bike body once the spline mover has stopped.
        transform.parent.rigidbody.isKinematic = false;

        if (player.parent != null)
        {
            // Detaching the player stops the parent transform from carrying the ragdoll bones.
            player.parent = null;
        }
        gameObject.GetComponent<Animator>().enabled = false;
		// Passing true switches the ragdoll on: the rider's rigidbodies become non-kinematic and
		// its colliders are enabled.
		DisableRagdoll (true);
		player.GetComponent<Animator>().enabled = false;
	
	}
	
	/// <summary>
	/// Applies to every Rigidbody and Collider under playerRoot. Passing false makes the
	/// rigidbodies kinematic and disables the colliders.
	/// </summary>
	private void DisableRagdoll (bool active) 
	{
		Component[] rigidbodyList = playerRoot.GetComponentsInChildren(typeof(Rigidbody));
		foreach(Rigidbody rb in rigidbodyList) 
		{
			rb.isKinematic = !active;
		}
		Component[] colliderList = playerRoot.GetComponentsInChildren(typeof(Collider));
		foreach(Collider col in colliderList) 
		{
			col.enabled = active;
		}

	}
	
	void OnAnimatorIK()
	{
		// After DestroyBike disables the player's Animator, IK is skipped entirely.
		if(player.GetComponent<Animator>().enabled == false)
			return;
		if (animator)
         {
			if (ikActive)
			{	
				//set the IK weights for both hands and both feet
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand,1);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand,1);

				animator.SetIKPositionWeight(AvatarIKGoal.LeftHand,1);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftHand,1);
				
				animator.SetIKPositionWeight(AvatarIKGoal.RightFoot,1);
				animator.SetIKRotationWeight(AvatarIKGoal.RightFoot,1);
				
				animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot,1);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot,1);
				//set left hand target position and rotation, if one has been assigned
				if(leftHandObj != null) 
				{
					animator.SetIKPosition(AvatarIKGoal.LeftHand,leftHandObj.position);
					animator.SetIKRotation(AvatarIKGoal.LeftHand,leftHandObj.rotation);
				}
				if(speed > -1)
				{
				//set right hand target position and rotation, if one has been assigned
				if(rightHandObj != null) 
					{
						animator.SetIKPosition(AvatarIKGoal.RightHand,rightHandObj.position);
						animator.SetIKRotation(AvatarIKGoal.RightHand,rightHandObj.rotation);
					}
				//set right foot target position and rotation, if one has been assigned
				if(rightFootObj != null) 
					{
						animator.SetIKPosition(AvatarIKGoal.RightFoot,rightFootObj.position);
						animator.SetIKRotation(AvatarIKGoal.RightFoot,rightFootObj.rotation);
					}
				
				//set left foot target position and rotation, if one has been assigned
				if(leftFootObj != null && BikeScript.speed > 30) 
					{
						animator.SetIKPosition(AvatarIKGoal.LeftFoot,leftFootObj.position);
						animator.SetIKRotation(AvatarIKGoal.LeftFoot,leftFootObj.rotation);
					}
				}
			}    
			
			//if the IK is not active, release the right hand IK weights
			else 
			{          
				// Only the right hand's weights are cleared here.
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand,0); 				
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand,0); 
			}
		}
	}
	
	
	IEnumerator EnableHurdle(float delay, GameObject hurdle)
	{
		yield return new WaitForSeconds(delay);
		// With isTrigger off, the hurdle becomes a solid collider after the delay.
		hurdle.GetComponent<BoxCollider>().isTrigger = false;
	}
	
	IEnumerator RespawnCar(float delay)
	{
		yield return new WaitForSeconds(delay);
		// This is this object's own rigidbody, not the parent's.
		rigidbody.isKinematic = true;
		// Reloads the current scene, so all state in this script starts over.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	IEnumerator ShowGameOverDialog (float delay)
	{
		yield return new WaitForSeconds(delay);
		gameOverDialog.SetActive(true);
	}
	
	IEnumerator ShowGameCompleteDialog (float delay)
	{
		yield return new WaitForSeconds(delay);
		gameCompleteDialog.SetActive(true);
	}

	IEnumerator HideCheckPointText (float delay)
	{
		yield return new WaitForSeconds(delay);
		checkPointText.SetActive(false);
	}

}
