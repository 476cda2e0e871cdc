/*
 * Debug-only Unity component that lets a tester drive battles from inspector toggles. Each frame,
 * Update checks its boolean flags, clears each one, and carries out the matching action: add a
 * hero, change the time scale, save or replay a match, or start the next fight. _NextFight fills
 * the opponent lists, either randomly through RandomHero or from book turns through
 * _BuildTurnEnemy. It then turns every HeroDynamicData into HeroData with its bonus stats and
 * equipment, and opens DotaModule with the resulting MutualDotaData. Fight count, turn position,
 * opponent lists and saved bytes live in fields and carry over from one fight to the next.
 */
using Basic.Managers;
using Basic.Resources;

using Config;

using PureMVC.Patterns;

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

using Time = UnityEngine.Time;

public class DotaControl : MonoBehaviour
{
	/// <summary>
	/// Assigned only in Awake of a debug build; in other builds it stays null. _NextFight reads
	/// heros_1_mp through it.
	/// </summary>
	private static DotaControl _control;
	public static DotaControl control
	{
		get
		{
			return _control;
		}
	}
	
	/// <summary>
	/// Fetched from the PureMVC facade on every access; the as-cast yields null when the registered
	/// object is missing or of another type, which Update checks for only in the auto-mode branch.
	/// </summary>
	private DotaProxy proxy
	{
		get
		{
			return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		}
	}
	
	private DotaMediator mediator
	{
		get
		{
			return Facade.Instance.RetrieveMediator(DotaMediator.NAME) as DotaMediator;
		}
	}
	
	public DotaRandomHeroData dotaRandomHeroData;
	/// <summary>
	/// Passed to GetRandomHeroDate in RandomHero; accStep adds 5 and decStep subtracts 5, so the
	/// decStep toggle never takes it below 5.
	/// </summary>
	public int step = 5;
	public List<HeroDynamicData> myHeroes;
	
	/// <summary>
	/// Read by index alongside myHeroes, both when saving the tutorial match and in _NextFight, so
	/// it needs at least one entry per hero in myHeroes whenever it is used.
	/// </summary>
	public List<int> heros_1_mp;
	public List<int> randomHeroesId;
	public List<HeroDynamicData> oppHeroes_1;
	public List<HeroDynamicData> oppHeroes_2;
	public List<HeroDynamicData> oppHeroes_3;
	/// <summary>
	/// The bool fields below act as inspector buttons: Update sets each back to false after acting
	/// on it, so one tick triggers one action.
	/// </summary>
	public bool startWithRandom = false;
	public DotaType dotaType = DotaType.Toturial;
	public GameObject hero;
	public bool addToMyTeam;
	public Position position;
	public bool addHeroToBattle;
	public bool isAuto;
	public bool apply;
	public bool accSpeed;
	public bool decSpeed;
	public bool saveDota;
	public bool replayDota;
	public bool accStep;
	public bool decStep;
	public bool resetRandomDota;

	public string ___________________________________ = "_________________分割线_________________";
	public string __________________________________ = "_________________分割线_________________";
	public string _________________________________ = "_________________分割线_________________";

	public Hero lookupHero;
	public HeroState lookupHeroState;
	public string animationName;
	public float animationSpreed;
	public Color color = Color.white;
	public int setLookupHeroHealth = -1;
	public int setLookupHeroEnergy = -1;

	public string ________________________________ = "_________________分割线__________________";
	public string _______________________________ = "_________________关卡测试__________________";

	public int fightNum = 0;

	public bool buildForToturial = false;

	public bool isTurnsTest = false;
	public bool isRandomHeroes = false;
	public List<HeroDynamicData> allRandomHeroes = new List<HeroDynamicData>();
	/// <summary>
	/// -1 marks randomArray as not yet built; afterwards it is the exclusive upper bound of the
	/// pick range in _BuildMyTurnHeroes.
	/// </summary>
	private int randomRange = -1;
	private int[] randomArray;
	public TurnTestType turnTestType = TurnTestType.All;
	public List<int> turnList;
	/// <summary>
	/// Position in the turn sequence, shared by _BuildTurnEnemy and BuildCircularTestEnemy and kept
	/// across fights.
	/// </summary>
	private int turnIndex = 0;
	public bool doNextTurn;
	
	public int current_turn_id;

