using UnityEngine;

public class EnemyTroopDead : MonoBehaviour
{

	private Animator anim;

	// Use this for initialization
	void Start()
	{
		anim = GetComponent<Animator>();
		// Plays the death animation as soon as the object starts.
		anim.SetTrigger("playDeath");

	}

	// Update is called once per frame
	void Update()
	{


	}
}
