/*
 * Holds a character's life as a fraction from 1 down to 0 and reports a finished match to the
 * GameManager.
 */
using UnityEngine;

public class Lifebar : MonoBehaviour {
  private float _fLife;
  public float Life {
    get { return _fLife; }
  }

  public bool IsDead {
    get { return _fLife <= 0.0f; }
  }


	// Use this for initialization
	void Start () {
    _fLife = 1.0f;
	}
	
	public void AddDamage(float i_fDamage) {
    // With the default bullet damage of 0.05, about 20 hits empty a full bar.
    _fLife = Mathf.Max(0.0f, _fLife - i_fDamage);
    if (_fLife <= 0.0f) {
		// Every hit taken while life is at zero calls EndMatch again.
		Singleton<GameManager>.Instance.EndMatch();
      Debug.Log ("["+gameObject.name+"] GAME OVER");
    }
  }
}
