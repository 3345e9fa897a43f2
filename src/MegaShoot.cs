/*
 * Runs a voice-charged beam attack. A PowerUp trigger or EnableMegaFire grants the ability for
 * PowerUpTimeout seconds, and Shoot spends it: Begin freezes the game through the GameManager and
 * spawns the beam. For ShootTimeInterval seconds the microphone loudness is smoothed into
 * Intensity, which drives the beam's spark particles and the character's tail particles. MegaFire
 * then sizes the beam from that intensity, and UpdateBeam stretches its collider for BeamDuration
 * seconds. After that, End restores the tail and resumes the game. _ElapsedTime times both the
 * charge phase and the beam phase and is reset between them.
 */
using UnityEngine;


public class MegaShoot : MonoBehaviour {
  public GameObject p_Beam;

  public Transform MegaFirePoint;
  public float BeamSpeed = 5.0f;
  public float BeamDuration = 3.0f;
  public float MaxBeamSize = 10.0f;
  public float ShootTimeInterval = 5.0f;

  public float MaxTailStartSize = 2.0f;
  public float MaxTailStartSpeed = 2.0f;
  public float MaxTailLifetime = 1.0f;
  public float MaxTailGravity = 10.0f;

  public float RaiseStepFactor = 0.5f;
  public float LowerStepFactor = 0.5f;

  public float PowerUpTimeout = 10.0f;

  /// <summary>
  /// Created in Start, so Intensity cannot be read before then.
  /// </summary>
  FilteredFloat Filter;
  public float Intensity
  {
    get
    {
      return Filter.CurrentValue;
    }
  }

 
  private MicrophoneInput _MicrophoneInput = null;
  private GameObject _Beam = null;
  private float _ElapsedTime = 0.0f;
  private bool _bShooting = false;

  private bool _bPreparingShoot = false;
  private bool _bCanShoot = false;

  private float _PowerUpTimer = 0.0f;

  float _DefaultTailStartSize = 0.0f;
  float _DefaultTailStartSpeed = 0.0f;
  float _DefaultTailLifetime = 0.0f;
  float _DefaultTailGravity = 0.0f;

  public bool bCanShoot{
    get { return _bCanShoot; }
  }
  public bool bShooting {
    get { return _bShooting; }
  }
  public bool bPreparingShoot {
    get { return _bPreparingShoot; }
  }

  // Use this for initialization
  void Start () {
    // Filter rates are taken once, so later inspector changes to the step factors have no effect.
    Filter = new FilteredFloat(RaiseStepFactor, LowerStepFactor);
    if (_MicrophoneInput == null) {
      GameObject microphone = GameObject.FindGameObjectWithTag("Microphone");
      if(microphone != null){
        _MicrophoneInput = (MicrophoneInput)microphone.GetComponent(typeof(MicrophoneInput));
        if(_MicrophoneInput == null){
          Debug.LogError("[" + gameObject.name + "] Microphone not found.");
        }
      }
      else {
        Debug.LogError("[" + gameObject.name + "] Missing GameObject named Microphone.");
      }
    }
    if (MegaFirePoint == null) {
      MegaFirePoint = transform.FindChild("MegaWeapon");
    }
    // The tail's original particle settings are captured once here so that ResetDefaultInfo can
    // restore them after each charge.
    StoreDefaultInfo();
  }

  void StoreDefaultInfo(){
    Transform coda_transform = transform.FindChild("Volphante");
    if(coda_transform != null){
      Transform coda = coda_transform.FindChild("character__0013_coda");
      if(coda != null){
        Transform codaparticle_transform = coda.FindChild("CodaParticle");
        if(codaparticle_transform != null){
          ParticleSystem part = (ParticleSystem)codaparticle_transform.GetComponent(typeof(ParticleSystem));
          if(part != null){
            _DefaultTailStartSize = part.startSize;
            _DefaultTailStartSpeed = part.startSpeed;
            _DefaultTailLifetime = part.startLifetime;
            // Gravity is stored negated, and the lerp and the reset negate it back, so
            // MaxTailGravity is a positive magnitude: with default 0, a maximum of 10 and
            // intensity 0.5, gravityModifier becomes -5.
            _DefaultTailGravity = -part.gravityModifier;
          }
        }
      }
    }
    

  }

