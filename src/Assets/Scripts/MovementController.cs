/*
 * Drives one character from two players at once, and each action happens only when both players
 * agree. Horizontal movement runs in FixedUpdate and pushes with the average of both horizontal
 * axes when they are close. Jump, fire and mega-fire are read in Update, where a press counts only
 * while the other player already holds the matching button. Start caches the sibling Weapon and
 * MegaShoot that the fire handlers call.
 */
using UnityEngine;

public class MovementController : MonoBehaviour 
{
	#region members
		//jump
		public bool AllowDoubleJump = false;
		public Transform[] GroundCheck = null;
		public LayerMask GroundMask;
		public float GroundRadius;
		
		//controls
		public float MaxSpeed = 5f; //max speed
		public float MoveForce = 75f; //move force
		public float JumpForce = 1200f;
		
		/// <summary>
		/// _bDoubleJump stays set after a mid-air jump until a later frame finds the character
		/// grounded.
		/// </summary>
		private bool _bGrounded = false;
		private bool _bDoubleJump = false;
		
		//orientation
		private bool _bFacingRight = true;
		
		//action movement
		public float DoubleJumpThreshold = 0.25f;
		
		//Input
		public string Horizontal1 = "P1_Horizontal";
		public string Horizontal2 = "P2_Horizontal";
		public string Vertical1 = "P1_Vertical";
		public string Vertical2 = "P2_Vertical";
		public string Jump1 = "P1_Jump";
		public string Jump2 = "P2_Jump";
		public string Fire1 = "P1_Fire";
		public string Fire2 = "P2_Fire";
		public string Attack1 = "P1_Attack";
		public string Attack2 = "P2_Attack";
		public string MegaFire1 = "P1_MegaFire";
		public string MegaFire2 = "P2_MegaFire";
		public string MegaFire1Debug = "P1_MegaFireDebug";
		public string MegaFire2Debug = "P2_MegaFireDebug";
		
		public float HorizontalThreshold = 0.2f;
		public float VerticalThreshold = 0.2f;

        // Weapon
        public float FireDelay = 0.7f;
        /// <summary>
        /// _bFire is true only for the frame in which a shot left the weapon; _FireTimer counts
        /// seconds since the last shot.
        /// </summary>
        private bool _bFire = false;
        private float _FireTimer = 0.0f;

        private Weapon _Weapon = null;
        private MegaShoot _MegaShoot = null;
	#endregion

    #region properties
        public bool bGrounded { get { return _bGrounded; } }
        public bool bFire { get { return _bFire; } }
    #endregion
		
	#region functions
		void Start() 
		{
			// If the player is facing left...
			if (Vector3.Dot(transform.right, Vector3.right) < 0.0f)
			{
				// ... set being facing right to false.
				_bFacingRight = false;
			}

			// A missing component is logged here, and its fire handler then does nothing.
			_Weapon = (Weapon)GetComponent(typeof(Weapon));
			_MegaShoot = (MegaShoot)GetComponent(typeof(MegaShoot));

			if (_Weapon == null)
			{
				Debug.LogError("[" + gameObject.name + "] Weapon not found.");
			}

			if (_MegaShoot == null)
			{
				Debug.LogError("[" + gameObject.name + "] MegaShoot not found.");
			}
		}
		
		void FixedUpdate() 
		{
			/* Change X coordinate only if abs(P1.Horizontal - P2.Horizontal) < HorizontalThreshold AND 
			 * abs(P1.Horizontal) > 0 AND abs(P2.Horizontal) > 0
			 * 
			 * Force must be applied on the avg of the horizontal axes
			 */
			
			HandleHorizontalAxis();
		}
		
		/// <summary>
		/// Button-down states last a single frame, so the input handlers run here rather than in
		/// FixedUpdate.
		/// </summary>
		void Update() 
		{
			HandleJump();
			HandleFire();
			HandleMegaFire();
			HandleMegaFireDebug();
			HandleAttack();
		}
		
		void Flip()
		{
			// Switch the way the player is labelled as facing.
			_bFacingRight = !_bFacingRight;
			
			// Rotating half a turn about Y mirrors the object and reverses transform.right, the
			// same vector Start tests to derive the facing.
			transform.Rotate(Vector3.up, 180.0f);
		}

