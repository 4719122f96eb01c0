/*
 * Dresses an enemy at spawn from its Enemy component's type, level and gear flags. setEquip swaps
 * the body shaders, textures and animator controllers, shows or hides props, and for riders
 * instantiates and wires a bike or motorbike. Each branch records the chosen body texture in
 * EnemyTexture. setSnooper later replaces the whole body material and carries only that texture
 * over, either into a snooper-shader material or back into the shared EnemyBasicMaterial.
 * KillTaskSet runs after the type switch and can override its look. DeadDel and BulletCameraRun
 * clean up per type and rely on m_Enemy and m_HeavyGun from setEquip, so setEquip must run first.
 */
using UnityEngine;

public class EnemySet : MonoBehaviour {

	public GameObject m_enemyArmoredHeadObj;
	public GameObject m_enemyHatHeadObj;
	public GameObject m_enemyCapHeadObj;
	public GameObject m_ememyHatBoxObj;
	public GameObject m_enemyArmoredFaceObj;
	public GameObject m_enemyDogrobberObj;
	public GameObject m_enemyTechnologyObj;
	public GameObject m_enemyGunObj;
	public GameObject m_enemySnipGunObj;
	public GameObject m_enemyBombGunObj;
	/// <summary>
	/// Shared material whose _MainTex is set only for a normal enemy without kill-task gear; the
	/// body renderer's own material is not touched in that branch.
	/// </summary>
	public Material m_EnemyMaterial;
	public GameObject m_BodyObj;
	public GameObject m_BombWith;
	public GameObject m_Bomb_Effect;
	public AudioClip m_Bomb_audio;
	public GameObject m_Gun_Dao;
	/// <summary>
	/// Disabled for bomb and heavy enemies.
	/// </summary>
	public BoxCollider m_HandBox;
	
	public GameObject m_bike;
	/// <summary>
	/// Handed to both the bike and the motorbike rider scripts as their gun object.
	/// </summary>
	public GameObject m_bikeGun;
	public GameObject m_bikeHandObj;
	public GameObject m_moto;
	public GameObject m_motoHandObj;
	public Material m_motoMaterial;

	/// <summary>
	/// When assigned, setEquip passes it to the Enemy as its gun object, after the type switch.
	/// </summary>
	public GameObject m_enemyToVisibleGunObj;

	/// <summary>
	/// Found by setEquip for heavy enemies on the Enemy's wounded transform; DeadDel stops its
	/// shooting and BulletCameraRun its music.
	/// </summary>
	private EnemyHeavyGun m_HeavyGun;

	public Texture m_NomalEnemyTextrue;
	public Texture m_BombEnemyTextrue;
	public Texture m_BombwithEnemyTextrue;
	public Texture m_DoctorEnemyTextrue;
	public Texture m_HeavyEnemyTextrue;
	public Texture m_TechnologyEnemyTextrue;
	public Texture m_SnipeEnemyTextrue;
	public Texture m_SnipeEnemyTextrue2;
	public Texture m_SnipeEnemyTextrue3;
	public Texture m_AllHeavyEnemyTextrue;
	public Texture m_BossLiuTexture;
	public Texture m_bikeEnemyTexture;
	public Texture m_motoEnemyTexture;
	public Texture m_takeMotoEnemyTexture;

	private Animator m_selfAnimatior;
	public RuntimeAnimatorController m_NomalEnemyController;
	public RuntimeAnimatorController m_BombEnemyController;
	public RuntimeAnimatorController m_BombwithEnemyController;
	public RuntimeAnimatorController m_DoctorEnemyController;
	public RuntimeAnimatorController m_HeavyEnemyController;
	public RuntimeAnimatorController m_TechnologyEnemyController;
	public RuntimeAnimatorController m_SnipeEnemyController;
	public RuntimeAnimatorController m_BikeEnemyController;
	public RuntimeAnimatorController m_MotoEnemyController;
	public RuntimeAnimatorController m_TakeMotoEnemyController;
	
	public AudioClip m_bownAudio;

