/*
 * Holds one gun's stats on a Unity component. Init fills them once from player data and picks the
 * source from the start game type: the daily gun, a kill-map main or task gun, or the player's
 * main or other gun. Init also turns the raw zoom into a camera value by linear interpolation
 * across a seven-entry table, then trims that value when it reaches the minimum threshold. Reading
 * damage applies scaling for gun type, id and the player's piercing state each time, while the
 * stored base stays unscaled. Fields that Init does not assign keep their earlier or inspector
 * values.
 */
using UnityEngine;

public class GunBasic : MonoBehaviour {

	public float m_GunInfo_StartZoom = 2.0f;
	/// <summary>
	/// Threshold checked at the end of Init: a camera value at or above it is cut to 90%. The
	/// default 40 equals table entry 1, so any zoom from 0 up to 2 is cut.
	/// </summary>
	public float m_GunInfo_MinZoomCamera = 40.0f;

	/// <summary>
	/// Camera values at zoom breakpoints 0, 2, 5, 10, 20, 40 and 50, in the order Init's bands use
	/// them; the values fall as zoom rises.
	/// </summary>
	private float[] m_GunInfoZoom = new float[7]{70.0f,40.0f,17.0f,8.2f,4.3f,2.1f,1.5f};

	public Vector3 m_GunInfo_Position;
	public Vector3 m_GunInfo_EulerAngles;
	public Transform m_GunInfo_EndPosition;
	public Transform m_GunInfo_StartPosition;
	
	public enGunInfoType m_GunInfo_Type;	//枪的类型
	
	/// <summary>
	/// Raw base damage, written only through the property setter.
	/// </summary>
	private float _GunInfo_Damage;	//伤害数值
	public float m_GunInfo_Accuracy;	//精准度
	public float m_GunInfo_MaxZoom;		//最大焦距
	public float m_GunInfo_MaxZoomCamera;		//最大焦距 Camera
	public int m_GunInfo_ClipSize;		//弹匣中最大子弹量
	public int m_GunInfo_NowClipSize;	//现在弹匣中子弹量
	public float m_GunInfo_ThermalTime;	//热能能量，用于激光枪
	public float m_GunInfo_ShootTime;	//射击间隔
	public float m_GunInfo_MagazinesTime;	//换弹时间
	public float m_GunInfo_FireRadius; //开枪范围
	public Texture m_GunInfo_Texture;
	public bool m_GunInfo_isCanChange;

	/// <summary>
	/// Copied from the data source in Init and used only to pick the Gun_Type_3 damage factor.
	/// </summary>
	private int m_GunInfo_Id;

	/// <summary>
	/// The getter scales on every read, so reading after a set can differ from the value set.
	/// Example: Gun_Type_3 with id 2 and base 100 reads 60, or 72 while piercing.
	/// </summary>
	public float m_GunInfo_Damage
	{
		get
		{
			float damage =0 ;
			if(this.m_GunInfo_Type == enGunInfoType.Gun_Type_2 && this.m_GunInfo_ShootTime > 1){
				damage = this._GunInfo_Damage;
			}else if(this.m_GunInfo_Type == enGunInfoType.Gun_Type_3){
				// Ids 1 to 5 get factors from 0.4 to 0.75; any other id gets 0.1 and a log. That
				// includes 0, which the id keeps if Init never assigned it.
				switch(m_GunInfo_Id){
				case 1:
					damage = this._GunInfo_Damage * 0.4f;
					break;
				case 2:
					damage = this._GunInfo_Damage * 0.6f;
					break;
				case 3:
					damage = this._GunInfo_Damage * 0.7f;
					break;
				case 4:
					damage = this._GunInfo_Damage * 0.7f;
					break;
				case 5:
					damage = this._GunInfo_Damage * 0.75f;
					break;
				default:
					damage = this._GunInfo_Damage * 0.1f;
					Debug.Log("m_GunInfo_Damage damage Error!");
					break;
				}			
			}else{
				damage = this._GunInfo_Damage;
			}
			// Checked at read time, so the 1.2 factor follows the player's current state and is
			// never stored.
			if(Player.getInstance.isPiercing){
				damage *= 1.2f;
			}
			return damage;
		}
		set
		{
			this._GunInfo_Damage = value;
		}
	}

