/*
 * A spawned coin drifts toward a random point below and beside where it started, stops after two
 * seconds so a click or touch can remove it, and removes itself after eight seconds. Update
 * measures time since Start and calls CustomEvent, which only moves the stage forward, so each
 * stage's action runs once. ReclaimCoin is the single exit path: it spawns an effect and destroys
 * the coin.
 */
using UnityEngine;

public class CoinMove : MonoBehaviour {

    public int m_nMoneyNum;
    public GameObject m_Effect_Prefab;

    private float m_ftTime;
    private Vector3 m_targetP;
    private Vector3 m_vDir = Vector3.zero;
    private bool m_bMoveAble = true;

	public float range = 5;
    private int m_nProgress = -1;

	// Use this for initialization
	void Start () 
    {
        m_ftTime = Time.time;
        m_nProgress = -1;

		// With range 5 the target x falls anywhere from 5 left to 5 right of the start, and always
		// 5 units lower.
		float ftRange = Random.Range(-range, range);
        m_targetP = new Vector3(transform.position.x + ftRange, transform.position.y - 5.0f, transform.position.z);
        m_bMoveAble = true;
	}
	
	// Update is called once per frame
	void Update () 
    {
        float ftTime = Time.time - m_ftTime;
        
        if(ftTime > 8.0f)   // 8초 후에 사라짐.
        {
            CustomEvent(2);
        }
        else if(ftTime > 2.0f)  // 2초 후에 튕김.
        {
            CustomEvent(1);
        }

        // A stopped coin only checks input and returns early, so it no longer moves.
        if(!m_bMoveAble)
        {
            Vector3 vPos = transform.position;

            if(Application.isEditor)    // 테스트 모드에서 마우스.
            {
                if (Input.GetKey(KeyCode.Mouse0))   // 마우스 클릭.
                {
                    Vector3 v3MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // Copying the coin's z makes the 2-unit test compare only x and y.
                    v3MousePos.z = vPos.z;

                    // 클릭 위치가 가까우면 돈 뺏겨라
                    if(Vector3.Distance(v3MousePos, vPos) < 2.0f)
                        ReclaimCoin();
                }
            }
            else                        // 모바일에서 터치.
            {
                for(int i = 0; i < Input.touchCount; i++)   // 터치 횟수 만큼 보는 루프.
                {
                    Vector3 vTouchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                    vTouchPos.z = vPos.z;

                    // 클릭 위치가 가까우면 돈 뺏겨라
                    if(Vector3.Distance(vTouchPos, vPos) < 2.0f)
                    {
                        ReclaimCoin();
                        // Break stops a second nearby touch from spawning another effect in the
                        // same frame.
                        break;
                    }
                }
            }

            return;
        }

        // Each frame closes the fraction deltaTime of the remaining gap, about 1/60 at 60 fps, so
        // the coin slows as it nears the target.
        transform.position = Vector3.Lerp(transform.position, m_targetP, Time.deltaTime);

        Vector3 vtemp = transform.position;
        vtemp += m_vDir * Time.deltaTime;
        transform.position = vtemp;
	}

    void CustomEvent(int nProgress)
    {
        // A stage at or below the current one is ignored, so Update can call this every frame.
        if(m_nProgress >= nProgress)
            return;

        m_nProgress = nProgress;
        switch(m_nProgress)
        {
            case 0:
                {
                    m_vDir.y = Random.Range(11.0f, 12.0f);
                }
                break;

            case 1:
                {
                    m_bMoveAble = false;
                }
                break;

            case 2:
                {
                    ReclaimCoin();
                }
                break;
        }
    }

    void ReclaimCoin()  // 동전 뺏기자.
    {
        Vector3 vPos = transform.position;
        // Places the effect one unit lower on z than the coin.
        vPos.z--;
        GameObject objEffect = Instantiate(m_Effect_Prefab) as GameObject;
        objEffect.transform.position = vPos;
        // The effect is removed after one second, independently of the coin.
        Destroy(objEffect, 1.0f);
        
        Destroy(this.gameObject);
    }
}
