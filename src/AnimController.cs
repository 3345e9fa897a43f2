/*
 * Drives the character's Animator parameters each frame from the rigidbody, movement,
 * beam-charging and life components on the same object, or from inspector values when ForceParams
 * is set. Components are looked up once in Start, and any missing or disabled one is replaced by a
 * neutral default.
 */
using UnityEngine;

public class AnimController : MonoBehaviour {
  private Animator _Anim = null;
  private Rigidbody2D _RigidBody = null;
  private MovementController _PlayerController = null;
  private MegaShoot _MegaShoot = null;
  private Lifebar _Lifebar = null;

  public bool ForceParams = false;
  public float ForcedSpeed = 0.0f;
  public bool ForcedGrounded = true;

  void Start () {
	_Anim = gameObject.GetComponentInChildren<Animator>();
	// Without an Animator the other components are never cached, so Update does nothing at all.
	if (_Anim == null) {
      Debug.LogError("["+gameObject.name+"] Animator not found.");
	} else {
	  _RigidBody = gameObject.GetComponent<Rigidbody2D>();
	  _PlayerController = gameObject.GetComponent<MovementController>();
	  _MegaShoot = gameObject.GetComponent<MegaShoot>();
	  _Lifebar = gameObject.GetComponent<Lifebar>();
    }	
  }
	
  void Update () {
	if (_Anim != null) {
	  if (!ForceParams) {
	    if (_RigidBody != null) {
	        // The absolute value makes the speed ignore direction: a velocity.x of -3 and one of 3
	        // both give Speed 3.
	        _Anim.SetFloat("Speed", Mathf.Abs(_RigidBody.velocity.x));
	      } else {
	      	_Anim.SetFloat("Speed", 0.0f);
	    }

	    if (_PlayerController != null && _PlayerController.enabled) {
	      _Anim.SetBool("Grounded", _PlayerController.bGrounded);
	      _Anim.SetBool("Fire", _PlayerController.bFire);
	    } else {
	      _Anim.SetBool("Grounded", true);
	      _Anim.SetBool("Fire", false);
	    }

	    // There is no else branch here, so Charging and Special keep their last values while
	    // MegaShoot is missing or disabled.
	    if (_MegaShoot != null && _MegaShoot.enabled) {
	      _Anim.SetBool("Charging", _MegaShoot.bPreparingShoot);
	      _Anim.SetBool("Special", _MegaShoot.bShooting);
	    }

		if (_Lifebar != null && _Lifebar.enabled) {
          _Anim.SetBool("Dead", _Lifebar.IsDead);
		} else {
		  _Anim.SetBool("Dead", false);
		}
	  } else {
	    // Forced mode writes only Speed and Grounded; Fire, Charging, Special and Dead keep
	    // whatever values they last held.
	    _Anim.SetFloat("Speed", ForcedSpeed);
		_Anim.SetBool("Grounded", ForcedGrounded);
	  }


    }
  }
}
