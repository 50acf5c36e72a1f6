using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cannon enemy. It turns toward the player, fires on a random cooldown, takes reduced damage, and
/// gives experience and loot when it dies.
/// </summary>
public class CannonAIProcess : MonoBehaviour {
    /*******************************************
     * 대포병 구현 스크립트
     /******************************************/
    public int monsterNumber;

    public int mLevel = 1;

    public int healthPerMulti = 5;

    public AudioClip[] aClip;
    private AudioSource _aSource;

    public int attackPerDivi = 10;

    public GameObject bulletPrefab; // 화살 프리팹

    public GameObject smokeFxPrefab; // 연기 프리팹

    public Transform attackPos; // 화살 발사 포지션
    
    public string monsteName;

    public int resultExp;

    private Text levelText;

    public GameObject cbtPrefab;

    public GameObject dieFxPrefab; // 사망 이펙트 프리팹

    public GameObject coinPrefab;

    public int health; // 몬스터의 체력
    public int maxHealth; // 몬스터의 최대 체력

    public float _attackDistance; // 몬스터의 공격 가능한 최소 거리

    private PlayerBase pBase;

    private PlayerStatusUIView pView;

    private MonsterItemGenerator mGenerator;

    private CharacterController _cc;

    private float _coolTime = 0.0f; // 몬스터의 쿨타임

    public float _maxTime; // 몬스터 현재 상태를 유지하는 시간

    private Animation _ani;

    private PlayerBase _pBase;

    private Transform _playerPos; // 몬스터가 공격할 타겟의 위치

    private Image healthBar; // 몬스터의 체력바

    private float _distance; // 플레이어와의 거리

    private bool isAttack = false; // 몬스터의 공격유무

    private bool isLook = false; // 몬스터가 시선을 회전할 수 있는지 유무

    public bool isCritical; // 대박을 처리하기위한 변수

    public Text itemName;

    private bool isBigAttack = false;

    public bool isExp = false;

    public bool isDie;

    private void Awake() {
    }

    private void Start() {
        _aSource = GetComponent<AudioSource>();
        mGenerator = GameObject.Find("SceneManager").GetComponent<MonsterItemGenerator>();
        pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();
        _ani = transform.GetComponentInChildren<Animation>(); // 몬스터의 애니메이션
        _pBase = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>();
        _playerPos = GameObject.FindGameObjectWithTag("Player").transform; // 타겟의 위치를 초기화
        healthBar = transform.FindChild("EnemyCanvas").FindChild("HealthBG").FindChild("Health").GetComponent<Image>(); // 체력바의 초기화
        pView = GameObject.FindGameObjectWithTag("Canvas").GetComponent<PlayerStatusUIView>();
        levelText = transform.FindChild("EnemyCanvas").FindChild("Link_LevelText").GetComponent<Text>();
        _cc = transform.GetComponent<CharacterController>();

        // Attack and Die go on higher layers than Idle, which Update plays every frame, so these
        // clips take priority over it.
        _ani["Attack"].layer = 2;
        _ani["Die"].layer = 3;

        // Health and the level label are set once, here. LevelSelect and HealthSelect only take
        // effect if called before Start.
        EnemyHpProcess();
    }