	/// <summary>
	/// Built once, on the first setEquip that finds an Enemy, from the body's texture at that
	/// moment; setSnooper(false) puts it back on the body.
	/// </summary>
	Material EnemyBasicMaterial;
	/// <summary>
	/// Body texture chosen by the last branch that set it; setSnooper copies it into whichever
	/// material it installs.
	/// </summary>
	Texture EnemyTexture;

	private Enemy m_Enemy;

	/// <summary>
	/// Reads the Enemy component on this object and does nothing if there is none. Zombie and
	/// Person types return from inside the switch, so they skip the gun hand-off, the helmet and
	/// face gear, the kill-task override and the snooper step.
	/// </summary>
	public void setEquip(){
		m_selfAnimatior = GetComponent<Animator>();
		m_Enemy = transform.GetComponent<Enemy>();
		if(m_Enemy != null){
			// The null check keeps the first captured texture in the basic material on later
			// calls, while EnemyTexture is only captured inside this block.
			if(EnemyBasicMaterial == null){
				EnemyTexture = m_BodyObj.GetComponent<Renderer>().material.mainTexture;
				EnemyBasicMaterial = new Material(Shader.Find("Self-Illumin/Diffuse"));
				EnemyBasicMaterial.mainTexture = EnemyTexture;
			}
			switch(m_Enemy.m_enemyType){
			case EnemyTypeEnum.NormalEnemy:
				// With kill-task gear, KillTaskSet sets the look and controller later instead.
				if (m_Enemy.m_KillMapEnemyArmored == 0) {
					m_EnemyMaterial.SetTexture ("_MainTex", m_NomalEnemyTextrue);
					m_selfAnimatior.runtimeAnimatorController = m_NomalEnemyController;
				}
				break;
			case EnemyTypeEnum.SnipeEnemy:
				if(m_enemyGunObj != null){
					m_enemyGunObj.SetActive(false);
				}
				if(m_enemySnipGunObj != null){
					m_enemySnipGunObj.SetActive(true);
				}
				if(m_enemyHatHeadObj != null){
					m_enemyHatHeadObj.SetActive(false);
				}
				if(m_enemyCapHeadObj != null){
					m_enemyCapHeadObj.SetActive(true);
					// Only the shader of the new material is used; the renderer keeps its own
					// material, whose texture is set below by level.
					Material SnipeHatMaterial = new Material(Shader.Find("Self-Illumin/Diffuse"));
					m_enemyCapHeadObj.GetComponent<Renderer>().material.shader = SnipeHatMaterial.shader;
				}
				Material SnipeMaterial = new Material(Shader.Find("Self-Illumin/Diffuse"));
				m_BodyObj.GetComponent<Renderer>().material.shader = SnipeMaterial.shader;
				
				// Levels 1 to 3 pick the matching sniper texture for body and cap, and
				// EnemyTexture follows it; any other level keeps the body's current texture and
				// the previous EnemyTexture.
				int level = m_Enemy.m_enemyLevel;
				if(level == 1){
					m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_SnipeEnemyTextrue;
					if(m_enemyCapHeadObj != null){
						m_enemyCapHeadObj.GetComponent<Renderer>().material.mainTexture = m_SnipeEnemyTextrue;
					}
					EnemyTexture = m_SnipeEnemyTextrue;
				}else if(level == 2){
					m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_SnipeEnemyTextrue2;
					if(m_enemyCapHeadObj != null){
						m_enemyCapHeadObj.GetComponent<Renderer>().material.mainTexture = m_SnipeEnemyTextrue2;
					}
					EnemyTexture = m_SnipeEnemyTextrue2;
				}else if(level == 3){
					m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_SnipeEnemyTextrue3;
					if(m_enemyCapHeadObj != null){
						m_enemyCapHeadObj.GetComponent<Renderer>().material.mainTexture = m_SnipeEnemyTextrue3;
					}
					EnemyTexture = m_SnipeEnemyTextrue3;
				}else if(level == 4){

				}
				m_selfAnimatior.runtimeAnimatorController = m_SnipeEnemyController;
				break;
			case EnemyTypeEnum.TechnologyEnemy:
				Material TechShader = new Material(Shader.Find("Self-Illumin/Diffuse"));
				// The texture set on TechShader is not carried over with the shader, so the body
				// texture is set again two lines down.
				TechShader.SetTexture("_MainTex",m_TechnologyEnemyTextrue);
				m_enemyTechnologyObj.SetActive(true);
				m_BodyObj.GetComponent<Renderer>().material.shader = TechShader.shader;
				m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_TechnologyEnemyTextrue;
				m_selfAnimatior.runtimeAnimatorController = m_TechnologyEnemyController;
				EnemyTexture = m_TechnologyEnemyTextrue;
				break;
			case EnemyTypeEnum.MedicEnemy:
				Material DcotorShader = new Material(Shader.Find("Self-Illumin/Diffuse"));
				m_BodyObj.GetComponent<Renderer>().material.shader = DcotorShader.shader;
				m_enemyHatHeadObj.GetComponent<Renderer>().material.shader = DcotorShader.shader;
				m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_DoctorEnemyTextrue;
				m_enemyHatHeadObj.GetComponent<Renderer>().material.mainTexture = m_DoctorEnemyTextrue;
				m_selfAnimatior.runtimeAnimatorController = m_DoctorEnemyController;
				EnemyTexture = m_DoctorEnemyTextrue;
				break;
			case EnemyTypeEnum.ZombieEnemy:
				return;
			case EnemyTypeEnum.JunGuan:
				// Without the boss flag the officer keeps its prefab look, and EnemyTexture stays
				// the captured body texture.
				if(m_Enemy.m_isBossLevel_Liu){
					m_enemyHatHeadObj.SetActive(false);
					m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_BossLiuTexture;
					EnemyTexture = m_BossLiuTexture;
					m_Gun_Dao.SetActive(false);
				}
				break;
			case EnemyTypeEnum.BombEnemy:
				Material BombShader = new Material(Shader.Find("Self-Illumin/Diffuse"));
				m_BodyObj.GetComponent<Renderer>().material.shader = BombShader.shader;
				m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_BombEnemyTextrue;
				m_selfAnimatior.runtimeAnimatorController = m_BombEnemyController;
				m_enemyHatHeadObj.GetComponent<Renderer>().material.mainTexture = m_BombEnemyTextrue;
				EnemyTexture = m_BombEnemyTextrue;
				m_HandBox.enabled = false;
				// The regular gun is hidden only when a bomb gun is assigned to replace it.
				if(m_enemyBombGunObj != null){
					m_enemyGunObj.SetActive(false);
					m_enemyBombGunObj.SetActive(true);
				}
				m_Enemy.m_bombAudio = m_bownAudio;
				break;
			case EnemyTypeEnum.Person:
				return;
			case EnemyTypeEnum.BombWithEnemy:
				Material BombwithShader = new Material(Shader.Find("Self-Illumin/Diffuse"));
				m_BodyObj.GetComponent<Renderer>().material.shader = BombwithShader.shader;
				m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_BombwithEnemyTextrue;
				EnemyTexture = m_BombwithEnemyTextrue;
				m_BombWith.SetActive(true);
				m_selfAnimatior.runtimeAnimatorController = m_BombwithEnemyController;
				// Adds the bomb behaviour at runtime with a distance of 5 and an effect time of 2,
				// using this object's bomb effect and audio.
				EnemyBomb BombEnemy = gameObject.AddComponent<EnemyBomb>();
				BombEnemy.m_deathType = EnumDeath.EnemyWithBombDeath;
				BombEnemy.m_distance = 5f;
				BombEnemy.m_effect = m_Bomb_Effect;
				BombEnemy.m_effectTime = 2f;
				BombEnemy.m_audioClip = m_Bomb_audio;
				break;
			case EnemyTypeEnum.HeavyEnemy:
				m_enemyGunObj.SetActive(false);
				Material HeavyShader = new Material(Shader.Find("Self-Illumin/Diffuse"));
				m_BodyObj.GetComponent<Renderer>().material.shader = HeavyShader.shader;
				m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_HeavyEnemyTextrue;
				m_selfAnimatior.runtimeAnimatorController = m_HeavyEnemyController;
				EnemyTexture = m_HeavyEnemyTextrue;
				m_HandBox.enabled = false;
				// Looked up through GetComponent<Enemy> again, which on this object is the same
				// component held in m_Enemy.
				m_HeavyGun = GetComponent<Enemy>().m_woundedTransform.GetComponent<EnemyHeavyGun>();
			break;
			case EnemyTypeEnum.DogrobberEnemy:
				Material DoggyShader = new Material(Shader.Find("Self-Illumin/Diffuse"));
				m_BodyObj.GetComponent<Renderer>().material.shader = DoggyShader.shader;
				m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_NomalEnemyTextrue;
				EnemyTexture = m_NomalEnemyTextrue;
				m_enemyDogrobberObj.SetActive(true);
				m_selfAnimatior.runtimeAnimatorController = m_NomalEnemyController;
			break;
			
			case EnemyTypeEnum.RideBikeEnemy:
				Material RideBikeShader = new Material(Shader.Find("Self-Illumin/Diffuse"));
				m_BodyObj.GetComponent<Renderer>().material.shader = RideBikeShader.shader;
				m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_bikeEnemyTexture;
				EnemyTexture = m_bikeEnemyTexture;
				m_selfAnimatior.runtimeAnimatorController = m_BikeEnemyController;
				
				// The clone is parented under the hand object at its local origin; its rotation
				// keeps the prefab's w and zeroes x, y and z. The rider script is searched on the
				// body and its ancestors and receives the clone's EnemyBike and m_bikeGun.
				GameObject BikeObj = Instantiate(m_bike) as GameObject;
				BikeObj.transform.parent = m_bikeHandObj.transform;
				BikeObj.transform.localPosition = new Vector3(0,0,0);
				BikeObj.transform.localRotation = new Quaternion(0,0,0,BikeObj.transform.localRotation.w);
				RideBikeEnemy RideBikeScript =m_BodyObj.GetComponentInParent<RideBikeEnemy>();
				RideBikeScript.m_bike = BikeObj.GetComponent<EnemyBike>();
				RideBikeScript.m_gunObj = m_bikeGun;
				break;
				
			case EnemyTypeEnum.RideMotoEnemy:
				Material RideMotoShader = new Material(Shader.Find("Self-Illumin/Diffuse"));
				m_BodyObj.GetComponent<Renderer>().material.shader = RideMotoShader.shader;
				m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_motoEnemyTexture;
				EnemyTexture = m_motoEnemyTexture;
				m_selfAnimatior.runtimeAnimatorController = m_MotoEnemyController;
				// The clone sits 0.3 up and 0.03 back from the hand object with zero local
				// rotation. The rider script gets both the object and its EnemyMoto, and the
				// EnemyMoto gets m_Enemy as its parent enemy.
				GameObject MotoObj = Instantiate(m_moto) as GameObject;
				MotoObj.transform.parent = m_motoHandObj.transform;
				MotoObj.transform.localPosition = new Vector3(0,0.3f,-0.03f);
				MotoObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
				RideMotoEnemy RideMotoScript = m_BodyObj.GetComponentInParent<RideMotoEnemy>();
				RideMotoScript.m_motoObj = MotoObj;
				RideMotoScript.m_moto = MotoObj.GetComponent<EnemyMoto>();
				RideMotoScript.m_gunObj = m_bikeGun;
				RideMotoScript.m_moto.m_enemy_parent = m_Enemy;
				break;
			}
			if (m_enemyToVisibleGunObj != null) {
				m_Enemy.m_enemyGunObj = m_enemyToVisibleGunObj;		
			}
			// The head checks are ordered: an armored head wins over a hat value of 2, which wins
			// over level 1 or 4. For example, an armored head at level 1 shows the armored helmet
			// and hides hat and hat box. No armored head, hat 0 and level 2 only hides the hat
			// box.
			if(m_Enemy.m_enemyArmoredHead){//护甲头盔
				m_enemyArmoredHeadObj.SetActive(true);
				if(m_enemyHatHeadObj != null){
					m_enemyHatHeadObj.SetActive(false);
				}
				if(m_ememyHatBoxObj != null){
					m_ememyHatBoxObj.SetActive(false);
				}
			}else if(m_Enemy.m_enemyArmoredHat == 2 ){
				if(m_enemyHatHeadObj != null){
					m_enemyHatHeadObj.SetActive(false);
				}
				if(m_enemyCapHeadObj != null){
					m_enemyCapHeadObj.SetActive(true);
				}
				if(m_ememyHatBoxObj != null){
					m_ememyHatBoxObj.SetActive(true);
				}
			}else if(m_Enemy.m_enemyLevel == 1 ||m_Enemy.m_enemyLevel == 4 ){
				if(m_enemyCapHeadObj != null){
					m_enemyCapHeadObj.SetActive(false);
				}
				if(m_enemyHatHeadObj != null){
					m_enemyHatHeadObj.SetActive(true);
				}
				if(m_ememyHatBoxObj != null){
					m_ememyHatBoxObj.SetActive(true);
				}
			}else{
				if(m_ememyHatBoxObj != null){
					m_ememyHatBoxObj.SetActive(false);
				}
				
			}
			
			if(m_Enemy.m_enemyArmoredFace){//护甲面具
				if(m_enemyArmoredFaceObj != null){
					m_enemyArmoredFaceObj.SetActive(true);
				}
			}
			
			// Kill-task gear can override the type's texture and animator.
			KillTaskSet(m_Enemy.m_KillMapEnemyArmored);
			
			// Runs last, so the snooper choice wraps whatever EnemyTexture the type and kill-task
			// branches settled on.
			setSnooper(Player.getInstance.isSnooper);
		}
	}
	