  void ResetDefaultInfo(){
    Transform coda_transform = transform.FindChild("Volphante");
    if(coda_transform != null){
      Transform coda = coda_transform.FindChild("character__0013_coda");
      if(coda != null){
        Transform codaparticle_transform = coda.FindChild("CodaParticle");
        if(codaparticle_transform != null){
          ParticleSystem part = (ParticleSystem)codaparticle_transform.GetComponent(typeof(ParticleSystem));
          if(part != null){
            part.startSize = _DefaultTailStartSize;
            part.startSpeed = _DefaultTailStartSpeed;
            part.startLifetime = _DefaultTailLifetime;
            part.gravityModifier = -_DefaultTailGravity;
          }
        }
      }
    }

  }
	
  // Update is called once per frame
  void Update () {
    // The window is timed from when the ability was granted; picking up another power-up while it
    // is still active does not restart the timer, and a fresh grant starts again from zero.
    if(_bCanShoot){
      _PowerUpTimer += Time.deltaTime;
      if(_PowerUpTimer > PowerUpTimeout)
        _bCanShoot = false;
    } else {
      _PowerUpTimer = 0.0f;
    }

    if(_bPreparingShoot){
      _ElapsedTime += Time.deltaTime;
      // The charge phase ends after ShootTimeInterval seconds no matter how loud the input was.
      if(_ElapsedTime >= ShootTimeInterval){
        _bPreparingShoot = false;
        _bShooting = true;
        MegaFire();
      }
      else if (_MicrophoneInput != null) {
          // Without a microphone the filter stays at 0, so the beam fires at its minimum size.
          Filter.ToValue(_MicrophoneInput.NormalizedLoudness, Time.deltaTime);
          if(_Beam != null){
            Transform spark = _Beam.transform.FindChild("InvertSpark");
            if(spark != null){
              ParticleSystem part = (ParticleSystem)spark.GetComponent(typeof(ParticleSystem));
              if(part != null){
                // Spark speed grows linearly with intensity, reaching 6 at full intensity.
                part.startSpeed = Filter.CurrentValue * 6.0f;
              }
            }
            Transform coda_transform = transform.FindChild("Volphante");
            if(coda_transform != null){
              Transform coda = coda_transform.FindChild("character__0013_coda");
              if(coda != null){
                Transform codaparticle_transform = coda.FindChild("CodaParticle");
                if(codaparticle_transform != null){
                  ParticleSystem part = (ParticleSystem)codaparticle_transform.GetComponent(typeof(ParticleSystem));
                  if(part != null){
                    // The tail grows from its stored defaults toward the Max values in proportion
                    // to intensity: with a default size of 0.5, MaxTailStartSize of 2 and
                    // intensity 0.5, startSize becomes 1.25.
                    part.startSize = Mathf.Lerp(_DefaultTailStartSize, MaxTailStartSize, Filter.CurrentValue);
                    part.startSpeed= Mathf.Lerp(_DefaultTailStartSpeed, MaxTailStartSpeed, Filter.CurrentValue);
                    part.startLifetime= Mathf.Lerp(_DefaultTailLifetime, MaxTailLifetime, Filter.CurrentValue);
                    part.gravityModifier = -Mathf.Lerp(_DefaultTailGravity, MaxTailGravity, Filter.CurrentValue);
                  }
                }
              }
            }
          }
      }
    }

    if (_bShooting) { 
      UpdateBeam();
    }
	}

