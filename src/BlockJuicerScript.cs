using UnityEngine;
using System.Collections;

/// <summary>
/// 方块被玩家碰撞时弹出瓦片并处理方块上怪兽的脚本。
/// </summary>
public class BlockJuicerScript : MonoBehaviour {
		
	/// <summary>
	/// 颜色的前缀名。
	/// </summary>
	private static string spritePrefix = "sprite_";
	
	/// <summary>
	/// The sprite.
	/// </summary>
	private GameObject sprite;

	/// <summary>
	/// The sprite transform.
	/// </summary>
	private Transform spriteTransform;

	/// <summary>
	/// The manager.
	/// </summary>
	private SoundManager manager;

	/// <summary>
	/// The achievement manager.
	/// </summary>
	private AchievementManager achievementManager;
	
	/// <summary>
	/// 方块上是否有怪兽.
	/// </summary>
	private bool monsterOnMe;
	
	/// <summary>
	/// 方块上的怪兽.
	/// </summary>
	private Collider monster;
	
	/// <summary>
	/// 怪兽杀手这个成就.
	/// </summary>
	private Achievement monster_killer;
	
	/// <summary>
	/// 我是否正在放大
	/// </summary>
	private bool iAmScaling;
	
	/// <summary>
	/// 每次缩放的增量
	/// </summary>
	private float scaleFactor = 0.02f;
	
	/// <summary>
	/// 缩放大小时的门槛
	/// </summary>
	private static float scaleTo = 1.3f;
	
	/// <summary>
	/// 放大后缩放的大小
	/// </summary>
	private Vector3 bigThreshold = new Vector3(scaleTo,scaleTo,1f);
	
	/// <summary>
	/// 缩小后的大小
	/// </summary>
	private Vector3 smallThreshold = new Vector3(1f,1f,1f);
	
	/// <summary>
	/// Scaling的时间周期
	/// </summary>
	private float scaleInterval = 0.02f;
			
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		manager = GameObject.Find("Player").GetComponent<SoundManager>();
		achievementManager = GameObject.Find("AchievementManager").GetComponent<AchievementManager>();
		// 20 is the gameCenterID that AchievementManager also uses for monster_killer.
		monster_killer = achievementManager.GetAchievementByNumber(20);
		
		string spriteName = getSpriteName();
		sprite = GameObject.Find(spriteName);
	}
		
	/// <summary>
	/// 当碰撞发生时
	/// </summary>
	/// <param name='collision'>
	/// Collision.
	/// </param>
	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.name.Equals("Player")) {
			if(monsterOnMe) {
				// Only the first contact is tested. A normal y above 0.8 means the hit is within
				// about 37 degrees of the +y direction.
				ContactPoint contact = collision.contacts[0];
				if(contact.normal.y>0.8) {
					// The flag is cleared before starting the coroutine, so another bump during
					// the death animation cannot start a second one.
					monsterOnMe = false;
					StartCoroutine(monsterdeath(monster));
				}
			}
			
			// iAmScaling blocks new tiles until the grow-and-shrink cycle and the 0.5 s delay
			// after it have finished.
			if(!iAmScaling) {
				iAmScaling = true;
				// z minus 2 places the tile in front of the block.
				Vector3 displace = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z - 2);
				
				// Spawn a new sprite with Pool Manager
				spriteTransform = PoolManager.Pools["TilesManager"].Spawn(sprite.transform, displace, Quaternion.Euler(0.0f, 0.0f, 0.0f));
				
				manager.playBump();
				InvokeRepeating("ScaleSprite", 0f, scaleInterval);
			}
		}
	}
	
	/// <summary>
	/// On the trigger enter.
	/// </summary>
	/// <param name='other'>
	/// Other.
	/// </param>
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.name.Equals("Monster(Clone)")){
			monsterOnMe = true;
			monster = other;
		}
	}
	
	/// <summary>
	/// On the trigger stay.
	/// </summary>
	/// <param name='other'>
	/// Other.
	/// </param>
	void OnTriggerStay(Collider other) {
		// This restores the flag when a monster still overlaps after it was cleared.
		if(other.gameObject.name.Equals("Monster(Clone)")&&!monsterOnMe) {
			monsterOnMe = true;
			monster = other;
		}	
	}
	
	/// <summary>
	/// On the trigger exit.
	/// </summary>
	/// <param name='other'>
	/// Other.
	/// </param>
	void OnTriggerExit(Collider other) {
		if(other.gameObject.name.Equals("Monster(Clone)")){
			monsterOnMe = false;
		}	
	}
		
	/// <summary>
	/// 开启协程播放怪兽死亡
	/// </summary>
	private IEnumerator monsterdeath(Collider monster) {
		// 设置Monster的Collider外界不可碰

		monster.collider.enabled= false;

		// 把怪兽移到前面
		Vector3 fixmovement = monster.transform.position;
		// With z at -3 the monster is drawn in front of the blocks during its death.
		fixmovement.z = -3f;
		monster.transform.position = fixmovement;
		monster.GetComponent<MonsterBehaviourScript>().monsterdeath=true;
		monster.gameObject.rigidbody.velocity = Vector3.zero;
		
		// 怪物翻转向前，怪物为了效果，很多值都是试出来的，别改啊
		monster.rigidbody.AddForce(0,10,0,ForceMode.Impulse);
		yield return new WaitForSeconds(0.3f);
		monster.transform.Rotate(180f,0,0);
		monster.gameObject.rigidbody.velocity = Vector3.zero;
		monster.rigidbody.AddForce(0,-10,0,ForceMode.Impulse);
		yield return new WaitForSeconds(1f);
		
		// 还原Monster的状态
		Vector3 monsterpos = monster.transform.position;
		// z 30 moves the monster off the play plane. The object is not destroyed here.
		monsterpos.z = 30f;
		monster.transform.position = monsterpos;
		monster.gameObject.rigidbody.velocity = Vector3.zero;
		
		// The kill counts only after the full 1.3 s animation has run.
		achievementManager.AddProgressToAchievement(monster_killer, 1f);
	}
	
	private string getSpriteName() {
		// This drops the last 7 characters. For example, "red_juicer" becomes "sprite_red".
		return spritePrefix + gameObject.name.Remove(gameObject.name.Length - 7); //Remove string "_juicer"
	}
	
	/// <summary>
	/// 对瓦片进行缩放
	/// </summary>
	private void ScaleSprite() {
		float newX = spriteTransform.localScale.x + scaleFactor;
		float newY = spriteTransform.localScale.y + scaleFactor;
		float sameZ = spriteTransform.localScale.z;
		Vector3 newVector3 = new Vector3(newX, newY, sameZ);
		
		spriteTransform.localScale = newVector3;
		// Vector3 == compares approximately, so accumulated float error still matches. At 0.02 per
		// tick, growing from 1 to 1.3 takes 15 ticks, about 0.3 s each way. The sprite's z must be
		// 1 for either match.
		if (spriteTransform.localScale == bigThreshold) {
			scaleFactor = -scaleFactor;
		}
		else if (spriteTransform.localScale == smallThreshold) {
			// Flipping the sign back makes the next bump grow again. The tile is despawned at
			// scale 1, so a reused tile starts from that size.
			scaleFactor = -scaleFactor;
			PoolManager.Pools["TilesManager"].Despawn(spriteTransform);
			CancelInvoke("ScaleSprite");
			Invoke("DelayNextBump", 0.5f);
		}
	}
	
	/// <summary>
	/// 当连段缩小后的一定时间内不能接受下一次触碰.
	/// </summary>
	private void DelayNextBump() {
		iAmScaling = false;
	}
}
