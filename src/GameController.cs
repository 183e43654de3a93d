/*
 * Runs the match states. A count-in from 4 s shows the tres, dos, uno and onda sprites, then
 * FIGHTING begins with a ding. GameOver needs two calls to go from FIGHTING through END_SEQUENCE
 * to GAME_OVER. After that the win sprite shows for 5 s and the Menu scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public enum eGameState
    {
        NONE,
        COUNT_IN,
        FIGHTING,
        END_SEQUENCE,
        GAME_OVER,
    }

    public eGameState m_gameState;
    public float m_countIn = 3.0f;
    float m_gameOverTimer = 5.0f;

    bool m_startDingPlayed;
    public AudioClip m_startDing;
    public AudioClip m_endDing;
    AudioSource m_ding;

    public Sprite m_p1Win;
    public Sprite m_p2Win;
    public Image m_winImage;
    public Sprite m_tres;
    public Sprite m_dos;
    public Sprite m_uno;
    public Sprite m_onda;
    public Image m_countInImage;

    public int m_winner = 0;

	// Use this for initialization
	void Start ()
    {
        m_startDingPlayed = false;
        m_winImage.enabled = false;
        m_ding = GetComponent<AudioSource>();

        // The count-in is reset to 4 here, overriding the serialized value, so each of the four
        // sprites shows for one second.
        m_countIn = 4.0f;
        m_gameState = eGameState.COUNT_IN;
        m_gameOverTimer = 5.0f;
        m_winner = 0;
    }
	
	// Update is called once per frame
	void Update ()
    {
        m_countIn -= Time.deltaTime;

        if (m_gameState == eGameState.COUNT_IN)
        {
            // The cast truncates, so 3.x shows tres, 2.x dos, 1.x uno and 0.x onda.
            switch ((int)m_countIn)
            {
                case 3:
                    {
                        m_countInImage.sprite = m_tres;
                    }
                break;
                case 2:
                    {
                        m_countInImage.sprite = m_dos;
                    }
                break;
                case 1:
                    {
                        m_countInImage.sprite = m_uno;
                    }
                break;
                case 0:
                    {
                        m_countInImage.sprite = m_onda;
                        // The flag makes the ding and the switch to FIGHTING happen only once, on
                        // the first frame of the last second.
                        if (!m_startDingPlayed)
                        {
                            m_startDingPlayed = true;
                            m_ding.PlayOneShot(m_startDing);
                            m_gameState = eGameState.FIGHTING;
                        }
                    }
                break;
            }
        }

        // Onda stays visible for the first second of fighting, until the timer goes negative.
        m_countInImage.enabled = m_countIn >= 0.0f;
        m_winImage.enabled = m_gameState == eGameState.GAME_OVER;

        if (m_gameState == eGameState.GAME_OVER)
        {
            m_gameOverTimer -= Time.deltaTime;
            if (m_gameOverTimer <= 0.0f)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
            }
        }
    }

    public void GameOver(int winner)
    {
        // The first call records the winner and sets the sprite, which stays hidden. A call during
        // END_SEQUENCE plays the end ding and restarts the five-second timer. Calls in any other
        // state do nothing.
        if (m_gameState == eGameState.FIGHTING)
        {
            m_gameState = eGameState.END_SEQUENCE;
            m_winner = winner;
            if (winner == 1)
            {
                m_winImage.sprite = m_p1Win;
            }
            else
            {
                m_winImage.sprite = m_p2Win;
            }
        }
        else if (m_gameState == eGameState.END_SEQUENCE)
        {
            m_gameState = eGameState.GAME_OVER;
            m_ding.PlayOneShot(m_endDing);
            m_gameOverTimer = 5.0f;
            m_winImage.enabled = true;
        }
    }
}
