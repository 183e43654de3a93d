/*
 * Animates a pair of wrestler transforms with a timer-driven state machine. They idle with a small
 * bob and a group sway, step toward each other, one of them strikes, and then they step back. The
 * state timer drains only while the game controller's state is not NONE. When it reaches zero, the
 * current state switches and loads a fresh duration. The attacker is drawn at random, weighted by
 * the crowd's player-one influence. Once the controller enters its end sequence, the winner walks
 * over and lifts the loser, a defeat sound plays, and then GameOver is called.
 */
using UnityEngine;

public class Wrestlers : MonoBehaviour {

	public Transform m_wrestlers;
	public Transform m_p1;
	public Transform m_p2;

	/// <summary>
	/// Start heights are world Y, used by the bob. Start X values are local X, used by the walking
	/// states.
	/// </summary>
	private float m_p1StartHeight;
	private float m_p2StartHeight;

	private float m_p1StartX;
	private float m_p2StartX;

	private AudioSource m_audio;

	public AudioClip[] m_grunts;
	public AudioClip[] m_whoosh;

	public AudioClip m_defeated;

	private enum eState
	{
		IDLE,
		MOVING_IN,
		ATTACK,
		MOVING_OUT,
		WIN_MOVE_IN,
		WIN_CARRY,
		WIN_TOSS
	}
	private eState m_state;
	private float m_stateTimer;
	public float m_idleMin = 1.0f;
	public float m_idleMax = 2.0f;
	public float m_moveDuration = 0.75f;
	public float m_attackDuration = 0.75f;
	public int m_attacker = 1;

	private float m_rotTimer;
	public float m_rotSpeed = 0.5f;
	public float m_rotAngle = 45;

	public Vector3 m_p1AttackOffset = Vector3.zero;
	public Vector3 m_p2AttackOffset = Vector3.zero;

	private Vector3 m_attackStartPosition = Vector3.zero;

	public float m_winMoveDuration = 0.5f;
	public float m_winCarryDuration = 0.5f;
	public float m_winTossDuration = 0.5f;

	private GameController m_gameController;
	private Crowd m_crowd;