	public string ______________________________ = "_________________回放测试__________________";

	/// <summary>
	/// Alternates the circular test between replaying the fight just played (true) and starting a
	/// new one (false).
	/// </summary>
	private bool doReplay = true;
	public bool isCircularTest;

	public bool doNextOrder;
	/// <summary>
	/// Bytes written by the save toggle or the circular test, then read by _Replay.
	/// </summary>
	private byte[] _saveData;
	
	public class ReplayData
	{
		public byte[] vedio;
	}

	public enum Position
	{
		Pos_0 = 0, 
		Pos_1 = 1, 
		Pos_2 = 2, 
		Pos_3 = 3, 
		Pos_4 = 4
	}

	public enum TurnTestType
	{
		All, Some, StartFrom
	}
	
	private void Awake()
	{
		// In the simulator the fight counter resumes from today's entries in the fight log before
		// the book data is set up.
		if (GameConfig.ISSIMULATOR)
		 {
			fightNum = _GetTodayFightTestNum();
			BookManager.instance.InitWhenSimulator();
		}

		// Only debug builds keep this object across scene loads; elsewhere it removes itself, so
		// control stays null.
		if (UnityEngine.Debug.isDebugBuild)
		{
			_control = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
		}	
	}
	
	void Update()
	{
		if (addHeroToBattle)
		{
			addHeroToBattle = false;

			if (hero != null)
			{
				if (addToMyTeam)
				{
					HeroDynamicData heroDynamicData = new HeroDynamicData();
					heroDynamicData.ownerID = PlayerManager.me.playerId;
					// The hero prefab's name must be a numeric template id, otherwise int.Parse
					// throws.
					heroDynamicData.tplID = int.Parse(hero.name);
						
					HeroData heroData = HeroManager.instance.GetHeroDataClone(heroDynamicData.tplID);
					heroData.dynamicData = heroDynamicData;
					proxy.myHeroes.Add(heroData);
					
					GameObject go = Pool.Get(hero.name, "HERO");
					// Only heroes added to my team get a pooled scene object, placed at the spawn
					// point whose index is the Position value (0 to 4); opponents are only added
					// to the proxy data.
					go.transform.position = mediator.scene.myPositions[(int) position].position;
				}
				else
				{
					HeroDynamicData heroDynamicData = new HeroDynamicData();
					heroDynamicData.ownerID = 0;
					heroDynamicData.tplID = int.Parse(hero.name);
						
					HeroData heroData = HeroManager.instance.GetHeroDataClone(heroDynamicData.tplID);
					heroData.dynamicData = heroDynamicData;
					proxy.currentOppHeroes.Add(heroData);
				}
			}
		}
		
		if (apply)
		{		
			proxy.isAuto = isAuto;
			apply = false;
		}
		
		if (accSpeed)
		{
			// Repeated doubling compounds: 1 becomes 2, then 4; decSpeed halves it the same way.
			Time.timeScale = Time.timeScale * 2;
			accSpeed = false;
		}
		
		if (decSpeed)
		{
			Time.timeScale = Time.timeScale * 0.5f;
			decSpeed = false;
		}
		
		if (saveDota)
		{
			// Builds a tutorial record from the running match, overriding names, background, type
			// 99 and each hero's mp, where heros_1_mp[i] pairs with myHeroes[i]. The record is
			// serialized into a byte buffer whose position is rewound to 0 before ToByteArray.
			if (buildForToturial)
			{
				MatchData md = MatchManager.instance.match.GetMatchData();
				md.atkerName = "team1";
				md.dfserName = "team2";
				md.bgs = new string[] {"3001"};
				md.type = 99;
				md.other = new MatchHeroOther[myHeroes.Count];
				for (int i = 0; i < myHeroes.Count; i++)
				{
					md.other[i] = new MatchHeroOther { mp = heros_1_mp[i], id = myHeroes[i].id };
				}
				
				var buffer = new Basic.Net.Sockets.ByteBuffer();
				Basic.Net.Protocol.PackageConverter.ObjectToPackage(new MatchData[] { md }, buffer);
				buffer.position = 0;
				_saveData = buffer.ToByteArray();
			}
			else
			{
				_saveData = proxy.BuildDotaSaveData();
			}

			// _Replay later reads the same file name back when the circular test is off.
			string path = Application.dataPath + "/Resources/OTHER/learn_fight_toturial.txt";
 			Log.Debug("Save Data path " + path);
 			TextUtil.Write(path, _saveData);
 			Log.Debug(_saveData.Length);
			
			saveDota = false;
		}
		
		if (replayDota)
		{
			replayDota = false;
			
			// StopCoroutine by name ends a replay already running before a new one starts, so only
			// one _Replay is active at a time.
			StopCoroutine("_Replay");
 			StartCoroutine("_Replay");
		}
				
		if (accStep)
		{
			accStep = false;
			step += 5;
		}
		
		if (decStep)
		{
			decStep = false;
			// Example: step 10 becomes 5, while step 5 stays 5.
			if (step > 5)
			{
				step -= 5;
			}
		}
		
		if (resetRandomDota)
		{
			resetRandomDota = false;
			_ResetRandomFightData();
		}

		// Turn and circular tests force auto battle so fights run without any input.
		if (isTurnsTest || isCircularTest)
		{
			if (proxy != null && !proxy.isAuto)
			{
				proxy.isAuto = true;
			}
		}

		if (isTurnsTest && doNextTurn)
		{
			doNextTurn = false;
			StartCoroutine(_NextFight(false));
		}

		if (isCircularTest && doNextOrder)
		{
			doNextOrder = false;
			// Starts true, so the first tick captures the current fight's save data and replays
			// it, and the next tick starts a new fight. With isTurnsTest off, _NextFight builds no
			// new opponents in this mode and reuses the current lists.
			if (!doReplay)
			{
				doReplay = true;
				StartCoroutine(_NextFight(false));
			}
			else
			{
				_saveData = proxy.BuildDotaSaveData();
			
				doReplay = false;
				StopCoroutine("_Replay");
 				StartCoroutine("_Replay");
			}
		}
	}
	
