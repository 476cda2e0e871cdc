/*
 * Refreshes an energy-bread tooltip once a second while it is enabled. It shows the clock,
 * purchases made against the daily cap, and either a "full" label or the time to the next bread
 * and to a full stock. Bread gained since startRecoverTime is derived locally from the recovery
 * interval in the first mine common config entry.
 */
using UnityEngine;
using System.Collections;

class EnergyBreadHintPanel : MonoBehaviour
{
    public UILabel txtNowTime;
    public UILabel txtFullBread;
    public GameObject showTime;
    public UILabel txtHasBuyTime;
    public UILabel txtAllRecoverTime;
    public UILabel txtNextBreadTime;

    NetProtocol.MineTreasureData _meMineData;

    void Start()
    {

    }

    void OnEnable()
    {
        // Captured on each enable, so the loop works from the record the manager held at that
        // moment.
        _meMineData = TreasureManager.Instance.meTreasureData;
        StartCoroutine(StartCalculatePs());
    }

    IEnumerator StartCalculatePs() 
    {
        while (true)
        {
            System.DateTime NowTime = TimeManager.instance.GetNowTime();
            txtNowTime.text = TimeManager.instance.ChangeTimeToString(NowTime.Hour, NowTime.Minute, NowTime.Second);
            if (_meMineData != null)
            {
                txtHasBuyTime.text = _meMineData.hasBuyTimes + "/" + TPLManager.instance.mineCommonTplItem[0].buyTimesLimit;
                int breadLimit = TPLManager.instance.mineCommonTplItem[0].energyLimit;
                // For example, with energyBread 3, limit 10, interval 600 s and 1500 s elapsed:
                // nowBread = 3 + 1500/600 = 5, and next bread = 600 - 1500%600 = 300 s. Full stock
                // = (10-5-1)*600 + 300 = 2700 s.
                if (_meMineData.energyBread < breadLimit)
                {
                    int timespace = TPLManager.instance.mineCommonTplItem[0].energyRecovery;
                    int AddTime = (int)TimeManager.instance.GetTimeInterval(_meMineData.startRecoverTime);
                    int nowBread = _meMineData.energyBread + (AddTime / timespace);
                    showTime.SetActive(nowBread < breadLimit);
                    txtFullBread.gameObject.SetActive(nowBread >= breadLimit);
                    int nextBreadTime =  timespace - (AddTime % timespace);
                    txtNextBreadTime.text = TimeManager.instance.ChangeTimeToString(nextBreadTime); 

                    int breadAdd = breadLimit - nowBread;   
                    int allBreadTime = (breadAdd-1) * timespace + nextBreadTime;
                    txtAllRecoverTime.text = TimeManager.instance.ChangeTimeToString(allBreadTime);
                }
                else
                {
                    showTime.SetActive(false);
                    txtFullBread.gameObject.SetActive(true);
                }
            }
            // Waiting one second per pass keeps the clock and countdowns ticking without work
            // every frame.
            yield return new WaitForSeconds(1);
        }
    }
}
