/*
 * Drives one enemy. It walks a NavMeshAgent between random destination objects, turns its body and
 * gun toward the object named PlayerController, and shoots by raycast on a timer. Hits on a
 * collider named Player shrink GameController's static health bar width. Damage reports a kill
 * through GameController's static counters and score flags, which GameController reads each frame.
 */
using UnityEngine;
using System;

public class EnemyController : MonoBehaviour
{

	private NavMeshAgent agent;
	public GameObject[] agentDesitnationTarget;
	private float currentTime;
	private float destinationChangeRate = 10f;

	private float enemyFireRate;
	private float enemyCurrentTime;
	public GameObject gunAI;

	public bool startDeath;
	private Animator anim;
	public float health = 100f;
	// The score bonus of a kill: 50, 75 or 100.
	public int killBonus = 50;

	// Use this for initialization
	void Start()
	{

		currentTime = Time.time;
		enemyCurrentTime = Time.time;
		// Seconds between shots, rising with the level: level 0 gives 0.2, and level 5 gives 0.2 +
		// 0.2 = 0.4.
		enemyFireRate = (.2f) + (PlayerPrefs.GetInt("currentLevel") * .04f);
		startDeath = false;
		anim = GetComponent<Animator>();
		anim.SetTrigger("playIdle");
		agent = GetComponentInChildren<NavMeshAgent>();
		// Random.Range with int arguments excludes the upper bound, so this picks an index from 0
		// to 3 and needs at least four targets.
		agent.SetDestination(agentDesitnationTarget[UnityEngine.Random.Range(0, 4)].transform.position);
	}

	// Update is called once per frame
	void Update()
	{
		if (!startDeath)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(GameObject.Find("PlayerController").transform.position - transform.position), Time.deltaTime * 3);
			gunAI.transform.rotation = Quaternion.Slerp(gunAI.transform.rotation, Quaternion.LookRotation(GameObject.Find("PlayerController").transform.position - gunAI.transform.position), Time.deltaTime * 3);

			// Under one unit left counts as arrived. Destinations only change from this branch, at
			// most every 10 seconds, while the player is within 25 units.
			if (agent.remainingDistance < 1)
			{
				if (Vector3.Distance(GameObject.Find("PlayerController").transform.position, transform.position) < 25)
				{
					anim.SetTrigger("playFireStanding");
					fireAtPlayer();

					if (Time.time > currentTime + destinationChangeRate)
					{
						currentTime = Time.time;
						agent.SetDestination(agentDesitnationTarget[UnityEngine.Random.Range(0, 4)].transform.position);
					}
				}
				else
				{

					anim.SetTrigger("playIdle");
				}


			}
			else
			{

				anim.SetTrigger("playFireWalking");
				fireAtPlayer();

			}
		}
		else
		{
			// This runs every frame once dead, so the agent stays stopped and the death trigger is
			// set again each frame.
			agent.Stop();
			anim.SetTrigger("playDeath");
		}

	}


    private void fireAtPlayer()
	{

		if (Time.time > enemyCurrentTime + enemyFireRate)
		{
			enemyCurrentTime = Time.time;

			RaycastHit hit;

			// The ray runs along the enemy's own forward axis, which Update turns toward the
			// player, with no range limit.
			if (Physics.Raycast(transform.position, transform.forward, out hit, Mathf.Infinity))
			{
				Debug.DrawLine(transform.position, transform.forward, Color.red);
				if (hit.collider.gameObject.name == "Player")
				{
					// Each hit takes one unit off the bar. From its starting 250, the width
					// reaches 2, where GameController ends the level, after 248 hits.
					if (GameController.playerHealthBarWidth > 2)
					{
						GameController.playerHealthBarWidth--;
						GameController.updatePlayerHealthBar();
					}

				}

			}
		}
	}

	/// <summary>
	/// The player's weapons send this message. The hit that ends the enemy's health kills it, once:
	/// its collider goes off, so weapons no longer hit it.
	/// </summary>
	public void Damage(float damage)
	{
		if (health <= 0)
			return;
		health -= damage;
		if (health <= 0)
		{
			GetComponent<Collider>().enabled = false;
			startDeath = true;
			GameController.enemyDeathCounter++;
			GameController.waveIndexCounter++;
			if (killBonus == 50)
				GameController.add50ToScore = true;
			else if (killBonus == 75)
				GameController.add75ToScore = true;
			else
				GameController.add100ToScore = true;
			GameController.updateEnemiesCount();
		}
	}

}