	/// <summary>
	/// nGunId 1 selects the main gun. On the kill map any other value selects the task gun;
	/// otherwise 2 selects the other gun, and other values select nothing.
	/// </summary>
	public void Init (int nGunId)
	{				
		// If the daily gun is null, no stat is set, yet the final camera trim still runs on
		// whatever value the field already holds.
		if(JFPlayerData.Instance.getStartGameType() == MapType.DailyMap){
			GunStruct gun = JFPlayerData.Instance.getDailyGun();
			if(gun != null){
				this.m_GunInfo_Damage = gun.getMaxDamage();
				// Accuracy becomes 1 minus the percentage over 100, so 95 gives 0.05. A value of
				// 100 or more would reach zero or below, and the clamp keeps it positive.
				this.m_GunInfo_Accuracy = 1 - JFPlayerData.Instance.getDailyGunMaxAcc() * 0.01f;
				if(this.m_GunInfo_Accuracy <= 0)
				{
					this.m_GunInfo_Accuracy = 0.0001f;
				}
				this.m_GunInfo_MaxZoom = JFPlayerData.Instance.getDailyGunMaxZoom();
				// Each band interpolates between neighbouring table entries by the fraction of the
				// way through the band. Example: zoom 3 gives 40 - 0.333 * 23, about 32.3. Zoom
				// below 0 or at 50 and above matches no band and leaves the camera value
				// unchanged.
				if(this.m_GunInfo_MaxZoom >= 0 && this.m_GunInfo_MaxZoom < 2)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[0],m_GunInfoZoom[1],this.m_GunInfo_MaxZoom * 0.5f);
				}
				else if(this.m_GunInfo_MaxZoom >= 2 && this.m_GunInfo_MaxZoom < 5)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[1],m_GunInfoZoom[2],(this.m_GunInfo_MaxZoom - 2) * 0.33333f);
				}
				else if(this.m_GunInfo_MaxZoom >= 5 && this.m_GunInfo_MaxZoom < 10)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[2],m_GunInfoZoom[3],(this.m_GunInfo_MaxZoom - 5) * 0.2f);
				}
				else if(this.m_GunInfo_MaxZoom >= 10 && this.m_GunInfo_MaxZoom < 20)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[3],m_GunInfoZoom[4],(this.m_GunInfo_MaxZoom - 10) * 0.1f);
				}
				else if(this.m_GunInfo_MaxZoom >= 20 && this.m_GunInfo_MaxZoom < 40)
				{
					// This band multiplies by 0.05 over a width of 20, so it runs the whole way
					// from 4.3 towards 2.1; zoom 39 gives 4.3 - 0.95 * 2.2 = about 2.21.
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[4],m_GunInfoZoom[5],(this.m_GunInfo_MaxZoom - 20) * 0.05f);
				}
				else if(this.m_GunInfo_MaxZoom >= 40 && this.m_GunInfo_MaxZoom < 50)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[5],m_GunInfoZoom[6],(this.m_GunInfo_MaxZoom - 40) * 0.1f);
				}
				this.m_GunInfo_ClipSize = JFPlayerData.Instance.getDailyGunMaxClip();
				// The gun starts with a full magazine.
				this.m_GunInfo_NowClipSize = this.m_GunInfo_ClipSize;
				this.m_GunInfo_ThermalTime = JFPlayerData.Instance.getDailyGunMaxTheram();
				this.m_GunInfo_ShootTime = gun.getFireRate();
				this.m_GunInfo_MagazinesTime = gun.getReload();
				this.m_GunInfo_FireRadius = gun.getFireRadius();
				this.m_GunInfo_Id = gun.m_gunId;
			}
		}else if(JFPlayerData.Instance.getStartGameType() == MapType.KillMap && PlayerPrefs.GetString("KillMapGunUseNum").Equals("true") && PlayerPrefs.GetString("_level").Equals("1")){
			PlayerGunStruct gun = null;
			GunStruct killTaskGun = null;
			if(nGunId == 1)
			{
				gun = JFPlayerData.Instance.getMainGun();
			}
			else
			{
				// Any id other than 1 takes the task gun, whose stats all come from its own
				// getters.
				killTaskGun = JFPlayerData.Instance.getTechKillTaskGun();
			}
		
			if(gun != null)
			{
				this.m_GunInfo_Damage =  gun.Damage;
				this.m_GunInfo_Accuracy = 1 - gun.Accuracy * 0.01f;
				if(this.m_GunInfo_Accuracy <= 0)
				{
					this.m_GunInfo_Accuracy = 0.0001f;
				}
				this.m_GunInfo_MaxZoom = gun.Zoom;
				if(this.m_GunInfo_MaxZoom >= 0 && this.m_GunInfo_MaxZoom < 2)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[0],m_GunInfoZoom[1],this.m_GunInfo_MaxZoom * 0.5f);
				}
				else if(this.m_GunInfo_MaxZoom >= 2 && this.m_GunInfo_MaxZoom < 5)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[1],m_GunInfoZoom[2],(this.m_GunInfo_MaxZoom - 2) * 0.33333f);
				}
				else if(this.m_GunInfo_MaxZoom >= 5 && this.m_GunInfo_MaxZoom < 10)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[2],m_GunInfoZoom[3],(this.m_GunInfo_MaxZoom - 5) * 0.2f);
				}
				else if(this.m_GunInfo_MaxZoom >= 10 && this.m_GunInfo_MaxZoom < 20)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[3],m_GunInfoZoom[4],(this.m_GunInfo_MaxZoom - 10) * 0.1f);
				}
				else if(this.m_GunInfo_MaxZoom >= 20 && this.m_GunInfo_MaxZoom < 40)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[4],m_GunInfoZoom[5],(this.m_GunInfo_MaxZoom - 20) * 0.05f);
				}
				else if(this.m_GunInfo_MaxZoom >= 40 && this.m_GunInfo_MaxZoom < 50)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[5],m_GunInfoZoom[6],(this.m_GunInfo_MaxZoom - 40) * 0.1f);
				}
				this.m_GunInfo_ClipSize = (int)gun.Clip;
				this.m_GunInfo_NowClipSize = this.m_GunInfo_ClipSize;
				this.m_GunInfo_ThermalTime = gun.Thermal;
				// The table is indexed with GunType - 1 and GunId - 1, so both are 1-based. A zero
				// in either would index -1 and throw.
				this.m_GunInfo_ShootTime = TSingleton<GunDataManage>.Instance.m_guns[gun.GunType-1][gun.GunId-1].getFireRate();
				this.m_GunInfo_MagazinesTime = TSingleton<GunDataManage>.Instance.m_guns[gun.GunType-1][gun.GunId-1].getReload();
				this.m_GunInfo_FireRadius = TSingleton<GunDataManage>.Instance.m_guns[gun.GunType-1][gun.GunId-1].getFireRadius();
				this.m_GunInfo_Id = gun.GunId;
			}
			else if(killTaskGun != null)
			{
				this.m_GunInfo_Damage =  killTaskGun.getDamage();
				this.m_GunInfo_Accuracy = 1 - killTaskGun.getAccuracy() * 0.01f;
				if(this.m_GunInfo_Accuracy <= 0)
				{
					this.m_GunInfo_Accuracy = 0.0001f;
				}
				this.m_GunInfo_MaxZoom = killTaskGun.getZoom();
				if(this.m_GunInfo_MaxZoom >= 0 && this.m_GunInfo_MaxZoom < 2)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[0],m_GunInfoZoom[1],this.m_GunInfo_MaxZoom * 0.5f);
				}
				else if(this.m_GunInfo_MaxZoom >= 2 && this.m_GunInfo_MaxZoom < 5)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[1],m_GunInfoZoom[2],(this.m_GunInfo_MaxZoom - 2) * 0.33333f);
				}
				else if(this.m_GunInfo_MaxZoom >= 5 && this.m_GunInfo_MaxZoom < 10)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[2],m_GunInfoZoom[3],(this.m_GunInfo_MaxZoom - 5) * 0.2f);
				}
				else if(this.m_GunInfo_MaxZoom >= 10 && this.m_GunInfo_MaxZoom < 20)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[3],m_GunInfoZoom[4],(this.m_GunInfo_MaxZoom - 10) * 0.1f);
				}
				else if(this.m_GunInfo_MaxZoom >= 20 && this.m_GunInfo_MaxZoom < 40)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[4],m_GunInfoZoom[5],(this.m_GunInfo_MaxZoom - 20) * 0.05f);
				}
				else if(this.m_GunInfo_MaxZoom >= 40 && this.m_GunInfo_MaxZoom < 50)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[5],m_GunInfoZoom[6],(this.m_GunInfo_MaxZoom - 40) * 0.1f);
				}
				this.m_GunInfo_ClipSize = (int)killTaskGun.getClip();
				this.m_GunInfo_NowClipSize = this.m_GunInfo_ClipSize;
				this.m_GunInfo_ThermalTime = killTaskGun.getThermal();
				this.m_GunInfo_ShootTime = killTaskGun.getFireRate();
				this.m_GunInfo_MagazinesTime = killTaskGun.getReload();
				this.m_GunInfo_FireRadius = killTaskGun.getFireRadius();
				this.m_GunInfo_Id = killTaskGun.m_gunId;
			}
			// Switching is allowed here even when neither gun was found.
			this.m_GunInfo_isCanChange = true;
		}else{
			// Unlike the kill-map branch, nGunId values other than 1 and 2 leave gun null, so no
			// stats change.
			PlayerGunStruct gun = null;
			if(nGunId == 1)
			{
				gun = JFPlayerData.Instance.getMainGun();
			}
			else if(nGunId == 2)
			{
				gun = JFPlayerData.Instance.getOhterGun();
			}
			if(gun != null)
			{
				this.m_GunInfo_Damage =  gun.Damage;
				this.m_GunInfo_Accuracy = 1 - gun.Accuracy * 0.01f;
				if(this.m_GunInfo_Accuracy <= 0)
				{
					this.m_GunInfo_Accuracy = 0.0001f;
				}
				this.m_GunInfo_MaxZoom = gun.Zoom;
				if(this.m_GunInfo_MaxZoom >= 0 && this.m_GunInfo_MaxZoom < 2)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[0],m_GunInfoZoom[1],this.m_GunInfo_MaxZoom * 0.5f);
				}
				else if(this.m_GunInfo_MaxZoom >= 2 && this.m_GunInfo_MaxZoom < 5)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[1],m_GunInfoZoom[2],(this.m_GunInfo_MaxZoom - 2) * 0.33333f);
				}
				else if(this.m_GunInfo_MaxZoom >= 5 && this.m_GunInfo_MaxZoom < 10)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[2],m_GunInfoZoom[3],(this.m_GunInfo_MaxZoom - 5) * 0.2f);
				}
				else if(this.m_GunInfo_MaxZoom >= 10 && this.m_GunInfo_MaxZoom < 20)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[3],m_GunInfoZoom[4],(this.m_GunInfo_MaxZoom - 10) * 0.1f);
				}
				else if(this.m_GunInfo_MaxZoom >= 20 && this.m_GunInfo_MaxZoom < 40)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[4],m_GunInfoZoom[5],(this.m_GunInfo_MaxZoom - 20) * 0.05f);
				}
				else if(this.m_GunInfo_MaxZoom >= 40 && this.m_GunInfo_MaxZoom < 50)
				{
					this.m_GunInfo_MaxZoomCamera = Mathf.Lerp(m_GunInfoZoom[5],m_GunInfoZoom[6],(this.m_GunInfo_MaxZoom - 40) * 0.1f);
				}
				this.m_GunInfo_ClipSize = (int)gun.Clip;
				this.m_GunInfo_NowClipSize = this.m_GunInfo_ClipSize;
				this.m_GunInfo_ThermalTime = gun.Thermal;
				// Fire rate, reload and radius come from the shared gun table, not from the
				// player's gun record.
				this.m_GunInfo_ShootTime = TSingleton<GunDataManage>.Instance.m_guns[gun.GunType-1][gun.GunId-1].getFireRate();
				this.m_GunInfo_MagazinesTime = TSingleton<GunDataManage>.Instance.m_guns[gun.GunType-1][gun.GunId-1].getReload();
				this.m_GunInfo_FireRadius = TSingleton<GunDataManage>.Instance.m_guns[gun.GunType-1][gun.GunId-1].getFireRadius();
				this.m_GunInfo_Id = gun.GunId;
			}
			// Switching is enabled only when another gun exists. Nothing here sets the flag false,
			// so an earlier true value remains.
			PlayerGunStruct otherGun = JFPlayerData.Instance.getOhterGun();
			if(otherGun != null)
			{
				this.m_GunInfo_isCanChange = true;
			}
		}

		// Example: zoom 1 gives 55, which is at least 40, so it becomes 49.5.
		if(this.m_GunInfo_MaxZoomCamera >= this.m_GunInfo_MinZoomCamera)
		{
			this.m_GunInfo_MaxZoomCamera = this.m_GunInfo_MaxZoomCamera * 0.9f;
		}
	}
	
}
