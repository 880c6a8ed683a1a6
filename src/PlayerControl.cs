/*
 * Runs the player character. Move turns a direction vector into running, jumping and down states,
 * with animations and a choice between two colliders. Touch events aim the arm, pick a body sprite
 * and keep AttackControl firing while a touch is held. Update ties these together each frame: it
 * aims, fires and probes the ground, and landing is the only way out of the jump state. hit lowers
 * _hp and either starts a blinking period on the "invi" layer or enters the die state with the
 * game-over object shown, and ShowAds can revive from there. Movement and trigger zones also write
 * cameraControl's static state and target height.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class PlayerControl : MonoBehaviour {
	public enum _status {
		start,
		idle,
		run,
		jump,
		shit,
		shitrun,
		die
	}
	/// <summary>
	/// Set in Awake, so it refers to the last instance to wake. ThungControl reaches the player
	/// through it.
	/// </summary>
	public static PlayerControl Instance;

/// <summary>
/// ChangHp divides this by 100, so it is meant to run from 0 to 100 (40 gives a fill of 0.4).
/// ShowAds refills it to 100.
/// </summary>
public float _hp;

	public GameObject _gameOver;
	public UILabel _lbScore;
	public UISprite _imgHp;
	public Animator _aniBody;
	public Animator _aniHand;
	public Animator _aniLeg;
	/// <summary>
	/// Index 0 is enabled while standing, running or jumping, and index 1 in the two down states.
	/// Every state change enables one and disables the other, so the array needs at least two
	/// entries.
	/// </summary>
	public BoxCollider2D[] _box;

	public GameObject _checkGround;
	bool OnGround=true;
	Rigidbody2D _rig;
	/// <summary>
	/// ChangeImageBody reads indices 0 to 4, so five sprites are required.
	/// </summary>
	public Sprite[] _imgBody;
	public SpriteRenderer _BodySprite;
	SpriteRenderer SprBody;
	SpriteRenderer SprLeg;
	SpriteRenderer SprHand;

	float _score = 0;
	bool isFire = false;
	/// <summary>
	/// Vector3.zero stands for "no touch". It makes Update skip aiming and makes both aiming
	/// methods return to their level pose.
	/// </summary>
	Vector3 _touchPoint = Vector3.zero;

	public int counths = 0;
	/// <summary>
	/// The start and die states block Move, aiming and MoveOut. start is set during the knockback
	/// animation and after an ad revive.
	/// </summary>
	_status _stt;
	/// <summary>
	/// Holds the camera state that was saved when the player walked left; it is restored when the
	/// player walks right again. It starts at 1, the enum value move.
	/// </summary>
	int statusCamera = 1;
	public void ChangScore (float _bonus) {
		_score+=_bonus;
		_lbScore.text=""+_score;
	}
	public void ChangHp () {
		_imgHp.fillAmount = _hp / 100;
	}
	/// <summary>
	/// Resets the movement state, stops all audio and starts the sound that has the loaded scene's
	/// name.
	/// </summary>
	void Awake () {
		Instance = this;
		_stt = _status.idle;
		OnGround=true;
		_rig = GetComponent<Rigidbody2D>();
		_score = 0;
		isFire = false;
		_touchPoint = Vector3.zero;

		AudioControl.Instance.StopAllSound ();
		AudioControl.Instance.OpenSound (Application.loadedLevelName);
		counths=0;
		
	}

	void OnEnable () {
		isFire = false;
		// Each subscription here is paired with a removal in OnDisable and OnDestroy. Removing a
		// handler that is no longer subscribed does nothing, so the second removal is harmless.
		EasyTouch.On_TouchDown += EasyTouch_On_TouchDown;
		EasyTouch.On_TouchUp += EasyTouch_On_TouchUp;
		SprBody = _aniBody.GetComponent<SpriteRenderer>();
		SprLeg = _aniLeg.GetComponent<SpriteRenderer>();
		SprHand = _aniHand.GetComponent<SpriteRenderer>();
		
	}
	void OnDestroy () {
		isFire = false;
		EasyTouch.On_TouchDown -= EasyTouch_On_TouchDown;
		EasyTouch.On_TouchUp -= EasyTouch_On_TouchUp;
	}
	void OnDisable () {
		isFire = false;
		EasyTouch.On_TouchDown -= EasyTouch_On_TouchDown;
		EasyTouch.On_TouchUp -= EasyTouch_On_TouchUp;
	}
	void EasyTouch_On_TouchUp (Gesture gesture) {
		// Vector3.zero means "no touch", so Update stops aiming, and the arm and the body sprite go
		// back to level.
		_touchPoint = Vector3.zero;
		isFire = false;
		TinhGoc(_touchPoint);
		ChangeImageBody(_touchPoint);
	}
	void EasyTouch_On_TouchDown (Gesture gesture) {
		_touchPoint = Camera.main.ScreenToWorldPoint(gesture.position);
		isFire = true;
		// The body sprite changes at once, but the arm aim waits for the next Update, which calls
		// TinhGoc while _touchPoint is nonzero.
		ChangeImageBody(_touchPoint);		
	}


	/// <summary>
	/// Atan2 gives the angle from the hand to the touch, from -180 to 180. Near-horizontal aim
	/// (within 15° of either side) uses sprite 0, a shallow upward angle uses 1, shallow downward
	/// uses 2, steep upward (45 to 135) uses 3 and steep downward uses 4. For example, a touch 2
	/// units right and 1 up is about 26.6°, which gives sprite 1.
	/// </summary>
	void ChangeImageBody (Vector3 touchPoint){
		if(_stt==_status.start ||_stt==_status.die ){return ;}
		if(touchPoint != Vector3.zero){
			Vector3 _bullet = touchPoint - _aniHand.transform.position;
			float angle = Mathf.Atan2 (_bullet.y, _bullet.x) * Mathf.Rad2Deg;
			if((0<=Mathf.Abs(angle) && Mathf.Abs(angle)<15) || (165<Mathf.Abs(angle) && Mathf.Abs(angle)<=180)){
				_BodySprite.sprite =_imgBody[0];
			}else
			if((15<=angle && angle < 45) || (135<angle && angle<=165)){
				_BodySprite.sprite =_imgBody[1];
			}else
			if((-45<angle && angle<= -15) || (-165 <angle && angle<=-135) ){
				_BodySprite.sprite =_imgBody[2];
			}else
			if(45 <= angle && angle< 135 ){
				_BodySprite.sprite =_imgBody[3];
			}else if(-135<angle && angle <=-45){
				_BodySprite.sprite =_imgBody[4];
			}
		}else{
			_BodySprite.sprite =_imgBody[0];
		}
	}


	/// <summary>
	/// Faces the body toward the touch by turning it 180° around y when the touch is to the right.
	/// Then it rotates the hand about z from the same hand-to-touch angle. On the left side the
	/// local z rotation is angle − 180, so a touch straight left (180°) leaves the arm at 0.
	/// </summary>
	void TinhGoc (Vector3 touchPoint){
		if(_stt==_status.start ||_stt==_status.die ){return ;}
		if(touchPoint != Vector3.zero){
			if(touchPoint.x >= transform.position.x){
				_aniBody.transform.localEulerAngles=new Vector3(0,180,0);
				Vector3 _bullet = touchPoint - _aniHand.transform.position;
				float angle = Mathf.Atan2 (_bullet.y, _bullet.x) * Mathf.Rad2Deg;
				_aniHand.transform.rotation = Quaternion.AngleAxis (180 - angle, Vector3.forward);
				_aniHand.transform.localEulerAngles =new Vector3(180,_aniHand.transform.localEulerAngles.y,_aniHand.transform.localEulerAngles.z);
			}else if(touchPoint.x < transform.position.x){
				_aniBody.transform.localEulerAngles=new Vector3(0,0,0);
				Vector3 _bullet = touchPoint - _aniHand.transform.position;
				float angle = Mathf.Atan2 (_bullet.y, _bullet.x) * Mathf.Rad2Deg;
				_aniHand.transform.localRotation = Quaternion.AngleAxis (-180 + angle, Vector3.forward);
			}


		}else{
				_aniHand.transform.localEulerAngles = Vector3.zero;
		}
	}

	/// <summary>
	/// A 0.4 dead zone applies to each axis. The state blocks below run in order, and more than one
	/// can fire in a single call. For example, with (0.8, 0.6) on the ground the run block fails
	/// because |y| is 0.4 or more, and the jump block fires. With (0.8, −0.6) only the down-run
	/// block matches.
	/// </summary>
	public void Move (Vector2 _direction){
		if(_stt==_status.start ||_stt==_status.die ){return ;}
		if(Mathf.Abs(_direction.x )>0.4f){
			// Moves 3 units per second, then clamps x to within 6.4 units of the camera's x and
			// copies the transform's y into the rigidbody.
			transform.Translate(Vector3.right*Mathf.Sign(_direction.x)*Time.smoothDeltaTime*3);
			_rig.position = new Vector3(Mathf.Clamp (_rig.position.x,Camera.main.transform.position.x-6.4f,Camera.main.transform.position.x+6.4f),transform.position.y,0);
			
			if(transform.position.x > Camera.main.transform.position.x-2){
				if(cameraControl._stt==cameraControl._status.idle &&_direction.x>0){
					cameraControl._stt = (cameraControl._status)statusCamera;
				}
			}
			// Walking left freezes the camera by saving its state and setting it idle. Walking
			// right while past camera x − 2 restores the saved state.
			if(_direction.x<0 ){
				
				if(cameraControl._stt != cameraControl._status.idle ){
					statusCamera=(int)cameraControl._stt;
					cameraControl._stt = cameraControl._status.idle;
				}
			}
		}

		if(Mathf.Abs(_direction.x )>0.4f	&& Mathf.Abs(_direction.y )<0.4f	&& _stt!=_status.run && _stt!=_status.jump	&& OnGround){
			_aniLeg.Play("legrun",0,0);
			_aniBody.Play("bodyrun",0,0);
			_stt = _status.run;
			if(_direction.x>0){
				_aniLeg.transform.localEulerAngles=new Vector3(0,180,0);
			}else{
				_aniLeg.transform.localEulerAngles=Vector3.zero;
			}
			_box[0].enabled = true;
			_box[1].enabled = false;
		}
		if(_direction.y >= 0.4f && OnGround){
			// Replaces the whole velocity with (0, 9). Horizontal motion comes only from
			// Translate. The integer Random.Range(1,3) yields 1 or 2, which picks one of two jump
			// sounds.
			_rig.velocity= Vector3.up *9;
			_aniLeg.Play("legjump",0,0);
			_aniBody.Play("bodyjump",0,0);
			OnGround=false;
			_stt = _status.jump;
			if(_direction.x>0){
				_aniLeg.transform.localEulerAngles=new Vector3(0,180,0);
			}else{
				_aniLeg.transform.localEulerAngles=Vector3.zero;
			}
			AudioControl.Instance.OpenSound("playerJump0"+Random.Range(1,3));
			_box[0].enabled = true;
			_box[1].enabled =false;
		}
		// The jump state is left out of this check, so releasing the stick mid-air keeps it. Only
		// landing in Update clears it.
		if(Mathf.Abs(_direction.x)<=0.4f && Mathf.Abs(_direction.y)<=0.4f && _stt != _status.idle	&& _stt != _status.jump){
			_stt = _status.idle;
			_aniLeg.Play("legidle",0,0);
			_aniBody.Play("bodyidle",0,0);
			_box[0].enabled = true;
			_box[1].enabled =false;
		}
		
		if(Mathf.Abs(_direction.x )<=0.4f	&& _direction.y < -0.4f && _stt !=_status.shit && OnGround){
			_aniLeg.Play("legdown",0,0);
			_aniBody.Play("bodyidle",0,0);
			_stt = _status.shit;
			_box[0].enabled = false;
			_box[1].enabled = true;
		}
		if(Mathf.Abs(_direction.x )>0.4f	&& _direction.y < -0.4f	&& _stt!=_status.shitrun	&& OnGround){
			_aniLeg.Play("legdownrun",0,0);
			_aniBody.Play("bodyrun",0,0);
			_stt = _status.shitrun;
			if(_direction.x>0){
				_aniLeg.transform.localEulerAngles=new Vector3(0,180,0);
			}else{
				_aniLeg.transform.localEulerAngles=Vector3.zero;
			}
			_box[1].enabled = true;
			_box[0].enabled = false;
		}
	}
	/// <summary>
	/// Returns any ground state to idle, but leaves a jump, start or die state untouched.
	/// </summary>
	public void MoveOut(){
		
		if(_stt !=_status.jump && _stt!=_status.start && _stt!=_status.die){
			_stt = _status.idle;
			_aniLeg.Play("legidle",0,0);
			_aniBody.Play("bodyidle",0,0);
			_box[0].enabled = true;
			_box[1].enabled =false;
		}
	}

	/// <summary>
	/// Putting the object back on the "Player" layer also ends the invi loop's condition. Colours
	/// are reset because the coroutine may stop halfway through a blink.
	/// </summary>
	void backInvi(){
		gameObject.layer=LayerMask.NameToLayer("Player");
		SprBody.color = new Color(1,1,1,1);	SprLeg.color = new Color(1,1,1,1);	SprHand.color = new Color(1,1,1,1);	StopCoroutine("invi");
	}
	/// <summary>
	/// Ends the knockback pose: it shows the legs again, returns to idle and restores the layer 1.2
	/// s later.
	/// </summary>
	void ToInvi(){
		Invoke("backInvi",1.2f);_stt=_status.idle;_aniLeg.gameObject.SetActive(true);_aniBody.Play("bodyidle",0,0);
	}
	/// <summary>
	/// Setting the start state blocks input and aiming while the given body animation plays with
	/// the legs hidden.
	/// </summary>
	void ChangAnimationEven (string _nameAni) {
		_aniBody.Play(_nameAni,0,0);_aniLeg.gameObject.SetActive(false);_stt= _status.start;
	}
	/// <summary>
	/// For example, with _hp at 10 and 6 damage, 4 is left and the player survives. With _hp at 4,
	/// the result is −2 and the player dies. A typeHit of true plays the knockback animation and
	/// stops the body, then ToInvi runs after 1 s and backInvi 1.2 s after that. A false typeHit
	/// only blinks for 1.2 s. The die guard keeps repeated hits from replaying death.
	/// </summary>
	public void hit (bool typeHit,float _dameEnemy) {
		_hp-=_dameEnemy;ChangHp();
		if(_hp>0){
			gameObject.layer=LayerMask.NameToLayer("invi");
			StartCoroutine("invi");
			if(typeHit){
				ChangAnimationEven("StartPlayer");
				_rig.velocity = Vector2.zero;
				Invoke("ToInvi",1	);
				AudioControl.Instance.OpenSound("playerDamage01");
			}else{
				Invoke("backInvi",1.2f);
				AudioControl.Instance.OpenSound("playerDamage02");
			
			}
		}else{
			if (_stt != _status.die) {
				_stt = _status.die;
				_gameOver.SetActive (true);
				_aniLeg.gameObject.SetActive (false);
				_aniBody.Play ("Playerdie", 0, 0);
				AudioControl.Instance.OpenSound ("Playerdie");
			}
		}
	}
	/// <summary>
	/// Alternates half and full alpha every 0.1 s for as long as the object stays on the "invi"
	/// layer.
	/// </summary>
	IEnumerator invi () {
		while(gameObject.layer==LayerMask.NameToLayer("invi")){
			SprBody.color = new Color(1,1,1,0.5f);
			SprLeg.color = new Color(1,1,1,0.5f);
			SprHand.color = new Color(1,1,1,0.5f);
			yield return new WaitForSeconds(0.1f);
			SprBody.color = new Color(1,1,1,1f);
			SprLeg.color = new Color(1,1,1,1f);
			SprHand.color = new Color(1,1,1,1f);
			yield return new WaitForSeconds(0.1f);
		}
	}
	public void BackToMenu(){
		Application.LoadLevel("SelectWeapon");
		AudioControl.Instance.StopAllSound();
		AudioControl.Instance.OpenSound("menu");
	}
	public void RePlay(){
		Application.LoadLevel(Application.loadedLevelName);
		
	}
	void Update () {
		// Escape is checked before the start-state return, so the menu still opens during
		// knockback. It is not checked after death, because the die state returns before reaching
		// it.
		if(_stt==_status.die){return ;}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			BackToMenu();
		}
		if(_stt==_status.start) {return ;}
		

		
	
		if(_touchPoint != Vector3.zero){
			TinhGoc(_touchPoint);
		}

		if(isFire){
			AttackControl.Instance.Attack();
		}
		// Probes a 0.15 radius around _checkGround against layer mask 49408. A hit counts as
		// landing only when vertical velocity is exactly zero. Landing after being airborne also
		// resets the state to idle and the colliders to box 0.
		Collider2D check = Physics2D.OverlapCircle(_checkGround.transform.position,0.15f,49408 );
	
		if(check!=null){
			if(_rig.velocity.y==0){
				
				if(OnGround==false){
					_stt = _status.idle;
					_aniLeg.Play("legidle",0,0);
					_aniBody.Play("bodyidle",0,0);
					_box[0].enabled = true;
					_box[1].enabled =false;
				}
				OnGround=true;
			}
		}else
		{
			if(OnGround==true){
				OnGround=false;
			}
		}
	}

	void OnCollisionEnter2D (Collision2D col) {
		if(col.gameObject.tag=="enemy"){
			hit(true,6);
			// Runs after hit, so it overrides the zero velocity that hit set and pushes the player
			// to (−4, 4), leftward whichever side the enemy is on.
			_rig.velocity = new Vector2(-4,4);
		}
	}


	/// <summary>
	/// The ad's ShowResult is compared by name. Only "Finished" revives the player: full _hp, a
	/// revive counted in counths, blinking, the game-over object hidden, and ToInvi returning to
	/// idle with the layer restored after 1.2 s. If no ad is ready, the weapon-select scene loads
	/// instead.
	/// </summary>
	public void ShowAds () {
		if (Advertisement.IsReady())
		{
			Advertisement.Show("rewardedVideo", new ShowOptions {
				resultCallback = (result) => {
				
					if(result.ToString()=="Finished"){
						_stt = _status.start;
						_hp = 100;
						counths++;
						gameObject.layer=LayerMask.NameToLayer("invi");
						StartCoroutine("invi");
						ChangHp();
						ToInvi();
						_gameOver.SetActive(false);
					}
				}
			});
		}else{
			Application.LoadLevel("SelectWeapon");
		}
	}
	/// <summary>
	/// Each zone sets the camera's target height to its OnPos. Zones tagged "nuoc" also spawn a
	/// pooled splash at the feet.
	/// </summary>
	void OnTriggerEnter2D (Collider2D col) {
	 	if(col.gameObject.tag=="changCamera"){
			cameraControl.PosY = col.GetComponent<changPosCamera>().OnPos;
		}
		if(col.gameObject.tag=="nuoc"){
			Transform _ef = PathologicalGames.PoolManager.Pools["eff"].Spawn( "efnuoc"	);
			_ef.position = _checkGround.transform.position;

			cameraControl.PosY = col.GetComponent<changPosCamera>().OnPos;
		}
	}

	void OnTriggerExit2D (Collider2D col) {
	 	// Restores OutPos only while PosY still holds this zone's OnPos, so it does not overwrite
	 	// a height that a later zone set.
	 	if(col.gameObject.tag=="changCamera" && cameraControl.PosY == col.GetComponent<changPosCamera>().OnPos ){
			

			cameraControl.PosY = col.GetComponent<changPosCamera>().OutPos ;
		}
		if(col.gameObject.tag=="nuoc"){
			Transform _ef = PathologicalGames.PoolManager.Pools["eff"].Spawn( "efnuoc"	);
			_ef.position = _checkGround.transform.position;
			// Leaving a "nuoc" zone keeps horizontal speed and sets vertical speed to 6.
			_rig.velocity = new Vector2(_rig.velocity.x, 6);
			if(cameraControl.PosY == col.GetComponent<changPosCamera>().OnPos ){
			cameraControl.PosY = col.GetComponent<changPosCamera>().OutPos ;}
		}
	}
}
