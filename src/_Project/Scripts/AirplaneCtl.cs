using UnityEngine;

public class AirplaneCtl : MonoBehaviour
{
    public int tableIndex = -1;
    public float speed = 15;
    public float TurnRate = 50;
    [System.NonSerialized]
	public bool isLeftRight = false;
    public float m_fMinLength = 20;
    public float m_fMaxLength = 500;
    public Vector3 m_vRot = new Vector3(0,0,0);
    public float gunDelayTime = 0.3f;
    public float gunCoolTime = 1f;
    [System.NonSerialized]
	public bool isGun = false;
    [System.NonSerialized]
	private float gunDelayTimeCur = 0f;
    [System.NonSerialized]
	private float gunCoolTimeCur = 0f;
    [System.NonSerialized]
	public int gunCntCur = 120;
    [System.NonSerialized]
	public int gunCntMax = 120;
    [System.NonSerialized]
	private int gunPower = 0;
    [System.NonSerialized]
	private int gunDamage = 0;
    [System.NonSerialized]
	public bool isBoosterUp = false;
    public float boosterUpAdd = 20;
    public float boosterCoolTime = 5f;
    [System.NonSerialized]
	public bool isMissile = false;
    public float missileCoolTime = 0.5f;
    [System.NonSerialized]
	public int rocketLoad = 50;
    public int missileCnt = 50;
    [System.NonSerialized]
	public int bombLoad = 20;
    [System.NonSerialized]
	public bool isBomb = false;
    public float bombCoolTime = 3f;
    public int bombCnt = 20;
    [System.NonSerialized]
	private int bombPower = 0;
    [System.NonSerialized]
	private int bombDamage = 0;

    [System.NonSerialized]
	public bool isAutoCannon = false;
    [System.NonSerialized]
	public float autoCannonDelayTime = 0.3f;
    [System.NonSerialized]
	public float autoCannonCoolTime = 1f;
    [System.NonSerialized]
	private float autoCannonDelayTimeCur = 0f;
    [System.NonSerialized]
	private float autoCannonCoolTimeCur = 0f;
    [System.NonSerialized]
	public int autoCannonCntCur = 120;
    [System.NonSerialized]
	public int autoCannonCntMax = 120;
    [System.NonSerialized]
	private int autoCannonPower = 0;
    [System.NonSerialized]
	private int autoCannonDamage = 0;

    public float dummyCoolTime = 3f;

    public int hp = 200;
    [System.NonSerialized]
	public int tHP = 200;

    [System.NonSerialized]
	public GameObject bombTargetBackup = null;
    public float bombAimForward = 40;

    public float camLeftRight = 0f;
    public float camForward = -9f;

    private float m_fAccX = 0f;
    private float m_fAccY = 0f;
    private float m_fAccZ = 0f;

    private CGesture gesture = new CGesture();

    private string ANI_IDLE = "Idle";
    private string ANI_L30 = "L30";
    private string ANI_R30 = "R30";
    private string ANI_L360 = "L360";
    private string ANI_R360 = "R360";
    private string ANI_GAMEOVER = "Gameover";

    public float AvoidabilityTime = 2f;

    [System.NonSerialized]
    public bool isAvoidabilityTime = false;
    [System.NonSerialized]
    public float AvoidabilityTimeBackup = 0f;
    float btnAvoidabilityTimeBackup = 0f;
    [System.NonSerialized]
    public GameObject AvoidabilityEffObj = null;

    public Transform pilot01 = null;
    public Transform[] propeller = null;
    public Transform w1_front_L_wing00 = null;
    public Transform w1_front_L_wing01 = null;
    public Transform w1_front_L_wing02 = null;
    public Transform w1_front_R_wing00 = null;
    public Transform w1_front_R_wing01 = null;
    public Transform w1_front_R_wing02 = null;
    public Transform w1_plane_dy_fire01 = null;
    public Transform w1_plane_dy_fire02 = null;
    public Transform w1_plane_dy_L_trail01 = null;
    public Transform[] w1_plane_dy_propeller = null;
    public Transform w1_plane_dy_R_trail01 = null;
    public Transform w1_plane_dy_smoke01 = null;
    public Transform w1_plane_dy_smoke02 = null;
    public Transform w1_tail_center = null;
    public Transform w1_tail_L_wing00 = null;
    public Transform w1_tail_R_wing00 = null;
    public GameObject gunEff01 = null;
    public GameObject autoCannonEff01 = null;

    
    [System.NonSerialized]
    public GameObject bombBar = null;
    [System.NonSerialized]
    public GameObject hideWall = null;
    [System.NonSerialized]   
    public GameObject BWF_ef_cha01 = null;
    [System.NonSerialized]
    public GameObject BWF_ef_cha02 = null;
    [System.NonSerialized]
    public GameObject BWF_ef_cha07 = null;
    [System.NonSerialized]
    public int bulletCost = 0;
    [System.NonSerialized]
    public int FireCost = 0;
    [System.NonSerialized]
    public int bombCost = 0;
    [System.NonSerialized]
    public int rocketCost = 0;
    [System.NonSerialized]
    public int flechCost = 0;

    public int dummyCnt = 0;

    [System.NonSerialized]
    public new Rigidbody rigidbody = null;

    private float gameOverTimer = 2.8f;
    private bool isGameOver = false;

    int layer = -1000;
    [System.NonSerialized]
    public bool isAdhp = false;
    [System.NonSerialized]
    public bool isAdTime = false;
    [System.NonSerialized]
    public bool isAdReload = false;
    [System.NonSerialized]
    public bool isAdShild = false;
    [System.NonSerialized]
    private Renderer[] rend;
    string bulletName = "A";

    float damagetime = 0f;

    int addDamage = 0;

    public int GetAddDamage()
    {
        return addDamage;
    }

    Animation animation;
    Vector3 DownPos;

