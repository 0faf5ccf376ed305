/*
 * Moves a particle drop along a bouncing arc. SetDropMove starts the particles and gives a random
 * sideways speed and an upward speed that drops by a fixed step each frame. Each time the drop
 * reaches y 0 it bounces with two thirds of its previous bounce speed, until that falls below 2
 * and movement stops. When nothing moves, co_WaitDestroy stops emission, gives the remaining
 * particles 5 seconds of lifetime and destroys the object after that wait.
 */
using UnityEngine;
using System.Collections;

public class EffectManaDrop : MonoBehaviour {
	
	private float m_scrX = 0;
	private float m_scrY = 0;
	private float m_movX = 0;
	private float m_movY = 0;
	private float m_baseMovY = 0;
	
	private bool m_isMovX;
	private bool m_isMovY;

	private ParticleActivation m_ptclAct;
	private bool m_destroyFlag;
	
	public Vector3 Position
	{
		set
		{
			transform.position = value;
		}
		get
		{
			return transform.position;
		}
	}
	
	private void Awake()
	{
		this.m_isMovX = false;
		this.m_isMovY = false;
		this.m_ptclAct = this.gameObject.GetComponent<ParticleActivation>();
	}

	private void Start()
	{

	}

	private void Update()
	{
		if (m_isMovX == true || m_isMovY == true)
		{
			MovePosition();
		}
		else
		{
			if (!m_destroyFlag)
			{
				RsUtil.StartCoroutineSafe(this, co_WaitDestroy());
			}
		}
	}

	private void SetMoveX(float _scr = 0f, float _mov = 0f)
	{
		m_isMovX = true;
		m_scrX = _scr;
		m_movX = _mov;
		// A zero step and a zero speed leave the axis inactive.
		if (_scr == 0f && _mov == 0f)
			m_isMovX = false;
	}

	// 横方向移動量加算
	private void MoveX()
	{
		m_movX += m_scrX;
	}

	private void SetMoveY(float _scr = 0f, float _mov = 0f)
	{
		m_isMovY = true;
		m_scrY = _scr;
		m_movY = _mov;
		m_baseMovY = m_movY;
		if (_scr == 0f && _mov == 0f)
			m_isMovY = false;
	}

	// 縦方向移動量加算
	private void MoveY()
	{
		m_movY += m_scrY;
	}
	
	// 座標移動
	private void MovePosition()
	{
		if (!m_isMovX)
		{
			m_scrX = 0;
			m_movX = 0;
		}
		if (!m_isMovY)
		{
			m_scrY = 0;
			m_movY = 0;
		}
		// Speeds are in units per second, scaled by both deltaTime and timeScale.
		float fTs = Time.deltaTime * Time.timeScale;
		transform.Translate(new Vector3(m_movX * fTs, m_movY * fTs, 0));
		if (m_isMovY == true)
		{
			if (Position.y <= 0)
			{
				Position = new Vector3(Position.x, 0, 0);
				// Example: a launch speed of 12 bounces as 8, 5.33, 3.56 and 2.37; then 1.58 is
				// below 2 and the drop settles.
				m_movY = (m_baseMovY / 1.5f);
				m_baseMovY = m_movY;

				if (m_movY < 2)
				{
					m_movY = 0;
					m_isMovX = false;
					m_isMovY = false;

					if (!m_destroyFlag)
					{
						RsUtil.StartCoroutineSafe(this, co_WaitDestroy());
					}

				}
			}
		}
		// Speeds change after the move, by a fixed amount per frame.
		MoveX();
		MoveY();
	}

    System.Collections.IEnumerator co_WaitDestroy()
    {
        // The flag makes repeated starts from Update and MovePosition run the teardown only once.
        if (m_destroyFlag) yield break;

        m_destroyFlag = true;
        yield return null;

        m_ptclAct.SetEnableEmittion(false);

        var ptcls = GetComponentsInChildren<ParticleSystem>();

        //残りの粒は寿命を湯切りする
        foreach (var p in ptcls)
        {
            p.startLifetime = 5f;
        }

        //寿命分立つまで待つ
        yield return new WaitForSeconds(5f);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// ドロップムーブ開始
    /// </summary>
    public void SetDropMove()
	{
		m_ptclAct.PlayOneShot(true);
		
		float topX = Random.Range(-5.0f, 5.0f);
		float topY = 0;
		float botX = Random.Range(-2.5f, -1.0f);
		float botY = Random.Range(5.0f, 15.0f);
		
		// The horizontal axis gets step 0 and speed topX, so it drifts steadily. The vertical axis
		// gets step botX (-2.5 to -1) and speed botY (5 to 15), so it rises and then falls.
		this.SetMoveX(topY, topX);
		this.SetMoveY(botX, botY);
	}
}