	// Use this for initialization
	void Start () 
	{
		m_state = eState.IDLE;
		m_stateTimer = Random.Range (m_idleMin, m_idleMax);

		m_p1StartHeight = m_p1.position.y;
		m_p2StartHeight = m_p2.position.y;

		m_p1StartX = m_p1.localPosition.x;
		m_p2StartX = m_p2.localPosition.x;

		m_gameController = FindObjectOfType<GameController> ();
		m_crowd = FindObjectOfType<Crowd> ();

		// Gives the sway a random starting phase between -1 and 1, so it does not begin at the
		// same angle each time.
		m_rotTimer = Random.Range (-1.0f, 1.0f);

		m_audio = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 pos = m_p1.position;
		// During the toss the bob is dropped, so each wrestler sits exactly at its start height.
		if (m_state == eState.WIN_TOSS) 
			pos.y = m_p1StartHeight;
		else
			pos.y = m_p1StartHeight + Mathf.Sin (Time.time * 18.0f + 42.666128098f) * 0.0025f;
		m_p1.position = pos;
		
		pos = m_p2.position;
		if (m_state == eState.WIN_TOSS) 
			pos.y = m_p2StartHeight;
		else
			pos.y = m_p2StartHeight + Mathf.Sin (Time.time * 22.0f + 7.77770f) * 0.0025f;
		m_p2.position = pos;

		// While the game state is NONE the timer is frozen, so no state ever advances.
		if( m_gameController.m_gameState != GameController.eGameState.NONE )
			m_stateTimer -= Time.deltaTime;

		// Sway runs only in these states. The attack and win states keep whatever rotation the
		// group last had.
		if (m_state == eState.IDLE || m_state == eState.MOVING_IN || m_state == eState.MOVING_OUT) {
			m_rotTimer += Time.deltaTime;
			m_wrestlers.rotation = Quaternion.AngleAxis( Mathf.Sin(m_rotTimer * m_rotSpeed) * m_rotAngle, Vector3.up);
		}

		switch(m_state)
		{
		case eState.IDLE:
			// The end sequence is checked only here in IDLE, so a bout in progress finishes its
			// move-in, attack and move-out before the win sequence starts.
			if( m_gameController.m_gameState == GameController.eGameState.END_SEQUENCE )
			{
				m_state = eState.WIN_MOVE_IN;
				m_stateTimer = m_winMoveDuration;
			}
			else if (m_stateTimer <= 0.0f) 
			{
				m_state = eState.MOVING_IN;
				m_stateTimer = m_moveDuration;
			}
			break;

		case eState.WIN_MOVE_IN:
			{
				// d runs from 1 down to 0 as the timer drains, and Lerp(a, b, 1) is b, so the winner
				// moves from its own start X to the loser's start X.
				float d = m_stateTimer / m_winMoveDuration;
				if( m_gameController.m_winner == 1 )
				{
					pos = m_p1.localPosition;
					pos.x = Mathf.Lerp( m_p2StartX, m_p1StartX, d );
					m_p1.localPosition = pos;
				}
				else
				{
					pos = m_p2.localPosition;
					pos.x = Mathf.Lerp( m_p1StartX, m_p2StartX, d );
					m_p2.localPosition = pos;
				}
				
				if(m_stateTimer <= 0.0f)
				{
					m_state = eState.WIN_CARRY;
					m_stateTimer = m_winCarryDuration;

					// The loser's current local position becomes the base that the carry offset is
					// added to.
					if( m_gameController.m_winner == 1 )
						m_attackStartPosition = m_p2.localPosition;
					else
						m_attackStartPosition = m_p1.localPosition;
				}
				break;
			}

		case eState.WIN_CARRY:
			if( m_gameController.m_winner == 1 )
			{
				m_p2.localRotation = Quaternion.Euler(-90, -90, 0);
				m_p2.localPosition = m_attackStartPosition + m_p2AttackOffset;
			}
			else
			{
				m_p1.localRotation = Quaternion.Euler(-90, 90, 0);
				m_p1.localPosition = m_attackStartPosition + m_p1AttackOffset;
			}

			if(m_stateTimer <= 0.0f)
			{
				m_state = eState.WIN_TOSS;
				m_stateTimer = m_winTossDuration;

				m_audio.PlayOneShot(m_defeated, 2.0f);
			}
			break;

		case eState.WIN_TOSS:
			{
				if(m_stateTimer <= 0.0f)
				{
					m_gameController.GameOver( 0 );
				}
				break;
			}

		case eState.MOVING_IN:
			{
				// Here d falls from 1 to 0, so each X moves from its start to a quarter of it. For
				// example, a start X of 2 ends at 0.5. Mathf.Lerp clamps t, so a timer that
				// overshoots below zero still lands on the end value.
				float d = m_stateTimer / m_moveDuration;
				pos = m_p1.localPosition;
				pos.x = Mathf.Lerp( m_p1StartX * 0.25f, m_p1StartX, d);
				m_p1.localPosition = pos;

				pos = m_p2.localPosition;
				pos.x = Mathf.Lerp( m_p2StartX * 0.25f, m_p2StartX, d);
				m_p2.localPosition = pos;

				if(m_stateTimer <= 0.0f)
				{
					m_state = eState.ATTACK;
					m_stateTimer = m_attackDuration;
					m_audio.PlayOneShot(m_whoosh[ Random.Range(0, m_whoosh.Length) ]);
					m_audio.PlayOneShot(m_grunts[ Random.Range (0, m_grunts.Length) ], 2.0f);

					// Influence acts as a percentage. For example, an influence of 70 makes player
					// 1 the attacker on roughly 70 percent of bouts.
					if(Random.Range(0.0f, 100.0f) < m_crowd.m_p1Influence)
					{
						m_attacker = 1;
						// The attacker's position is saved so the ATTACK state can offset from it
						// and restore it afterwards.
						m_attackStartPosition = m_p1.localPosition;
					}
					else
					{
						m_attacker = 2;
						m_attackStartPosition = m_p2.localPosition;
					}
				}
				break;
			}
		case eState.MOVING_OUT:
			{
				// This is the reverse of MOVING_IN: X goes from a quarter of the start back to the
				// full start as d falls to 0.
				float d = m_stateTimer / m_moveDuration;
				pos = m_p1.localPosition;
				pos.x = Mathf.Lerp( m_p1StartX, m_p1StartX * 0.25f, d);
				m_p1.localPosition = pos;
				
				pos = m_p2.localPosition;
				pos.x = Mathf.Lerp( m_p2StartX, m_p2StartX * 0.25f, d);
				m_p2.localPosition = pos;
				
				if(m_stateTimer <= 0.0f)
				{
					m_state = eState.IDLE;
					m_stateTimer = Random.Range (m_idleMin, m_idleMax);
				}
				break;
			}
		case eState.ATTACK:
			if( m_attacker == 1 )
			{
				// The pose and offset are reapplied every frame from the saved position, so the
				// offset never accumulates.
				m_p1.localRotation = Quaternion.Euler(0, 180, -90);
				m_p1.localPosition = m_attackStartPosition + m_p1AttackOffset;
			}
			else
			{
				m_p2.localRotation = Quaternion.Euler(0, 180, 90);
				m_p2.localPosition = m_attackStartPosition + m_p2AttackOffset;
			}

			if(m_stateTimer <= 0.0f)
			{
				// reset
				if( m_attacker == 1 )
				{
					m_p1.localPosition = m_attackStartPosition;
					m_p1.localRotation = Quaternion.Euler(0, 90, 0);
				}
				else
				{
					m_p2.localPosition = m_attackStartPosition;
					m_p2.localRotation = Quaternion.Euler(0, -90, 0);
				}

				m_state = eState.MOVING_OUT;
				m_stateTimer = m_moveDuration;
			}
			break;
		}
	}
}