	#region Start
	void Start()
	{
        TagMgr.AirplaneCtl = this;
        this.gameObject.layer = LayerMask.NameToLayer( "AIRPLANE");
        rigidbody = gameObject.GetComponent<Rigidbody>();
        rend = gameObject.GetComponentsInChildren<Renderer>();

        bulletCost = 0;
        FireCost = 0;
        bombCost = 0;
        rocketCost = 0;
        flechCost = 0;

        btnAvoidabilityTimeBackup = AvoidabilityTimeBackup = AvoidabilityTime;
        AvoidabilityTime = 0f;

        gunDelayTimeCur = gunDelayTime = (1f / TableMgr.fighter[tableIndex].RateOfFire);
        gunCntMax = TableMgr.fighter[tableIndex].BulletLoad + TableMgr.GetResearchInstituteData(tableIndex, TableMgr.eRESEARCH_TYPE.BULLET_LOAD);
        gunCntMax = gunCntMax > TableMgr.fighter[tableIndex].MaxBulletLoad ? TableMgr.fighter[tableIndex].MaxBulletLoad : gunCntMax;
        gunCntCur = gunCntMax;
        gunDamage = TableMgr.fighter[tableIndex].BulletDPower + TableMgr.GetResearchInstituteData(tableIndex, TableMgr.eRESEARCH_TYPE.BULLET_POWER);
        gunDamage = gunDamage > TableMgr.fighter[tableIndex].MaxBulletDPower ? TableMgr.fighter[tableIndex].MaxBulletDPower : gunDamage;
        gunPower = gunDamage;
        
        rocketLoad = TableMgr.fighter[tableIndex].RocketLoad + TableMgr.GetResearchInstituteData(tableIndex, TableMgr.eRESEARCH_TYPE.ROCKET_LOAD);
        rocketLoad = rocketLoad > TableMgr.fighter[tableIndex].MaxRocketLoad ? TableMgr.fighter[tableIndex].MaxRocketLoad : rocketLoad;
        missileCnt = rocketLoad;

        bombLoad = TableMgr.fighter[tableIndex].BombLoad + TableMgr.GetResearchInstituteData(tableIndex, TableMgr.eRESEARCH_TYPE.BOMB_LOAD);
        bombLoad = bombLoad > TableMgr.fighter[tableIndex].MaxBombLoad ? TableMgr.fighter[tableIndex].MaxBombLoad : bombLoad;
        bombCnt = bombLoad;

        bombDamage = TableMgr.fighter[tableIndex].BombDPower + TableMgr.GetResearchInstituteData(tableIndex, TableMgr.eRESEARCH_TYPE.BOMB_POWER);
        bombDamage = bombDamage > TableMgr.fighter[tableIndex].MaxBombDPower ? TableMgr.fighter[tableIndex].MaxBombDPower : bombDamage;
        bombPower = bombDamage;

        autoCannonDelayTime = TableMgr.fighter[tableIndex].FireRateOfFire + TableMgr.GetResearchInstituteData(tableIndex, TableMgr.eRESEARCH_TYPE.FIRE_RATE);
        autoCannonDelayTime = autoCannonDelayTime > TableMgr.fighter[tableIndex].MaxFireRateOfFire ? TableMgr.fighter[tableIndex].MaxFireRateOfFire : autoCannonDelayTime;
        autoCannonDelayTimeCur = autoCannonDelayTime = (1f / autoCannonDelayTime);
        autoCannonCntMax = TableMgr.fighter[tableIndex].FireLoad + TableMgr.GetResearchInstituteData(tableIndex, TableMgr.eRESEARCH_TYPE.FIRE_LOAD);
        autoCannonCntMax = autoCannonCntMax > TableMgr.fighter[tableIndex].MaxFireLoad ? TableMgr.fighter[tableIndex].MaxFireLoad : autoCannonCntMax;
        autoCannonCntCur = autoCannonCntMax;
        autoCannonDamage = TableMgr.fighter[tableIndex].FireDPower + TableMgr.GetResearchInstituteData(tableIndex, TableMgr.eRESEARCH_TYPE.FIRE_POWER);
        autoCannonDamage = autoCannonDamage > TableMgr.fighter[tableIndex].MaxFireDPower ? TableMgr.fighter[tableIndex].MaxFireDPower : autoCannonDamage;
        autoCannonPower = autoCannonDamage;

        gesture.SetDelegateGesture(OnDelegateGestureEvent);

        animation = GetComponent<Animation>();
        animation.CrossFade(ANI_IDLE);

        tHP = TableMgr.fighter[tableIndex].HP + TableMgr.GetResearchInstituteData(tableIndex, TableMgr.eRESEARCH_TYPE.HP);
        tHP = tHP > TableMgr.fighter[tableIndex].MaxHp ? TableMgr.fighter[tableIndex].MaxHp : tHP;
        hp = tHP;
        speed = MoveSpeed();
        TurnRate = TableMgr.fighter[tableIndex].TurnRate;
        gunCoolTime = TableMgr.fighter[tableIndex].BulletReloadTime;
        missileCoolTime = TableMgr.fighter[tableIndex].RocketCoolTime;
        bombCoolTime = TableMgr.fighter[tableIndex].BombCoolTime;
        autoCannonCoolTime = TableMgr.fighter[tableIndex].FireReloadTime - TableMgr.GetResearchInstituteData(tableIndex, TableMgr.eRESEARCH_TYPE.FIRE_RELOAD) / 10f;

        isGameOver = false;
        GunAmiOnOff(false);
        dummyCoolTime = TableMgr.fighter[tableIndex].FlechCoolTime;
        dummyCnt = TableMgr.fighter[tableIndex].FlechetteLoad;

        InitAcceleration();

        damagetime = Time.realtimeSinceStartup + 1f;

        InitBomb();

        autoCannonEff01 = TagMgr.EffectMgr.Create(TableMgr.fighter[tableIndex].FireFireEffect, gunEff01.transform.localPosition, gunEff01.transform.localRotation);
        autoCannonEff01.transform.SetParent(w1_plane_dy_fire01, false);
        autoCannonEff01.SetActive(false);
    }

