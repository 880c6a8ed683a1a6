/*
 * Drives the player's weapon. It keeps four gun slots whose float values become the animator's
 * typeGun, ammo counts for the three ammo-using types, and an idle/attack state that gates firing.
 * Attack plays the attack animation and branches on typeGun: it either swings a melee raycast or
 * spawns a pooled muzzle effect and bullet. It then schedules Idle with Invoke, so the next Attack
 * is accepted only after that delay. Ammo is read from PlayerPrefs in Start and reloaded per slot
 * by changdane, and an empty weapon falls back to slot 1.
 */
using UnityEngine;
using PathologicalGames;
using System.Collections.Generic;
public class AttackControl : MonoBehaviour
{
	/// <summary>
	/// Callback type for listeners told about each ranged shot or throw; Attack always passes 0 and
	/// skips the call when nothing is subscribed.
	/// </summary>
	public delegate void ThucTinhDe(float atsm);

	public changGunImgControl _changGunControl;
	public changTextDanControl _changTextDanControl;
	public GameObject _lbHD;
	/// <summary>
	/// Static handle assigned in Start, not Awake; the last instance to start overwrites it.
	/// </summary>
	public static	AttackControl Instance;
	Animator	_ani;
	/// <summary>
	/// Indices: 0 and 1 for types 2 and 3, 2 and 3 for types 4 and 5, 4 for the throw in nemluu.
	/// </summary>
	public		Transform[]	_Origin;
	public GameObject[] Eff_fire;
	/// <summary>
	/// Same order as _Origin: 0 to 3 serve types 2 to 5, and 4 is spawned by name in nemluu.
	/// </summary>
	public GameObject[]	_Bullet;
	public ThucTinhDe _ThucTinhDe;
	//---------------
	public enum _status
	{
		idle,
		attack,
	}
	/// <summary>
	/// Slot list indexed by indexGun; each value is the typeGun number sent to the animator and
	/// both UI controllers.
	/// </summary>
	public List<float> Gun;
	public static int indexGun;
	/// <summary>
	/// Ammo for types 4, 5 and 6 at indices 0, 1 and 2, so index = type - 4.
	/// </summary>
	public static int[] dan;
	public _status _stt;
	// Use this for initialization
	void Start ()
	{
		Instance=this;
		_ani=GetComponent<Animator>();
		_stt=_status.idle;
		Gun=cameraWeaponControl._gunOri;
		dan=new int[3];
		indexGun=0;
		for(int i=0;i<3;i++)
		{
			// Reads keys dan4, dan5 and dan6, with 100 rounds when a key is unset.
			dan[i]=PlayerPrefs.GetInt("dan"+(i+4),100);
		}
		// Attack reads typeGun back from the animator, so this value decides the firing branch;
		// the image and text must get the same value.
		_ani.SetFloat("typeGun",Gun[indexGun]);
		_changGunControl.changsung(Gun[indexGun]);
		_changTextDanControl.changtext(Gun[indexGun]);
	}
public void doisung()
	{
		// Swapping is ignored while this object's sprite is hidden.
		if(GetComponent<SpriteRenderer>().enabled==false)
		return;
		// Cycles 0→1→2→3→0, so Gun must hold at least four entries.
		if(indexGun<3)
		indexGun++;
		else
		indexGun=0;
		_ani.SetFloat("typeGun",Gun[indexGun]);
		_changGunControl.changsung(Gun[indexGun]);
		_changTextDanControl.changtext(Gun[indexGun]);
		AudioControl.Instance.OpenSound("changsung");
	}
	public void changdane()
	{
		// Only slots 2 and 3 reload; a slot holding 5 reads key dan5 into dan[1].
		if(indexGun>=2)
		{
			dan[(int)Gun[indexGun]-4]=PlayerPrefs.GetInt("dan"+Gun[indexGun],100);
			_changTextDanControl.changtext(Gun[indexGun]);
		}
	}
	//---------------------
public		void Attack()
	{
		// One attack at a time: the state returns to idle only through Idle, usually after each
		// branch's Invoke delay, which sets the fire rate (0.1 s for type 4, 0.45 s for type 6).
		if(_stt==_status.idle)
		{
			_ani.Play("attack",0,0);
			_stt=_status.attack;
			_changTextDanControl.changtext(Gun[indexGun]);
			// The branch comes from the animator float truncated to int, not from Gun.
			switch((int)_ani.GetFloat("typeGun"))
			{
				case 0:
					// Melee deals damage 1 out to 0.7 units for type 0 and 0.9 units for type 1.
					attackdao(1f,0.7f);
					Invoke("Idle",0.2f);
					AudioControl.Instance.OpenSound("dao");
					break;
				case 1:
					attackdao(1f,0.9f);
				Invoke("Idle",0.2f);
				AudioControl.Instance.OpenSound("katana");
					break;
				case 2:
					Invoke("Idle",0.25f);
				Transform a= PoolManager.Pools["eff"].Spawn(Eff_fire[0]);
				a.position=_Origin[0].position;
					a.right=-transform.right;
					Transform b=PoolManager.Pools["game"].Spawn(_Bullet[0]);
					b.position=_Origin[0].position;
					b.right=-transform.right;
					// A random tilt of up to ±2 degrees about z is applied before velocity is
					// taken from the rotated right axis, which spreads the shots.
					b.localEulerAngles+=Vector3.forward*Random.Range(-2f,2f);
					b.GetComponent<Rigidbody2D>().velocity=b.right*10;
				AudioControl.Instance.OpenSound("lucden");
				if(_ThucTinhDe!=null)
				{
					_ThucTinhDe(0);
				}
					break;
				case 3:
					Invoke("Idle",0.38f);
				Transform c= PoolManager.Pools["eff"].Spawn(Eff_fire[0]);
				c.position=_Origin[1].position;
					c.right=-transform.right;
					Transform d=PoolManager.Pools["game"].Spawn(_Bullet[1]);
					d.position=_Origin[1].position;
					d.right=-transform.right;
					d.localEulerAngles+=Vector3.forward*Random.Range(-2f,2f);
					d.GetComponent<Rigidbody2D>().velocity=d.right*12;
				AudioControl.Instance.OpenSound("lucbac");
					if(_ThucTinhDe!=null)
				{
				_ThucTinhDe(0);
				}
				break;
			case 4:
				// Ammo types fire only with rounds left. The text update at the top of Attack
				// shows the count before this shot, so it is refreshed again after the decrement.
				if(dan[0]>0)
				{
					Invoke("Idle",0.1f);
					Transform e= PoolManager.Pools["eff"].Spawn(Eff_fire[0]);
					e.position=_Origin[2].position;
					e.right=-transform.right;
					Transform f=PoolManager.Pools["game"].Spawn(_Bullet[2]);
					f.position=_Origin[2].position;
					f.right=-transform.right;
					f.localEulerAngles+=Vector3.forward*Random.Range(-2f,2f);
					f.GetComponent<Rigidbody2D>().velocity=f.right*13;
					AudioControl.Instance.OpenSound("uzi");
					if(_ThucTinhDe!=null)
					{
						_ThucTinhDe(0);
					}
					dan[0]--;
					_changTextDanControl.changtext(Gun[indexGun]);
				}
				else
				{
					// Out of ammo: switch to slot 1, play the empty sound and reset to idle at
					// once so the next Attack uses the new weapon.
					indexGun=1;
					_changGunControl.changsung(Gun[indexGun]);
					_ani.SetFloat("typeGun",Gun[indexGun]);
					_changTextDanControl.changtext(Gun[indexGun]);
					AudioControl.Instance.OpenSound("hetdan");
					Idle();
				}
				break;
				case 5:
				if(dan[1]>0)
				{
					Invoke("Idle",0.18f);
					Transform e2= PoolManager.Pools["eff"].Spawn(Eff_fire[1]);
					e2.position=_Origin[3].position;
					e2.right=-transform.right;
					Transform f2=PoolManager.Pools["game"].Spawn(_Bullet[3]);
					f2.position=_Origin[3].position;
					f2.right=-transform.right;
						f2.localEulerAngles+=Vector3.forward*Random.Range(-2f,2f);
					f2.GetComponent<Rigidbody2D>().velocity=f2.right*12;
					AudioControl.Instance.OpenSound("aka");
					if(_ThucTinhDe!=null)
					{
						_ThucTinhDe(0);
					}
					dan[1]--;
					_changTextDanControl.changtext(Gun[indexGun]);
			}
				else
				{
					indexGun=1;
					_changGunControl.changsung(Gun[indexGun]);
					_ani.SetFloat("typeGun",Gun[indexGun]);
					_changTextDanControl.changtext(Gun[indexGun]);
					AudioControl.Instance.OpenSound("hetdan");
					Idle();
				}
				break;
			case 6:
				if(dan[2]>0)
				{
					Invoke("Idle",0.45f);
					// The throw itself happens 0.1 s later in nemluu, but the ammo and sound are
					// spent right away.
					Invoke("nemluu",0.1f);
					if(_ThucTinhDe!=null)
					{
						_ThucTinhDe(0);
					}
					AudioControl.Instance.OpenSound("luudan");
					dan[2]--;
					_changTextDanControl.changtext(Gun[indexGun]);
			}
				else
				{
					indexGun=1;
					_changGunControl.changsung(Gun[indexGun]);
					_ani.SetFloat("typeGun",Gun[indexGun]);
					_changTextDanControl.changtext(Gun[indexGun]);
					AudioControl.Instance.OpenSound("hetdan");
					Idle();
				}
				break;
			}
		}
	}
	void nemluu()
	{
		Transform bom=PoolManager.Pools["game"].Spawn(_Bullet[4].name);
		bom.position=_Origin[4].position;
		bom.right=-transform.right;
		bom.GetComponent<Rigidbody2D>().velocity=-transform.right*8;
		// Spin is an integer from 600 to 999 (Random.Range excludes the max), and its sign follows
		// transform.right.x, so facing flips the spin.
		bom.GetComponent<Rigidbody2D>().angularVelocity = Random.Range (600,1000) * Mathf.Sign (transform.right.x);
	}
	//----------------
public	void Idle()
	{
		// Ignored unless attacking, so a scheduled call that arrives after a reset does nothing.
		if(_stt==_status.attack)
		{
			_ani.Play("idle",0,0);
			_stt=_status.idle;
		}
	}
	public void attackdao(float _dame,float _distance)
	{
		// RaycastAll returns every collider along the ray within _distance that the layer mask
		// passes, not just the nearest one.
		RaycastHit2D[] hit=Physics2D.RaycastAll(transform.position,-transform.right,_distance,50944);
		for(int i=0;i<hit.Length;i++)
		{
			// Each tagged target plays the hit sound, so striking several plays it several times;
			// other tags are skipped.
			if(hit[i].collider.tag=="enemy")
			{
				hit[i].collider.GetComponent<EnemyControl>().hit(_dame);
				AudioControl.Instance.OpenSound("attackdao");
			}
			else if(hit[i].collider.tag=="obs")
			{
				hit[i].collider.GetComponent<obsControl>().hit(_dame);
				AudioControl.Instance.OpenSound("attackdao");
			}
			else if(hit[i].collider.tag=="bay")
			{
				hit[i].collider.GetComponent<BayControl>().hit(_dame);
				AudioControl.Instance.OpenSound("attackdao");
			}
		}
	}
}
