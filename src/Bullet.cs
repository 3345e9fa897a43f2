/*
 * Moves a projectile that damages any Player-tagged object it touches, then explodes and destroys
 * itself on its first trigger contact of any kind.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
  public float Speed = 15.0f;
  public float Damage = 0.05f;
  public ParticleSystem Explosion;

  public void Launch(Vector2 i_Direction) {
    // The direction is not normalized, so its length scales the speed.
    rigidbody2D.velocity = i_Direction * Speed;
  }

  void OnTriggerEnter2D (Collider2D collider) {
    if (collider.gameObject.CompareTag("Player")) {
      // The damage is delivered by message, so the receiver needs a matching AddDamage method,
      // such as Lifebar's.
      collider.gameObject.SendMessage("AddDamage", Damage);
    } 

    Instantiate(Explosion, transform.position, transform.rotation);
    Destroy(gameObject);
  }
}