    private void Update() {
        _distance = Vector3.Distance(_playerPos.position, transform.position);
        // _coolTime starts at 0.0, which is not below zero, so the first attack waits for one
        // countdown step. No attack happens while the player is dead.
        if (_distance < _attackDistance && _coolTime < 0.0f && !_pBase._isDie) { // 코스트가 0보다 작을 때, 거리가 일정거리 이내일 때, 행위 발동
            SelectAction(); // 캐릭터의 행동에 대한 구현
        } else {
            _ani.Play("Idle");
        }

        if (_coolTime >= 0.0f) { // 쿨타임이 0보다 클 때
            _coolTime -= Time.deltaTime; // 현재 코스트에서 시간을 감소
        }
        // Turning stops during attack clips, so the shot leaves in the direction the cannon faced
        // when the attack began.
        if (_ani.IsPlaying("Attack") || _ani.IsPlaying("Attack02")) {
            isLook = false;
        } else {
            isLook = true;
        }
        if (isLook) {
            RotateToDir(transform, _playerPos.transform); // 플레이어 방향으로 회전
        }
        // Runs every frame while health is zero or less. isDie limits the death sound to once, but
        // the knockback repeats until EnemyDie removes the object.
        if (health <= 0) {
            if (!isDie) {
                _aSource.PlayOneShot(aClip[1]);
                isDie = true;
            }
            _ani.Play("Die", PlayMode.StopAll);
            isBigAttack = false;
            MKnockBack(-10f); // 캐릭터의 피니쉬
        }
    }

    /***************************************
     * 캐릭터가 죽을때 애니메이션 마지막에 넉백을 줌
     * 넉백의 차이로 레벨업의 활용할 수 있기에 변수 처리
     * *************************************/
    private void MKnockBack(float speed) {
        // A negative speed pushes the cannon backward along its own facing. y is zeroed so it
        // slides flat. Example: -10 at 60 fps moves about 0.17 units per frame.
        Vector3 direction = Vector3.zero;
        direction = new Vector3(0, 0, 1);
        direction = transform.TransformDirection(direction);
        direction *= speed;
        direction.y = 0;
        _cc.Move(direction * Time.deltaTime);
    }

    /*************************************
     * 몬스터의 행위에 대한 구현
     * *************************************/
    private void SelectAction() {
        // Cooldown is between 2.5 and 4 seconds.
        _maxTime = Random.Range(2.5f, 4.0f); // 쿨타임에서 몬스터가 구현 가능한 행동의 범위
        _coolTime = _maxTime; // 코스트에 정의한 기준값을 대입
        // The int overload excludes the maximum, so randNum is 0 or 1.
        int randNum = Random.Range(0, 2);
        isAttack = true;
        if (randNum == 0 && isAttack) {
            _ani.Play("Attack", PlayMode.StopAll);
            isAttack = false;
        }
        else if (randNum == 1 && isAttack) {
            _ani.Play("Attack", PlayMode.StopAll);
            isAttack = false;
        }
    }

    /***************************************
     * 몬스터의 회전에 대한 처리
     * *************************************/
    private void RotateToDir(Transform self, Transform target) { // 대상 transform, 오브젝트 transform, 타겟 transform
        Vector3 dir = target.position - self.position; // 타겟 방향 구하기
        Vector3 direction = new Vector3(dir.x, 0.0f, dir.z); // y축을 0으로함으로 고개 숙임 방지
        // LookRotation cannot use a zero vector. That happens when the player is straight above or
        // below.
        if (direction == Vector3.zero) { // y축이 zero 면 실행 x 방향이 0 일 때
            return;
        }
        // 오브젝트 방향 회전        // 대상 rotation     // 타겟     // 초당 720도   // 1 / 5초
        self.rotation = Quaternion.RotateTowards(self.rotation, Quaternion.LookRotation(direction), 720.0f * Time.deltaTime * 0.2f);
    }

    public void LevelSelect(int level) {
        mLevel = level;
    }

    public void AttackSelect(int attackPer) {
        attackPerDivi = attackPer;
    }

    public void HealthSelect(int healthPer) {
        healthPerMulti = healthPer;
    }

    public void ExpSelect(int expPer) {
        resultExp = expPer;
    }

    public void DungoenExp() {
        isExp = true;
    }

    public void CriticalProcess() {
        isCritical = true; // 스턴 보기위한 변수
    }

    public void SturnProcess() {

    }

    public void SpeedDown() { // 공속 처리

    }

