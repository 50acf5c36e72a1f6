/*
 * Picks a random cannon-table entry when the object starts and copies its stats, localized text,
 * sprites, type and quality into the attached item. Awake reads a level band from the dungeon
 * monster generator. Start then draws a quality tier and picks an index range for that band and
 * tier. It reads every field from DataManager.Instance.eData.Cannons at the chosen index and tints
 * the particle system by the row's quality label. The three language helpers read equipNum, so
 * they only give the right row after CannonSet has run.
 */
using UnityEngine;

public class CannonSetting : MonoBehaviour {

	//몬스터 최소 레벨
	public int lowLevel;
	//몬스터 최대레벨
	public int highLevel;

	/// <summary>
	/// Its start color is written in Start only when the chosen row's quality matches one of the
	/// four labels checked there.
	/// </summary>
	public ParticleSystem pSystem;

	/// <summary>
	/// Looked up once in Awake and used only to copy the level band.
	/// </summary>
	private DungonMonsterGenerator dGenerrator;

	/// <summary>
	/// Filled field by field in Start; any field not written there keeps whatever value the item
	/// already had.
	/// </summary>
	public Item item;
	/// <summary>
	/// Tier 1 to 4 from SelectQuality; it only picks which index range CannonSet draws from, and
	/// item.quality is taken from the data row instead.
	/// </summary>
	public int qualityNum;
	/// <summary>
	/// Index into the Cannons table; being public, it keeps its serialized value (default 0) when
	/// CannonSet matches no band.
	/// </summary>
	public int equipNum;
    
	/// <summary>
	/// Awake runs before Start, so the serialized lowLevel and highLevel are replaced by the
	/// generator's band before CannonSet reads them.
	/// </summary>
	private void Awake () {
	
		// Needs an active scene object with exactly this name that carries the component;
		// otherwise Find returns null and the GetComponent call throws.
		dGenerrator = GameObject.Find ("DungoenMonsterGenerator").GetComponent<DungonMonsterGenerator> ();
		
		lowLevel = dGenerrator.monsterLowLevel;
		highLevel = dGenerrator.monsterHighLevel;
	}