    public void InitAcceleration()
    {
        m_vRot = new Vector3(0f, m_vRot.y, m_vRot.z);
        m_fAccX = Input.acceleration.y * (TurnRate * 2.7f);
        m_fAccY = 0f;
        m_fAccZ = 0f;
        _GyroCorrection = Input.acceleration;
    }

    public float MoveSpeed()
    {
        float topSpeed = (float)(TableMgr.fighter[tableIndex].TopSpeed + TableMgr.GetResearchInstituteData(tableIndex, TableMgr.eRESEARCH_TYPE.SPEED) / 12d);
        topSpeed = topSpeed > TableMgr.fighter[tableIndex].MaxTopSpeed ? TableMgr.fighter[tableIndex].MaxTopSpeed : topSpeed;
        return topSpeed;
    }

    public void StartAvoidability()
    {
        isAvoidabilityTime = true;
        AvoidabilityTime += AvoidabilityTimeBackup;        
    }

    public void SetShild(bool s)
    {
        if ( s)
        {            
            for ( int i = 0; i < rend.Length; ++i)
                rend[i].material.SetFloat("_shild_on_off", 1f);
        }
        else
        {
            for ( int i = 0; i < rend.Length; ++i)
                rend[i].material.SetFloat("_shild_on_off", 0f);
        }
    }

    public void CreateAvoidabilityEffect()
    {
        SetShild(true);
    }
    #endregion


    #region Common

    public bool isGroup(int group)
    {
        if (TableMgr.fighter == null)
            return false;

        return group == TableMgr.fighter[tableIndex].Group;
    }

    public int GetCost()
    {
        return bulletCost + FireCost + bombCost + rocketCost;
    }

    #endregion

    #region GameOver
    public void GunAmiOnOff(bool onoff)
    {
        w1_plane_dy_fire01.gameObject.SetActive(onoff);
    }

    public void BombAmiOnOff(bool onoff)
    {
        if ( null != bombBar)
            bombBar.SetActive(onoff);
    }

    public void SetGameOver()
    {
        if (false == isGameOver)
        {
            if (null != BWF_ef_cha01)
            {
                DestroyObject(BWF_ef_cha01);
            }

            if (null != BWF_ef_cha02)
            {
                DestroyObject(BWF_ef_cha02);
            }
            if (null == BWF_ef_cha07)
            {
                BWF_ef_cha07 = TagMgr.EffectMgr.Create((int)TableMgr.eEFFECTTABLE_IDX.EFFECT_BURNING_PLANE_FALL, this.transform.position);
                BWF_ef_cha07.transform.parent = this.w1_plane_dy_smoke01;
                BWF_ef_cha07.transform.localRotation = Quaternion.identity;
                BWF_ef_cha07.transform.localPosition = Vector3.zero;
            }

            GetComponent<Animation>().Stop();
            GetComponent<Animation>().Play(ANI_GAMEOVER);
            TagMgr.CameraCtl.PlayAni(CameraCtl.ANI_GAMEOVER);

            isGameOver = true;
            TagMgr.GameMgr.isPause = true;
            TagMgr.GameUIMgr.npcHP.SetActive(false);
            TagMgr.GameUIMgr.inGame.SetActive(false);

            gameOverTimer = 2.8f;
        }
	}
    #endregion