    /// <summary>
    /// The bullet gets copies of mLevel and attackPerDivi at firing time. Later changes do not
    /// reach bullets already in flight.
    /// </summary>
    public void ShootArrow() { // 화살 오브젝트를 생성함
        _aSource.PlayOneShot(aClip[0]);

        GameObject _bullet = Instantiate(bulletPrefab, attackPos.transform.position, attackPos.transform.rotation) as GameObject; // 화살의 몸체를 생성
        _bullet.GetComponent<AllBulletShoot>().mLevel = mLevel;
        _bullet.GetComponent<AllBulletShoot>().attackPerDivi = attackPerDivi;
        Instantiate(smokeFxPrefab, attackPos.transform.position, attackPos.transform.rotation); // 연기 이펙트 생성
    }

    public void EnemyDamage(int damage) { // 몬스터 데미지 처리
        // Reduces damage by a random 0 to mLevel × 0.5 percent. Example: level 10 and 200 damage
        // lose up to 10. The int cast truncates, so small hits often lose nothing.
        float defencePer = Random.Range(0.0f, mLevel * 0.5f);
        damage -= (int)(damage * defencePer * 0.01f);
        health = health - damage; // 몬스터의 체력에서 플레이어 데미지 만큼 감소
        healthBar.fillAmount = (float)health / (float)maxHealth; // 몬스터의 체력바 감소 처리

        EnemyHudView(damage);
    }

    public void EnemyUpperDamage(int damage)
    {
        float defencePer = Random.Range(0.0f, mLevel * 0.5f);
        damage -= (int)(damage * defencePer * 0.01f);
        health = health - damage; // 몬스터의 체력에서 플레이어 데미지 만큼 감소
        healthBar.fillAmount = (float)health / (float)maxHealth; // 몬스터의 체력바 감소 처리
        EnemyHudView(damage);
    }

    public void EnemyBulletDamage(int damage) {
        float defencePer = Random.Range(0.0f, mLevel * 0.5f);
        damage -= (int)(damage * defencePer * 0.01f);
        health = health - damage; // 몬스터의 체력에서 플레이어 데미지 만큼 감소
        healthBar.fillAmount = (float)health / (float)maxHealth; // 몬스터의 체력바 감소 처리
        EnemyHudView(damage);
    }

    public void EnemySpecialDamage(int damage) {
        float defencePer = Random.Range(0.0f, mLevel * 0.5f); // 레벨에 따른 데미지 감소율 랜덤
        damage -= (int)(damage * defencePer * 0.01f); // 플레이어의 데미지 정수 처리
        // Consumed and cleared by EnemyHudView on this same hit.
        if (!pBase._isAttackSpin) { // 플레이어가 회전으로 공격을 하지 않을 경우
            isBigAttack = true;
        }
        health = health - damage; // 몬스터의 체력에서 플레이어 데미지 만큼 감소
        healthBar.fillAmount = (float)health / (float)maxHealth; // 몬스터의 체력바 감소 처리
        EnemyHudView(damage);
    }

    /// <summary>
    /// Shows the damage popups, then clears isCritical and isBigAttack so each flag affects only
    /// one hit. If both flags are set, two critical popups appear.
    /// </summary>
    private void EnemyHudView(int damage) {
        healthBar.fillAmount = (float)health / (float)maxHealth; // 몬스터의 체력바 감소 처리

        if (!isCritical) // 몬스터가 치명타에 당하지 않을때
        {
            InitCBT("" + damage).GetComponent<Animator>().SetTrigger("Hit"); // 몬스터에 데미지를 hud로 처리, 일반
        }
        if (isCritical) // 몬스터가 치명타에 당했을 때
        { // 치명타 데미지 처리
            InitCBT("Criti" + damage).GetComponent<Animator>().SetTrigger("Crit"); // 몬스터에 데미지를 hud로 처리, 크리띠컬
        }
        if (isBigAttack) { // 회전으로 공격하지 않을 때
            InitCBT("Criti" + damage).GetComponent<Animator>().SetTrigger("Crit"); // 몬스터에 데미지를 hud로 처리, 크리띠컬
        }
        isCritical = false; // 몬스터가 치명타에 당했을 경우
        isBigAttack = false;
    }