	// Use this for initialization
	void Start () {

		// Order matters: SelectQuality sets qualityNum, CannonSet reads it to set equipNum, and
		// every line below indexes the table with equipNum.
		SelectQuality ();

		CannonSet ();

		item.normal = DataManager.Instance.eData.Cannons [equipNum].normalImage;
		item.highlight = DataManager.Instance.eData.Cannons [equipNum].highlightImage;
		// Picks the Korean, Japanese or English name column from the system language; see
		// MultiLanguageItemName.
		item.itemName = MultiLanguageItemName ();
		item.qualityName = MultiLanguageQualityName ();
		item.selectItem = DataManager.Instance.eData.Cannons [equipNum].selectItem;
		// Writes the five option texts straight into item instead of returning them.
		MultiLanguageOptions ();
		item.limitLevel = DataManager.Instance.eData.Cannons [equipNum].limitLevel;
		item.price = DataManager.Instance.eData.Cannons [equipNum].price;
		item.minAttack = DataManager.Instance.eData.Cannons [equipNum].minAttack;
		item.maxAttack = DataManager.Instance.eData.Cannons [equipNum].maxAttack;
		item.meanAttack = DataManager.Instance.eData.Cannons [equipNum].meanAttack;
		item.healthUp = DataManager.Instance.eData.Cannons [equipNum].healthUp;
		item.staminaUp = DataManager.Instance.eData.Cannons [equipNum].staminaUp;
		item.attackUp = DataManager.Instance.eData.Cannons [equipNum].attackUp;
		item.defenceUp = DataManager.Instance.eData.Cannons [equipNum].defenceUp;
		item.comboUp = DataManager.Instance.eData.Cannons [equipNum].comboUp;
		item.isSkill = DataManager.Instance.eData.Cannons [equipNum].isSkill;
		item.criticalUp = DataManager.Instance.eData.Cannons [equipNum].criticalUp;
		item.sturnUp = DataManager.Instance.eData.Cannons [equipNum].sturnUp;
        item.boomAttackUp = DataManager.Instance.eData.Cannons[equipNum].boomAttackUp;
		item.maxBulletUp = DataManager.Instance.eData.Cannons [equipNum].maxBulletUp;
		item.maxBoomUp = DataManager.Instance.eData.Cannons [equipNum].maxBoomUp;
		item.speedUp = DataManager.Instance.eData.Cannons [equipNum].speedUp;
		item.longAttackSpeedUp = DataManager.Instance.eData.Cannons [equipNum].longAttackSpeedUp;
		item.hillKitUp = DataManager.Instance.eData.Cannons [equipNum].hillKitUp;
		item.maxSize = DataManager.Instance.eData.Cannons [equipNum].maxSize;
        // Resources.Load returns null when no asset exists at that path under a Resources folder;
        // the raw path strings are still stored in normal and highlight.
        item.spriteNeutral = Resources.Load(DataManager.Instance.eData.Cannons[equipNum].normalImage, typeof(Sprite)) as Sprite;
        item.spriteHighlighted = Resources.Load(DataManager.Instance.eData.Cannons[equipNum].highlightImage, typeof(Sprite)) as Sprite;
		item.normal = DataManager.Instance.eData.Cannons [equipNum].normalImage;
       	item.highlight = DataManager.Instance.eData.Cannons [equipNum].highlightImage;
		
		// Exact, case-sensitive string matches; since the seven strings differ at most one branch
		// applies, and if none match item.type is left unchanged.
		if (DataManager.Instance.eData.Cannons [equipNum].itemID == "sword") {
			item.type = ItemType.SWORD;
		}
		if (DataManager.Instance.eData.Cannons [equipNum].itemID == "axe") {
			item.type = ItemType.AXE;
		}
		if (DataManager.Instance.eData.Cannons [equipNum].itemID == "mace") {
			item.type = ItemType.MACE;
		}
		if (DataManager.Instance.eData.Cannons [equipNum].itemID == "connon") {
			item.type = ItemType.CANNON;
		}
		if (DataManager.Instance.eData.Cannons [equipNum].itemID == "engine") {
			item.type = ItemType.ENGINE;
		}
		if (DataManager.Instance.eData.Cannons [equipNum].itemID == "gear") {
			item.type = ItemType.GEAR;
		}
		if (DataManager.Instance.eData.Cannons [equipNum].itemID == "sylinder") {
			item.type = ItemType.SYLINDER;
		}
		
		// The quality shown comes from the chosen row's label, not from qualityNum, so a tier-4
		// roll can still yield a row whose label maps to NORMAL if its index range holds such
		// rows.
		if (DataManager.Instance.eData.Cannons [equipNum].quality == "일반") {
			item.quality = Quality.NORMAL;
			// Each label sets both the item quality and the particle color together; an unmatched
			// label changes neither.
			pSystem.startColor = Color.white;
		}

		if (DataManager.Instance.eData.Cannons [equipNum].quality == "고급") {
			item.quality = Quality.RARE;
			pSystem.startColor = Color.green;
		}

		if (DataManager.Instance.eData.Cannons [equipNum].quality == "희귀") {
			item.quality = Quality.EPIC;
			pSystem.startColor = Color.magenta;
		}

		if (DataManager.Instance.eData.Cannons [equipNum].quality == "전설") {
			item.quality = Quality.REGEND;
			pSystem.startColor = Color.yellow;
		}			
	}

	/// <summary>
	/// Sets qualityNum to 1..4; every value of qualityRandom falls into exactly one branch, so
	/// qualityNum is always overwritten here.
	/// </summary>
	private void SelectQuality(){
		//기본형,고급형,희귀형,전설형
		int qualityRandom =  Random.Range(0, 101);
		// Worked split of the 101 possible rolls: 0 to 15 gives tier 1 (16 values), 16 to 40 tier
		// 2 (25), 41 to 70 tier 3 (30), 71 to 100 tier 4 (30).
		if(qualityRandom < 16 ){
			qualityNum = 1;
		}
		if(15 < qualityRandom  && qualityRandom < 41 ){
			qualityNum = 2;
		}
		if(40 < qualityRandom  && qualityRandom < 71 ){
			qualityNum = 3;
		}
		if(70 < qualityRandom  && qualityRandom < 101 ){
			qualityNum = 4;
		}
	}