    private Vector3 _GyroCorrection;
	private Vector3 _GyroMove;
    #region Update
    // Update is called once per frame
    void Update()
	{
        if (hp <= 0)
        {
            if(false == _Popup)
            {
                _Popup = true;

                if (false == TagMgr.GameUIMgr._ContinueAD)
                {
                    Time.timeScale = 0f;
                    TagMgr.GameUIMgr.CreatePopup(UIPopup.POPUP_ANDROID_DATA.POPUP_INDEX_CONTINUE);
                }
                else
                {
                    SetGameOver();
                }                
            }            

            gameOverTimer -= Time.deltaTime;
            if ( gameOverTimer <= 0f && gameOverTimer >= -1f)
            {
                if ( TagMgr.GameUIMgr.inGame_touchMe.activeSelf)
                {
                    TagMgr.GameUIMgr.isResult = true;
                    Landing.isComplete = true;
                    TagMgr.GameUIMgr.InGame_GoLanding();
                }
                else
                {
                    TagMgr.GameUIMgr.isResult = true;
                    Landing.isComplete = false;
                    TagMgr.GameUIMgr.InGame_GoLanding();
                }
               
				gameOverTimer = -2f;
            }
            return;
        }

        if (TagMgr.GameMgr.isPause)
            return;

        switch (PrefsMgr._VirtualPAD)
        {
        case 0:
            SetRotX(Input.acceleration.y * (TurnRate * 2.7f));
            SetRotY(Input.acceleration.x * (TurnRate * 2f));
            break;
        case 1:            
            _GyroMove = (-Input.acceleration) + _GyroCorrection;
            _GyroMove *= Time.deltaTime;
            if ( _GyroMove.sqrMagnitude > 1f)
                _GyroMove.Normalize();

            if (_GyroMove.z >= 0.0015)
            {
                TagMgr.GameUIMgr.InGame_BoosterUpPress();
            }
            else
                TagMgr.GameUIMgr.InGame_BoosterUpRelease();

            break;
        case 2:break;
        }
                


        if (Input.GetKey(KeyCode.LeftArrow))
        {
            SetRotY(-TurnRate);
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            SetRotY(TurnRate);
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            SetRotX(-TurnRate);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            SetRotX(TurnRate);
        }
     

        gunDelayTimeCur -= Time.deltaTime;
        autoCannonDelayTimeCur -= Time.deltaTime;

        if (isGun && TagMgr.BtnGun.isReay())
        {
            if ( gunCntCur > 0)
            {
                Gun();
                gunEff01.SetActive(true);
                TagMgr.SoundMgr.PlaySoundGun(TableMgr.fighter[tableIndex].GunFireSound);                
            }            
        }
        else
        {
            gunEff01.SetActive(false);
            TagMgr.SoundMgr.StopSoundGun();
        }


        if (isAutoCannon && TagMgr.BtnAutoCannon.isReay())
        {
            if ( autoCannonCntCur > 0)
            {
                AutoCannon();
                autoCannonEff01.SetActive(true);
                TagMgr.SoundMgr.PlaySoundAutoCannon(TableMgr.fighter[tableIndex].FireFireSound);
            }
            
        }
        else
        {
            autoCannonEff01.SetActive(false);
            TagMgr.SoundMgr.StopSoundAutoCannon();
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            TagMgr.GameUIMgr.InGame_BoosterUpPress();
        } 
        if (Input.GetKeyUp(KeyCode.Space))
        {
            TagMgr.GameUIMgr.InGame_BoosterUpRelease();
        }

        if ( isBoosterUp)
        {
            TagMgr.SoundMgr.PlaySoundBoosterUp();
            TagMgr.CameraCtl.accelEffect.SetActive(true);
        }
        else
        {
            TagMgr.SoundMgr.StopSoundBoosterUp();
            TagMgr.CameraCtl.accelEffect.SetActive(false);
        }

        if (TagMgr.GameUIMgr.autoCannon.activeSelf && Input.GetKeyDown(KeyCode.C))
        {
            TagMgr.GameUIMgr.InGame_AutoCannonPress();
        }
        if (TagMgr.GameUIMgr.autoCannon.activeSelf && Input.GetKeyUp(KeyCode.C))
        {
            TagMgr.GameUIMgr.InGame_AutoCannonRelease();
        }

        if (Input.GetKeyDown(KeyCode.X))
        {
            isMissile = true;
        }
        if (Input.GetKeyUp(KeyCode.X))
        {
            isMissile = false;
        }

        if (isMissile)
            Missile();

        if (Input.GetKeyDown(KeyCode.A))
        {
            InitBomb();
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            Bomb();
        }
        if (isBomb)
        {
            UpdateBombAmi();
        }

        if (Input.GetKeyUp(KeyCode.S))
        {
            TagMgr.GameUIMgr.InGame_DummyRelease();
        }

        if (isAvoidabilityTime)
        {
            AvoidabilityTime -= Time.deltaTime;
            if (AvoidabilityTime < 0f)
            {
                isAvoidabilityTime = false;

                if (null != AvoidabilityEffObj)
                    AvoidabilityEffObj.SetActive(false);

                SetShild(false);
            }
            if ( Debug.isDebugBuild)
                Debug.Log("무적상태이다.");
        }

        if (null != hideWall && hideWall.activeInHierarchy)
        {
            if (40f < Vector3.Distance(transform.position, hideWall.transform.position))
            {
                hideWall.SetActive(false);
            }
        }

        if (hp <= Global.GetPercentToValue(this.tHP, 50))
        {            
            if (null == BWF_ef_cha01)
            {
                BWF_ef_cha01 = TagMgr.EffectMgr.CreateDontDelete((int)TableMgr.eEFFECTTABLE_IDX.EFFECT_HP40, this.transform.position);
                BWF_ef_cha01.transform.parent = this.w1_plane_dy_smoke01;
                BWF_ef_cha01.transform.localRotation = Quaternion.identity;
                BWF_ef_cha01.transform.localPosition = Vector3.zero;
            }
            BWF_ef_cha01.SetActive(true);
        }
        else if (null != BWF_ef_cha01)
        {
            BWF_ef_cha01.SetActive(false);
        }

        if (hp <= Global.GetPercentToValue(this.tHP, 20))
        {
            if (null == BWF_ef_cha02)
            {
                BWF_ef_cha02 = TagMgr.EffectMgr.CreateDontDelete((int)TableMgr.eEFFECTTABLE_IDX.EFFECT_HP20, this.transform.position);
                BWF_ef_cha02.transform.parent = this.w1_plane_dy_smoke02;
                BWF_ef_cha02.transform.localRotation = Quaternion.identity;
                BWF_ef_cha02.transform.localPosition = Vector3.zero;
            }
            BWF_ef_cha02.SetActive(true);
            if (null != BWF_ef_cha01)
            {
                BWF_ef_cha01.SetActive(false);
            }
        }
        else if (null != BWF_ef_cha02)
        {
            BWF_ef_cha02.SetActive(false);
        }

        transform.Translate(Vector3.forward * Time.deltaTime * speed);
        transform.rotation = Quaternion.Euler (m_vRot);

        float Heigth = GetHeigth();

        if (transform.position.y <= Heigth + m_fMinLength)
        {
            if (m_vRot.x >= 0)
                m_vRot.x = Mathf.Lerp(m_vRot.x, 0, Time.deltaTime * 4.8f);

            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, Heigth + m_fMinLength, transform.position.z), Time.deltaTime * 4.8f);

            w1_front_L_wing00.localRotation = Quaternion.identity;
            w1_front_L_wing01.localRotation = Quaternion.identity;
            if ( w1_front_L_wing02 != null)
                w1_front_L_wing02.localRotation = Quaternion.identity;
            w1_front_R_wing00.localRotation = Quaternion.identity;
            w1_front_R_wing01.localRotation = Quaternion.identity;
            if ( w1_front_R_wing02 != null)
                w1_front_R_wing02.localRotation = Quaternion.identity;

