/*
 * Drives one enemy through spawning, searching, moving, attacking and dying. It moves with a
 * NavMeshAgent and checks line of sight with forward raycasts from rayPosition. Awake reads the
 * difficulty and, on stage 6, picks whether the monster chases the player, an NPC or the beacon.
 * Start sets ranges per monster type and scales health, attack interval and gold by difficulty and
 * stage. Update waits for SpawnMonster, then refreshes distance and rays each frame and dispatches
 * on monsterState, which StartSearching, Move and Attack rewrite. The damage methods lower
 * currentHealth and call Death, which reports kills and gold to GameManager and starts SetDeath to
 * remove the object and roll a drop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;




[System.Serializable]
public class Monster : MonoBehaviour {
	//JS 몬스터 상태
	[SerializeField] public MonsterSTATE monsterState;

	//JS 위치조정여부
	public bool checkRangeControl;

	/// <summary>
	/// NONE matches none of the type branches in Start, Move or Attack, so such a monster gets no
	/// range settings, never walks and never deals damage.
	/// </summary>
	[SerializeField]public MonsterTYPE monsterType = MonsterTYPE.NONE;
	public Animator anim; //적용
	[SerializeField]public float checkRange;  //안씀
	/// <summary>
	/// Overwritten in Start for every listed type; Attack lowers it by 2 per landed volley while it
	/// is still above minimumRange.
	/// </summary>
	[SerializeField]public float attackRange;

	/// <summary>
	/// Floor for the shrinking attackRange; Start sets it to 8 for RANGE and BOSS_RANGE.
	/// </summary>
	[SerializeField]public float minimumRange = 10; //원거리

	/// <summary>
	/// Extra wait before the first swing of each engagement, since firstAttack is set back to true
	/// whenever Attack sends the monster back to MOVE.
	/// </summary>
	[SerializeField]public float firstAttackDelay;
	bool firstAttack; //적용

	[SerializeField]public float timeBetweenAttacks; //적용유무
	[SerializeField]public int attackDamage; //적용
	/// <summary>
	/// Seconds since the last timer-gated attack pass; Update adds Time.deltaTime every frame, and
	/// Attack compares it with timeBetweenAttacks and then resets it.
	/// </summary>
	float timer;//적용

	[SerializeField]public float speed;//적용 유무
	 GameObject player;
	 /// <summary>
	 /// Found by name on stage 6 only; Unity's overloaded null check turns true once the object is
	 /// destroyed, which CheckTarget uses to move on to the next target.
	 /// </summary>
	 GameObject NPC1 = null;
	 GameObject NPC2 = null;
	 GameObject Beacon = null;

	 /// <summary>
	 /// 1 chases the player, 2 an NPC, 3 the beacon; stays 0 outside stage 6, where CheckTarget is
	 /// never called.
	 /// </summary>
	 int defenceMonsterMode;


	 AudioSource enemyAudio;
	 CapsuleCollider capsuleCollider;
	 /// <summary>
	 /// Refreshed every Update before the state switch; StartSearching, Move and Attack all read
	 /// this cached value rather than measuring again.
	 /// </summary>
	 float distance;
	 /// <summary>
	 /// Difficulty index 0 to 3 (normal, hard, pro, extreme) read by the scaling in Start and by
	 /// the drop chance in DropItem.
	 /// </summary>
	 int playLevelMode;
	 Transform myTransform;
	 AnimatorStateInfo stateInfo;
	[SerializeField]public LayerMask layerMask;
	public Transform bulletPosition;//적용
	/// <summary>
	/// Set in Awake outside stage 6 and by CheckTarget every frame on stage 6; all distance, aiming
	/// and navigation go through it.
	/// </summary>
	public Transform target;//적용
	Ray ray1;
	Ray ray2;
	Ray ray3;
	Ray rayBoss1;
	Ray rayBoss2;
	Ray rayBoss3;
	Ray rayBoss4;
	Ray rayBoss5;
	Ray rayBoss6;
	Ray rayBoss7;
	Ray rayBoss8; //보스용 레이저
	/// <summary>
	/// Aimed every frame at the target; its position and forward direction seed ray1 to ray3 and
	/// the Move raycasts.
	/// </summary>
	public GameObject rayPosition;
	public float distanceCheck;

	/// <summary>
	/// False until the first StartSearching call has waited out its 2 second opening delay.
	/// </summary>
	bool firstLoaded;//적용
 GameObject bullet;//적용
 GameObject HeadShot;
 bool defenceModeOn;
 /// <summary>
 /// Tag a raycast hit must carry to count as the target: PlayerHitted for the player, NPCHitted for
 /// NPCs and the beacon.
 /// </summary>
 string targetTag;//적용

	/// <summary>
	/// Inspector base value that Start scales into currentHealth; after Start it holds the scaled
	/// maximum.
	/// </summary>
	[SerializeField]public int startingHealth; //시작 체력
	public int currentHealth; //현재 체력
	/// <summary>
	/// Added to GameManager.goldCount on death; extreme mode raises it in Start.
	/// </summary>
	[SerializeField]public int gold;

	/// <summary>
	/// When set, hits play the hit animation, and TakeDamage also spawns this object at the impact
	/// point.
	/// </summary>
	[SerializeField]public GameObject hitFix;

	[SerializeField]public AudioClip hittedClip;
	[SerializeField]public AudioClip headshotClip;
	[SerializeField]public AudioClip deathClip;
	[SerializeField]public AudioClip attackClip;

	/// <summary>
	/// Set before or inside Death and checked by Update and every damage method, so a dead monster
	/// neither acts nor takes further damage.
	/// </summary>
	bool isDead;
	bool deathByHeadShot;

	 NavMeshAgent agent;
	 PlayerHealth playerHealth; //적용 유무

	public bool spawned;
	Image HealthBG;
	Image HealthBar;

	/// <summary>
	/// Set by SpawnMonster; Update does nothing until then.
	/// </summary>
	bool spawnFinished;
	public Renderer monsterTexture;

	//드랍품 리스트
	public List<DropBlockInfo> itemList = new List<DropBlockInfo>();


	/// <summary>
	/// Runs before Start, so difficulty, target and cached components exist when Start scales
	/// stats. The NavMeshAgent is fetched only outside tutorial mode.
	/// </summary>
	void Awake()
	{
		//스테이지 등급모드
		if(GameManager.Instance.testMode)
		{
			playLevelMode = GameManager.Instance.stageLevel;
		}
		else playLevelMode = PlayerPrefs.GetInt("Difficulty");


		if(!GameManager.Instance.tutorialMode)
		agent = GetComponent<UnityEngine.AI.NavMeshAgent>();

		player = GameObject.FindGameObjectWithTag("Player");

		//지키기임무 여부
		if (GameManager.Instance.stageNumber == 6)
		{
			defenceModeOn = true;
			NPC1 = GameObject.Find("NPC1");
			NPC2 = GameObject.Find("NPC2");
			Beacon = GameObject.Find("Beacon");

			if (monsterType == MonsterTYPE.BOSS || monsterType == MonsterTYPE.BOSS_RANGE)
				defenceMonsterMode = 3; //비콘 때림
			else
			{
				// Range(0,100) yields 0 to 99, fifty even and fifty odd values, so non-boss
				// monsters split evenly between NPC duty and player duty.
				int rand = Random.Range(0,100);
				if (rand % 2 == 0)
					defenceMonsterMode = 2; //npc에게 간다
				else
					defenceMonsterMode = 1; //player에게 간다
			}
		}

		else
		{
			targetTag = "PlayerHitted";
			target = GameObject.FindGameObjectWithTag("Player").transform;
		}

		// Needs an object tagged Player even on stage 6, since playerHealth gates Update and
		// StartSearching.
		playerHealth = player.GetComponent<PlayerHealth>();
		anim = GetComponentInChildren<Animator>();
		enemyAudio = GetComponent<AudioSource>();
	}


	// Use this for initialization
	void Start () {

			// Sets ranges per type, then scales stats by difficulty. The stage 5 and 6 overrides
			// must come before the difficulty switch, and the closing startingHealth assignment
			// must follow all scaling.
			HealthBG = transform.Find("EnemyCanvas").Find("HealthBG").GetComponent<Image>();
			HealthBar = transform.Find("EnemyCanvas").Find("HealthBG").Find("Health").GetComponent<Image>();

			if(GameManager.Instance.tutorialMode)
			{
				// Tutorial monsters show their bar at once; others show it only once Move runs.
				HealthBG.gameObject.SetActive(true);
			}
			else HealthBG.gameObject.SetActive(false);

					myTransform = transform;


					isDead = false;

					firstLoaded = false;

				firstAttack = true;

				//공격받을 대상을 지정
				//PlayerHitted

				//아니면 세워두기, 플레이어를 nevmesh에 등록해서 이동시키기
				if(!GameManager.Instance.tutorialMode)
				agent.speed = speed;

				// A single scene object found by name and switched on only by RANGE monsters.
				GameObject rangerPosition = GameObject.Find("RangerPosition");

				if(monsterType == MonsterTYPE.RANGE)
				{
					// Ranged monsters engage from 20 units and stop 4 units short; the shrink in
					// Attack can lower the 20 to the floor of 8.
					attackRange = 20;
					minimumRange = 8;
					agent.stoppingDistance = 4;
					rangerPosition.SetActive(true);
				}
				else if(monsterType == MonsterTYPE.MELLE)
				{
					attackRange = 3;
					if(!GameManager.Instance.tutorialMode)
					agent.stoppingDistance = 2;
					rangerPosition.SetActive(false);
				}
				else if(monsterType == MonsterTYPE.MELLE_BOMB)
				{
					attackRange = 3;
					if(!GameManager.Instance.tutorialMode)
					agent.stoppingDistance = 2;
					rangerPosition.SetActive(false);
				}

				else if(monsterType == MonsterTYPE.BOSS)
				{
					// Bosses count as spawned at once and register their reward blocks through
					// CreateBossMaterial.
					spawned = true;
					attackRange = 5;
					agent.stoppingDistance = 5;
					rangerPosition.SetActive(false);
					StartCoroutine(CreateBossMaterial());
				}
				else if(monsterType == MonsterTYPE.BOSS_RANGE)
				{
					spawned = true;
					attackRange = 20;
					minimumRange = 8;
					agent.stoppingDistance = 7;
					rangerPosition.SetActive(false);
					StartCoroutine(CreateBossMaterial());
				}


				// Stages 5 and 6 always use normal scaling whatever difficulty was chosen, so the
				// extreme branch never sees them.
				if(GameManager.Instance.stageNumber == 5)
				{
					playLevelMode = 0;
				}

				if (GameManager.Instance.stageNumber == 6)
				{
					playLevelMode = 0;
				}


				switch(playLevelMode)
				{
					case 0: //normal
						//보스면 피 업
						if(GameManager.Instance.stageNumber == 5)
						{
							// Stage 5 adds 100 health per bossLevelForExtremeMode: a base of 500
							// at level 2 gives 700.
							currentHealth = startingHealth  + GameManager.Instance.bossLevelForExtremeMode * 100;
						}
						else currentHealth = startingHealth;
						break;

					case 1: //hard
						currentHealth = startingHealth * 2;
						break;

					case 2: //pro
						currentHealth = startingHealth * 4;
						timeBetweenAttacks = timeBetweenAttacks * 0.8f;
						break;

						//extreme
					case 3:

						// Extreme bosses gain bossLevelForExtremeMode in damage plus a per-stage
						// multiple in health and gold. For example, stage 1 at level 2 gives +2
						// damage, +1500 health and +50 gold. Stage numbers without a case leave
						// currentHealth at its prior value.
						if(monsterType == MonsterTYPE.BOSS)
						{
							switch(GameManager.Instance.stageNumber)
							{
								case 0:
									attackDamage = GameManager.Instance.bossLevelForExtremeMode + attackDamage;
									currentHealth = startingHealth + GameManager.Instance.bossLevelForExtremeMode * 600;
									gold = gold + GameManager.Instance.bossLevelForExtremeMode * 20;
									break;
								case 1:
									attackDamage = GameManager.Instance.bossLevelForExtremeMode + attackDamage;
									currentHealth = startingHealth + GameManager.Instance.bossLevelForExtremeMode * 750;
									gold = gold + GameManager.Instance.bossLevelForExtremeMode * 25;
									break;

								case 2:
									attackDamage = GameManager.Instance.bossLevelForExtremeMode + attackDamage;
									currentHealth = startingHealth + GameManager.Instance.bossLevelForExtremeMode * 900;

									gold = gold + GameManager.Instance.bossLevelForExtremeMode * 30;
									break;

								case 3:
									attackDamage = GameManager.Instance.bossLevelForExtremeMode + attackDamage;
									currentHealth = startingHealth + GameManager.Instance.bossLevelForExtremeMode * 1200;

									gold = gold + GameManager.Instance.bossLevelForExtremeMode * 40;
									break;

								case 4:
									attackDamage = GameManager.Instance.bossLevelForExtremeMode + attackDamage;
									currentHealth = startingHealth + GameManager.Instance.bossLevelForExtremeMode * 1350;

									gold = gold + GameManager.Instance.bossLevelForExtremeMode * 45;
									break;

								case 7:
									attackDamage = GameManager.Instance.bossLevelForExtremeMode + attackDamage;
									currentHealth = startingHealth + GameManager.Instance.bossLevelForExtremeMode * 1500;

									gold = gold + GameManager.Instance.bossLevelForExtremeMode * 50;
									break;

							}
						}
						else
						{
							switch(GameManager.Instance.stageNumber)
							{
								// Extreme regular monsters get eight times base health plus 200
								// per level, a 25 percent shorter attack interval, and double gold
								// plus the level. For example, base 100, interval 2 and gold 10 at
								// level 3 give 1400 health, 1.5 s and 23 gold.
								case 0:
									currentHealth = startingHealth * 8 + GameManager.Instance.bossLevelForExtremeMode * 200;
									timeBetweenAttacks = timeBetweenAttacks * 0.75f;
									gold = gold * 2 + Mathf.Abs((GameManager.Instance.bossLevelForExtremeMode));
									break;

								case 1:
									currentHealth = startingHealth * 8 + GameManager.Instance.bossLevelForExtremeMode * 200;
									timeBetweenAttacks = timeBetweenAttacks * 0.75f;
									gold = gold * 2 + Mathf.Abs((GameManager.Instance.bossLevelForExtremeMode));
									break;

								case 2:
									currentHealth = startingHealth * 8 + GameManager.Instance.bossLevelForExtremeMode * 200;
									timeBetweenAttacks = timeBetweenAttacks * 0.75f;
									gold = gold * 2 + Mathf.Abs((GameManager.Instance.bossLevelForExtremeMode));
									break;

								case 3:
									currentHealth = startingHealth * 8 + GameManager.Instance.bossLevelForExtremeMode * 200;
									timeBetweenAttacks = timeBetweenAttacks * 0.75f;
									gold = gold * 2 + Mathf.Abs((GameManager.Instance.bossLevelForExtremeMode));
									break;

								case 4:
									currentHealth = startingHealth * 8 + GameManager.Instance.bossLevelForExtremeMode * 200;
									timeBetweenAttacks = timeBetweenAttacks * 0.75f;
									gold = gold * 2 + Mathf.Abs((GameManager.Instance.bossLevelForExtremeMode));
									break;

								case 5:
									currentHealth = startingHealth * 8 + GameManager.Instance.bossLevelForExtremeMode * 200;
									timeBetweenAttacks = timeBetweenAttacks * 0.75f;
									gold = gold * 2 + Mathf.Abs((GameManager.Instance.bossLevelForExtremeMode));
									break;

								case 7:
									currentHealth = startingHealth * 8 + GameManager.Instance.bossLevelForExtremeMode * 200;
									timeBetweenAttacks = timeBetweenAttacks * 0.75f;
									gold = gold * 2 + Mathf.Abs((GameManager.Instance.bossLevelForExtremeMode));
									break;


							}
						}
						break;

				}
				// The health bar's fill is measured against the health the monster starts with.
				startingHealth = currentHealth;

        // Update stays idle until this coroutine sees the animator start its first transition.
        StartCoroutine(SpawnMonster(anim));

	}


	 /// <summary>
	 /// Polls at each frame end until animator layer 0 is in a transition, then sets spawnFinished;
	 /// if the controller never transitions, the monster stays inert.
	 /// </summary>
	 IEnumerator SpawnMonster(Animator animator)
	{
		while (!animator.IsInTransition(0))
		{
			yield return new WaitForEndOfFrame();
		}

		spawnFinished = true;
	}


/// <summary>
/// Stage 6 only: re-picks the target every frame so destroyed NPCs fall through to the next one,
/// then does the same distance and aiming work Update does on other stages.
/// </summary>
void CheckTarget()
{
	switch(defenceMonsterMode)
	{
		case 1:
			targetTag = "PlayerHitted";
				target = GameObject.FindGameObjectWithTag("Player").transform;
				break;

				case 2:
				targetTag = "NPCHitted";
					// The cached fields only decide the branch; the target object is looked up
					// again by name.
					if(NPC1 != null)
					{
						target = GameObject.Find("NPC1").transform;
					}
					else if (NPC1 == null && NPC2 != null)
					{
						target = GameObject.Find("NPC2").transform;
					}
					else if (NPC1 == null && NPC2 == null)
					{
						target = GameObject.Find("Beacon").transform;
					}
						break;

						case 3:

						targetTag = "NPCHitted";
							target = GameObject.Find("Beacon").transform;
							break;
	}

	distance = Vector3.Distance(myTransform.position, target.position);
	distanceCheck = distance;

	// Aims at a point 2.3 units above the target's origin, so the rays travel toward that height.
	rayPosition.transform.LookAt(new Vector3(target.position.x, target.position.y + 2.3f, target.position.z), Vector3.up);
}

	// Update is called once per frame
	void Update () {

		// Nothing runs before the spawn transition, after death, or once the player's health
		// reaches zero, so every monster freezes when the player dies.
		if (!spawnFinished) return;

		if (isDead)
			return;

			if(playerHealth.currentHealth <= 0)
			return;

		// The timer also runs while walking, so a monster that walked long enough can deal damage
		// on its first attack pass right after firstAttackDelay.
		timer += Time.deltaTime;

		if (defenceModeOn)
		{
			CheckTarget();
		}
		else
		{
			distance = Vector3.Distance(myTransform.position, target.position);
			distanceCheck = distance;

			rayPosition.transform.LookAt(new Vector3(target.position.x, target.position.y + 2.3f, target.position.z), Vector3.up);
		}

		//레이저
		ray1 = new Ray(new Vector3(rayPosition.transform.position.x, rayPosition.transform.position.y, rayPosition.transform.position.z), rayPosition.transform.forward);
		// ray2 and ray3 start 0.4 units to either side along world x, parallel to ray1; Attack
		// requires all three to hit, which widens the line-of-sight check.
		ray2 = new Ray(new Vector3(rayPosition.transform.position.x - 0.4f, rayPosition.transform.position.y, rayPosition.transform.position.z), rayPosition.transform.forward);
		ray3 = new Ray(new Vector3(rayPosition.transform.position.x + 0.4f, rayPosition.transform.position.y, rayPosition.transform.position.z), rayPosition.transform.forward);

			// IDLE and ATTACK start a coroutine on each frame they are seen; those coroutines set
			// the next state after their waits.
			switch (monsterState)
			{
				case MonsterSTATE.IDLE:
					StartCoroutine(StartSearching());
					break;

				case MonsterSTATE.MOVE:
					Move();
					break;

				case MonsterSTATE.ATTACK:
					StartCoroutine(Attack());
					break;

				case MonsterSTATE.DIE:
					Death();
					break;
			}

	}

	/// <summary>
	/// The first call waits 2 seconds, then switches to MOVE. Later calls play idle, wait 0.1 s,
	/// and choose MOVE beyond attackRange or ATTACK inside it. At exactly attackRange neither
	/// branch fires and the state stays IDLE.
	/// </summary>
	IEnumerator StartSearching()
	{
		if (isDead)
		{
			yield return null;
		}

		if (firstLoaded)
		{
			anim.SetTrigger("idle");

			yield return new WaitForSeconds(0.1f);

			if (distance > attackRange)
			{
				monsterState = MonsterSTATE.MOVE;
			}
			else if (distance < attackRange)
			{
				monsterState = MonsterSTATE.ATTACK;
			}
		}

		else
		{
				// While the player's health is zero, the monster stays idle and firstLoaded stays
				// false.
				if(playerHealth.currentHealth > 0)
			{
				yield return new WaitForSeconds(2.0f);
				monsterState = MonsterSTATE.MOVE;
				firstLoaded = true;
			}
		}
	}


	/// <summary>
	/// Walks toward the target until it is in range with a clear ray, then stops and hands over to
	/// ATTACK; MELLE_BOMB explodes instead of attacking.
	/// </summary>
	void Move()
	{
		if (isDead)
			return;

			if(GameManager.Instance.tutorialMode)
			{
					//멈춰있기
				return;
			}

			HealthBG.gameObject.SetActive(true);

			if(monsterType == MonsterTYPE.RANGE || monsterType == MonsterTYPE.BOSS_RANGE)
			{
				if (distance < attackRange)
				{
					RaycastHit hit;
					//몬스터와 플레이어가 attacking 범위에서 만나면 서로 움직임을 멈추고 공격 상태로 바꿈
					if (Physics.Raycast(rayPosition.transform.position, ray1.direction, out hit))
					{
						if (hit.transform.gameObject.tag == targetTag)
						{
							agent.isStopped = true;
							monsterState = MonsterSTATE.ATTACK;
							return;
						}
						else
						{
							anim.SetTrigger("walk");
							agent.isStopped = false;
							agent.SetDestination(target.position);
						}
					}


				}

				else
				{
					anim.SetTrigger("walk");
					agent.isStopped = false;
					agent.SetDestination(target.position);
				}
			}

			else if(monsterType == MonsterTYPE.MELLE || monsterType == MonsterTYPE.BOSS)
			{
				if (distance < attackRange)
				{
					RaycastHit hit;

					if (Physics.Raycast(rayPosition.transform.position, ray1.direction, out hit))
					{
						if (hit.transform.gameObject.tag == targetTag)
						{
							agent.isStopped = true;
							monsterState = MonsterSTATE.ATTACK;
							return;
						}
						else
						{
							anim.SetTrigger("walk");
							agent.isStopped = false;
							agent.SetDestination(target.position);
						}
					}
				}

				else
				{
					anim.SetTrigger("walk");
					agent.isStopped = false;
					agent.SetDestination(target.position);
				}

			}

			else if(monsterType == MonsterTYPE.MELLE_BOMB)
			{
				// Uses <= unlike the other branches, and any hit, target or not, sets off
				// MonsterExplode.
				if(distance <= attackRange)
				{
					RaycastHit hit;

					if (Physics.Raycast(rayPosition.transform.position, ray1.direction, out hit))
					{
							agent.isStopped = true;
							//자폭
							MonsterExplode monsterExplode = gameObject.GetComponent<MonsterExplode>();
							monsterExplode.ExplodeBegan();

							return;
					}

					else
					{
						anim.SetTrigger("walk");
						agent.isStopped = false;
						agent.SetDestination(target.position);
					}
				}

				else
				{
					anim.SetTrigger("walk");
					agent.isStopped = false;
					agent.SetDestination(target.position);
				}

			}

	}

	/// <summary>
	/// Only passes where timer has reached timeBetweenAttacks do damage; other passes just
	/// retrigger the attack animation and leave the state at ATTACK.
	/// </summary>
	IEnumerator Attack()
	{
		if (isDead)
		{
			yield break;
		}

		if (firstAttack)
		{
			yield return new WaitForSeconds(firstAttackDelay);
			firstAttack = false;
		}


		//몬스터가 플레이어를 타격할 때, 몬스터가 플레이어를 바라보면서 공격
		myTransform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z), Vector3.up);

		anim.SetTrigger("attack");
		// With an interval of 1.5, damage lands at most once per 1.5 s of accumulated frame time,
		// because the timer is reset at the end of each gated pass.
		if (timer >= timeBetweenAttacks)   //공격을 하자말자 피해를 주는 것을 방지하는 구문
		{
				RaycastHit hit;
				RaycastHit hit1;
				RaycastHit hit2;


				// All three rays must hit something within attackRange; a miss by any of them
				// skips damage, and the state still falls to IDLE below.
				if (Physics.Raycast(ray1, out hit, attackRange)&&Physics.Raycast(ray2, out hit1, attackRange) && Physics.Raycast(ray3, out hit2, attackRange))
					{
					// Each landed volley pulls the range in by 2 while it is above the floor: a
					// ranged 20 with floor 8 steps 18, 16 and so on down to 8 over six volleys.
					if(minimumRange < attackRange)
					{
						attackRange -= 2;
					}

					if(monsterType == MonsterTYPE.RANGE || monsterType == MonsterTYPE.BOSS_RANGE)
					{

							if (hit.transform.gameObject.tag == targetTag && hit1.transform.gameObject.tag == targetTag && hit2.transform.gameObject.tag == targetTag)
							{
								if (isDead)
								{
									yield break;
								}

								// The bullet is loaded from Resources, placed on the MonsterBullet
								// layer, fired along ray1 at 20 units per second without gravity,
								// and carries attackDamage.
								bullet = Instantiate(Resources.Load("Prefabs/Monster/Object/ZombieBullet"), bulletPosition.position, transform.rotation) as GameObject;
									bullet.layer = LayerMask.NameToLayer("MonsterBullet");
									bullet.GetComponent<Rigidbody>().isKinematic = false;
									bullet.GetComponent<Rigidbody>().useGravity = false;
									bullet.GetComponent<Rigidbody>().velocity = (ray1.direction.normalized * 20.0f);//
									MonsterBullet bulletScript = bullet.GetComponent<MonsterBullet>();
									bulletScript.damage = attackDamage;

									if (distance > attackRange)
									{
										if (isDead)
										{
											yield break;
										}

										monsterState = MonsterSTATE.MOVE;
											firstAttack = true;
											//공격이 끝나면 다시 움직여야하니까 공격 타이머를 초화
									}
							}

							else
							{
								monsterState = MonsterSTATE.MOVE;
								firstAttack = true;
							}


					}

					else if (monsterType == MonsterTYPE.MELLE || monsterType == MonsterTYPE.BOSS)
					{
						// Melee checks only the centre ray's tag.
						if (hit.transform.gameObject.tag == targetTag )
						{
							if (isDead)
							{
								yield break;
							}

							if (distance > attackRange)
							{
							if (isDead)
							{
								yield break;
							}

								monsterState = MonsterSTATE.MOVE;
									firstAttack = true;
									//공격이 끝나면 다시 움직여야하니까 공격 타이머를 초화
							}


							else if (distance <= attackRange)
							{
								if(PlayerPrefs.GetInt("GameEFFECT") == 0)
								GetComponent<AudioSource>().PlayOneShot(attackClip);

									// Damage goes to whichever of NPC1, NPC2 or the beacon is the
									// current target, compared by transform; any other target
									// falls back to the player.
									if(defenceModeOn)
									{
										//1

										if(NPC1 != null && target == NPC1.transform)
										{
											NPC npc1 = NPC1.GetComponent<NPC>();
											npc1.TakeDamage(attackDamage);
										}

										//2
										else if (NPC2 != null && target == NPC2.transform)
										{
											NPC npc2 = NPC2.GetComponent<NPC>();
											npc2.TakeDamage(attackDamage);
										}

										//3
										else if (Beacon != null && target == Beacon.transform)
										{
											if (isDead)
											{
												yield break;
											}
											else
											{
												BeaconManager beacon = Beacon.GetComponent<BeaconManager>();
												beacon.TakeDamage(attackDamage);
											}
										}
										//none
										else
										{
											if (isDead)
											{
												yield break;
											}
											else
											{
												GameManager.Instance.damagePos = transform.position;
												playerHealth.TakeDamage(attackDamage);
											}
										}
									}

									else
									{
										if (isDead)
										{
											yield break;
										}
										else
										{
											GameManager.Instance.damagePos = transform.position;
											playerHealth.TakeDamage(attackDamage);
										}
									}

								}
						}

						else
						{
							monsterState = MonsterSTATE.MOVE;
							firstAttack = true;
						}

					}


			}

			// Runs after every gated pass and overrides any MOVE set above, so StartSearching
			// decides between MOVE and ATTACK again; the timer reset starts the next cooldown.
			monsterState = MonsterSTATE.IDLE;
			timer = 0f;
		}
	}

	/// <summary>
	/// Applies a DamagePackage by hit type: body deals the damage, head deals double, and npc deals
	/// the damage without touching the bar. A Skin pref of 2 first adds 20 percent, so 50 becomes
	/// 60.
	/// </summary>
	public void TakeDamage(DamagePackage dm)
	{
		if (isDead)
			return;

		float damage;//적용

		if(PlayerPrefs.GetInt("Skin") == 2)
		{
			damage = dm.Damage + dm.Damage * 0.2f;
		}

		else
			damage = dm.Damage;


		if(dm.type == "body")
		{
			// The cast truncates, so 12.5 removes 12.
			currentHealth -= (int)damage;
			// The fill is measured against startingHealth, the health after difficulty scaling.
			HealthBar.fillAmount = (float)currentHealth / (float)startingHealth;

			if (currentHealth <= 0)
			{
				isDead = true;
				deathByHeadShot = false;
				anim.SetTrigger("death");
				monsterState = MonsterSTATE.DIE;
				Death();
			}
		}

		else if(dm.type == "head")
		{
			// The cast applies before doubling: 12.5 becomes 12, then 24.
			currentHealth -= (int)damage * 2;
			HealthBar.fillAmount = (float)currentHealth / (float)startingHealth;

			if (currentHealth <= 0)
			{
				isDead = true;
				deathByHeadShot = true;
				anim.SetTrigger("death");
				monsterState = MonsterSTATE.DIE;
				Death();
			}



		}

		else if(dm.type == "npc")
		{
			currentHealth -= (int)damage;

			if (currentHealth <= 0)
			{
				isDead = true;
				deathByHeadShot = false;
				anim.SetTrigger("death");
				monsterState = MonsterSTATE.DIE;
				Death();
			}

		}


		// Sound and hit effect follow every call, including the killing hit and unknown types that
		// change no health.
		if(PlayerPrefs.GetInt("GameEFFECT") == 0)
				enemyAudio.PlayOneShot(hittedClip);

		if (hitFix)
		{
				anim.SetTrigger("hit");
				// The effect faces along the hit normal and is removed after one second.
				GameObject fix = Instantiate(hitFix, dm.Position, Quaternion.identity);
				fix.transform.forward = dm.Normal;
				Destroy(fix, 1.0f);
		}

	}

	/// <summary>
	/// Unlike TakeDamage, this method plays no hit sound, leaves deathByHeadShot as it is and does
	/// not set monsterState; Death sets isDead itself.
	/// </summary>
	public void TakeGrenadeDamage(float damage)
	{
		if (isDead)
			return;

		currentHealth -= (int)damage;
		HealthBar.fillAmount = (float)currentHealth / (float)startingHealth;

		if (hitFix)
		{
			anim.SetTrigger("hit");
		}

		if (currentHealth <= 0)
		{
			anim.SetTrigger("death");
			Death();
		}
	}
	/// <summary>
	/// Same arithmetic as TakeGrenadeDamage: truncation to whole health, bar update against the
	/// scaled maximum, and Death at zero or below.
	/// </summary>
	public void TakeBazookaDamage(float damage)
	{
		if (isDead)
			return;

		currentHealth -= (int)damage;
		HealthBar.fillAmount = (float)currentHealth / (float)startingHealth;

		if (hitFix)
		{
			anim.SetTrigger("hit");
		}

		if (currentHealth <= 0)
		{
			anim.SetTrigger("death");
			Death();
		}
	}

	public void TakeLaserDamage(float damage)
	{
		if (isDead)
			return;

		currentHealth -= (int)damage;
		//몬스터 체력 게이지 표시
		HealthBar.fillAmount = (float)currentHealth / (float)startingHealth;

		if (hitFix)
		{
			anim.SetTrigger("hit");
		}

		if (currentHealth <= 0)
		{
			anim.SetTrigger("death");
			Death();
		}
	}


	/// <summary>
	/// Runs once per monster: every caller checks isDead first, and Update stops dispatching once
	/// it is set, so kill count and gold are added a single time.
	/// </summary>
	void Death()
	{
		HealthBG.gameObject.SetActive(false);

		isDead = true;

		if(deathByHeadShot)
		{
			if(PlayerPrefs.GetInt("GameEFFECT") == 0)
					enemyAudio.PlayOneShot(headshotClip);

			HeadShot = Instantiate(Resources.Load("Prefabs/FX/HeadShot")) as GameObject;
		}
			//헤드샷 사망일 때 보여줄 연출

		anim.SetTrigger("death");

		if(PlayerPrefs.GetInt("GameEFFECT") == 0)
		 enemyAudio.PlayOneShot(deathClip);

      // Reading material gives this renderer its own copy, so only this monster turns half
      // transparent.
      monsterTexture.material.color = new Color(1f, 1f, 1f, 0.5f);

		if(!GameManager.Instance.tutorialMode)
		{
			agent.isStopped = true;
			GameManager.Instance.killCount ++;
			GameManager.Instance.goldCount += gold;

			GameManager.Instance.UpdateStatusLabel();

			// Outside stage 6, a boss kill clears the mission, except at stageLevel 3, where it
			// only turns boss mode off.
			if(monsterType == MonsterTYPE.BOSS || monsterType == MonsterTYPE.BOSS_RANGE)
			{
				if(GameManager.Instance.stageNumber != 6)
				{
					if(GameManager.Instance.stageLevel == 3)
					{
						GameManager.Instance.bossModeOn = false;
					}
					else GameManager.Instance.ClearMission();
				}
			}

		}

		else GameManager.Instance.waveCount ++;

		// Cleared on every monster death, boss or not.
		GameManager.Instance.extremeModeOn = false;

		StartCoroutine(SetDeath());
	}

/// <summary>
/// Removes box and sphere colliders on the whole hierarchy and disables the agent at once, then
/// waits 3 s. After that it updates the boss UI, destroys the monster and the headshot effect, and
/// rolls a drop.
/// </summary>
IEnumerator SetDeath()
{
  BoxCollider[] bCols = gameObject.GetComponentsInChildren<BoxCollider>();

  for(int i = 0; i < bCols.Length; i++)
  	 Destroy(bCols[i]);

  SphereCollider[] sCols = gameObject.GetComponentsInChildren<SphereCollider>();

  for(int i = 0; i < sCols.Length; i++)
  	 Destroy(sCols[i]);

		this.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;


	yield return new WaitForSeconds(3.0f);

	//보스몬스터가 되면 보스모드를 끈다
	if(GameManager.Instance.stageNumber != 6)
	{
		if(GameManager.Instance.stageLevel == 3)
		{
			GameManager.Instance.bossAlertFlag = false;
				GameManager.Instance.bossAlertLabel.SetActive(false);

				if(monsterType == MonsterTYPE.BOSS || monsterType == MonsterTYPE.BOSS_RANGE)
				{
					GameManager.Instance.killBoss.SetActive(true);
				}
		}

	}

	// Destroy takes effect after the current frame's updates, so DropItem below can still read
	// this transform and itemList.
	Destroy(gameObject);
	Destroy(HeadShot);

	DropItem(itemList);
}

		/// <summary>
		/// Picks one entry uniformly and rolls against its chance; an empty list makes the indexing
		/// throw.
		/// </summary>
		void DropItem(List<DropBlockInfo> blockInfo)
		{
			int length = blockInfo.Count;

			int rand = Random.Range(0, length);

			int chance = blockInfo[rand].chance;

			switch(playLevelMode)
			{
				case 0: //normal
					chance = chance;
					break;

				case 1: //hard
					chance = chance;
					break;

				case 2: //pro
					chance *= 2;
					break;

				//extreme
				case 3:
				chance *= 2;
				break;


			}
			int dropTheChance = Random.Range(1, 101);
			// A roll of 1 to 100 at or under the chance drops, so a chance of 100 always drops and
			// a chance of 1 drops once in 100. Pro and extreme double the chance, so a chance of 30
			// becomes 60 and drops when the roll is 1 to 60.
			if(dropTheChance <= chance)
			{
				// Range(-1,1) returns -1 or 0, and the same value offsets x and z, so drops land
				// at the monster or one unit toward negative x and z.
				int randRange = UnityEngine.Random.Range(-1, 1);
				//랜덤확률로 발사
				GameObject DropBlock = Instantiate(itemList[rand].itemObject, transform.position + new Vector3(randRange, 0.25f,randRange), Quaternion.identity);
				DropBlock.name = itemList[rand].itemObject.name;
			}
}


		/// <summary>
		/// Adds reward block names to GameManager.blocks based on stageLevel: two names on normal
		/// and hard, three on pro and extreme. Lists not 3 to 5 entries long add nothing. Nothing
		/// waits before the final yield, so the whole body runs during Start.
		/// </summary>
		IEnumerator CreateBossMaterial()
		{
			int itemListLength = itemList.Count;

			int idx1 = 0;
			int idx2 = 0;
			int idx3 = 0;


			switch(GameManager.Instance.stageLevel)
			{
				case 0: // noraml
					if(itemListLength == 3)
					{
						idx1 = 0;
						// The int Random.Range excludes its maximum, so Range(1,3) returns 1 or 2
						// and Range(3,5) returns 3 or 4; every item of the list can be picked.
						idx2 = UnityEngine.Random.Range(1,3);

						GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
						GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
					}

					else if (itemListLength == 4)
					{
						idx1 = UnityEngine.Random.Range(0,2);
						idx2 = UnityEngine.Random.Range(2,4);
						GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
						GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
					}

					else if(itemListLength == 5)
					{
						idx1 = UnityEngine.Random.Range(0,3);
						idx2 = UnityEngine.Random.Range(3,5);

						GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
						GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
					}

				break;

				case 1: //Hard
				if(itemListLength == 3)
				{
					idx1 = 0;
					idx2 = UnityEngine.Random.Range(1,3);

					GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
				}

				else if (itemListLength == 4)
				{
					idx1 = UnityEngine.Random.Range(0,2);
					idx2 = UnityEngine.Random.Range(2,4);
					GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
				}

				else if(itemListLength == 5)
				{
					idx1 = UnityEngine.Random.Range(0,3);
					idx2 = UnityEngine.Random.Range(3,5);

					GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
				}

				break;

				case 2: //Pro
				if(itemListLength == 3)
				{
					idx1 = 0;
					idx2 = 1;
					idx3 = 2;

					GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx3].itemObject.name);
				}

				else if (itemListLength == 4)
				{
					idx1 = UnityEngine.Random.Range(0,2);
					idx2 = 2;
					idx3 = 3;
					//If Pro or Extreme
					GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx3].itemObject.name);
				}

				else if(itemListLength == 5)
				{
					// For five items, pro picks one of the first two, always the third, and one of
					// the last two, for example indices 1, 2 and 4.
					idx1 = UnityEngine.Random.Range(0,2);
					idx2 = 2;
					idx3 = UnityEngine.Random.Range(3,5);
					//If Pro or Extreme
					GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx3].itemObject.name);
				}

				break;

				case 3: // Extreme
				if(itemListLength == 3)
				{
					idx1 = 0;
					idx2 = 1;
					idx3 = 2;

					GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx3].itemObject.name);
				}

				else if (itemListLength == 4)
				{
					idx1 = UnityEngine.Random.Range(0,2);
					idx2 = 2;
					idx3 = 3;
					GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx3].itemObject.name);
				}

				else if(itemListLength == 5)
				{
					idx1 = UnityEngine.Random.Range(0,2);
					idx2 = 2;
					idx3 = UnityEngine.Random.Range(3,5);

					GameManager.Instance.blocks.Add(itemList[idx1].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx2].itemObject.name);
					GameManager.Instance.blocks.Add(itemList[idx3].itemObject.name);
				}

				break;


			}

			yield return null;
		}

}