	/// <summary>
	/// Matches only exact (lowLevel, highLevel) pairs, so a band not listed below leaves equipNum
	/// at its previous value. Inside a band, each tier calls IndexSet with an inclusive index
	/// range; several tiers in a band share the same range.
	/// </summary>
	void CannonSet(){

        //1-2
        if (lowLevel == 1 && highLevel == 2){
			// In this band tier 4 draws from 0 to 8, while the other tiers draw only from 6 to 8.
			if(qualityNum == 4){
                equipNum = IndexSet(0, 8);
			}

			if(qualityNum == 3){
                equipNum = IndexSet(6, 8);
			}

			if(qualityNum == 2){
                equipNum = IndexSet(6, 8);
			}

			if(qualityNum == 1){
                equipNum = IndexSet(6, 8);
			}
		}
        //2-4
        if (lowLevel == 2 && highLevel == 4){
			if(qualityNum == 4){
                equipNum = IndexSet(6, 10);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(6, 10);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(6, 10);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(6, 10);
			}
		}
        //4-6
        if (lowLevel == 4 && highLevel == 6){ 
			if(qualityNum == 4){
                equipNum = IndexSet(11, 12);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(11, 12);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(11, 12);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(11, 12);
			}
		}
        //6-8
        if (lowLevel == 6 && highLevel == 8){
			if(qualityNum == 4){
                equipNum = IndexSet(13, 15);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(13, 15);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(13, 15);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(13, 15);
			}
		}
        //8 10
        if (lowLevel == 8 && highLevel == 10){ 
			if(qualityNum == 4){
                equipNum = IndexSet(16, 19);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(16, 19);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(16, 19);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(16, 19);
			}
		}
        //9 11
        if (lowLevel == 9 && highLevel == 11){
			// Tier 4 here draws from the same 16 to 19 range as the 8 to 10 band.
			if(qualityNum == 4){
                equipNum = IndexSet(16, 19);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(73, 73);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(73, 73);
			}
			
			if(qualityNum == 1){
                // A single-value range always yields 185.
                equipNum = IndexSet(185, 185);
			}
		}
        //10 12
        if (lowLevel == 10 && highLevel == 12){ 
			if(qualityNum == 4){
                equipNum = IndexSet(19, 23);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(73, 73);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(73, 73);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(185, 185);
			}
		}
        //11 13
        if (lowLevel == 11 && highLevel == 13){ 
			if(qualityNum == 4){
                equipNum = IndexSet(20, 23);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(74, 75);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(74, 75);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(185, 185);
			}
		}
        //12 14
        if (lowLevel == 12 && highLevel == 14){
			if(qualityNum == 4){
                equipNum = IndexSet(20, 23);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(74, 75);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(74, 75);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(185, 185);
			}
		}
        //13 15
        if (lowLevel == 13 && highLevel == 15){
			if(qualityNum == 4){
                equipNum = IndexSet(24, 25);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(75, 76);
			}
			
			if(qualityNum == 2){
                // Tier 2 in this band always yields 133, the same row tiers 2 and 1 use in the 15
                // to 17 band.
                equipNum = IndexSet(133, 133);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(185, 185);
			}
		}
        //15 17
        if (lowLevel == 15 && highLevel == 17){ 
			if(qualityNum == 4){
                equipNum = IndexSet(25, 28);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(76, 77);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(133, 133);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(133, 133);
			}
		}
        //17 19
        if (lowLevel == 17 && highLevel == 19){ 
			if(qualityNum == 4){
                equipNum = IndexSet(28, 30);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(77, 80);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(77, 80);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(77, 80);
			}
		}
        //19 21
        if (lowLevel == 19 && highLevel == 21){ 
			if(qualityNum == 4){
                equipNum = IndexSet(30, 31);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(80, 83);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(80, 83);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(186, 186);
			}
		}
        //21 23
        if (lowLevel == 21 && highLevel == 23){ 
			if(qualityNum == 4){
                equipNum = IndexSet(31, 34);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(83, 87);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(134, 135);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(186, 186);
			}
		}
        //23 25
        if (lowLevel == 23 && highLevel == 25){ 
			if(qualityNum == 4){
                equipNum = IndexSet(35, 35);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(88, 90);
			}
			
			if(qualityNum == 2){
                // Tiers 2 and 1 both always yield 136 in this band and in the 24 to 26 band below.
                equipNum = IndexSet(136, 136);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(136, 136);
			}
		}
        //24 26
        if (lowLevel == 24 && highLevel == 26){
			if(qualityNum == 4){
                equipNum = IndexSet(35, 35);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(88, 90);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(136, 136);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(136, 136);
			}
		}
        //25 27
        if (lowLevel == 25 && highLevel == 27){ 
			if(qualityNum == 4){
                equipNum = IndexSet(36, 37);
			}
			
			if(qualityNum == 3){
                // Tier 3 here spans 90 to 96, one index wider than the 91 to 96 range used by the
                // next two bands.
                equipNum = IndexSet(90, 96);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(136, 138);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(187, 188);
			}
		}
        //26 28
        if (lowLevel == 26 && highLevel == 28){ 
			if(qualityNum == 4){
                equipNum = IndexSet(36, 37);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(91, 96);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(137, 138);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(187, 188);
			}
		}
        //27 29
        if (lowLevel == 27 && highLevel == 29){
			if(qualityNum == 4){
                equipNum = IndexSet(36, 37);  
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(91, 96);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(137, 138);
			}
			
			if(qualityNum == 1){
                // Tier 1 narrows to 188 only, where the two bands above draw 187 or 188.
                equipNum = IndexSet(188, 188);
			}
		}
        //28 30
        if (lowLevel == 28 && highLevel == 30){
			if(qualityNum == 4){
                equipNum = IndexSet(38, 39);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(97, 97);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(139, 140);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(139, 140);
			}
		}
        //30 32
        if (lowLevel == 30 && highLevel == 32){ 
			if(qualityNum == 4){
                equipNum = IndexSet(39, 43);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(97, 101);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(140, 142);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(189, 189);
			}
		}
        //32 34
        if (lowLevel == 32 && highLevel == 34){
			if(qualityNum == 4){
                equipNum = IndexSet(40, 43);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(101, 102);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(143, 145);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(189, 189);
			}
		}
        //34 36
        if (lowLevel == 34 && highLevel == 36){ 
			if(qualityNum == 4){
                equipNum = IndexSet(40, 43);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(103, 103);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(146, 146);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(190, 190);
			}
		}
        //36 38
        if (lowLevel == 36 && highLevel == 38){
			if(qualityNum == 4){
                equipNum = IndexSet(44, 47);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(104, 107);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(147, 148);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(190, 192);
			}
		}
        //38 40
        if (lowLevel == 38 && highLevel == 40){ 
			if(qualityNum == 4){
                equipNum = IndexSet(44, 47);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(108, 108);
			}
			
			if(qualityNum == 2){
                // Each band's ranges must stay within the Cannons table length, or indexing in
                // Start throws.
                equipNum = IndexSet(149, 152);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(191, 193);
			}
		}
        //40 42
        if (lowLevel == 40 && highLevel == 42){ 
			if(qualityNum == 4){
                equipNum = IndexSet(48, 51);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(109, 112);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(154, 155);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(193, 195);
			}
		}
        //41 43
        if (lowLevel == 41 && highLevel == 43){ 
			if(qualityNum == 4){
                equipNum = IndexSet(48, 51);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(109, 112);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(155, 158);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(193, 195);
			}
		}     	
        //42 45
        if (lowLevel == 42 && highLevel == 45){ 
			if(qualityNum == 4){
                equipNum = IndexSet(48, 51);
			}
			
			if(qualityNum == 3){
                equipNum = IndexSet(109,112);
			}
			
			if(qualityNum == 2){
                equipNum = IndexSet(155, 162);
			}
			
			if(qualityNum == 1){
                equipNum = IndexSet(194, 199);
			}
		}
	}