	/// <summary>
	/// Waits a frame, clears the UI and removes any open DotaModule, then waits another frame
	/// before loading. It then rebuilds simulation data from _saveData: read from file normally, or
	/// taken from memory in the circular test.
	/// </summary>
	private IEnumerator _Replay()
	{
		yield return null;
		
		if (ModuleManager.instance.ExistAdditionalModule(typeof(DotaModule)))
		{
			Facade.Instance.SendNotification("DOTA_CLEAR_UI");
			ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
		}
		
		yield return null;
		
		if (!isCircularTest)
		{
			string path = Application.dataPath + "/resources/other/learn_fight_toturial.txt";
			
			UnityEngine.Debug.LogError("==================" + path);
			_saveData = TextUtil.Read(path);
		}

		MutualDotaData data = DotaProxy.BuildReplayMutualDotaData(_saveData, true);
		data.isSimulation = true;
		ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
	}
	
	/// <summary>
	/// With five or fewer ids the configured list itself is used, so the sort below reorders
	/// randomHeroesId in place. Otherwise GetRandomHeroIdList picks the ids. Every hero goes into
	/// oppHeroes_1 with stats from GetRandomHeroDate(step), and a "date#Fight#" line is appended to
	/// the log that _GetTodayFightTestNum counts.
	/// </summary>
	public void RandomHero()
	{
		fightNum++;
		List<int> randomHeroes;
		if (randomHeroesId.Count <= 5)
		{
			randomHeroes = randomHeroesId;
		}
		else
		{
			randomHeroes = dotaRandomHeroData.GetRandomHeroIdList(randomHeroesId);
		}

        // Ascending by the template's queue value; each comparison fetches two hero clones.
        randomHeroes.Sort((int a, int b) =>
        {
			HeroData id_a = HeroManager.instance.GetHeroDataClone(a);
			HeroData id_b = HeroManager.instance.GetHeroDataClone(b);
			if (id_a.queue > id_b.queue)
			{
				return 1;
			}
			else if (id_a.queue == id_b.queue)
			{
				return 0;
			}
			else
			{
				return -1;
			}
        });

		oppHeroes_1.Clear();
		oppHeroes_2.Clear();
		oppHeroes_3.Clear();
		int count1 = randomHeroes.Count;
		for (int i = 0; i < count1; i++)
		{
			HeroDynamicData dynamicData = dotaRandomHeroData.GetRandomHeroDate(step);
			dynamicData.tplID = randomHeroes[i];
			oppHeroes_1.Add(dynamicData);
		}
		string logFilePath = Application.dataPath + "/Resources/Other/FightLog.txt";
		string fightString = System.DateTime.Now.ToString() + "#Fight#测试测试测试";
		
 		fightString += "\n";
 		Tracer.Trace(logFilePath, fightString);
	}

