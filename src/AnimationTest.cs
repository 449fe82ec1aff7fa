/*
 * Moves a CharacterController along world z at the vertical axis times 2, tripled while left shift
 * is held, and passes that speed to the Animator.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Framework/Animation Test")]
public class AnimationTest : MonoBehaviour 
{
	Animator animator;
	
	void Start ()
	{
		animator = GetComponent<Animator>();
	}
	
	void Update ()
	{
		float speed = Input.GetAxis("Vertical") * 2;
		
		if(Input.GetKey(KeyCode.LeftShift))
		{
			speed *= 3;
		}
		
		GetComponent<CharacterController>().Move(new Vector3(0, 0, speed*Time.deltaTime));
		
		animator.SetFloat("Speed", speed);
	}
}