	/// <summary>
	/// Unity's integer Random.Range excludes its upper bound, so passing last+1 makes last
	/// reachable. For example, IndexSet(6, 8) returns 6, 7 or 8 with equal chance, and IndexSet(73,
	/// 73) always returns 73.
	/// </summary>
	int IndexSet(int first, int last){
		return Random.Range (first,last+1);
	}

	/// <summary>
	/// Reads equipNum, so it must be called after CannonSet; calling it earlier reads the
	/// serialized or default index.
	/// </summary>
	public string MultiLanguageItemName(){
		string SetName = string.Empty;
		// Korean uses the base column, Japanese the Jar-suffixed column, and every other system
		// language falls back to the Eng column.
		if (Application.systemLanguage == SystemLanguage.Korean) {
			SetName = DataManager.Instance.eData.Cannons[equipNum].itemName;
		} else if (Application.systemLanguage == SystemLanguage.Japanese) {
			SetName = DataManager.Instance.eData.Cannons[equipNum].itemNameJar;
		} else {
			SetName = DataManager.Instance.eData.Cannons[equipNum].itemNameEng;
		}
		return SetName;
	}
	
	/// <summary>
	/// Uses the same three-way language choice as the item name. Its Korean branch returns the same
	/// label Start compares against when setting item.quality.
	/// </summary>
	public string MultiLanguageQualityName(){
		string SetName = string.Empty;
		if (Application.systemLanguage == SystemLanguage.Korean) {
			SetName = DataManager.Instance.eData.Cannons[equipNum].quality;
		} else if (Application.systemLanguage == SystemLanguage.Japanese) {
			SetName = DataManager.Instance.eData.Cannons[equipNum].qualityJar;
		} else {
			SetName = DataManager.Instance.eData.Cannons[equipNum].qualityEng;
		}
		return SetName;
	}
	