	/// <summary>
	/// Chooses five of allRandomHeroes without repeats. randomArray holds indices; a pick is moved
	/// to the tail and randomRange shrinks, so picks made earlier in the rotation stay out of
	/// range. Example with 6 heroes: array [0..5], range 5, and rd=2 gives hero 2, then array
	/// [0,1,3,4,5,2] and range 4. Range and array persist, so later fights continue the rotation.
	/// </summary>
	private void _BuildMyTurnHeroes()
	{
		if (allRandomHeroes.Count < 5)
		{
			return;
		}

		if (randomRange == -1)
		{
			randomArray = new int[allRandomHeroes.Count];
			for (int i = 0; i < allRandomHeroes.Count; i++)
			{
				randomArray[i] = i;
			}
			randomRange = allRandomHeroes.Count - 1;
		}

		myHeroes.Clear();
		int undex;

		for (int i = 0; i < 5; i++)
		{
			// The int overload of Random.Range excludes its maximum, so rd lies in [0,
			// randomRange).
			int rd = UnityEngine.Random.Range(0, randomRange);
			undex = randomArray[rd];
			for (int f = rd; f < allRandomHeroes.Count - 1; f++)
			{
				randomArray[f] = randomArray[f + 1];
			}

			randomArray[allRandomHeroes.Count - 1] = undex;
			myHeroes.Add(allRandomHeroes[undex]);
			if ((randomRange -= 1) < 0)
			{
				randomRange = (allRandomHeroes.Count - 1) - i; 
			}
		}
	}

	/// <summary>
	/// Returns the chosen turn's tplID, or 0 once the selected sequence runs out. All walks
	/// BookManager.turns in order, Some walks the ids in turnList, and StartFrom begins at the turn
	/// whose id is turnList[0] and then proceeds in order.
	/// </summary>
	private int _BuildTurnEnemy()
	{
		fightNum++;

		if (isRandomHeroes)
		{
			_BuildMyTurnHeroes();
		}

		oppHeroes_1.Clear();
		oppHeroes_2.Clear();
		oppHeroes_3.Clear();
		Turn turn = null;
		if (turnTestType == TurnTestType.All && turnIndex < BookManager.instance.turns.Count)
		{
			turn = BookManager.instance.turns[turnIndex++].turn;
		}
		else if (turnTestType == TurnTestType.Some && turnIndex < turnList.Count)
		{
			turn = BookManager.instance.GetBookTurn(turnList[turnIndex++]).turn;
		}
		else if (turnTestType == TurnTestType.StartFrom)
		{
			if (turnIndex == 0)
			{
				turnIndex = BookManager.instance.turns.FindIndex(t => t.id == turnList[turnIndex]);
			}
			turn = BookManager.instance.turns[turnIndex++].turn;
		}

		if (turn != null)
		{
			// Copies into new lists so that a later Clear on the opponent lists does not empty the
			// turn's own order lists.
			oppHeroes_1 = new List<HeroDynamicData>(turn.order0);
			oppHeroes_2 = new List<HeroDynamicData>(turn.order1);
			oppHeroes_3 = new List<HeroDynamicData>(turn.order2);

			Log.Debug("=======turn id========>> " + turn.tplID);
			return turn.tplID;
		}
		else
		{
			Log.Debug("================>> turn test is over!!!!!!!");
		}
		return 0;
	}

	/// <summary>
	/// Same as _BuildTurnEnemy without random heroes or StartFrom. In Some mode turnIndex is not
	/// advanced, so every call loads the same turn.
	/// </summary>
	public void BuildCircularTestEnemy()
	{
		fightNum++;

		oppHeroes_1.Clear();
		oppHeroes_2.Clear();
		oppHeroes_3.Clear();
		Turn turn = null;
		if (turnTestType == TurnTestType.All && turnIndex < BookManager.instance.turns.Count)
		{
			turn = BookManager.instance.turns[turnIndex++].turn;
		}
		else if (turnTestType == TurnTestType.Some && turnIndex < turnList.Count)
		{
			turn = BookManager.instance.GetBookTurn(turnList[turnIndex]).turn;
		}

		if (turn != null)
		{
			oppHeroes_1 = new List<HeroDynamicData>(turn.order0);
			oppHeroes_2 = new List<HeroDynamicData>(turn.order1);
			oppHeroes_3 = new List<HeroDynamicData>(turn.order2);
		}
		else
		{
			Log.Debug("================>> turn test is over!!!!!!!");
		}
	}