	//用于透视显示敌人颜色
	public void setSnooper(bool isSnooper) {
		// True builds a fresh snooper-shader material on each call with EnemyTexture, _Color white
		// and _Color2 (1, 67/255 ≈ 0.26, 0, 1). False restores the shared basic material and
		// reapplies EnemyTexture. Both replace the whole body material, so shader swaps made in
		// setEquip do not survive; only the texture does. EnemyTexture and EnemyBasicMaterial come
		// from setEquip, which must run first.
		if (isSnooper) {
			Color color = new Color (1, 1, 1, 1);
			Color color1 = new Color (255/255f, 67/255f, 0/255f, 1);

			Material SnooperMaterial = new Material (Shader.Find ("erpaoshou/snooper_person"));
			SnooperMaterial.SetTexture("_MainTex",EnemyTexture);
			SnooperMaterial.SetColor ("_Color", color);
			SnooperMaterial.SetColor ("_Color2", color1);

			m_BodyObj.GetComponent<Renderer> ().material = SnooperMaterial;
		} else {
			m_BodyObj.GetComponent<Renderer>().material = EnemyBasicMaterial;
			m_BodyObj.GetComponent<Renderer>().material.mainTexture = EnemyTexture;
		}
	}

	/**
	 * 贪婪模式: 处理击杀任务
	 * */
	private void KillTaskSet(int nKillMapEnemyArmored) {
		// Values 1 to 7 each restyle the enemy as another variant: 1 technology, 2 dogrobber, 3
		// heavy, 4 sniper with the level-2 texture, 5 bomb carrier with an added EnemyBomb, 6 bike
		// rider, 7 motorbike rider. 0 leaves the type's look untouched. Any other value changes
		// only the controller, which is set to normal below.
		if (nKillMapEnemyArmored == 0) {
			return;
		}
		
		switch(nKillMapEnemyArmored){
		case 1:
			Material TechShader = new Material(Shader.Find("Self-Illumin/Diffuse"));
			TechShader.SetTexture("_MainTex",m_TechnologyEnemyTextrue);
			m_enemyTechnologyObj.SetActive(true);
			m_BodyObj.GetComponent<Renderer>().material.shader = TechShader.shader;
			m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_TechnologyEnemyTextrue;
			EnemyTexture = m_TechnologyEnemyTextrue;
			break;
		case 2:
			Material DoggyShader = new Material(Shader.Find("Self-Illumin/Diffuse"));
			m_BodyObj.GetComponent<Renderer>().material.shader = DoggyShader.shader;
			m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_NomalEnemyTextrue;
			EnemyTexture = m_NomalEnemyTextrue;
			m_enemyDogrobberObj.SetActive(true);
			break;
		case 3:
			Material HeavyShader = new Material(Shader.Find("Self-Illumin/Diffuse"));
			m_BodyObj.GetComponent<Renderer>().material.shader = HeavyShader.shader;
			m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_HeavyEnemyTextrue;
			EnemyTexture = m_HeavyEnemyTextrue;
			break;
		case 4:
			// These hat and cap calls have no null checks, so both objects must be assigned for
			// this value.
			m_enemyHatHeadObj.SetActive(false);
			m_enemyCapHeadObj.SetActive(true);
			
			Material SnipeMaterial = new Material(Shader.Find("Self-Illumin/Diffuse"));
			m_BodyObj.GetComponent<Renderer>().material.shader = SnipeMaterial.shader;
			
			Material SnipeHatMaterial = new Material(Shader.Find("Self-Illumin/Diffuse"));
			m_enemyCapHeadObj.GetComponent<Renderer>().material.shader = SnipeHatMaterial.shader;
			
			m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_SnipeEnemyTextrue2;
			m_enemyCapHeadObj.GetComponent<Renderer>().material.mainTexture = m_SnipeEnemyTextrue2;
			EnemyTexture = m_SnipeEnemyTextrue2;
			break;
		case 5:
			Material BombwithShader = new Material(Shader.Find("Self-Illumin/Diffuse"));
			m_BodyObj.GetComponent<Renderer>().material.shader = BombwithShader.shader;
			m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_BombwithEnemyTextrue;
			EnemyTexture = m_BombwithEnemyTextrue;
			m_BombWith.SetActive(true);
			// Same bomb setup as the BombWithEnemy type branch: distance 5, effect time 2, and
			// this object's effect and audio.
			EnemyBomb BombEnemy = gameObject.AddComponent<EnemyBomb>();
			BombEnemy.m_deathType = EnumDeath.EnemyWithBombDeath;
			BombEnemy.m_distance = 5f;
			BombEnemy.m_effect = m_Bomb_Effect;
			BombEnemy.m_effectTime = 2f;
			BombEnemy.m_audioClip = m_Bomb_audio;
			break;
		case 6:
			Material RideBikeShader = new Material(Shader.Find("Self-Illumin/Diffuse"));
			m_BodyObj.GetComponent<Renderer>().material.shader = RideBikeShader.shader;
			m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_bikeEnemyTexture;
			EnemyTexture = m_bikeEnemyTexture;
			m_selfAnimatior.runtimeAnimatorController = m_BikeEnemyController;

			GameObject BikeObj = Instantiate(m_bike) as GameObject;
			BikeObj.transform.parent = m_bikeHandObj.transform;
			BikeObj.transform.localPosition = new Vector3(0,0,0);
			BikeObj.transform.localRotation = new Quaternion(0,0,0,BikeObj.transform.localRotation.w);
			RideBikeEnemy RideBikeScript =m_BodyObj.GetComponentInParent<RideBikeEnemy>();
			RideBikeScript.m_bike = BikeObj.GetComponent<EnemyBike>();
			RideBikeScript.m_gunObj = m_bikeGun;
			break;
		case 7:
			Material RideMotoShader = new Material(Shader.Find("Self-Illumin/Diffuse"));
			m_BodyObj.GetComponent<Renderer>().material.shader = RideMotoShader.shader;
			m_BodyObj.GetComponent<Renderer>().material.mainTexture = m_motoEnemyTexture;
			EnemyTexture = m_motoEnemyTexture;
			m_selfAnimatior.runtimeAnimatorController = m_MotoEnemyController;
			GameObject MotoObj = Instantiate(m_moto) as GameObject;
			MotoObj.transform.parent = m_motoHandObj.transform;
			MotoObj.transform.localPosition = new Vector3(0,0.3f,-0.03f);
			MotoObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
			// This variant also hides the regular gun, which the RideMotoEnemy type branch leaves
			// as it is.
			if(m_enemyGunObj != null){
				m_enemyGunObj.SetActive(false);
			}
			RideMotoEnemy RideMotoScript = m_BodyObj.GetComponentInParent<RideMotoEnemy>();
			RideMotoScript.m_motoObj = MotoObj;
			RideMotoScript.m_moto = MotoObj.GetComponent<EnemyMoto>();
			RideMotoScript.m_gunObj = m_bikeGun;
			RideMotoScript.m_moto.m_enemy_parent = m_Enemy;
			break;
		default:
			break;
		}
		// The bike and motorbike riders keep the controller their case set; every other variant
		// ends on the normal controller.
		if(nKillMapEnemyArmored != 6 && nKillMapEnemyArmored != 7){
			m_selfAnimatior.runtimeAnimatorController = m_NomalEnemyController;
		}
	}
	/// <summary>
	/// Per-type teardown: stops a sniper's snipe effect, hides a bomb carrier's bomb if it is
	/// showing, and stops a heavy gun's fire. It then restores the basic body material through
	/// setSnooper(false). It does nothing when setEquip found no Enemy or never ran.
	/// </summary>
	public void DeadDel(){
		if(m_Enemy){
		switch(m_Enemy.m_enemyType){
			case EnemyTypeEnum.NormalEnemy:
			break;
			case EnemyTypeEnum.SnipeEnemy:
			EnemyShoot enemySnipe =  m_Enemy.transform.GetComponent<EnemyShoot>();
			if(enemySnipe !=null){
				enemySnipe.stopSnipeEffect();
			}
			break;
			case EnemyTypeEnum.TechnologyEnemy:
			break;
			case EnemyTypeEnum.MedicEnemy:
			break;
			case EnemyTypeEnum.ZombieEnemy:
			break;
			case EnemyTypeEnum.JunGuan:
			break;
			case EnemyTypeEnum.BombEnemy:
			break;
			case EnemyTypeEnum.Person:
			break;
			case EnemyTypeEnum.BombWithEnemy:
			// activeSelf checks the bomb object's own flag, so it is hidden only when that flag is
			// set.
			if(m_BombWith !=null && m_BombWith.activeSelf){
				m_BombWith.SetActive(false);
			}
			break;
			case EnemyTypeEnum.HeavyEnemy:
			// m_HeavyGun is set only by setEquip's heavy branch, so this is skipped when that
			// lookup found no EnemyHeavyGun.
			if(m_HeavyGun !=null){
				m_HeavyGun.shootStop();
			}
			break;
			case EnemyTypeEnum.DogrobberEnemy:
			break;
			case EnemyTypeEnum.RideMotoEnemy:
			break;
			
		}
			setSnooper(false);
		}
	}
	/// <summary>
	/// Stops only a sniper's snipe effect and a heavy gun's music. It leaves other types, and
	/// enemies without an Enemy component, untouched. Unlike DeadDel, it keeps the current body
	/// material.
	/// </summary>
	public void BulletCameraRun(){
		if(m_Enemy){
		switch(m_Enemy.m_enemyType){
			case EnemyTypeEnum.NormalEnemy:
			break;
			case EnemyTypeEnum.SnipeEnemy:
			EnemyShoot enemySnipe =  m_Enemy.transform.GetComponent<EnemyShoot>();
			if(enemySnipe !=null){
				enemySnipe.stopSnipeEffect();
			}
			break;
			case EnemyTypeEnum.TechnologyEnemy:
			break;
			case EnemyTypeEnum.MedicEnemy:
			break;
			case EnemyTypeEnum.ZombieEnemy:
			break;
			case EnemyTypeEnum.JunGuan:
			break;
			case EnemyTypeEnum.BombEnemy:
			break;
			case EnemyTypeEnum.Person:
			break;
			case EnemyTypeEnum.BombWithEnemy:
			break;
			case EnemyTypeEnum.HeavyEnemy:
			if(m_HeavyGun !=null){
				m_HeavyGun.stopMusic();
			}
			break;
			case EnemyTypeEnum.DogrobberEnemy:
			break;
		}
		}
	}
}