	/// <summary>
	/// Same language rule as the name helpers, but it assigns into item directly; all five options
	/// always come from the same language set, so they never mix.
	/// </summary>
	public void MultiLanguageOptions(){
		if (Application.systemLanguage == SystemLanguage.Korean) {
			item.optionA = DataManager.Instance.eData.Cannons[equipNum].optionA;
			item.optionB = DataManager.Instance.eData.Cannons[equipNum].optionB;
			item.optionC = DataManager.Instance.eData.Cannons[equipNum].optionC;
			item.optionD = DataManager.Instance.eData.Cannons[equipNum].optionD;
			item.optionE = DataManager.Instance.eData.Cannons[equipNum].optionE;
		} else if (Application.systemLanguage == SystemLanguage.Japanese) {
			item.optionA = DataManager.Instance.eData.Cannons[equipNum].optionAJar;
			item.optionB = DataManager.Instance.eData.Cannons[equipNum].optionBJar;
			item.optionC = DataManager.Instance.eData.Cannons[equipNum].optionCJar;
			item.optionD = DataManager.Instance.eData.Cannons[equipNum].optionDJar;
			item.optionE = DataManager.Instance.eData.Cannons[equipNum].optionEJar;
		} else {
			item.optionA = DataManager.Instance.eData.Cannons[equipNum].optionAEng;
			item.optionB = DataManager.Instance.eData.Cannons[equipNum].optionBEng;
			item.optionC = DataManager.Instance.eData.Cannons[equipNum].optionCEng;
			item.optionD = DataManager.Instance.eData.Cannons[equipNum].optionDEng;
			item.optionE = DataManager.Instance.eData.Cannons[equipNum].optionEEng;
		}
	}
}