	/// <summary>
	/// Counts log lines whose date part matches today and whose second '#' field is "Fight". Each
	/// line first goes through EncryptDecryptStr with key 0. The date prefix comes from
	/// DateTime.Now.ToString(), the same format RandomHero writes.
	/// </summary>
	private int _GetTodayFightTestNum()
	{
		string logFilePath = Application.dataPath + "/Resources/Other/FightLog.txt";
		if (System.IO.File.Exists(logFilePath))
		{
			int num = 0;
			string today = System.DateTime.Now.ToString().Split(' ')[0];
			string[] allLog = System.IO.File.ReadAllLines(logFilePath);
			foreach(string line in allLog)
			{
				string log = TextUtil.EncryptDecryptStr(line, 0);
				string[] infos = log.Split('#');
				if (infos[0].StartsWith(today) && infos.Length > 2 && infos[1].Equals("Fight"))
				{
					num++;
				}
			}
			
			return num;
		}
		
		return 0;
	}
	
	/// <summary>
	/// The first fight opens at once, without the delay and module removal that later fights go
	/// through.
	/// </summary>
	public void Simulate()
	{
		StartCoroutine(_NextFight(true));
	}
	
	private void _ResetRandomFightData()
	{ 
		StartCoroutine(_NextFight(false));
	}
	
