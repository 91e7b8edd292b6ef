/*
 * Groups a mission's child spawn spots and its per-difficulty time limits. GetSpots reads the
 * current mission's difficulty, disables child spots not flagged for it, sets LimitedTime, and
 * returns the remaining active spots.
 */
using UnityEngine;

public class SpotCtl : MonoBehaviour {
	
	private Spot[] spot;

    public enum MISSIONMODE
    {
        normal,
        hard,
        extreme,
    }

    public int tableIndex   = -1;           // 몬스터 테이블 인덱스   0부터 시작
    public int episodeNumber= -1;           // 에피소드 번호
    public int missionNumber= -1;           // 미션 번호

    public float NormalLimitedTime = 180;   // (표준 제한시간)
    public float HardLimitedTime = 180;     // (강화 제한시간)
    public float ExtremeLimitedTime = 180;  // (극악 제한시간)

    [System.NonSerialized]
    public float LimitedTime = 0;

    public MISSIONMODE missionMode = MISSIONMODE.normal;

    public Spot[]	GetSpots(){
        // DifficultyLevel 0, 1 and 2 map to normal, hard and extreme; any other value sets
        // LimitedTime to 0 and disables no spots.
        this.missionMode = (MISSIONMODE)TableMgr.mission[EpisodeCtl.CurrentMissionIdx()].DifficultyLevel;
		if(spot == null)
		{
			// Filtering runs only while spot is null, that is, on the first call.
			Spot[] sc = this.gameObject.GetComponentsInChildren<Spot>();
			for(int i=0;i<sc.Length;++i){
                if (this.missionMode == MISSIONMODE.normal)
                {
                    if (sc[i].normal == false)
                        sc[i].gameObject.SetActive(false);
                }
                else if (this.missionMode == MISSIONMODE.hard)
                {
                    if (sc[i].hard == false)
                        sc[i].gameObject.SetActive(false);
                }
                else if (this.missionMode == MISSIONMODE.extreme)
                {
                    if (sc[i].extreme == false)
                        sc[i].gameObject.SetActive(false);
                }
			}
		}

        // 해당 난이도 제한시간 셋팅
        if (this.missionMode == MISSIONMODE.normal)
            this.LimitedTime = NormalLimitedTime;
        else if (this.missionMode == MISSIONMODE.hard)
            this.LimitedTime = HardLimitedTime;
        else if (this.missionMode == MISSIONMODE.extreme)
            this.LimitedTime = ExtremeLimitedTime;
        else
            this.LimitedTime = 0;


        // GetComponentsInChildren skips inactive objects by default, so only the spots enabled for
        // this difficulty are cached and returned.
        return spot = this.gameObject.GetComponentsInChildren<Spot>();
	}
}
