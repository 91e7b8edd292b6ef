/*
 * Builds the store's 3D preview of the shop's fighters. Start creates one airplane per
 * shop_fighter entry through TagMgr.AirplaneMgr and removes its flight components so it becomes a
 * static model. It then parents each plane under this transform at a fixed pose and shows only the
 * one at StoreCtl.selectidx. LateUpdate turns a horizontal mouse drag into yaw for the selected
 * plane, but only while StoreCtl.isPress is false. It also reapplies visibility every frame, so a
 * change of selectidx elsewhere shows up at once. Registering in TagMgr.StorePivot lets other code
 * call InitRot.
 */
using UnityEngine;


public class StorePivot : MonoBehaviour {

	public GameObject pivot;

	GameObject[] airplanes;

	float startx;
	float updatex;
	float roatey;

	/// <summary>
	/// One shared rotation for all planes: drags add to rot.y and InitRot puts it back to -130, so
	/// switching planes keeps whatever yaw was reached.
	/// </summary>
	Vector3 rot = new Vector3(-10f,-130f,0f);
	Vector3 pos = new Vector3(0f,-0.5f,3f);

	// Use this for initialization
	void Start () {
	
		TagMgr.StorePivot = this;

		// Slot i here matches shop slot i, which is how StoreCtl.selectidx indexes this array; a
		// slot stays null if Create returns null.
		airplanes = new GameObject[TableMgr.shop_fighter.Count];

		for(int i = 0 ; i < airplanes.Length; i++) {
			int idx = TableMgr.shop_fighter[i].FighterIndex;
			airplanes[i] = TagMgr.AirplaneMgr.Create(idx,Vector3.zero, Quaternion.identity);


			if(null != airplanes[i]) {

				AirplaneCtl aircontrol = airplanes[i].GetComponent<AirplaneCtl>();
				
			
				// Assumes w1_plane_dy_propeller has at least as many entries as propeller, since
				// both are read with the same index j.
				for(int j = 0; j < aircontrol.propeller.Length; j++) {

					if(aircontrol.propeller[j] != null)
						aircontrol.propeller[j].gameObject.SetActive(true);
					
					if(aircontrol.w1_plane_dy_propeller[j] != null)
						aircontrol.w1_plane_dy_propeller[j].gameObject.SetActive(false);	
				}
				// Trail
				
				aircontrol.w1_plane_dy_fire01.gameObject.SetActive(false);	
			
				aircontrol.w1_plane_dy_L_trail01.gameObject.SetActive(false);
				aircontrol.w1_plane_dy_R_trail01.gameObject.SetActive(false);
				// desroy
			
				Destroy(aircontrol);									// controller

				// Removing the controller, Animation, Rigidbody and Collider keeps the preview
				// from flying, animating, falling or colliding in the store scene.
				Destroy(airplanes[i].GetComponent<Animation>());
				Destroy(airplanes[i].GetComponent<Rigidbody>());
				Destroy(airplanes[i].GetComponent<Collider>());

				// Parenting comes first so the scale, position and rotation below are relative to
				// this pivot.
				airplanes[i].transform.parent = this.transform;
				airplanes[i].transform.localScale = Vector3.one;
				airplanes[i].transform.localPosition =  pos;
				airplanes[i].transform.localRotation = Quaternion.Euler(rot);
			
				if(StoreCtl.selectidx != i )
						airplanes[i].SetActive(false);
				else 
						airplanes[i].SetActive(true);
				

			}
		}

	}

	public void ReSet() {
		
	}

	public void InitRot() {
		rot.y = -130f;
		airplanes[StoreCtl.selectidx].transform.localEulerAngles = new Vector3(rot.x  , rot.y , rot.z );	
	}
	
	// Update is called once per frame
	void LateUpdate () {

		if(!StoreCtl.isPress) {
			if (Input.GetMouseButtonDown (0)) {
				startx = Input.mousePosition.x; // 마우스 커서의 초기 위치를 저장
			} else if (Input.GetMouseButton (0)) {
				updatex = Input.mousePosition.x; // 마우스 커서가 움직인 최종 위치를 저장
				// Pixels are used directly as degrees: pressing at x=400 and dragging to x=350
				// gives roatey 50, so the plane shows at rot.y + 50.
				roatey = (startx - updatex);
			} else if (Input.GetMouseButtonUp (0)) {
				// On release the drag offset is folded into rot.y and cleared, so the next drag
				// starts from the new angle.
				rot.y = rot.y + roatey;
				startx =  roatey = 0f;
			}

			// Written every frame while not pressed, so the plane shows the committed yaw plus any
			// drag in progress.
			airplanes[StoreCtl.selectidx].transform.localEulerAngles = new Vector3(rot.x  , rot.y + roatey, rot.z );	

		}



		for(int i = 0; i < airplanes.Length; i++) {
			if(airplanes[i] != null) {
				if(StoreCtl.selectidx != i)
					airplanes[i].SetActive(false);
				else 
					airplanes[i].SetActive(true);
			}
		}

	}
}