  void UpdateBeam()
  {
    if (_Beam != null) {
      _ElapsedTime += Time.deltaTime;
      if (_ElapsedTime >= BeamDuration) {
          _ElapsedTime = 0.0f;
          _bShooting = false;
          Destroy(_Beam);
          End();
      }
      else {
        if (_Beam != null) {
          Transform collider = _Beam.transform.FindChild("Collider");
          if (collider != null) {
            BoxCollider2D box = (BoxCollider2D)collider.GetComponent(typeof(BoxCollider2D));
            // The collider grows by BeamSpeed units per second along x.
            float offset = BeamSpeed*Time.deltaTime;
            box.size = new Vector2(box.size.x+offset, box.size.y);
            // Moving the center by half the growth keeps the near edge fixed, so the beam extends
            // only forward.
            box.center = new Vector2(box.center.x+offset/2.0f, box.center.y);
          }
          
        }
      }
    }
  }

  /// <summary>
  /// Play freezes while the beam charges; End resumes it once the beam finishes.
  /// </summary>
  void Begin() {
    Singleton<GameManager>.Instance.Stop();
    _ElapsedTime = 0;
    _bPreparingShoot = true;
    if (_Beam != null) {
      Destroy(_Beam);
    }
    // MegaFirePoint must be set, either in the inspector or as the MegaWeapon child, because its
    // position and rotation are read here.
    _Beam = (GameObject)Instantiate(p_Beam, MegaFirePoint.position, MegaFirePoint.rotation);
    if (Filter != null) {
      // Each charge starts from zero intensity instead of the level reached by the last shot.
      Filter.Reset();
    }
  }

  void End() {
    _bShooting = false;
    ResetDefaultInfo();
    Singleton<GameManager>.Instance.Resume();
  }

  public void Shoot()
  {
    // Granting the ability again while charging or firing would allow a new Begin, which replaces
    // the current beam.
    if (_bCanShoot){
      _bCanShoot = false;
      Begin();
    }
    else
      Debug.Log("["+gameObject.name+"] Can't shoot");
  }

  void MegaFire()
  {
    _ElapsedTime = 0;
    if (p_Beam != null && MegaFirePoint != null && _Beam != null) {
        Transform ray = _Beam.transform.FindChild("Ray");
        Transform collider = _Beam.transform.FindChild("Collider");

        if (ray != null && collider != null) {
          float beamPropotionalSize = 0.01f;

          if(Filter != null){
            // The beam size has a floor of 0.01: intensity 0.3 with MaxBeamSize 10 gives 3, and
            // intensity 0 gives 0.01.
            beamPropotionalSize = Mathf.Max(0.01f, Filter.CurrentValue* MaxBeamSize);
          }
          // Assign new size to the ray visualization
          ParticleSystem particle = (ParticleSystem)ray.GetComponent(typeof(ParticleSystem));

          if (particle != null) {
            if(Filter != null) {particle.startSize = beamPropotionalSize;}
            particle.Play();
          }
          // Assign new size to the collider

          BoxCollider2D box = (BoxCollider2D)collider.GetComponent(typeof(BoxCollider2D));
          // Only the collider's height follows intensity; its length is then grown over time by
          // UpdateBeam.
          if (box != null) { box.size = new Vector2(box.size.x,beamPropotionalSize); }

          RayCollision rayCollider = (RayCollision)collider.GetComponent(typeof(RayCollision));
          // The final intensity is passed to the beam's collision handler.
          if (rayCollider != null) { rayCollider.SetIntensity(Filter.CurrentValue); }
        }
    }
    Debug.Log("["+gameObject.name+"] MEGA FIRE [Pow = "+Filter.CurrentValue+"]");
  }

  public void EnableMegaFire()
  {
    _bCanShoot = true;
  }

  public void DisableMegaFire()
  {
    _bCanShoot = false;
  }

  void OnTriggerEnter2D (Collider2D collider) {
    // Touching any PowerUp-tagged trigger grants the ability but does not reset a running timer.
    if(collider.gameObject.tag.Equals("PowerUp"))
      _bCanShoot = true;
  }
}
