/*
 * Keeps the player's global state in static members. These include save-backed properties for
 * currency, scores, settings and selections, the shared save-slot objects, and per-run relive
 * status. LoadActorList must run before most other members, because it loads the data tables and
 * creates the actor, pet, item, package and treasure save objects the rest index into. The
 * equipment methods swap cloth and hat prefabs on the UI role models held by UIManage and rebuild
 * its renderer lists. The remaining helpers compute bonuses from actor, pet and item data, find
 * maximum levels by probing for the next level, and charge coins or diamonds.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerData {
	public static bool isLoadStartAni = false;	
	public static bool isShowLogView = false;	
	
	/// <summary>
	/// Makes LoadActorList do its work once per run of the program; a second PetData.Init would
	/// otherwise add every pet row again.
	/// </summary>
	private static bool isLoadScene = false;
	/// <summary>
	/// Initialises the data tables and creates the shared save objects. On a first game it then
	/// grants two each of magnet, crazy and shield items and clears the persisted first-game flag,
	/// so the grant happens once per save.
	/// </summary>
	public static void LoadActorList () {
		if (false == isLoadScene) {
			ItemData.Init();
			ActorData.Init();			
			
			m_actorListInfo = new ActorSaveInfo();//actor save level info
			PetData.Init();			
			m_petListInfo = new PetSaveInfo();
			m_itemListInfo =  new ItemSaveInfo();//other Item save info
			m_packSaveInfo = new PackageSaveInfo();
			
			RangeData.Init();
			TaskData.Init();
			MissionManage.InitTask();
			
			MergeItemData.Init();//in game merge
			
			AchiveData.Init();
			AchiveManage.Init();
			
			m_treasureInfo = new TreasureSaveInfo();//room inside treasure
			TreasureData.Init();
			DropData.Init();
			
			DiamondData.Init();				//16 giftbag
			DayGiftData.Init();				//24 giftdaybag
			LuckItemData.Init();			//66 speical luck gift
			
			
			// m_isFistGameing reads 1 when its key has never been written, so a new save takes
			// this branch; setting it to 0 writes the key.
			if ( 1 == m_isFistGameing ) {//firstgame
				ItemData.AddItemToSaves(new ItemRecord(ItemType.Item_Type_Magnet, 2));
				ItemData.AddItemToSaves(new ItemRecord(ItemType.Item_Type_Crazy, 2));
				ItemData.AddItemToSaves(new ItemRecord(ItemType.Item_Type_Shield, 2));
				m_isFistGameing = 0;
			}
		
		}
		// Set on every call; once it is true, later calls skip all loading.
		isLoadScene = true;		
	}
	public static bool m_isBack = false;
	
	public static ActorType m_selectActor = ActorType.Actor_Type_Jojo;
	/*
	 * if qufu back used this else = m_curUseActor;
	 * */
	public static List<ActorRelive> m_useActorList = new List<ActorRelive>();
	/*
	 * Select Playing Role,can relive 
	 * */
	public static ActorType m_curUseActor = ActorType.Actor_Type_Jojo;
	/// <summary>
	/// Reset to 0 by SetSelectActor.
	/// </summary>
	public static int m_curDeathNum = 0;
	
	public static ActorSaveInfo m_actorListInfo;//Actor info
	
	public static PetSaveInfo m_petListInfo;//PetInfo

	public static ItemSaveInfo m_itemListInfo;//Item pickup saves

	private static GameType selectGame = GameType.Game_Type_None;

	public static PackageSaveInfo m_packSaveInfo;//items saves in storage

	public static int m_gameIndex = -1;
	public static int [] m_signupStatus = null;//all mini games signup,set in SignUpHandler

	public static TreasureSaveInfo m_treasureInfo;//room treadure info

	/// <summary>
	/// BuyEquip and IsBuyEquipEnough divide coin prices by this, with integer division, when an
	/// equipment purchase is paid in diamonds.
	/// </summary>
	public static int coinChangeDiamondRate = 250;

	/// <summary>
	/// Base model name for each actor index 0 to 3. It identifies the body mesh child of each role
	/// model and prefixes the cloth and hat prefab paths.
	/// </summary>
	public static string[] nudeModel = new string[]{"turntable_yojojo","turntable_noktok","turntable_lau_lau","turntable_deli"};
	/// <summary>
	/// Per actor: the default clothing child found by SetNodeTexture, shown when no cloth item is
	/// worn and hidden while one is.
	/// </summary>
	public static GameObject[] yifu = new GameObject[4];
	/// <summary>
	/// Per actor: the body texture captured the first time SetNodeTexture runs, restored by
	/// SetActorBodyModel when no cloth item is worn.
	/// </summary>
	public static Texture[] oldTex = new Texture[4];
	
	public static int id {
		get { return PlayerPrefs.GetInt ("id", 0); }
		set { PlayerPrefs.SetInt ("id", value); }
	}

	/// <summary>
	/// Reads 1 while unset, which LoadActorList treats as a first game.
	/// </summary>
	public static int m_isFistGameing {
		get { return EncDecData.GetInt("FirstGame", 1); }
		set { EncDecData.SetInt("FirstGame", value); }
	}

	public static int hsocre0 {//magic baobao best score
		get { return PlayerPrefs.GetInt ("hsocre0");}
		set { PlayerPrefs.SetInt ("hsocre0",value); }
	}
	/// <summary>
	/// Same pattern as hsocre0 for the next index; these four scores are plain PlayerPrefs ints,
	/// read as 0 when the key is missing.
	/// </summary>
	public static int hsocre1 {
		get { return PlayerPrefs.GetInt ("hsocre1");}
		set { PlayerPrefs.SetInt ("hsocre1",value); }
	}
	public static int hsocre2 {
		get { return PlayerPrefs.GetInt ("hsocre2");}
		set { PlayerPrefs.SetInt ("hsocre2",value); }
	}
	public static int hsocre3 {
		get { return PlayerPrefs.GetInt ("hsocre3");}
		set { PlayerPrefs.SetInt ("hsocre3",value); }
	}

	public static string mails {
		get { return PlayerPrefs.GetString ("mailj", string.Empty);}
		// The setter also calls PlayerPrefs.Save, writing preferences to disk immediately.
		set { PlayerPrefs.SetString ("mailj",value); PlayerPrefs.Save();}
	}
	public static int m_ranknum0{
		// Each rank value reads -1 until first written.
		get { return EncDecData.GetInt ("RankNum0", -1); }
		set { EncDecData.SetInt ("RankNum0",value); }
	}
	public static int m_ranknum1{
		get { return EncDecData.GetInt ("RankNum1", -1); }
		set { EncDecData.SetInt ("RankNum1",value); }
	}
	public static int m_ranknum2{
		get { return EncDecData.GetInt ("RankNum2", -1); }
		set { EncDecData.SetInt ("RankNum2",value); }
	}
	public static int m_ranknum3{
		get { return EncDecData.GetInt ("RankNum3", -1); }
		set { EncDecData.SetInt ("RankNum3",value); }
	}

	public static string name {
		get { return PlayerPrefs.GetString ("name",string.Empty); }
		set { PlayerPrefs.SetString ("name", value); }
	}

	public static int coins {//game coin
		// A new save starts with 1000 coins; like diamond, the value is stored encoded through
		// EncDecData.
		get { return EncDecData.GetInt ("coins", 1000); }
		set { EncDecData.SetInt ("coins", value); }
	}

	public static int diamond {//diamond by pay
		get { return EncDecData.GetInt ("diamond", 0); }
		set { EncDecData.SetInt ("diamond", value); }
	}
	
	public static int power {
		get { return EncDecData.GetInt ("power",0); }
		set { EncDecData.SetInt ("power",value); }
	}	

	public static int historyHigh {
		get { return EncDecData.GetInt ("historyHigh", 0); }
		set { EncDecData.SetInt ("historyHigh",value); }
	}
	
	/// <summary>
	/// Stored as 1 or 0; any non-zero value reads as on, and a missing key reads as on.
	/// newHandGuide and audio_on follow the same rule.
	/// </summary>
	public static bool music_on {
		get { 
			int flag = PlayerPrefs.GetInt ("music", 1);
			return flag==0?false:true; 
		}
		set { PlayerPrefs.SetInt ("music", value?1:0); }
	}

	public static float music_volumn {
		get { return PlayerPrefs.GetFloat ("music_volumn", 1.0f); }
		set { PlayerPrefs.SetFloat ("music_volumn", value); }
	}
	
	public static bool newHandGuide {
		get { 
			int flag = PlayerPrefs.GetInt ("newhandguide", 1);
			return flag==0?false:true; 
		}
		set { PlayerPrefs.SetInt ("newhandguide", value?1:0); }
	}
	
	public static bool audio_on {
		get { 
			int flag = PlayerPrefs.GetInt ("audio", 1);
			return flag==0?false:true; 
		}
		set { PlayerPrefs.SetInt ("audio", value?1:0); }
	}

	public static float audio_volumn {
		get { return PlayerPrefs.GetFloat ("audio_volumn", 1.0f); }
		set { PlayerPrefs.SetFloat ("audio_volumn", value); }
	}
	
	/// <summary>
	/// Written by SetSelectActor from the ActorType value; reads 0 when unset.
	/// </summary>
	public static int actor_index {
		get { return EncDecData.GetInt("SelectActorIndex", 0);}
		set	{ EncDecData.SetInt ("SelectActorIndex",value); }
	}

	public static int m_curUsePet{
		// Stores a PetType as an int; the default Pet_Type_None is what GetPetSaveData treats as
		// having no pet.
		get { return EncDecData.GetInt ("curPet", (int)PetType.Pet_Type_None); }
		set { EncDecData.SetInt ("curPet",value); }
	}

	public static int m_giftday {
		get { return EncDecData.GetInt ("GiftDay", 0); }
		set { EncDecData.SetInt ("GiftDay",value); }
	}	
	
	public static GameType m_selectGame {
		get {
			return selectGame;
		}
		set {
			selectGame = value;
		}
	}

	/// <summary>
	/// Linear search of m_signupStatus for the value Index; returns false while the array has not
	/// been set.
	/// </summary>
	public static bool GameIsSingUp(int Index){	
		if(null == m_signupStatus){
			return false;
		}
		for(int i = 0; i < m_signupStatus.Length; ++i){
			if(m_signupStatus[i] == Index){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Starts a run with actor at. It saves at as actor_index and rebuilds m_useActorList with one
	/// unused entry per actor 0 to 3, each copying the saved unlock flag. It also zeroes the death
	/// count. SetCurUseActor indexes this list by ActorType, so this call must come first.
	/// </summary>
	public static void SetSelectActor(ActorType at) {
		m_selectActor = at;
		//init relive status
		m_useActorList.Clear();
		actor_index = (int)at;
		for (int i = 0; i < 4; ++i){
			ActorRelive ar = new ActorRelive();
			ar.actorType = (ActorType)i;
			ar.isUsed = false;
			ar.isUnlock = m_actorListInfo[i].isUnlock;
			m_useActorList.Add(ar);
		}
		m_curDeathNum = 0;
	}

	public static ActorSaveData GetSelectActor() {
		return m_actorListInfo[(int)m_selectActor];
	}

	/// <summary>
	/// Fills the oldTex and yifu caches for one role model, each only while its slot is still null.
	/// Later calls therefore keep the first captured texture even after SetActorBodyModel replaces
	/// it. The body child is the one named nudeModel[index] or "objmodelB002"; the cloth node is
	/// any child whose name contains "yifu". Neither loop stops at a match, so the last matching
	/// child wins.
	/// </summary>
	public static void SetNodeTexture(int index) {
		GameObject gb = UIManage.instance.m_roleModel[index];
		
		if (oldTex[index] == null) {
			for (int i=0; i < gb.transform.childCount; i++) {
				if (gb.transform.GetChild(i).name.Equals(nudeModel[index])||gb.transform.GetChild(i).name.Equals("objmodelB002")){
					SkinnedMeshRenderer srd = gb.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();
					oldTex[index] = srd.material.mainTexture;
				}
			}
		}

		if (yifu[index] == null) {
			for (int i=0; i < gb.transform.childCount; i++) {
				if (gb.transform.GetChild(i).name.Contains("yifu")){
					yifu[index] = gb.transform.GetChild(i).gameObject;
				}
			}
		}
	}

	/// <summary>
	/// Removes any previous cloth instance and shows the default yifu node. For ids above 99 it
	/// instantiates the cloth prefab under the role model with the model's animator controller,
	/// hides yifu and takes the texture from ModelTex. The body mesh then gets that texture, or the
	/// cached oldTex otherwise, so SetNodeTexture must have run for this index.
	/// </summary>
	public static void SetActorBodyModel(int index, int clothsID)//-1 can't change,else can,id>99 item,other is in outspeak
	{
		GameObject nude_cloth = null;
		GameObject gb = UIManage.instance.m_roleModel[index];
		GameObject anim_obj = null;
		Texture nudeTex = oldTex[index];
		
		Animator[] animators = gb.GetComponentsInChildren<Animator>();
		// With no animators at all, nothing is changed.
		if (animators.Length <= 0) {
			return;
		}

		for(int i = 0;i < animators.Length;i++)
		{
			// The first animator whose name contains "02" is removed as the cloth from an earlier
			// call. Unity destroys the object only at the end of the frame, so detaching it first
			// keeps it out of the GetComponentsInChildren calls below.
			if (animators[i].name.Contains("02")) {
				animators[i].gameObject.transform.parent = null;
				GameObject.DestroyObject(animators[i].gameObject);
				break;
			}
		}

		if (null != yifu[index]) {
			yifu[index].SetActive(true);
		}

		if (clothsID > 99) {
			ItemInfo ii = ItemData.GetItemInfoByID(clothsID);			
			// The path is the base model name plus the item's m_model; for example, index 1 gives
			// a path starting "Prefabs/cloths/turntable_noktok_".
			string path = "Prefabs/cloths/"+PlayerData.nudeModel[index]+"_"+ii.m_model;	
			nude_cloth = Resources.Load(path) as GameObject;
			// A missing prefab returns here, after the old cloth was removed and yifu re-shown,
			// and before the texture, animator and renderer steps below.
			if (null == nude_cloth) {
				return;
			}
			anim_obj = GameObject.Instantiate (nude_cloth,new Vector3(0f,0f,0f),Quaternion.identity) as GameObject;
			anim_obj.transform.parent = gb.transform;
			anim_obj.transform.localPosition = new Vector3(0f,0f,0f);
			anim_obj.name = nude_cloth.name;
			// Sharing the role model's controller lets the cloth play the same states as the body,
			// and the Idle restart below keeps them in step.
			anim_obj.GetComponent<Animator>().runtimeAnimatorController = gb.GetComponent<Animator>().runtimeAnimatorController;
			
			if (null != yifu[index]) {
				yifu[index].SetActive(false);
			}
			nudeTex = anim_obj.GetComponent<ModelTex>().modelTexture;
		}
		
		for (int i=0; i < gb.transform.childCount; i++) {
			if (gb.transform.GetChild(i).name.Equals(nudeModel[index])||gb.transform.GetChild(i).name.Equals("objmodelB002")){
				SkinnedMeshRenderer srd = gb.transform.GetChild(i).GetComponent<SkinnedMeshRenderer>();
				srd.material.mainTexture = nudeTex;
				break;
			}
		}
		
		if (anim_obj != null) {
			// Copies the speed of the first animator found at the start of the call, so the new
			// cloth animates at the model's rate.
			anim_obj.GetComponent<Animator>().speed = animators[0].speed;
		}
		
		animators = gb.GetComponentsInChildren<Animator>();
		for(int i = 0;i < animators.Length;i++)
		{
			// Restarting every animator at time 0 realigns the body with the newly added piece.
			animators[i].Play("Idle", 0, 0f);
		}
		
		// Rebuilds UIManage's renderer list for this actor from the current children. It copies
		// the first renderer's alpha onto all of them, so a newly added piece matches the model's
		// current fade.
		UIManage.instance.m_renderList[index] = null;
		SkinnedMeshRenderer[] renderers = gb.GetComponentsInChildren<SkinnedMeshRenderer>();
		UIManage.instance.m_renderList[index] = new SkinnedMeshRenderer[renderers.Length];
		for (int i=0; i<UIManage.instance.m_renderList[index].Length; i++) {
			UIManage.instance.m_renderList[index][i]=renderers[i];		
			Color color = renderers[i].material.color;
			color.a = renderers[0].material.color.a;
			renderers[i].material.color = color;
		}

		UIManage.instance.ResetAnimator();
	}
	
	/// <summary>
	/// Same flow as SetActorBodyModel, but for hats. It removes the first animator whose name
	/// contains "01", and for ids above 99 loads "Prefabs/hat/" plus the base name and the item's
	/// m_model. It does not touch any texture or the yifu node, and it restarts Idle before copying
	/// the animator speed.
	/// </summary>
	public static void SetActorHatModel(int index, int hatID)//-1 can't change,else can,id>99 item,other is in outspeak
	{
		GameObject gb = UIManage.instance.m_roleModel[index];
		GameObject anim_obj = null;		
		
		Animator[] animators = gb.GetComponentsInChildren<Animator>();
		if (animators.Length <= 0) {
			return;
		}

		for(int i = 0;i < animators.Length;i++)
		{
			if (animators[i].name.Contains("01")) {
				animators[i].gameObject.transform.parent = null;
				GameObject.DestroyObject(animators[i].gameObject);
				break;
			}
		}

		if (hatID > 99) {
			ItemInfo ii = ItemData.GetItemInfoByID(hatID);			
			string path = "Prefabs/hat/"+PlayerData.nudeModel[index]+"_"+ii.m_model;	
			GameObject nude_hat = Resources.Load(path) as GameObject;
			if (null == nude_hat) {
				return;
			}
			anim_obj = GameObject.Instantiate (nude_hat,new Vector3(0f,0f,0f),Quaternion.identity) as GameObject;
			anim_obj.transform.parent = gb.transform;
			anim_obj.transform.localPosition = new Vector3(0f,0f,0f);
			anim_obj.name = nude_hat.name;
			anim_obj.GetComponent<Animator>().runtimeAnimatorController = gb.GetComponent<Animator>().runtimeAnimatorController;
		}
		
		animators = gb.GetComponentsInChildren<Animator>();
		for(int i = 0;i < animators.Length;i++)
		{
			animators[i].Play("Idle", 0, 0f);
		}
		if (anim_obj != null) {
			anim_obj.GetComponent<Animator>().speed = animators[0].speed;
		}
		
		UIManage.instance.m_renderList[index] = null;
		SkinnedMeshRenderer[] renderers = gb.GetComponentsInChildren<SkinnedMeshRenderer>();
		UIManage.instance.m_renderList[index] = new SkinnedMeshRenderer[renderers.Length];
		for (int i=0; i<UIManage.instance.m_renderList[index].Length; i++) {
			UIManage.instance.m_renderList[index][i]=renderers[i];		
			Color color = renderers[i].material.color;
			color.a = renderers[0].material.color.a;
			renderers[i].material.color = color;
		}
		UIManage.instance.ResetAnimator();
	}	

	/// <summary>
	/// Looks up the selected actor's attribute row for its saved level; returns null when ActorData
	/// has no row for that level.
	/// </summary>
	public static ActorAttribute GetCurActorInfo() {
		ActorSaveData ac = m_actorListInfo[(int)m_selectActor];
		if (ac != null) {
			return ActorData.GetAttributeByTypeAndLv (m_selectActor, ac.level);
		}
		return null;
	}
	
	public static ActorAttribute GetActorInfoByType(ActorType at) {
		ActorSaveData ac = m_actorListInfo[(int)at];
		if (ac != null) {
			return ActorData.GetAttributeByTypeAndLv(at, ac.level);
		}
		return null;
	}
	
	public static bool IsActorTopLevel () {
		return IsActorTopLevelByType(m_selectActor);
	}
	
	/// <summary>
	/// An actor is at top level when ActorData has no attribute row for its saved level plus one;
	/// for example, rows for levels 1 to 5 and a saved level of 5 give true.
	/// </summary>
	public static bool IsActorTopLevelByType(ActorType at) {
		ActorSaveData ac = m_actorListInfo[(int)at];
		int lv = ac.level;
		lv += 1;
		ActorAttribute userActor = ActorData.GetAttributeByTypeAndLv (at, lv);
		if (userActor != null) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// This overload tests lv itself rather than lv + 1, so callers pass the level just above the
	/// one being checked.
	/// </summary>
	public static bool IsActorTopLevelByType(ActorType at, int lv) {
		ActorSaveData ac = m_actorListInfo[(int)at];
		ActorAttribute userActor = ActorData.GetAttributeByTypeAndLv (at, lv);
		if (userActor != null) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Probes levels 1, 2, 3 and upward until a lookup fails, then returns the last level found.
	/// With rows for levels 1 to 5 it stops at 6 and returns 5; with no level 1 it returns 0. A gap
	/// in the levels ends the count early.
	/// </summary>
	public static int GetActorFullLv(ActorType at)
	{
		ActorAttribute userActor = null;
		int lv = 0;
		do {
			lv += 1;
			userActor = ActorData.GetAttributeByTypeAndLv (at, lv);			
		} while(userActor!=null);
	
		return lv-1;
	}
	
	/// <summary>
	/// Each setter here reads the slot, changes one field and assigns it back, because only the
	/// ActorSaveInfo setter writes to storage.
	/// </summary>
	public static void SetActorLevel(ActorType at, int level) {
		ActorSaveData ac = PlayerData.m_actorListInfo[(int)at];
		ac.level = level;
		m_actorListInfo[(int)at] = ac;
	}
	
	public static void SetActorIsUnlock(ActorType at, bool isUnlock) {
		ActorSaveData ac = PlayerData.m_actorListInfo[(int)at];
		ac.isUnlock = isUnlock;
		m_actorListInfo[(int)at] = ac;
	}
	
	public static void SetActorHat(ActorType at, int hat) {
		ActorSaveData ac = PlayerData.m_actorListInfo[(int)at];
		ac.hat = hat;
		m_actorListInfo[(int)at] = ac;
		// The try-on id is set after the assignment and is not stored; it only aligns the preview
		// with the newly equipped hat.
		m_actorListInfo[(int)at].tryOnHat = hat;
	}

	public static void SetActorCloth(ActorType at, int cloth) {
		ActorSaveData ac = PlayerData.m_actorListInfo[(int)at];
		ac.cloth = cloth;
		m_actorListInfo[(int)at] = ac;
		m_actorListInfo[(int)at].tryOnCloth = cloth;
	}	

	public static void SetActorOrnament(ActorType at, int ornament) {
		ActorSaveData ac = PlayerData.m_actorListInfo[(int)at];
		ac.ornament = ornament;
		m_actorListInfo[(int)at] = ac;
		m_actorListInfo[(int)at].tryOnOrnament = ornament;
	}

	/// <summary>
	/// Marks actor at as used and available in this run's relive list, which SetSelectActor must
	/// already have built.
	/// </summary>
	public static void SetCurUseActor(ActorType at) {
		m_curUseActor = at;
		m_useActorList[(int)at].isUsed = true;
		m_useActorList[(int)at].isUnlock = true;
	}
	
	public static ActorSaveData GetCurUseActorData()
	{
		ActorSaveData userActor = PlayerData.m_actorListInfo[(int)m_curUseActor];
		return userActor;		
	}

	public static ActorType GetCurUseActor()
	{
		return m_curUseActor;		
	}
	
	/// <summary>
	/// True whenever the relive list has any entries; it does not check isUsed or isUnlock.
	/// </summary>
	public static bool IsCanRelive() {
		if (m_useActorList.Count > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the percentage bonus from one equipped item: the hat if its id is above 99,
	/// otherwise the cloth, otherwise the ornament. Each of that item's two properties adds score ×
	/// value × 0.01 when it is the score type (isScore) or the coin type; for example, score 1000
	/// with a property value of 10 gives 100. An unknown item, or no id above 99, gives 0.
	/// </summary>
	public static float GetActorEquipAdd(ActorType at, float score, bool isScore = true){
		ActorSaveData ac = PlayerData.m_actorListInfo[(int)at];
		ItemInfo iteminfo = null;
		float scoreAdd = 0f;
		float coinAdd = 0f;
		if(ac.hat > 99){
			iteminfo = ItemData.GetItemInfoByID(ac.hat);
			if(null != iteminfo){
				if(isScore){
					if(iteminfo.m_propery1 == PropertyType.Property_Type_ScorePer){
						scoreAdd += score*iteminfo.m_properyValue1*0.01f;
					}
					if(iteminfo.m_propery2 == PropertyType.Property_Type_ScorePer){
						scoreAdd += score*iteminfo.m_properyValue2*0.01f;
					}
				}else{
					if(iteminfo.m_propery1 == PropertyType.Property_Type_CoinPer){
						coinAdd += score*iteminfo.m_properyValue1*0.01f;
					}
					if(iteminfo.m_propery2 == PropertyType.Property_Type_CoinPer){
						coinAdd += score*iteminfo.m_properyValue2*0.01f;
					}
				}
			}
		}else if(ac.cloth > 99){
			iteminfo = ItemData.GetItemInfoByID(ac.cloth);
			if(null != iteminfo){
				if(isScore){
					if(iteminfo.m_propery1 == PropertyType.Property_Type_ScorePer){
						scoreAdd += score*iteminfo.m_properyValue1*0.01f;
					}
					if(iteminfo.m_propery2 == PropertyType.Property_Type_ScorePer){
						scoreAdd += score*iteminfo.m_properyValue2*0.01f;
					}
				}else{
					if(iteminfo.m_propery1 == PropertyType.Property_Type_CoinPer){
						coinAdd += score*iteminfo.m_properyValue1*0.01f;
					}
					if(iteminfo.m_propery2 == PropertyType.Property_Type_CoinPer){
						coinAdd += score*iteminfo.m_properyValue2*0.01f;
					}
				}
			}
		}else if(ac.ornament > 99){
			iteminfo = ItemData.GetItemInfoByID(ac.ornament);
			if(null != iteminfo){
				if(isScore){
					if(iteminfo.m_propery1 == PropertyType.Property_Type_ScorePer){
						scoreAdd += score*iteminfo.m_properyValue1*0.01f;
					}
					if(iteminfo.m_propery2 == PropertyType.Property_Type_ScorePer){
						scoreAdd += score*iteminfo.m_properyValue2*0.01f;
					}
				}else{
					if(iteminfo.m_propery1 == PropertyType.Property_Type_CoinPer){
						coinAdd += score*iteminfo.m_properyValue1*0.01f;
					}
					if(iteminfo.m_propery2 == PropertyType.Property_Type_CoinPer){
						coinAdd += score*iteminfo.m_properyValue2*0.01f;
					}
				}
			}
		}
		if(isScore){
			return scoreAdd;
		}else{
			return coinAdd;
		}
	}

	/// <summary>
	/// For example, m_scoreAdd 20 with score 500 gives 100; an actor with no attribute row for its
	/// saved level gives 0.
	/// </summary>
	public static float GetActorSocreAdd(ActorType at, float score, bool isScore = true){
		ActorAttribute aa = GetActorInfoByType(at);
		if(null != aa){
			if(isScore){
				//score Add = m_scoreAdd x score x 0.01
				float addValue =  aa.m_scoreAdd*score*0.01f;
				Debug.Log(string.Format("【Score】Actor Score Add:Actor_{0},caculate (m_scoreAdd[{1}] x Score[{2}] x 0.01 = Socre Add[{3}]) ,(int)Score Add {4}",at,aa.m_scoreAdd,score,addValue,(int)addValue));
				return addValue;
			}else{
				//coin Add = m_coinAdd x coin x 0.01
				float addValue =  aa.m_coinAdd*score*0.01f;
				Debug.Log(string.Format("【Coin】Actor Coin Add:Actor_{0},caculate (m_coinAdd[{1}] x Coin[{2}] x 0.01 = Coin Add[{3}]),(int)Coin Add {4}",at,aa.m_coinAdd,score,addValue,(int)addValue));
				return addValue;
			}
		}
		return 0f;
	}
	
	/// <summary>
	/// Finds the current pet's table row from its saved type and level and returns score ×
	/// percentage × 0.01; for example, score 1000 and m_scoreAdd 15 give 150. No current pet, or no
	/// matching row, gives 0.
	/// </summary>
	public static float GetPetScoreAdd(float score, bool isScore = true)
	{		
		PetType pt = GetCurUsePet();
		PetSaveData petSave = GetPetSaveData(pt);		
		if(petSave == null){
			return 0f;
		}
		PetInfo petInfo = PetData.GetPetInfoByTypeAndLv(petSave.petType, petSave.level);
		if (petInfo != null) {
			if (isScore) {
				return score * petInfo.m_scoreAdd * 0.01f;
			} else {
				return score * petInfo.m_coinAdd * 0.01f;
			}
		} else {
			return 0f;
		}
	}
	
	/// <summary>
	/// True only for Jojo and Tutu.
	/// </summary>
	public static bool GetActorSex(ActorType at)
	{
		if (at == ActorType.Actor_Type_Jojo || at == ActorType.Actor_Type_Tutu) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Same rule as IsActorTopLevelByType, probing the pet table for the saved level plus one.
	/// </summary>
	public static bool IsPetTopLevelByType(PetType pt){
		PetSaveData petSave = m_petListInfo[(int)pt];
		int lv = petSave.level;
		lv += 1;
		PetInfo userPet = PetData.GetPetInfoByTypeAndLv(pt, lv);
		if (userPet != null) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Same probing as GetActorFullLv, over the pet table.
	/// </summary>
	public static int GetPetFullLv(PetType pt)
	{
		PetInfo userPet = null;
		int lv = 0;
		do {
			lv += 1;
			userPet = PetData.GetPetInfoByTypeAndLv(pt, lv);			
		} while(userPet!=null);
	
		return lv-1;
	}

	/// <summary>
	/// Returns the save slot of the pet currently in use, as given by GetCurUsePet. It returns null
	/// when that value is Pet_Type_None or beyond, or below Pet_Type_MaCook, which covers the unset
	/// default.
	/// </summary>
	public static PetSaveData GetPetSaveData(PetType pt){
		PetType usePt = GetCurUsePet();
		if(usePt >= PetType.Pet_Type_None || usePt < PetType.Pet_Type_MaCook){
			return null;
		}
		return PlayerData.m_petListInfo[(int)usePt];
	}

	/// <summary>
	/// Read-modify-assign, as for actors, so the PetSaveInfo setter stores the change.
	/// </summary>
	public static void SetPetIsUnlock(PetType pt, bool isUnlock) {
		PetSaveData petSave = PlayerData.m_petListInfo[(int)pt];
		petSave.isUnlock = isUnlock;
		PlayerData.m_petListInfo[(int)pt] = petSave;
	}
	
	public static void SetPetLevel(PetType pt, int level) {
		PetSaveData petSave = PlayerData.m_petListInfo[(int)pt];
		petSave.level = level;
		PlayerData.m_petListInfo[(int)pt] = petSave;
	}
	public static void SetCurUsePet(PetType pt)
	{
		PlayerData.m_curUsePet = (int)pt;
	}
	
	public static PetType GetCurUsePet()
	{
		return (PetType)PlayerData.m_curUsePet;
	}
	
	/// <summary>
	/// Same next-level probe as for actors, using the item table and the saved item level.
	/// </summary>
	public static bool IsItemTopLevelByType(ItemType it){
		ItemSaveData itemSave = PlayerData.m_itemListInfo[(int)it];
		int lv = itemSave.level;
		lv += 1;
		ItemInfo item = ItemData.GetItemInfoByTypeAndLv(it, lv);
		if (item != null) {
			return false;
		}
		return true;
	}
	
	public static int GetItemFullLv(ItemType it)
	{
		ItemInfo item = null;
		int lv = 0;
		do {
			lv += 1;
			item = ItemData.GetItemInfoByTypeAndLv(it, lv);			
		} while(item != null);
	
		return lv-1;
	}
	
	public static void SetItemLevel(ItemType it, int level)
	{
		ItemSaveData itemSave = PlayerData.m_itemListInfo[(int)it];
		itemSave.level = level;
		m_itemListInfo[(int)it] = itemSave;
	}
	
	public static void SetItemNum(ItemType it, int num)
	{
		ItemSaveData itemSave = PlayerData.m_itemListInfo[(int)it];
		itemSave.num = num;
		m_itemListInfo[(int)it] = itemSave;
	}

	/// <summary>
	/// Resolves the id to its item type first; the id must exist in the item table, because its
	/// info is used without a null check.
	/// </summary>
	public static void AddItemNumByID(int id, int num){
		AddItemNum(ItemData.GetItemInfoByID(id).m_type,num);
	}
	/// <summary>
	/// Adds num to the stored count; a negative num subtracts, and no lower bound is checked here.
	/// </summary>
	public static void AddItemNum(ItemType it, int num)
	{
		ItemSaveData itemSave = PlayerData.m_itemListInfo[(int)it];
		itemSave.num += num;
		m_itemListInfo[(int)it] = itemSave;
	}
	
	public static int GetItemNum(ItemType it)
	{
		ItemSaveData itemSave = PlayerData.m_itemListInfo[(int)it];
		return itemSave.num;
	}

	/// <summary>
	/// Sets the count for itemID in the package of type it, creating the entry when GetPackItem
	/// finds none, then assigns the package back to m_packSaveInfo.
	/// </summary>
	public static void SetPackItem(ItemType it, int itemID, int itemNum){
		PackageSaveData packSave = m_packSaveInfo[it];
		PackageItem packItem = GetPackItem(it, itemID);
		if (null == packItem) {
			packItem = new PackageItem();
			packItem.itemID = itemID;
			packSave.packItem.Add(packItem);
		}
		packItem.itemNum = itemNum;
		m_packSaveInfo[it] = packSave;
	}

	/// <summary>
	/// Linear search of the package by item id; returns null if the id is absent.
	/// </summary>
	public static PackageItem GetPackItem(ItemType it, int itemID){
		PackageSaveData packSave = m_packSaveInfo[it];
		for (int i = 0; i < packSave.packItem.Count; ++i){
			if (packSave.packItem[i].itemID == itemID) {
				return packSave.packItem[i];
			} 
		}
		return null;
	}

	/// <summary>
	/// Deducts cost from coins or diamonds only when the balance covers it, and returns whether it
	/// did. Any other cost type, such as RMB, returns false with no change.
	/// </summary>
	public static bool TakeCost(CostType type, int cost)
	{
		if (type == CostType.Cost_Type_Coins) {
			if (coins >= cost) {
				coins -= cost;
				return true;
			}
		} else if (type == CostType.Cost_Type_Diamond) {
			if (diamond >= cost) {
				diamond -= cost;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same balance test as TakeCost, without deducting.
	/// </summary>
	public static bool IsCostEnough(CostType type, int cost){
		if (type == CostType.Cost_Type_Coins) {
			if (coins >= cost) {
				return true;
			}
		} else if (type == CostType.Cost_Type_Diamond) {
			if (diamond >= cost) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Charges the equipment's buy price and returns its ItemInfo, or null if the id is unknown or
	/// the charge fails. When isUseDiamond is set and the price is in coins, the price is divided
	/// by coinChangeDiamondRate and charged as diamonds. With integer division, 1000 coins become 4
	/// diamonds and any price under 250 becomes 0.
	/// </summary>
	public static ItemInfo BuyEquip(int equipID, bool isUseDiamond = false){
		CostType ct = CostType.Cost_Type_Coins;
		ItemInfo lvUpInfo = ItemData.GetItemInfoByID(equipID);
		int buyCost = 0;	
		if(null != lvUpInfo){		
			buyCost = lvUpInfo.m_buyCost;
			ct = lvUpInfo.m_buyType;
			if(isUseDiamond && ct == CostType.Cost_Type_Coins){
				buyCost/=coinChangeDiamondRate;
				ct = CostType.Cost_Type_Diamond;
			}			
			bool isTakeSucc = PlayerData.TakeCost (ct, buyCost);
			if(!isTakeSucc){
				lvUpInfo = null;
			}
		}else{
			string infoLog = string.Format("item table not find id:{0}",equipID);
			Debug.LogWarning(infoLog);
		}
		return lvUpInfo;
	}
	
	/// <summary>
	/// Uses the same price conversion as BuyEquip but only checks the balance, so both agree on
	/// whether a purchase can go through.
	/// </summary>
	public static bool IsBuyEquipEnough(int equipID, bool isUseDiamond = false){
		int buyCost = 0;
		bool isEnough = false;
		CostType ct = CostType.Cost_Type_Coins;
		ItemInfo lvUpInfo = ItemData.GetItemInfoByID(equipID);
		if(null != lvUpInfo){
			ct = lvUpInfo.m_buyType;
			buyCost = lvUpInfo.m_buyCost;			
			if(isUseDiamond && ct == CostType.Cost_Type_Coins){
				buyCost/=coinChangeDiamondRate;
				ct = CostType.Cost_Type_Diamond;
			}
			isEnough = PlayerData.IsCostEnough (ct, buyCost);
		}else{
			string infoLog = string.Format("item table not find id:{0}",equipID);
			Debug.LogWarning(infoLog);
		}
		return isEnough;
	}

	public static string m_loginGiftTime {
		get { return PlayerPrefs.GetString ("LoginGiftTime", string.Empty); }
		set { PlayerPrefs.SetString ("LoginGiftTime",value); }
	}	

	/// <summary>
	/// Returns true once per calendar day: the first call stores today's date text and returns
	/// true, and later calls that day return false. The stored text comes from
	/// DateTime.Today.ToString(), whose format depends on the current culture.
	/// </summary>
	public static bool IsLoginGiftShow(){
		if(m_loginGiftTime.Equals(System.DateTime.Today.ToString())){
			return false;
		}
		m_loginGiftTime = System.DateTime.Today.ToString();
		return true;
	}

	/// <summary>
	/// Sprite name for each cost type; any other type gives an empty string.
	/// </summary>
	public static string GetCostIcon(CostType ct){
		if(ct == CostType.Cost_Type_Coins){
			return "icon_gold";
		}else if(ct == CostType.Cost_Type_Diamond){
			return "icon_diamond";
		}else if(ct == CostType.Cost_Type_RMB){
			return "icon_money";
		}
		return string.Empty;
	}

	private static int[] rmbcode = new int[]{8,10,10,20,2,5,8,10,15,30,29};
	/// <summary>
	/// Bounds-checked lookup into rmbcode; codes outside 0 to 10 return 0, and code 3, for example,
	/// returns 20.
	/// </summary>
	public static int GetRMBFromCode(int code){
		if(code < 0 || code >= rmbcode.Length){
			return 0;
		}
		return rmbcode[code];
	}

}