            w1_tail_L_wing00.localRotation = Quaternion.identity;
            w1_tail_R_wing00.localRotation = Quaternion.identity;

        }

        if (transform.position.y >= m_fMaxLength)
        {
            m_vRot.x = Mathf.Lerp(m_vRot.x, 0, Time.deltaTime * 4.8f);
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, m_fMaxLength, transform.position.z), Time.deltaTime * 4.8f);

            w1_front_L_wing00.localRotation = Quaternion.identity;
            w1_front_L_wing01.localRotation = Quaternion.identity;
            if (w1_front_L_wing02 != null)
                w1_front_L_wing02.localRotation = Quaternion.identity;
            w1_front_R_wing00.localRotation = Quaternion.identity;
            w1_front_R_wing01.localRotation = Quaternion.identity;
            if (w1_front_R_wing02 != null)
                w1_front_R_wing02.localRotation = Quaternion.identity;

            w1_tail_L_wing00.localRotation = Quaternion.identity;
            w1_tail_R_wing00.localRotation = Quaternion.identity;
        }
    }

    public bool _Popup;
    public void FixedUpdate()
    {
        if (TagMgr.GameMgr.isPause)
            return;

        if (GameUIMgr.addItemConsumableInofIdx == -1)
        {
            if (isAdhp == false && TagMgr.AirplaneCtl.hp <= Global.GetPercentToValue(tHP, 20))
            {
                TagMgr.GameUIMgr.CreateAdButton(UIPopup.POPUP_ANDROID_DATA.POPUP_INDEX_AD_HP);
            }
            else if (TagMgr.MissionClear.Protect_OnOff == false && isAdTime == false && TagMgr.SpotCtl.LimitedTime <= 30f)
            {
                if (0f >= TagMgr.SpotCtl.LimitedTime)
                {

                }
                else
                {
                    TagMgr.GameUIMgr.CreateAdButton(UIPopup.POPUP_ANDROID_DATA.POPUP_INDEX_AD_TIME);
                }
            }
            else if (isAdReload == false && TagMgr.AirplaneCtl.missileCnt <= 0 || isAdReload == false && TagMgr.AirplaneCtl.bombCnt <= 0)
            {
                TagMgr.GameUIMgr.CreateAdButton(UIPopup.POPUP_ANDROID_DATA.POPUP_INDEX_AD_RELOAD);
            }
        }
        if (Time.frameCount % 3 == 0)
        {
            AmiCtl();
        }
        rigidbody.velocity = Vector3.zero;
    }

    void AmiCtl()
    {
        var _AimTransform = TagMgr.AimbarCtl.transform;
        Vector3 _Aim = TagMgr.CameraCtl.planeCamera.WorldToScreenPoint(_AimTransform.position);

        Ray _Ray = TagMgr.CameraCtl.planeCamera.ScreenPointToRay(_Aim);
        RaycastHit[] _Hit = Physics.RaycastAll(_Ray, Mathf.Infinity);
        System.Array.Sort(_Hit, (a, b) => a.distance.CompareTo(b.distance));
        bool _Collider = false;

        _Target = _AimTransform.position;
        for (int i = 0; i < _Hit.Length; ++i)
        {
            if (_Hit[i].transform.tag == "AirplaneCtl" || _Hit[i].transform.tag == "BulletCtl")
                continue;
            _Target = _Hit[i].point;
            break;
        }

        if (layer == -1000)
        {
            if (isGroup(CSharpEnum.GROUP_ID.GROUP_ID_1))
            {
                layer = LayerMask.NameToLayer("GROUP_2");
            }
            else if (isGroup(CSharpEnum.GROUP_ID.GROUP_ID_2))
            {
                layer = LayerMask.NameToLayer("GROUP_1");
            }
        }

        for (int i = 0; i < _Hit.Length; ++i)
        {
            if (_Hit[i].transform.gameObject.layer == layer
                && Vector3.Distance(_Hit[i].transform.position, TagMgr.CameraCtl.planeCamera.transform.position) <= 1000f)
            {
                _Collider = true;
                _Target = _Hit[i].point;
                break;
            }
        }

        TagMgr.AimbarCtl.SetAimColor(_Collider);
    }

    Vector3 _Target;

    protected void CollisionEnter(string name, GameObject o)
    {
        int percent = UnityEngine.Random.Range(0, 100);
        if (TagMgr.isBullet(name) && !isAvoidabilityTime && bulletName != gameObject.name && percent >= TableMgr.fighter[tableIndex].Avoidability)
        {
            BulletCtl bulletCtl = o.GetComponent<BulletCtl>();

            if (damagetime >= Time.realtimeSinceStartup)
            {
                addDamage += bulletCtl.subHp;
            }
            else
            {
                damagetime = Time.realtimeSinceStartup + 1f;
                addDamage = 0;
            }

            hp -= bulletCtl.subHp;
            TagMgr.AirPlaneHP.SetBar(hp, tHP);

            if (hp <= 0)
            {

            }
            else
            {
                GameObject bwf_ef_cha04 = TagMgr.EffectMgr.Create((int)TableMgr.eEFFECTTABLE_IDX.EFFECT_COLLISION_AIRPLANE, w1_plane_dy_smoke01.transform.position);
                bwf_ef_cha04.transform.parent = this.w1_plane_dy_smoke01.transform;
            }


            int percentV = Random.Range(0, 100);
            if ( percentV < 90)
                TagMgr.CameraCtl.PlayAni(CameraCtl.ANI_DAMAGE);
            else if ( percentV < 95)
                TagMgr.CameraCtl.PlayAni(CameraCtl.ANI_DAMAGE2);
            else
                TagMgr.CameraCtl.PlayAni(CameraCtl.ANI_DAMAGE3);
        }
    }


    protected void OnTriggerEnter(Collider other)
    {
        CollisionEnter(other.transform.tag, other.transform.gameObject);
    }

    protected void OnCollisionEnter(Collision other)
    {
        CollisionEnter(other.transform.tag, other.transform.gameObject);
    }

    protected void CollisionStay(string name, GameObject o)
    {
        if (TagMgr.isFence(name))
        {
            if (null == hideWall)
            {
                hideWall = TagMgr.EffectMgr.CreateDontDelete((int)TableMgr.eEFFECTTABLE_IDX.EFFECT_INVISIBLE, transform.position + transform.forward);
            }

            hideWall.transform.position = Vector3.Lerp(hideWall.transform.position, transform.position + transform.forward, Time.deltaTime * 2f);
            hideWall.transform.rotation = o.transform.rotation;

            if (hideWall.activeSelf == false)
                hideWall.SetActive(true);
        }
    }

    protected void OnTriggerStay(Collider other)
    {
        CollisionStay(other.transform.tag, other.transform.gameObject);
    }

    protected void OnCollisionStay(Collision other)
    {
        CollisionStay(other.transform.tag, other.transform.gameObject);
    }

    #endregion

    public void InitBomb()
    {
        if (bombCnt > 0)
        {
            if (null == bombBar)
            {
                bombBar = TagMgr.EtcMgr.Create((int)TableMgr.eETCOBJTABLE_IDX.BOMB_TARGET_EFFIB);
            }
            isBomb = true;
            BombAmiOnOff(true);
        }
    }



    public void OnDelegateGestureEvent( int iType)
    {
        if (hp <= 0)
            return;

        switch ((enGesture)iType)
        {
            case enGesture.enGesture_LEFT_LINE:
               animation.CrossFade(ANI_L30 , 0.0f );
               break;
            case enGesture.enGesture_RIGHT_LINE:
                animation.CrossFade(ANI_R30 , 0.0f );
                break;
            case enGesture.enGesture_LEFT_ANGLE:
                animation.CrossFade(ANI_L360 , 0.0f );
                break;
            case enGesture.enGesture_RIGHT_ANGLE:
                animation.CrossFade(ANI_R360 , 0.0f );
                break;
        }

        animation.CrossFadeQueued(ANI_IDLE , 0.0f , QueueMode.CompleteOthers , PlayMode.StopSameLayer);


    }

    #region Move
    public void SetRotX(float fX)
    {
        
        switch (PrefsMgr._VirtualPAD)
        {         
        case 0:
                fX = (fX * -1) - (m_fAccX * -1);

                if (Mathf.Abs(fX) > 0.3f)
                    fX = ((10 * fX) - (fX > 0f ? 3 : -3)) / 7;
                else
                    fX = 0f;



                fX *= -1f;
            break;
        case 1:
        case 2:
            break;
        }

        m_vRot.x += Time.deltaTime * fX;

        if (m_vRot.x > 89f)
            m_vRot.x = 89f;
        if (m_vRot.x < -89f)
            m_vRot.x = -89f;

        float fZ = m_vRot.x;

        if (m_vRot.x > 25f)
            fZ = 25f;
        if (m_vRot.x < -25f)
            fZ = -25f;
        if (m_vRot.x >= 89f)
            fZ = 0f;
        if (m_vRot.x <= -89f)
            fZ = 0f;

        w1_front_L_wing00.localRotation = Quaternion.Euler (fZ, 0, 0);
        w1_front_L_wing01.localRotation = Quaternion.Euler (fZ, 0, 0);
        if ( w1_front_L_wing02 != null)
            w1_front_L_wing02.localRotation = Quaternion.Euler (fZ, 0, 0);
        w1_front_R_wing00.localRotation = Quaternion.Euler (fZ, 0, 0);
        w1_front_R_wing01.localRotation = Quaternion.Euler (fZ, 0, 0);
        if ( w1_front_R_wing02 != null)
            w1_front_R_wing02.localRotation = Quaternion.Euler (fZ, 0, 0);


        w1_tail_L_wing00.localRotation = Quaternion.Euler (fZ * -1, 0, 0);
        w1_tail_R_wing00.localRotation = Quaternion.Euler (fZ * -1, 0, 0);
    }

    public void SetRotY(float fY)
    {
        float fYInput = fY;
        switch (PrefsMgr._VirtualPAD)
        {
        case 0:
            FPS.str = "ACX: " + Input.acceleration.x + " ACY: " + Input.acceleration.y + " ACZ: " + Input.acceleration.z + "\nm_fAccY: " + m_fAccY + " fY: " + fY;
            fY = fY - m_fAccY;

            if (Mathf.Abs(fY) > 0.3f)
                fY = ((10 * fY) - (fY > 0f ? 3 : -3)) / 7;
            else
                fY = 0f;

            m_vRot.y += Time.deltaTime * fY;


            if (fY <= 3f && fY >= -3f)
            {
                isLeftRight = false;
                m_vRot.z = Mathf.Lerp(m_vRot.z, 0, Time.deltaTime * 4.8f);
            }
            else
            {
                isLeftRight = true;
                m_vRot.z = Mathf.Lerp(m_vRot.z, fYInput * -1, Time.deltaTime * 4.8f);
            }


            break;
        case 1:
        case 2:
            m_vRot.y += Time.deltaTime * fY;
            
            if (fY <= 3f && fY >= -3f)
            {
                isLeftRight = false;
                m_vRot.z = Mathf.Lerp(m_vRot.z, fY, Time.deltaTime * 4.8f);
            }
            else
            {                
                if (fY < 0f)
                {
                    isLeftRight = true;
                    m_vRot.z = Mathf.Lerp(m_vRot.z, 40, Time.deltaTime * 4.8f);
                }
                else if (fY > 0f)
                {
                    isLeftRight = true;
                    m_vRot.z = Mathf.Lerp(m_vRot.z, -40, Time.deltaTime * 4.8f);
                }
                
            }

            break;
        }

        if (m_vRot.z > 25f)
            m_vRot.z = 25f;
        if (m_vRot.z < -25f)
            m_vRot.z = -25f;

        w1_tail_center.localRotation = Quaternion.Euler (0f, m_vRot.z, 0f);
    }

    public void SetPosRot(Transform t)
    {
        if ( t == null)
        {
            Debug.Log("플레이어 포지션 없다");
            return;
        }
            

        m_vRot = Global.FromQ2 (t.rotation);
        m_vRot.x = 0;
        m_vRot.z = 0;
        transform.rotation = Quaternion.Euler (m_vRot);
        transform.position = t.position;
    }

    public Vector3 GetDownPos()
    {
        return DownPos;
    }

    float GetHeigth()
    {
        float Heigth = 0f;
        RaycastHit[] _RaycastHits = Physics.RaycastAll (transform.position - Vector3.down * m_fMinLength, Vector3.down, m_fMaxLength + m_fMinLength);
        System.Array.Sort(_RaycastHits, (a, b) => a.distance.CompareTo(b.distance));
        bool _GroundSet = false;
        bool _TerrainSet = false;
        for (int i = 0; i < _RaycastHits.Length; i++)
        {
            if (TagMgr.isTerrain (_RaycastHits [i].transform.gameObject.tag))
            {
                DownPos = _RaycastHits[i].point;
                _TerrainSet = true;
            }
            if (TagMgr.isGround (_RaycastHits [i].transform.gameObject.tag))
            {
                Heigth = _RaycastHits [i].point.y;
                _GroundSet = true;
            }
            if (_GroundSet && _TerrainSet)
                break;
        }
        return Heigth;
    }

    void isFrward()
    {
        RaycastHit[] _RaycastHits = Physics.RaycastAll (transform.position - transform.forward, transform.forward, 5f);
        for (int i = 0; i < _RaycastHits.Length; i++)
        {
            if (TagMgr.isFence (_RaycastHits [i].transform.gameObject.tag))
            {
                m_vRot.y = Mathf.Lerp (m_vRot.y, Global.FromQ2 (_RaycastHits [i].transform.rotation).y, Time.deltaTime * 4.8f);
                break;
            }
        }
    }

    Vector3 UpdateBombAmi()
    {
        RaycastHit[] _RaycastHits = Physics.RaycastAll (w1_plane_dy_fire01.position + w1_plane_dy_fire01.forward * bombAimForward - Vector3.down * m_fMinLength, Vector3.down, m_fMaxLength + m_fMinLength);
        System.Array.Sort(_RaycastHits, (a, b) => a.distance.CompareTo(b.distance));

        for (int i = 0; i < _RaycastHits.Length; i++)
        {
            if (TagMgr.isTerrain (_RaycastHits [i].transform.gameObject.tag))
            {
                bombBar.transform.position = _RaycastHits[i].point + (Vector3.up * 3f);
                break;
            }
        }

        return bombBar.transform.position;
    }
    #endregion

    #region Attack

    public void Gun()
    {
        if (gunDelayTimeCur < 0f)
        {
            Vector3 vGunTempRot = new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), 0);

            GameObject gunBullet = TagMgr.BulletMgr.Create(TableMgr.fighter[tableIndex].GunBulletEffect, w1_plane_dy_fire01.position, w1_plane_dy_fire01.rotation * Quaternion.Euler (vGunTempRot));
            gunBullet.transform.LookAt(_Target);
            Vector3 temp = gunBullet.transform.rotation.eulerAngles;
            temp += vGunTempRot;
            gunBullet.transform.rotation = Quaternion.Euler(temp);
            gunBullet.name = bulletName;
            gunBullet.layer = LayerMask.NameToLayer ("AIRPLANE");
            BulletCtl gunBulletCtl = gunBullet.GetComponent<BulletCtl>();
            gunBulletCtl.subHp = gunPower;

            TagMgr.CameraCtl.SetShakeUpDown (0.05f);

            gunCntCur--;

            TagMgr.BtnGun.cnt.text = TagMgr.AirplaneCtl.gunCntCur.ToString();
            if ((gunCntCur % (gunCntMax / 8)) == 0 && TagMgr.BtnGun.SetGunNext() == true)
            {
                bulletCost += TableMgr.fighter[tableIndex].BulletCost;
                TagMgr.BtnGun.SetCoolTime(gunCoolTime);
            }
            gunDelayTimeCur = gunDelayTime;
        }

        if (TagMgr.BtnGun.isReay() == false)
        {
            TagMgr.GameUIMgr.Activegun_empty_text();
        }
    }

    public void AutoCannon()
    {
        if (autoCannonDelayTimeCur < 0f)
        {
            Vector3 vGunTempRot = new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f), 0);

            GameObject gunBullet = TagMgr.BulletMgr.Create(TableMgr.fighter[tableIndex].FireBulletEffect, w1_plane_dy_fire01.position, w1_plane_dy_fire01.rotation * Quaternion.Euler(vGunTempRot));
            gunBullet.transform.LookAt(_Target);
            Vector3 temp = gunBullet.transform.rotation.eulerAngles;
            temp += vGunTempRot;
            gunBullet.transform.rotation = Quaternion.Euler(temp);
            gunBullet.name = bulletName;
            gunBullet.layer = LayerMask.NameToLayer("AIRPLANE");
            BulletCtl gunBulletCtl = gunBullet.GetComponent<BulletCtl>();
            gunBulletCtl.subHp = autoCannonPower;

            TagMgr.CameraCtl.SetShakeUpDown(0.05f);

            autoCannonCntCur--;

            TagMgr.BtnAutoCannon.cnt.text = TagMgr.AirplaneCtl.autoCannonCntCur.ToString();
            if ((autoCannonCntCur <= 0))
            {				
                FireCost += TableMgr.fighter[tableIndex].FireCost;
                TagMgr.BtnAutoCannon.SetCoolTime(autoCannonCoolTime);
            }
            autoCannonDelayTimeCur = autoCannonDelayTime;
        }

        if (TagMgr.BtnAutoCannon.isReay() == false)
        {
            TagMgr.GameUIMgr.ActiveAutoCannon_empty_text();
        }
    }

    public void Missile()
    {
        if (missileCnt > 0 && TagMgr.BtnMissile.isReay())
        {
            GameObject missileBullet;
            if (missileCnt % 2 == 0)
            {
                missileBullet = TagMgr.BulletMgr.Create(TableMgr.fighter[tableIndex].RoketBulletEffect, w1_plane_dy_R_trail01.position, w1_plane_dy_R_trail01.rotation);
            }
            else
            {
                missileBullet = TagMgr.BulletMgr.Create(TableMgr.fighter[tableIndex].RoketBulletEffect, w1_plane_dy_L_trail01.position, w1_plane_dy_L_trail01.rotation);
            }
            missileBullet.transform.LookAt(_Target);
            Vector3 temp = missileBullet.transform.rotation.eulerAngles;
            temp += new Vector3(-1, 0, 0);
            missileBullet.transform.rotation = Quaternion.Euler(temp);

            missileBullet.name = bulletName;
            missileBullet.layer = LayerMask.NameToLayer ("AIRPLANE");
            BulletCtl missileBulletCtl = missileBullet.GetComponent<BulletCtl>();
			missileBulletCtl.subHp = (TableMgr.fighter[tableIndex].RocketDPower + TableMgr.GetResearchInstituteData(TagMgr.AirplaneCtl.tableIndex, TableMgr.eRESEARCH_TYPE.ROCKET_POWER));
			missileBulletCtl.subHp = missileBulletCtl.subHp > TableMgr.fighter[tableIndex].MaxRocketDPower ? TableMgr.fighter[tableIndex].MaxRocketDPower : missileBulletCtl.subHp;

            missileCnt--;
			rocketCost += TableMgr.fighter[tableIndex].RocketCost;

            TagMgr.CameraCtl.SetShakeForwardBack(0.2f);
			TagMgr.BtnMissile.SetCoolTime(missileCoolTime);
            TagMgr.SoundMgr.PlaySoundEff(ESOUND_NUM.SOUND_INGAME_ROCKET);
        }

        if (missileCnt <= 0)
        {
            TagMgr.GameUIMgr.Activerocket_empty_text();
        }
    }

    public void Bomb()
    {
        if (bombCnt > 0 && TagMgr.BtnBomb.isReay())
        {
            Vector3 bombTempRot = Global.FromQ2(w1_plane_dy_fire01.rotation);
            GameObject bombEff = TagMgr.BulletMgr.Create((int)TableMgr.eEFFECTTABLE_IDX.EFFECT_TARGET_INDICATOR, w1_plane_dy_fire01.position + w1_plane_dy_fire01.forward * bombAimForward, Quaternion.Euler(90, bombTempRot.y, bombTempRot.z));
            bombEff.name = bulletName;
            bombEff.layer = LayerMask.NameToLayer("AIRPLANE");
            BulletCtl bombBulletCtl = bombEff.GetComponent<BulletCtl>();
            bombBulletCtl.subHp = bombPower;

            if (Debug.isDebugBuild)
                Debug.Log("BombDPower : " + bombBulletCtl.subHp);

            bombCnt--;
			bombCost += TableMgr.fighter[tableIndex].BombCost;

            Vector3 vA = UpdateBombAmi();
            if (null == bombTargetBackup)
            {
                bombTargetBackup = new GameObject("BOMB_TARGET");
            }

            bombTargetBackup.transform.position = vA;

            vA = Global.FromQ2(transform.rotation);

            bombTargetBackup.transform.rotation = Quaternion.Euler(0f, vA.y, 0f);

            if (bombTargetBackup.transform.position.y >= bombEff.transform.position.y)
            {
                bombEff.transform.position = new Vector3(bombTargetBackup.transform.position.x,
                                                        bombTargetBackup.transform.position.y + 20f,
                                                        bombTargetBackup.transform.position.z);
            }
            TagMgr.CameraCtl.SetShakeUpDown(-0.3f);
			TagMgr.BtnBomb.SetCoolTime(bombCoolTime);
        }

        if (bombCnt <= 0)
        {
            TagMgr.GameUIMgr.ActiveBomb_empty_text();
        }
    }
    #endregion

    public void Dummy()
    {
        if (dummyCnt > 0 && TagMgr.BtnDummy.isReay() && isAvoidabilityTime == false)
        {
            if (animation.IsPlaying(ANI_IDLE))
            {
                OnDelegateGestureEvent((int)enGesture.enGesture_DUMMY);
                AvoidabilityTimeBackup = btnAvoidabilityTimeBackup;
                TagMgr.AirplaneCtl.StartAvoidability();
                dummyCnt--;
                if (dummyCnt <= 0)
                {
                    dummyCnt = TableMgr.fighter[tableIndex].FlechetteLoad;
                    TagMgr.BtnDummy.SetCoolTime(dummyCoolTime);
                }
                else
                {
                    TagMgr.BtnDummy.SetCnt(dummyCnt);
                }
            }

            if( TagMgr.BtnDummy.isReay() == false )
            {
                TagMgr.GameUIMgr.Activerefresh_empty_text();
            }
        }
    }

    public int BombDRadius()
    {
		int radius = (TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].BombDRadius + TableMgr.GetResearchInstituteData(tableIndex, TableMgr.eRESEARCH_TYPE.BOMB_RADIUS));
		radius = radius > TableMgr.fighter[tableIndex].MaxBombDRadius ? TableMgr.fighter[tableIndex].MaxBombDRadius : radius;
		return radius;
    }

    public int RocketDRadius()
    {
		int radius = (TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].RocketDRadius + TableMgr.GetResearchInstituteData(tableIndex, TableMgr.eRESEARCH_TYPE.ROCKET_RADIUS));
		radius = radius > TableMgr.fighter[tableIndex].MaxRocketDRadius ? TableMgr.fighter[tableIndex].MaxRocketDRadius : radius;
		return radius;
    }

}