	/// <summary>
	/// Later fights wait one second, clear the UI, remove the open DotaModule and wait a frame
	/// before picking opponents. For the first fight startWithRandom takes precedence over
	/// isTurnsTest.
	/// </summary>
	private IEnumerator _NextFight(bool isFirst)
	{
		int turnId = 0;
		if (!isFirst)
		{
			yield return new WaitForSeconds(1);
			
			Facade.Instance.SendNotification("DOTA_CLEAR_UI");
			ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
			yield return null;	
			if (isTurnsTest) 
			{
				turnId = _BuildTurnEnemy();
			}
			else if (!isCircularTest)
			{
				RandomHero();
			}
		}
		else
		{
			if (startWithRandom)
			{
				RandomHero();
			}
			else if (isTurnsTest)
			{
				turnId = _BuildTurnEnemy();
			}
		}
		
		MutualDotaData data = new MutualDotaData();
		data.id = turnId;
		data.playerName1 = "team1";
		data.playerName2 = "team2";
		data.isSimulation = true;
		// Turn tests use the backgrounds of the book turn that was loaded; all other modes use a
		// fixed pair.
		data.bgs = isTurnsTest ? BookManager.instance.GetBookTurn(turnId).turn.bgs : new string[] {"3015", "3002"};
		data.type = dotaType;
		data.rewards = new List<MutualDotaData.DotaReward>();
		// Counts heroes that have been given an mp, stepping through heros_1_mp in order.
		int index = 0;
		data.dotaMyData = myHeroes.ConvertAll<HeroData>(d =>
		{
			HeroData heroData = HeroManager.instance.GetHeroDataClone(d.tplID);
			if (!startWithRandom && heros_1_mp.Count > 0)
			{
				d.other = new HeroDynamicData.OtherDotaData() { mp = control.heros_1_mp[index] };
				index++;
			}
			
			// Each addData bonus is added to the matching base stat at the hero's gradeIndex slot.
			heroData.baseMaxEnergy[d.gradeIndex] += d.addData.add_maxMaxEnergy;
			heroData.baseMaxHealth[d.gradeIndex] += d.addData.add_maxHp;
			
			heroData.baseAttack[d.gradeIndex] += d.addData.add_attack;
			heroData.baseMagic[d.gradeIndex] += d.addData.add_magic;
			heroData.baseDefense[d.gradeIndex] += d.addData.add_defense;
			heroData.baseAntiMagic[d.gradeIndex] += d.addData.add_antiMagic;
			
			heroData.basePhyCrit[d.gradeIndex] += d.addData.add_phyCrit;
			heroData.baseMagicCrit[d.gradeIndex] += d.addData.add_magicCrit;
			heroData.baseDodge[d.gradeIndex] += d.addData.add_dodge;
			heroData.basePhyPen[d.gradeIndex] += d.addData.add_phyPen;
			heroData.baseMagicPen[d.gradeIndex] += d.addData.add_magicPen;
			
			heroData.baseVampire[d.gradeIndex] += d.addData.add_vampire;
			heroData.baseCure[d.gradeIndex] += d.addData.add_cure;
			
			heroData.baseAttackSpeed[d.gradeIndex] += d.addData.add_attackSpeed;
			heroData.baseEnergyCostDec[d.gradeIndex] += d.addData.add_energyCostDec;
			heroData.baseMoveSpeed[d.gradeIndex] += d.addData.add_moveSpeed;

			heroData.dynamicData = d;
			// Each equipment entry built from the dynamic data goes into the equips slot given by
			// its positionIndex.
			d.BuildEquipDynamicData(heroData).ForEach(de => {
				heroData.equips[de.positionIndex].dynamicData = de;
			});
			// Only my heroes are tagged with the local player id; opponent data keeps whatever
			// ownerID it carries.
			d.ownerID = PlayerManager.me.playerId;
			return heroData;
		});

		data.dotaOppData = new List<List<HeroData>>();
		// Only non-empty groups are added, so dotaOppData holds zero to three waves in list order.
		if (oppHeroes_1.Count > 0)
		{
			data.dotaOppData.Add(_BuildOppHeroesData(oppHeroes_1));
		}
		if (oppHeroes_2.Count > 0)
		{
			data.dotaOppData.Add(_BuildOppHeroesData(oppHeroes_2));
		}
		if (oppHeroes_3.Count > 0)
		{
			data.dotaOppData.Add(_BuildOppHeroesData(oppHeroes_3));
		}
		ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data);
	}

	/// <summary>
	/// Applies the same stat and equipment conversion as my heroes, without mp or owner changes;
	/// null or empty input gives an empty list.
	/// </summary>
	private List<HeroData> _BuildOppHeroesData(List<HeroDynamicData> heroDynDataList)
	{
		if (heroDynDataList == null || heroDynDataList.Count == 0)
		{
			return new List<HeroData>();
		}

		return heroDynDataList.ConvertAll<HeroData>(d =>
		{
			HeroData heroData = HeroManager.instance.GetHeroDataClone(d.tplID);
			
			heroData.baseMaxEnergy[d.gradeIndex] += d.addData.add_maxMaxEnergy;
			heroData.baseMaxHealth[d.gradeIndex] += d.addData.add_maxHp;
			
			heroData.baseAttack[d.gradeIndex] += d.addData.add_attack;
			heroData.baseMagic[d.gradeIndex] += d.addData.add_magic;
			heroData.baseDefense[d.gradeIndex] += d.addData.add_defense;
			heroData.baseAntiMagic[d.gradeIndex] += d.addData.add_antiMagic;
			
			heroData.basePhyCrit[d.gradeIndex] += d.addData.add_phyCrit;
			heroData.baseMagicCrit[d.gradeIndex] += d.addData.add_magicCrit;
			heroData.baseDodge[d.gradeIndex] += d.addData.add_dodge;
			heroData.basePhyPen[d.gradeIndex] += d.addData.add_phyPen;
			heroData.baseMagicPen[d.gradeIndex] += d.addData.add_magicPen;
			
			heroData.baseVampire[d.gradeIndex] += d.addData.add_vampire;
			heroData.baseCure[d.gradeIndex] += d.addData.add_cure;
			
			heroData.baseAttackSpeed[d.gradeIndex] += d.addData.add_attackSpeed;
			heroData.baseEnergyCostDec[d.gradeIndex] += d.addData.add_energyCostDec;
			heroData.baseMoveSpeed[d.gradeIndex] += d.addData.add_moveSpeed;

			heroData.dynamicData = d;
			d.BuildEquipDynamicData(heroData).ForEach(de =>
			{
				heroData.equips[de.positionIndex].dynamicData = de;
			});
			return heroData;
		});
	}
}