    private GameObject InitCBT(string text) { // 몬스터의 HUD 텍스트 3D포스트 처리
        GameObject cbt = Instantiate<GameObject>(cbtPrefab);
        var rect = cbt.GetComponent<RectTransform>();
        // SetParent keeps the world position, so the prefab's local position, scale and rotation
        // are copied again afterward.
        cbt.transform.SetParent(transform.FindChild("EnemyCanvas"));
        rect.transform.localPosition = cbtPrefab.transform.localPosition;
        rect.transform.localScale = cbtPrefab.transform.localScale;
        rect.transform.localRotation = cbtPrefab.transform.localRotation;

        cbt.GetComponent<Text>().text = text;
        Destroy(cbt.gameObject, 0.8f);
        return cbt;
    }

    /// <summary>
    /// The kill count and quest check run before rewards. Destroy only takes effect at the end of
    /// the frame.
    /// </summary>
    public void EnemyDie() {
        PlayerData.Instance.monsterCountNum++;
        GetComponent<ResultItemProcess>().QuestCheckProcess();

        MonsterDieResult();
        Instantiate(dieFxPrefab, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    private void MonsterDieResult() {
        // Positive means the cannon is above the player's level. With resultExp 50 the gain is:
        // same level 50; one above 60; two or more above 70; one below 25; two or more below 10.
        int levelGap = mLevel - PlayerData.Instance.playerLevel;
        if (levelGap == 0) {
            PlayerData.Instance.currentExp += resultExp;
        }
        if (levelGap == 1) {
            PlayerData.Instance.currentExp += resultExp + (int)(resultExp * 0.2f);
        }
        if (levelGap > 1) {
            PlayerData.Instance.currentExp += resultExp + (int)(resultExp * 0.4f);
        }
        if (levelGap == -1) {
            PlayerData.Instance.currentExp += (int)(resultExp * 0.5f);
        }
        if (levelGap < -1) {
            PlayerData.Instance.currentExp += (int)(resultExp * 0.2f);
        }
        pView.StatusUiView();

        // The three outcomes are equally likely: a coin, an item, or nothing.
        int ranNum = Random.Range(0, 3);
        if (ranNum == 0) {
            GameObject coinObj = Instantiate(coinPrefab, transform.position, transform.rotation) as GameObject;
            coinObj.GetComponent<GetCoinProcess>().monsterLevel = mLevel;
        }

        if (ranNum == 1) {
            mGenerator.SendMessage("ItemGenerator", transform);
        }

        if (ranNum == 2) {
            return;
        }
    }


    private void EnemyHpProcess() {
        levelText.text = "Lv" + mLevel.ToString() + "  " + MultiLanguage(monsterNumber);
        // MonsterData is indexed by mLevel - 1, so mLevel must be at least 1 and within the table.
        // Example: base HP 100 × healthPerMulti 5 = 500.
        maxHealth = DataManager.Instance.eData.MonsterData[mLevel - 1].monsterBaseHp * healthPerMulti; // 몬스터 체력 기준 구하기
        health = maxHealth; // 몬스터 체력 대입
    }

    /// <summary>
    /// Korean and Japanese get their own text. Every other system language falls back to English.
    /// </summary>
    public string MultiLanguage(int num) {
        string st = string.Empty;
        if (Application.systemLanguage == SystemLanguage.Korean) {
            st = DataManager.Instance.eData.LanguageData[num].korLanguage;
        } else if (Application.systemLanguage == SystemLanguage.Japanese) {
            st = DataManager.Instance.eData.LanguageData[num].jarLanguage;
        } else {
            st = DataManager.Instance.eData.LanguageData[num].engLanguage;
        }

        return st;
    }
}
