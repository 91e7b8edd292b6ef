/*
 * Spawn point that can snap to terrain on wake and, while unpaused, spawns NPCs on a timer,
 * sending each toward movePosition; SpotCtl uses its difficulty flags.
 */
using UnityEngine;

public class Spot : MonoBehaviour {
	public bool _FindGround	= false;
	
	public int	type		= -1;
    public int  index       = -1;
	public float spawnTime	= -1;
	/// <summary>
	/// -2000 marks "not started": the first unpaused LateUpdate loads spawnTime here.
	/// </summary>
	private float spawnTimeCur = -2000;
	public int spawnMax		= 5;
	private int spawnCur	= 0;
	
	public MovePosition movePosition;

    public bool normal;     // 일반
    public bool hard;       // 강화
    public bool extreme;    // 극악

    void Awake()
    {
		if(this._FindGround == true){
			this.transform.position = GetHeigth();
		}
	}
	
	private Vector3 GetHeigth(){
		// Casts down from 2000 units above; hits are sorted by distance to take the nearest
		// terrain point.
		RaycastHit[] MyRay = Physics.RaycastAll(this.transform.position + new Vector3(0,2000,0), Vector3.down);
		System.Array.Sort(MyRay, (a, b) => a.distance.CompareTo(b.distance));
		
		for (int i = 0; i < MyRay.Length; i++) {
			if(TagMgr.isTerrain(MyRay[i].transform.gameObject.tag))
				return MyRay[i].point;
		}
		
		return this.transform.position;
	}
	
	void LateUpdate(){
		if(TagMgr.GameMgr.isPause)
			return;
		
		if(spawnTime != -1){
			if(this.spawnTimeCur == -2000){
				this.spawnTimeCur = this.spawnTime;
			}
			
			spawnTimeCur -= Time.deltaTime;
			if(spawnTimeCur < 0 && this.spawnCur < this.spawnMax)
			{
				if(this.type == 1 && this.movePosition != null)
				{
					spawnTimeCur = this.spawnTime;
					++this.spawnCur;
					GameObject NPC = TagMgr.NPCMgr.Create( this.index, this.transform.position, this.transform.rotation );
					if( null != NPC ){
						NPCCtl ctl = NPC.GetComponent<NPCCtl>();
						if( null != ctl ){
							ctl.nextMovePos = this.movePosition;
                            ctl.SetState(NPCCtl.STATE.MOVE);
						}
					}
					if( this.spawnCur >= this.spawnMax ){
						// With spawnTime 3 and spawnMax 5, an NPC appears about every 3 seconds,
						// five in all, then -1 stops the timer.
						this.spawnTime = -1;
					}
				}
			}
		}
	}
}
