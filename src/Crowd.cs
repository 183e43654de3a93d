/*
 * Drives a two-player tug-of-war between crowd stands. Each player rocks one axis up and down to
 * build intensity, which grows their share of a 0–100 influence bar. Each player rocks an attack
 * axis left and right to build attack, which throws tacos that cut the other side's influence.
 * Start gathers the people under three stand objects and measures each stand's extent. Update bobs
 * every person, lifts them with travelling waves and moves tacos. Only while the GameController is
 * in FIGHTING does it also read input, update influence and report a winner. Wave positions are in
 * screen pixels, matching the bars drawn in OnGUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class Crowd : MonoBehaviour
{
    /// <summary>
    /// The next stroke expected from a stick. UP is the default value, so each player's first
    /// intensity stroke must be up.
    /// </summary>
    enum eDirection
    {
        UP,
        DOWN,
        LEFT,
        RIGHT,
    }

    GameController m_gameController;

    eDirection m_p1Direction;
    eDirection m_p2Direction;
    /// <summary>
    /// Player 1's first attack stroke must go right and player 2's must go left; each counted
    /// stroke flips which way is expected next.
    /// </summary>
    eDirection m_p1AttackDirection = eDirection.RIGHT;
    eDirection m_p2AttackDirection = eDirection.LEFT;

    /// <summary>
    /// Attack and intensity each gain a fixed amount per counted stroke, lose drag units per second
    /// and are clamped to [0, max]. With gain 1 and drag 5, a single stroke lasts 0.2 s.
    /// </summary>
    public float m_attackDrag = 5.0f;
    public float m_attackGain = 1.0f;
    public float m_p1Attack;
    public float m_p2Attack;
    public float m_attackMax = 5.0f;

    /// <summary>
    /// A taco's flight parameter advances by this much per second, so 0.5 gives a 2 s flight.
    /// </summary>
    public float m_tacoSpeed = 0.5f;
    public float m_tacoRotSpeed = 180.0f;

    public float m_p1LastTacoTimer;
    public float m_p2LastTacoTimer;

    /// <summary>
    /// The delay between one player's tacos is drawn from this range for each throw; a landing taco
    /// removes an amount drawn from the impact range.
    /// </summary>
    public float m_tacoFreqLow = 0.15f;
    public float m_tacoFreqHigh = 0.25f;

    public float m_tacoImpactLow = 5.0f;
    public float m_tacoImpactHigh = 10.0f;

    public float m_intensityDrag = 5.0f;
    public float m_intensityGain = 1.0f;
    float m_p1Intensity;
    float m_p2Intensity;
    public float m_intensityMax = 5.0f;

    /// <summary>
    /// Percent of the screen each player's bar covers; once they meet, the two are kept summing to
    /// 100.
    /// </summary>
    public float m_p1Influence = 50.0f;
    public float m_p2Influence = 50.0f;
    /// <summary>
    /// Horizontal pixel positions of waves in flight. Player 1's waves start at 0 and move right,
    /// player 2's start at Screen.width and move left, both at m_waveSpeed pixels per second.
    /// </summary>
    List<float> m_p1Waves = new List<float>();
    List<float> m_p2Waves = new List<float>();
    public float m_waveSpeed = 50.0f;
    public float m_waveStrength = 0.005f;
    public float m_p1LastWaveTimer;
    public float m_p2LastWaveTimer;
    public float m_waveCooldown = 1.0f;
    /// <summary>
    /// This array is indexed with Random.Range(0, 6), so it needs at least six clips.
    /// </summary>
    public AudioClip[] m_crowdCheer;

    /// <summary>
    /// People in each stand; the per-stand wave offset lists below share their index order.
    /// </summary>
    List<Transform> m_leftCrowdTransforms = new List<Transform>();
    List<Transform> m_rightCrowdTransforms = new List<Transform>();
    List<Transform> m_centreCrowdTransforms = new List<Transform>();

    /// <summary>
    /// All people in left, right, centre order; starting heights and bob phases use the same index.
    /// </summary>
    List<Transform> m_crowdTransforms = new List<Transform>();
    List<float> m_crowdStartingHeights = new List<float>();
    List<float> m_crowdOffsets = new List<float>();

    List<float> m_leftWaveOffsets = new List<float>();
    List<float> m_centreWaveOffsets = new List<float>();
    List<float> m_rightWaveOffsets = new List<float>();

    public float m_waveFalloff = 0.075f;
    public float m_waveWidth = 0.075f;

    public GameObject[] m_tacoPrefabs;
    List<Taco> m_tacos = new List<Taco>();

    /// <summary>
    /// Extents of each stand along its axis: the left and right stands use z and the centre uses x.
    /// The right stand runs from its highest z (start) down to its lowest (end), which is why its
    /// sentinel values are reversed.
    /// </summary>
    float m_leftStart = float.MaxValue;
    float m_leftEnd = -float.MaxValue;
    float m_leftSize;
    float m_centreStart = float.MaxValue;
    float m_centreEnd = -float.MaxValue;
    float m_centreSize;
    float m_rightStart = -float.MaxValue;
    float m_rightEnd = float.MaxValue;
    float m_rightSize;

    public static int m_numPlayers = 2;

    // Use this for initialization
    void Start ()
    {
        // Both sides start at half the bar, whatever the serialized values are.
        m_p1Influence = 50.0f;
        m_p2Influence = 50.0f;

        m_gameController = FindObjectOfType<GameController>();

        // These three objects must exist in the scene; their direct children are the people.
        Transform leftStand = GameObject.Find("LeftStandPeople").transform;
        for (int i = 0; i < leftStand.childCount; ++i)
        {
            m_crowdTransforms.Add(leftStand.GetChild(i).transform);
            m_leftCrowdTransforms.Add(leftStand.GetChild(i).transform);
            m_crowdStartingHeights.Add(leftStand.GetChild(i).transform.position.y);

            m_leftWaveOffsets.Add(0.0f);

            if (leftStand.GetChild(i).transform.position.z < m_leftStart)
                m_leftStart = leftStand.GetChild(i).transform.position.z;
            if (leftStand.GetChild(i).transform.position.z > m_leftEnd)
                m_leftEnd = leftStand.GetChild(i).transform.position.z;
        }

        Transform rightStand = GameObject.Find("RightStandPeople").transform;
        for (int i = 0; i < rightStand.childCount; ++i)
        {
            m_crowdTransforms.Add(rightStand.GetChild(i).transform);
            m_rightCrowdTransforms.Add(rightStand.GetChild(i).transform);
            m_crowdStartingHeights.Add(rightStand.GetChild(i).transform.position.y);

            m_rightWaveOffsets.Add(0.0f);

            if (rightStand.GetChild(i).transform.position.z > m_rightStart)
                m_rightStart = rightStand.GetChild(i).transform.position.z;
            if (rightStand.GetChild(i).transform.position.z < m_rightEnd)
                m_rightEnd = rightStand.GetChild(i).transform.position.z;
        }

        Transform centreStand = GameObject.Find("CentreStandPeople").transform;
        for (int i = 0; i < centreStand.childCount; ++i)
        {
            m_crowdTransforms.Add(centreStand.GetChild(i).transform);
            m_centreCrowdTransforms.Add(centreStand.GetChild(i).transform);
            m_crowdStartingHeights.Add(centreStand.GetChild(i).transform.position.y);

            m_centreWaveOffsets.Add(0.0f);

            if (centreStand.GetChild(i).transform.position.x < m_centreStart)
                m_centreStart = centreStand.GetChild(i).transform.position.x;
            if (centreStand.GetChild(i).transform.position.x > m_centreEnd)
                m_centreEnd = centreStand.GetChild(i).transform.position.x;
        }

        // Sizes are positive lengths, which ApplyWave divides by to map each person to a position
        // within the stand.
        m_leftSize = m_leftEnd - m_leftStart;
        m_rightSize = m_rightStart - m_rightEnd;
        m_centreSize = m_centreEnd - m_centreStart;

        for (int i = 0; i < m_crowdStartingHeights.Count; ++i)
        {
            // A random phase of up to 10 radians, so people bob out of step with each other.
            m_crowdOffsets.Add(Random.value * 10.0f);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	    // Offsets are rebuilt from zero each frame because ApplyWave only ever raises them to the
	    // largest value.
	    for (int i = 0; i < m_leftWaveOffsets.Count; ++i)
        {
            m_leftWaveOffsets[i] = 0.0f;
        }
        for (int i = 0; i < m_centreWaveOffsets.Count; ++i)
        {
            m_centreWaveOffsets[i] = 0.0f;
        }
        for (int i = 0; i < m_rightWaveOffsets.Count; ++i)
        {
            m_rightWaveOffsets[i] = 0.0f;
        }
        CalculateWaveOffsets();

        for (int i = 0; i < m_crowdTransforms.Count; ++i)
        {
            Vector3 p = m_crowdTransforms[i].position;
            // Height is reset to the start height plus a small sine bob, so the wave lift added
            // below never accumulates across frames.
            p.y = m_crowdStartingHeights[i] + Mathf.Sin(Time.time*10.0f + m_crowdOffsets[i]) * 0.0025f;
            m_crowdTransforms[i].position = p;
        }

        for (int i = 0; i < m_leftCrowdTransforms.Count; ++i)
        {
            Vector3 p = m_leftCrowdTransforms[i].position;
            p.y += m_leftWaveOffsets[i];
            m_leftCrowdTransforms[i].position = p;
        }
        for (int i = 0; i < m_centreCrowdTransforms.Count; ++i)
        {
            Vector3 p = m_centreCrowdTransforms[i].position;
            p.y += m_centreWaveOffsets[i];
            m_centreCrowdTransforms[i].position = p;
        }
        for (int i = 0; i < m_rightCrowdTransforms.Count; ++i)
        {
            Vector3 p = m_rightCrowdTransforms[i].position;
            p.y += m_rightWaveOffsets[i];
            m_rightCrowdTransforms[i].position = p;
        }

        // A wave is dropped once it passes the edge of its owner's bar; with influence 50 on a
        // 1920 px screen, a player 1 wave goes past 960. The --i after RemoveAt keeps the next
        // wave from being skipped.
        for (int i = 0; i < m_p1Waves.Count; ++i)
        {
            m_p1Waves[i] += m_waveSpeed * Time.deltaTime;
            if (m_p1Waves[i] > m_p1Influence/100.0f*Screen.width)
            {
                m_p1Waves.RemoveAt(i);
                --i;
            }
        }
        for (int i = 0; i < m_p2Waves.Count; ++i)
        {
            m_p2Waves[i] -= m_waveSpeed * Time.deltaTime;
            // Player 2's bar edge is Screen.width minus that bar's width in pixels.
            if (m_p2Waves[i] < Screen.width - m_p2Influence/100.0f*Screen.width)
            {
                m_p2Waves.RemoveAt(i);
                --i;
            }
        }

        // Tacos move and land in every game state, so any still in flight after fighting stops
        // still lower influence.
        UpdateTacos();

        if (m_gameController.m_gameState != GameController.eGameState.FIGHTING)
            return;

        UpdateIntensity();
        UpdateAttack();

        float clash = m_p1Intensity - m_p2Intensity;

        // Until the bars meet, each grows by its own intensity per second. Once they total 100 or
        // more, both are scaled to sum to 100, then pushed by the intensity difference. For
        // example, 60 and 50 scale by 100/110 to about 54.5 and 45.5. With intensities 3 and 1
        // over a 0.02 s frame, player 1 then gains 0.04 and player 2 loses 0.04.
        float totalInfluence = m_p1Influence + m_p2Influence;
        if (totalInfluence >= 100.0f)
        {
            float scale = 100.0f / totalInfluence;
            m_p1Influence *= scale;
            m_p2Influence *= scale;

            m_p1Influence += clash * Time.deltaTime;
            m_p2Influence -= clash * Time.deltaTime;
        }
        else
        {
            m_p1Influence += m_p1Intensity * Time.deltaTime;
            m_p2Influence += m_p2Intensity * Time.deltaTime;
        }
        // Clamp to [0, 100]; taco hits can push influence below zero before this point.
        m_p1Influence = Mathf.Min(100.0f, Mathf.Max(m_p1Influence, 0.0f));
        m_p2Influence = Mathf.Min(100.0f, Mathf.Max(m_p2Influence, 0.0f));

        // If both reach 100 in one frame, GameOver(1) is made first, and the second call finds the
        // END_SEQUENCE state.
        if (m_p1Influence >= 100.0f)
        {
            m_gameController.GameOver(1);
        }
        if (m_p2Influence >= 100.0f)
        {
            m_gameController.GameOver(2);
        }
    }

    private void UpdateIntensity()
    {
        m_p1LastWaveTimer -= Time.deltaTime;
        m_p2LastWaveTimer -= Time.deltaTime;

        float P1 = Input.GetAxis("P1");
        float P2 = Input.GetAxis("P2");

        // A stroke counts only when the axis passes 0.9 in the expected direction, so holding the
        // stick adds nothing until it is pushed the other way.
        if ((m_p1Direction == eDirection.UP && P1 > 0.9f) ||
            (m_p1Direction == eDirection.DOWN && P1 < -0.9f))
        {
            m_p1Intensity += m_intensityGain;
            m_p1Direction = m_p1Direction == eDirection.UP ? eDirection.DOWN : eDirection.UP;
        }
        if ((m_p2Direction == eDirection.UP && P2 > 0.9f) ||
            (m_p2Direction == eDirection.DOWN && P2 < -0.9f))
        {
            m_p2Intensity += m_intensityGain;
            m_p2Direction = m_p2Direction == eDirection.UP ? eDirection.DOWN : eDirection.UP;
        }

        // Drag is applied after the gain, so on a stroke frame intensity rises by the gain minus
        // one frame of drag.
        m_p1Intensity -= m_intensityDrag * Time.deltaTime;
        m_p1Intensity = Mathf.Min(m_intensityMax, Mathf.Max(m_p1Intensity, 0.0f));
        m_p2Intensity -= m_intensityDrag * Time.deltaTime;
        m_p2Intensity = Mathf.Min(m_intensityMax, Mathf.Max(m_p2Intensity, 0.0f));

        // Apply to the visuals

        if (m_p1Intensity > 0.0f && m_p1LastWaveTimer <= 0.0f)
        {
            // A wave launches each cooldown period for as long as intensity stays above zero.
            m_p1LastWaveTimer = m_waveCooldown;

            m_p1Waves.Add(0.0f);

            // Half of the launched waves also play a random cheer at volume scale 3.
            if (Random.value < 0.5f)
            {
                GetComponent<AudioSource>().PlayOneShot(m_crowdCheer[Random.Range(0, 6)], 3.0f);
            }
        }
        if (m_p2Intensity > 0.0f && m_p2LastWaveTimer <= 0.0f)
        {
            m_p2LastWaveTimer = m_waveCooldown;

            m_p2Waves.Add(Screen.width);

            if (Random.value < 0.5f)
            {
                GetComponent<AudioSource>().PlayOneShot(m_crowdCheer[Random.Range(0, 6)], 3.0f);
            }
        }
    }
    private void UpdateAttack()
    {
        m_p1LastTacoTimer -= Time.deltaTime;
        m_p2LastTacoTimer -= Time.deltaTime;

        float P1 = Input.GetAxis("P1Attack");
        float P2 = Input.GetAxis("P2Attack");

        // The same alternating-stroke rule as intensity, on the left/right attack axis.
        if ((m_p1AttackDirection == eDirection.RIGHT && P1 > 0.9f) ||
            (m_p1AttackDirection == eDirection.LEFT && P1 < -0.9f))
        {
            m_p1Attack += m_attackGain;
            m_p1AttackDirection = m_p1AttackDirection == eDirection.RIGHT ? eDirection.LEFT : eDirection.RIGHT;
        }
        if ((m_p2AttackDirection == eDirection.RIGHT && P2 > 0.9f) ||
            (m_p2AttackDirection == eDirection.LEFT && P2 < -0.9f))
        {
            m_p2Attack += m_attackGain;
            m_p2AttackDirection = m_p2AttackDirection == eDirection.RIGHT ? eDirection.LEFT : eDirection.RIGHT;
        }

        m_p1Attack -= m_attackDrag * Time.deltaTime;
        m_p1Attack = Mathf.Min(m_attackMax, Mathf.Max(m_p1Attack, 0.0f));
        m_p2Attack -= m_attackDrag * Time.deltaTime;
        m_p2Attack = Mathf.Min(m_attackMax, Mathf.Max(m_p2Attack, 0.0f));

        // Apply to the visuals

        // Choose random transforms from the audience and shoot the tacos at the person
        if (m_p1Attack > 0.0f && m_p1LastTacoTimer <= 0.0f)
        {
            // The next throw waits a random delay, so each player launches at most one taco per
            // frame.
            m_p1LastTacoTimer = Random.Range(m_tacoFreqLow, m_tacoFreqHigh);
            Taco t = new Taco();
            // Control points of a quadratic Bezier curve. Point a is a random left-stand person, b
            // sits 0.5 higher above x = 0, and c mirrors a across x = 0 onto the right side.
            t.c = t.b = t.a = m_leftCrowdTransforms[Random.Range(0, m_leftCrowdTransforms.Count)].position;
            t.b.x = 0.0f;
            t.b.y += 0.5f;
            t.c.x *= -1.0f;
            t.time = 0.0f;
            // Player 1's tacos hit player 2 and spin in the positive direction.
            t.target = 2;
            t.rotSpeed = Random.Range(0.0f, m_tacoRotSpeed);
            // Random starting roll about the z axis.
            Quaternion rot = Quaternion.AngleAxis(Random.value * 360.0f, new Vector3(0.0f, 0.0f, 1.0f));
            t.t = (Instantiate(m_tacoPrefabs[Random.Range(0, m_tacoPrefabs.Length)], t.a, rot) as GameObject).transform;
            m_tacos.Add(t);
        }
        if (m_p2Attack > 0.0f && m_p2LastTacoTimer <= 0.0f)
        {
            m_p2LastTacoTimer = Random.Range(m_tacoFreqLow, m_tacoFreqHigh);
            Taco t = new Taco();
            // Mirror of player 1's throw: it starts from the right stand, lands on the left,
            // targets player 1 and spins the other way.
            t.c = t.b = t.a = m_rightCrowdTransforms[Random.Range(0, m_rightCrowdTransforms.Count)].position;
            t.b.x = 0.0f;
            t.b.y += 0.5f;
            t.c.x *= -1.0f;
            t.time = 0.0f;
            t.target = 1;
            t.rotSpeed = -Random.Range(0.0f, m_tacoRotSpeed);
            Quaternion rot = Quaternion.AngleAxis(Random.value * 360.0f, new Vector3(0.0f, 0.0f, 1.0f));
            t.t = (Instantiate(m_tacoPrefabs[Random.Range(0, m_tacoPrefabs.Length)], t.a, rot) as GameObject).transform;
            m_tacos.Add(t);
        }
    }

    /// <summary>
    /// One flying taco. target is the player whose influence it lowers, time runs from 0 to 1 along
    /// the curve a-b-c, and t is the spawned object's transform.
    /// </summary>
    class Taco
    {
        public int target;
        public float time;
        public Vector3 a;
        public Vector3 b;
        public Vector3 c;
        public Transform t;
        public float rotSpeed;
    }

    void UpdateTacos()
    {
        for (int i = 0; i < m_tacos.Count; ++i)
        {
            m_tacos[i].time += Time.deltaTime * m_tacoSpeed;

            if (m_tacos[i].time >= 1.0f)
            {
                // Any target other than 1 hits player 2.
                if (m_tacos[i].target == 1)
                {
                    m_p1Influence -= Random.Range(m_tacoImpactLow, m_tacoImpactHigh);
                }
                else
                {
                    m_p2Influence -= Random.Range(m_tacoImpactLow, m_tacoImpactHigh);
                }
                // The object is destroyed before its entry is removed; the --i stops the next taco
                // from being skipped.
                DestroyObject(m_tacos[i].t.gameObject);
                m_tacos.RemoveAt(i);
                --i;
            }
            else
            {
                // Nested lerps evaluate the curve. At time 0.5 the point is 0.25a + 0.5b + 0.25c,
                // which puts x at 0 and y 0.25 above the start: the top of the arc.
                Vector3 ab = Vector3.Lerp(m_tacos[i].a, m_tacos[i].b, m_tacos[i].time);
                Vector3 bc = Vector3.Lerp(m_tacos[i].b, m_tacos[i].c, m_tacos[i].time);
                
                m_tacos[i].t.position = Vector3.Lerp(ab, bc, m_tacos[i].time);
                m_tacos[i].t.Rotate(new Vector3(0.0f, 0.0f, 1.0f), m_tacos[i].rotSpeed * Time.deltaTime);
            }
        }
    }

    void CalculateWaveOffsets()
    {
        foreach (float p1 in m_p1Waves)
        {
            // Strength is the gap between the bar edge and the wave, measured in wave widths and
            // clamped to [0, 1]. With influence 50 and a wave at 0.45 of the screen, (0.5 - 0.45)
            // / 0.075 gives about 0.67, so waves fade as they near the edge.
            float strength = Mathf.Max(0.0f, Mathf.Min(1.0f, (m_p1Influence/100.0f - p1/Screen.width) / m_waveWidth));
            ApplyWave(p1/Screen.width, strength);
        }
        foreach (float p2 in m_p2Waves)
        {
            // Player 2's wave is measured from the right edge, as 1 - p2 / width, against player
            // 2's share.
            float strength = Mathf.Max(0.0f, Mathf.Min(1.0f, (m_p2Influence/100.0f - (1.0f - p2/Screen.width)) / m_waveWidth));
            ApplyWave(p2/Screen.width, strength);
        }
    }

    /// <summary>
    /// Lifts people near position t on a single path through the stands, using a triangular profile
    /// that peaks at t and reaches zero at t ± m_waveWidth, clipped to [0, 1].
    /// </summary>
    void ApplyWave(float t, float strength)
    {
        float start = Mathf.Max(0.0f, t - m_waveWidth);
        float end = Mathf.Min(1.0f, t + m_waveWidth);
        float r;
        for (int i = 0; i < m_leftCrowdTransforms.Count; ++i)
        {
            // The left stand maps to [0, 1/3] by z, the centre to [1/3, 2/3] by x and the right to
            // [2/3, 1] by z from its highest end. A wave crossing the screen therefore runs
            // through the three stands in turn.
            r = ((m_leftCrowdTransforms[i].position.z - m_leftStart) / m_leftSize) * (1.0f/3.0f);
            if (r < t)
            {
                // Rising side: with t = 0.5 and width 0.075, start is 0.425, so a person at 0.46
                // gets (0.46 - 0.425) / 0.075, about 0.47.
                r = Mathf.Max(0.0f, Mathf.Min(1.0f, (r - start) / (t - start)));
            }
            else
            {
                r = Mathf.Max(0.0f, Mathf.Min(1.0f, 1.0f - (r - t) / (end - t)));
            }
            // Max rather than sum, so overlapping waves don't stack.
            m_leftWaveOffsets[i] = Mathf.Max(r * m_waveStrength * strength, m_leftWaveOffsets[i]);
        }
        for (int i = 0; i < m_centreCrowdTransforms.Count; ++i)
        {
            r = ((m_centreCrowdTransforms[i].position.x - m_centreStart) / m_centreSize) * (1.0f/3.0f) + (1.0f/3.0f);
            if (r < t)
            {
                r = Mathf.Max(0.0f, Mathf.Min(1.0f, (r - start) / (t - start)));
            }
            else
            {
                r = Mathf.Max(0.0f, Mathf.Min(1.0f, 1.0f - (r - t) / (end - t)));
            }
            m_centreWaveOffsets[i] = Mathf.Max(r * m_waveStrength * strength, m_centreWaveOffsets[i]);
        }
        for (int i = 0; i < m_rightCrowdTransforms.Count; ++i)
        {
            r = ((m_rightStart - m_rightCrowdTransforms[i].position.z) / m_rightSize) * (1.0f/3.0f) + (2.0f/3.0f);
            if (r < t)
            {
                r = Mathf.Max(0.0f, Mathf.Min(1.0f, (r - start) / (t - start)));
            }
            else
            {
                r = Mathf.Max(0.0f, Mathf.Min(1.0f, 1.0f - (r - t) / (end - t)));
            }
            m_rightWaveOffsets[i] = Mathf.Max(r * m_waveStrength * strength, m_rightWaveOffsets[i]);
        }
    }

    /// <summary>
    /// Draws a red bar from the left for player 1 and a blue bar from the right for player 2. Each
    /// is 50 px tall and as wide as its influence share of the screen, the same pixel space the
    /// wave positions use.
    /// </summary>
    void OnGUI()
    {
        GUI.color = Color.red;
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width * m_p1Influence / 100.0f, 50.0f), Texture2D.whiteTexture);

        GUI.color = Color.blue;
        GUI.DrawTexture(new Rect(Screen.width - Screen.width * m_p2Influence / 100.0f, 0.0f, Screen.width * m_p2Influence / 100.0f, 50.0f), Texture2D.whiteTexture);
    }
}