		void HandleHorizontalAxis()
		{
			//get axis input
			float h1 = Input.GetAxis(Horizontal1);
			float h2 = Input.GetAxis(Horizontal2);
			
			// Both players must push: an axis at exactly zero blocks movement even if the other is
			// pushed fully.
			if (Mathf.Abs(h1) > float.Epsilon && Mathf.Abs(h2) > float.Epsilon)
			{
				// Example: h1 = 0.9 and h2 = 0.8 differ by 0.1, under the default 0.2, so h =
				// 0.85; h1 = 0.9 and h2 = -0.9 differ by 1.8 and nothing moves.
				if (Mathf.Abs(h1 - h2) < HorizontalThreshold)
				{
					float h = ((h1 + h2) / 2);
					
					// Force is added only while h times the x velocity is below MaxSpeed, so
					// pushing against the current motion is never blocked; any overshoot is then
					// cut to MaxSpeed with its sign kept.
					if (Mathf.Abs(h) > float.Epsilon) //moving
					{
						//player can move max speed
						if (h * rigidbody2D.velocity.x < MaxSpeed)
						{
							//2D component allow only X and Y axes
							rigidbody2D.AddForce(h * MoveForce * Vector2.right);
						}
					
						//clamp player movement speed
						if (Mathf.Abs(rigidbody2D.velocity.x) > MaxSpeed)
						{
							//reset velocity
							rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x) * MaxSpeed,
							                                   rigidbody2D.velocity.y);
						}						
						
						//orientation
						if (h > float.Epsilon) //rightwards
						{			
							if (_bFacingRight == false)
							{
								Flip();
							}
						}
						else if (h < -float.Epsilon)//leftwards
						{
							if (_bFacingRight == true)
							{
								Flip();
							}
						}	

						Debug.Log("[" + gameObject.name + "] MOVING");
					}
				}
			}
		}
		
		void HandleJump()
		{
			//ground checking
			_bGrounded = false;
			// Grounded is rebuilt every frame by OR-ing the result of a GroundRadius circle around
			// each probe point against GroundMask.
			foreach (Transform t in GroundCheck)
			{
				_bGrounded |= Physics2D.OverlapCircle(t.position, GroundRadius, GroundMask);
			}
			
			if (_bGrounded)
			{
				_bDoubleJump = false;
			}
			
			//manage jump
			bool bJump = false;
			
			// A press counts while the other player already holds the button; if both press in the
			// same frame, GetButton is true too, so the first branch fires.
			if (Input.GetButtonDown(Jump1))
			{
				if (Input.GetButton(Jump2))
				{
					bJump = true;
				}
			}
			else if (Input.GetButtonDown(Jump2))
			{
				if (Input.GetButton(Jump1))
				{
					bJump = true;
				}
			}
			
			if (bJump)
			{
				// A mid-air jump needs AllowDoubleJump, an unused double jump and vertical
				// velocity below DoubleJumpThreshold: rising at 3 blocks it, while 0.1 or any fall
				// allows it.
				if (_bGrounded || (!_bDoubleJump && (rigidbody2D.velocity.y < DoubleJumpThreshold) && AllowDoubleJump))
				{
				 	rigidbody2D.AddForce(new Vector2(0.0f, JumpForce));

					// If jumping in mid-air, mark the double jump as used
					if (!_bDoubleJump && !_bGrounded)
					{
						_bDoubleJump = true;
					}
					
					Debug.Log("[" + gameObject.name + "] JUMP");
				}				
			}
		}
		
		void HandleFire()
		{
			if (_Weapon != null)
			{
				// The timer keeps growing without input, so after a pause the next coordinated
				// press fires at once; with FireDelay 0.7 at 60 frames per second, about 42 frames
				// follow each shot.
				_FireTimer += Time.deltaTime;
				
				_bFire = false;
				
				if (_FireTimer > FireDelay)
				{
					if (Input.GetButtonDown(Fire1))
					{
						if (Input.GetButton(Fire2))
						{
							_bFire = true;
						}
					}
					else if (Input.GetButtonDown(Fire2))
					{
						if (Input.GetButton(Fire1))
						{
							_bFire = true;
						}
					}
					
					if (_bFire)
					{					
						_FireTimer = 0.0f;
						
						_Weapon.Shoot();
						
						Debug.Log("[" + gameObject.name + "] FIRE");
					}
				}
			}
			else
			{
				// Without a Weapon, the cooldown and the flag stay cleared.
				_FireTimer = 0.0f;
				_bFire = false;
			}
		}
		
		void HandleMegaFire()
		{
			if (_MegaShoot != null)
			{
				bool bFire = false;
				
				if (Input.GetButtonDown(MegaFire1))
				{
					if (Input.GetButton(MegaFire2))
					{
						bFire = true;
					}
				}
				else if (Input.GetButtonDown(MegaFire2))
				{
					if (Input.GetButton(MegaFire1))
					{
						bFire = true;
					}
				}
				
				if (bFire)
				{
					Debug.Log("[" + gameObject.name + "] MEGA-FIRE");
					
					_MegaShoot.Shoot();
				}
			}
		}
		
		void HandleMegaFireDebug()
		{
			if (_MegaShoot != null)
			{
				bool bFire = false;
				
				if (Input.GetButtonDown(MegaFire1Debug))
				{
					if (Input.GetButton(MegaFire2Debug))
					{
						bFire = true;
					}
				}
				else if (Input.GetButtonDown(MegaFire2Debug))
				{
					if (Input.GetButton(MegaFire1Debug))
					{
						bFire = true;
					}
				}
				
				if (bFire)
				{
					Debug.Log("[" + gameObject.name + "] MEGA-FIRE");

					// Unlike HandleMegaFire, this path calls EnableMegaFire right before Shoot.
					_MegaShoot.EnableMegaFire();
					_MegaShoot.Shoot();
				}
			}
		}
		
		void HandleAttack()
		{
			bool bAttack = false;
			
			if (Input.GetButtonDown(Attack1))
			{
				if (Input.GetButton(Attack2))
				{
					bAttack = true;
				}
			}
			else if (Input.GetButtonDown(Attack2))
			{
				if (Input.GetButton(Attack1))
				{
					bAttack = true;
				}
			}
			
			if (bAttack)
			{
				Debug.Log("[" + gameObject.name + "] ATTACK");
			}
		}
	#endregion
}
