/*
 * Drives the game's two screens inside one Unity scene by building and tearing down FairyGUI
 * components: a main menu and a life-simulator view. Start loads the UI package and LifeManager
 * data, subscribes handlers to framework events, seeds saved settings and then shows the menu. The
 * menu and simulator swap in response to the 开始模拟事件参数 and 返回开始参数 events. While the simulator is
 * shown, other events append year entries, rebuild skill lists, refresh the stat row numbers and
 * play highlight animations. The views read and write LifeManager.share and BattleManager.share,
 * so those singletons must already be loaded.
 */
using System;
using FairyGUI;
using GameFramework.Event;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityGameFramework.Runtime;

//游戏开始类
public class GameStart : MonoBehaviour
{
	/// <summary>
	/// Root of the main menu. It is created in loadMainView and disposed in unloadMainView.
	/// </summary>
	private GComponent mainView;

	private EventComponent eventComponent;
	public Camera mainCamera;

	/// <summary>
	/// Root of the simulator view. The text fields and lists below are looked up from it in
	/// loadSimulatorView, so they only point at live objects while that view exists.
	/// </summary>
	private GComponent simulateView;

	private GTextField forcenumtf;

	private GTextField intnumtf;

	private GTextField loynumtf;

	private GTextField mltnumtf;

	private GTextField moneynumtf;

	private GTextField combatnumtf;

	private GTextField soildernumtf;

	private GTextField generalnumtf;
	private GTextField bnbnumtf;

	/// <summary>
	/// Scrolling log of year entries. passYear inserts each new entry at index 0, so the newest
	/// entry is on top.
	/// </summary>
	private GList infoList;

	/// <summary>
	/// Stat rows in a fixed order: 0 武力, 1 智力, 2 声望, 3 统帅, 4 钱粮, 5 战力, 6 兵马, 7 副将. refreshNum and
	/// the effect methods address rows by these indexes.
	/// </summary>
	private GList list;

	/// <summary>
	/// Set to true by judgeDeath once the hero dies.
	/// </summary>
	private bool isdead = false;

	private GComponent battleCom;

	/// <summary>
	/// Life skill tiles. The first battleSkillList.Count children are skills and the rest are
	/// placeholder tiles.
	/// </summary>
	private GList lifeList;

	/// <summary>
	/// Set when the 检测到时间作弊 event arrives. It stops the offline reward window from opening.
	/// </summary>
	private bool 是否检测到时间作弊;

	private GList skillList;

	/// <summary>
	/// When true, the next click on infoList is swallowed and the flag is reset, so no year is
	/// advanced.
	/// </summary>
	private bool isClickText;
    string treasureIndicator = "0";

    private void Awake()
	{
		// Logs the screen size in pixels before Start applies the content scale factor.
		Debug.Log(Screen.height);
		Debug.Log(Screen.width);
	}

	private void Start()
	{
		Debug.Log(Screen.safeArea);
		// Sets a 720x1280 design resolution so FairyGUI scales every component to the real screen.
		GRoot.inst.SetContentScaleFactor(720, 1280);
		UIPackage.AddPackage("UI/Main");
		// The data loads before the event subscriptions and the views, because loadMainView and
		// the handlers read LifeManager.share.
		LifeManager.share.loadAllData();

		// Every subscription is made before any view is built. An event fired during the first
		// frames therefore already finds a handler.
		eventComponent = GameEntry.GetComponent<EventComponent>();
		eventComponent.Subscribe(开始模拟事件参数.EventId, 跳转到模拟场景);
		eventComponent.Subscribe(返回开始参数.EventId, 跳转到开始场景);
		eventComponent.Subscribe(检测到时间作弊.EventId, 检测到时间作弊事件);
		eventComponent.Subscribe(RefreshStatusEvent.EventId, refreshStatusNum);
		eventComponent.Subscribe(PassYearEventArgs.EventId, passYear);
		eventComponent.Subscribe(SkillChangeEventArgs.EventId, changeSkill);
		eventComponent.Subscribe(GeneralSkillChangeEventArgs.EventId, changeGeneralSkill);
		eventComponent.Subscribe(属性改变特效事件参数.EventId, 属性改变特效事件);
        eventComponent.Subscribe(技能学习事件参数.EventId, 技能学习事件);
		
		Application.targetFrameRate = 60;
		// checkESKey has to run before the ES3.Load calls below, because it creates the
		// NewGuyStart keys with a false default.
		checkESKey();
		loadMainView();
		// Runs after the cheat-event subscription, so it sees the flag only if that event was
		// fired before this point.
		显示离线奖励();
		初始化人物动画大小();
		// The first tutorial window appears until some other code saves NewGuyStart1 as true.
		if (!ES3.Load<bool>("NewGuyStart1"))
		{
			NewGuyStart1Window newGuyStart1Window = new NewGuyStart1Window();
			newGuyStart1Window.Show();
			newGuyStart1Window.Center();
		}
		RequireIDFA();
	}

	private void 检测到时间作弊事件(object sender, GameEventArgs e)
	{
		是否检测到时间作弊 = true;
	}

	private void 跳转到模拟场景(object sender, GameEventArgs e)
	{
		// The order matters: the menu is closed and disposed before the simulator is added to
		// GRoot.
		unloadMainView();
		loadSimulatorView();
	}

	private void 跳转到开始场景(object sender, GameEventArgs e)
	{
		unloadSimulatorView();
		loadMainView();
	}

	private void loadMainView()
	{
		// Switches the background music from track 2 to track 1 and plays the page sound. This
		// runs each time the menu is rebuilt after the simulator closes.
		SoundManager.share.StopMusic2();
		SoundManager.share.PlayPage();
		SoundManager.share.PlayMusic1();
		mainView = UIPackage.CreateObject("Main", "Main").asCom;
		GRoot.inst.AddChild(mainView);
		mainView.Center();
		// Stretches the menu to the full GRoot size after centering, so it covers the whole
		// screen.
		mainView.SetSize(GRoot.inst.width, GRoot.inst.height);
		mainView.MakeFullScreen();
		// Each click creates and shows a new window instance. Nothing keeps a reference to it
		// here.
		mainView.GetChild("start").asButton.onClick.Add(delegate()
		{
			ChoseHeroWindow chooseHeroWindow = new ChoseHeroWindow();
			chooseHeroWindow.Show();
			chooseHeroWindow.Center();
		});
		mainView.GetChild("bag").asButton.onClick.Add(delegate()
		{
			BagViewWindow bagViewWindow = new BagViewWindow();
			bagViewWindow.Show();
			bagViewWindow.Center();
		});
		mainView.GetChild("shop").asButton.onClick.Add(delegate()
		{
			ShopViewWindow shopViewWindow = new ShopViewWindow();
			shopViewWindow.Show();
			shopViewWindow.Center();
		});
		mainView.GetChild("chengjiu").asButton.onClick.Add(delegate()
		{
			HeroSelectView window = new HeroSelectView();
			window.Show();
			window.Center();
		});
		mainView.GetChild("setting").asButton.onClick.Add(delegate()
		{
			SettingWindow window = new SettingWindow();
			window.Show();
			window.Center();
		});
		mainView.GetChild("age_tips").asButton.onClick.Add(delegate()
		{
			AgeTipWindow window = new AgeTipWindow();
			window.Show();
			window.Center();
		});
		mainView.GetChild("rankButton").asButton.onClick.Add(delegate()
		{
			// The rank button only shows an info message and opens no window.
			LifeManager.share.showInfo("即将上线");
		});
		mainView.GetChild("share_word").asButton.onClick.Add(delegate()
		{
			// Opens an external link in the system browser.
			Application.OpenURL( new WWW("https://jq.qq.com/?_wv=1027&k=GROUP_KEY").url);
		});
		mainView.GetChild("share_item").asButton.onClick.Add(delegate()
		{
			GiftWindow window = new GiftWindow();
			window.Show();
			window.Center();

		});
	}

	private void unloadMainView()
	{
		// Closes every open window first so no popup outlives the view it was opened from, then
		// disposes the menu.
		GRoot.inst.CloseAllWindows();
		mainView.Dispose();
		GRoot.inst.RemoveChild(mainView);
	}

	private void loadSimulatorView()
	{
		SoundManager.share.StopMusic1();
		SoundManager.share.PlayPage();
		SoundManager.share.PlayMusic2();
		simulateView = UIPackage.CreateObject("Main", "LifeSimulator").asCom;
		GRoot.inst.AddChild(simulateView);
		// Shows the army type as text followed by an inline image whose package item name equals
		// the same Arms string.
		simulateView.GetChild("army_type").asRichTextField.text =
			LifeManager.share.heroData.Arms + "<img src='ui://Main/" + LifeManager.share.heroData.Arms + "' width='20' height='20'/>";
		simulateView.Center();
		simulateView.SetSize(GRoot.inst.width, GRoot.inst.height);
		// Pins the view to the top-left corner after resizing, which overrides the Center call
		// above.
		simulateView.SetXY(0f, 0f);
		infoList = simulateView.GetChild("info_list").asList;
		list = simulateView.GetChild("list").asList;
		// Each stat row caches its number field for refreshNum. Rows 0, 1 and 7 react to clicks on
		// the whole row, while rows 2 to 6 react only to clicks on the name label.
		GComponent forcecom = list.GetChildAt(0).asCom;
		forcecom.GetChild("name").asTextField.text = "武力";
		forcenumtf = forcecom.GetChild("num").asTextField;
		forcenumtf.text = LifeManager.share.FRC.ToString();
		forcecom.onClick.Add(() =>
		{
			LifeManager.share.showInfo("武力增加作战时的暴击率");
		});
		GComponent intcom = list.GetChildAt(1).asCom;
		intcom.GetChild("name").asTextField.text = "智力";
		intnumtf = intcom.GetChild("num").asTextField;
		intnumtf.text = LifeManager.share.ITG.ToString();
		intcom.onClick.Add(() =>
		{
			LifeManager.share.showInfo("智力增加作战时的闪避率");
		});
		GComponent loycom = list.GetChildAt(2).asCom;
		var loy_name = loycom.GetChild("name").asTextField;
		loy_name.text = "声望";
		loynumtf = loycom.GetChild("num").asTextField;
		loynumtf.text = LifeManager.share.LOY.ToString();
		loy_name.onClick.Add(() =>
		{
			LifeManager.share.showInfo("声望增加每年和每季的收入\n声望增加副将自荐概率");
		});
		GComponent mltcom = list.GetChildAt(3).asCom;
		var mlt_name = mltcom.GetChild("name").asTextField;
		mlt_name.text = "统帅";
		mltnumtf = mltcom.GetChild("num").asTextField;
		mltnumtf.text = LifeManager.share.MLT.ToString();
		mlt_name.onClick.Add(() =>
		{
			LifeManager.share.showInfo("统帅增加征兵数");
		});
		GComponent moneycom = list.GetChildAt(4).asCom;
		var money_name = moneycom.GetChild("name").asTextField;
		money_name.text = "钱粮";
		moneynumtf = moneycom.GetChild("num").asTextField;
		moneynumtf.text = LifeManager.share.Money.ToString();
		money_name.onClick.Add(() =>
		{
			LifeManager.share.showInfo("用于学习经纶，以及征兵");
		});
		GComponent combatcom = list.GetChildAt(5).asCom;
		var combat_name = combatcom.GetChild("name").asTextField;
		combat_name.text = "战力";
		combatnumtf = combatcom.GetChild("num").asTextField;
		combatnumtf.text = LifeManager.share.Combat.ToString();
		combat_name.onClick.Add(() =>
		{
			LifeManager.share.showInfo("军队的攻击力");
		});
		GComponent soilder = list.GetChildAt(6).asCom;
		var soilder_name = soilder.GetChild("name").asTextField;
		soilder_name.text = "兵马";
		soildernumtf = soilder.GetChild("num").asTextField;
		soildernumtf.text = LifeManager.share.Soldiers.ToString();
		soilder_name.onClick.Add(() =>
		{
			LifeManager.share.showInfo("军队的数量，作战时如果为零会战败");
		});
		GComponent general = list.GetChildAt(7).asCom;
		general.GetChild("name").asTextField.text = "副将";
		generalnumtf = general.GetChild("num").asTextField;
		//添加副将信息
		generalnumtf.text = LifeManager.share.Soldiers.ToString();
		// The text is built on each click, so it lists whatever generals LifeManager.share.副将
		// holds at that moment. When General is 0 it says no general is present.
		general.onClick.Add(() =>
		{
			string desc = "招募副将成功可以拥有副将的技能，并且提高战力";
			if (LifeManager.share.General == 0)
			{
				desc += "\n当前没有副将";
			}
			else
			{
				desc += "\n当前所拥有副将：";
				foreach (BattleHero hero in LifeManager.share.副将)
				{
					desc += "\n" + hero.name;
				}
			}
			LifeManager.share.showInfo(desc);
		});
		simulateView.GetChild("heroName").asTextField.text = LifeManager.share.heroData.name;
		infoList.onClick.Add(onClickItem);
		// Talent bonuses are applied first, then equipment bonuses. Both add into LifeManager's
		// totals on every call of this method, and reloadStatus then shows the summed values.
		dealWithTalent();
		dealWithWeapon();
		reloadStatus();
		// initUI assigns lifeList and skillList is assigned on the next line. The handlers 刷新技能列表,
		// 刷新副将技能列表 and 技能学习事件 depend on both, so they need this view to be loaded.
		initUI();
		skillList = simulateView.GetChild("GeneralSkills").asList;
		// Shows the third tutorial window until the NewGuyStart3 key is saved as true.
		if (!ES3.Load<bool>("NewGuyStart3"))
		{
			NewGuyStart3Window newGuyStart3Window = new NewGuyStart3Window();
			newGuyStart3Window.Show();
			newGuyStart3Window.Center();
		}
	}

	private void unloadSimulatorView()
	{
		GRoot.inst.CloseAllWindows();
		simulateView.Dispose();
		GRoot.inst.RemoveChild(simulateView);
	}

	/// <summary>
	/// A coroutine for the scene-based route. It disposes the menu, loads build scene 2 additively
	/// and waits for it to finish, activates "SimulatorScene" and then unloads "UIScene".
	/// </summary>
	private System.Collections.IEnumerator LoadScene()
	{
		GRoot.inst.CloseAllWindows();
		mainView.Dispose();
		yield return SceneManager.LoadSceneAsync(2, LoadSceneMode.Additive);
		// SetActiveScene only succeeds once the additive load has completed, which is why this
		// line comes after the yield.
		SceneManager.SetActiveScene(SceneManager.GetSceneByName("SimulatorScene"));
		SceneManager.UnloadSceneAsync("UIScene");
	}

	/// <summary>
	/// Writes a default for each setting key that is missing, so the later ES3.Load&lt;bool&gt;
	/// calls always find a value. Music and sound default to on. The Sigh flags and the four
	/// NewGuyStart flags default to false.
	/// </summary>
	private void checkESKey()
	{
		if (!ES3.KeyExists("isMusic"))
		{
			ES3.Save("isMusic", true);
		}
		// Music only starts when the saved isMusic value is true. Sound is switched on or off to
		// match isSound.
		if (ES3.Load<bool>("isMusic"))
		{
			SoundManager.share.PlayMusic1();
		}
		if (!ES3.KeyExists("isSound"))
		{
			ES3.Save("isSound", true);
		}
		if (ES3.Load<bool>("isSound"))
		{
			GRoot.inst.EnableSound();
		}
		else
		{
			GRoot.inst.DisableSound();
		}
		if (!ES3.KeyExists("isFrcSigh"))
		{
			ES3.Save("isFrcSigh", false);
		}
		if (!ES3.KeyExists("isItgSigh"))
		{
			ES3.Save("isItgSigh", false);
		}
		if (!ES3.KeyExists("isLoySigh"))
		{
			ES3.Save("isLoySigh", false);
		}
		if (!ES3.KeyExists("isMltSigh"))
		{
			ES3.Save("isMltSigh", false);
		}
		if (!ES3.KeyExists("NewGuyStart1"))
		{
			ES3.Save("NewGuyStart1", false);
		}
		if (!ES3.KeyExists("NewGuyStart2"))
		{
			ES3.Save("NewGuyStart2", false);
		}
		if (!ES3.KeyExists("NewGuyStart3"))
		{
			ES3.Save("NewGuyStart3", false);
		}
		if (!ES3.KeyExists("NewGuyStart4"))
		{
			ES3.Save("NewGuyStart4", false);
		}
	}
	
	private void Update()
	{
	}

	private void initUI()
	{
		lifeList = simulateView.GetChild("LifeList").asList;
		// Tile clicks go to onClickSkillItem, which maps the clicked tile back to its
		// battleSkillList entry by position.
		lifeList.onClickItem.Add(onClickSkillItem);
	}

	private void changeSkill(object sender, GameEventArgs e)
	{
		刷新技能列表();
	}
	private void changeGeneralSkill(object sender, GameEventArgs e)
	{
		刷新副将技能列表();
	}
	private void onClickSkillItem(EventContext context)
	{
		GButton btn_ = (GButton)context.data;
		// The child index equals the skill's index in battleSkillList because 刷新技能列表 adds skill
		// tiles in list order before the placeholders. An index at or past Count is a placeholder,
		// so the click is ignored.
		int index = lifeList.GetChildIndex(btn_);
		if (index >= LifeManager.share.battleSkillList.Count)
		{
			return;
		}
		BattleHeroSkill skill_ = LifeManager.share.battleSkillList[index];
		LifeSkillWindow window = new LifeSkillWindow();
		window.Show();
		window.Center();
		window.setInfo(skill_);
		// Forgetting removes the skill and fires SkillChangeEventArgs. changeSkill receives it and
		// rebuilds lifeList, so the tile indexes line up with the list again.
		window.ForgetAction = delegate
		{
			LifeManager.share.battleSkillList.Remove(skill_);
			eventComponent.Fire(this, SkillChangeEventArgs.Create());
		};
	}
	private void 刷新副将技能列表()
	{
		// Returns the old cells to the pool and builds one cell per general in
		// LifeManager.share.副将. Each cell's skill is looked up by name in BattleManager's skill
		// list.
		skillList.RemoveChildrenToPool();
		foreach(BattleHero general in LifeManager.share.副将)
		{
			GButton content = UIPackage.CreateObject("Main", "GeneralSkillCell").asButton;
			content.onClick.Add(delegate()
			{
				BattleHeroSkill skill_ = BattleManager.share.battleHeroSkillList.Find((BattleHeroSkill x) => x.name == general.skill);
				LifeManager.share.showInfo("【" + general.skill + "】：" + skill_.desc);
			});
			BattleHeroSkill skill = BattleManager.share.battleHeroSkillList.Find((BattleHeroSkill x) => x.name == general.skill);
			GTextField name = content.GetChild("SkillName").asTextField;
			GLoader back = content.GetChild("level").asLoader;
			// Levels 2, 3 and 4 get a colored name and a matching background. Any other level
			// keeps the cell's default text and background.
			if (skill.level == 2)
			{
				name.text = StringColorPreprocess.colorRarePreprocess(skill.name);
				back.url = "ui://Main/skill_title_2";
			}
			else if (skill.level == 3)
			{
				name.text = StringColorPreprocess.colorEpicPreprocess(skill.name);
				back.url = "ui://Main/skill_title_3";
			}
			else if (skill.level == 4)
			{
				name.text = StringColorPreprocess.colorLegendPreprocess(skill.name);
				back.url = "ui://Main/skill_title_4";
			}
			skillList.AddChild(content);
		}
	}

	private void 刷新技能列表()
	{
		// Rebuilds the tiles from battleSkillList, adding one star per learnLevel and a background
		// chosen by skill level.
		lifeList.RemoveChildrenToPool();
		var skills = LifeManager.share.battleSkillList;
		foreach (BattleHeroSkill skill in skills)
		{
			GButton asButton = UIPackage.CreateObject("Main", "life_skill").asButton;
			GLoader asLoader = asButton.GetChild("item").asButton.GetChild("item_img").asLoader;
			GLoader back = asButton.GetChild("back").asLoader;
			GList star_list = asButton.GetChild("star_list").asList;
			for (int i = 0; i < skill.learnLevel; i++)
			{
				GImage star = UIPackage.CreateObject("Main", "star").asImage;
				star_list.AddChild(star);
			}
			back.url = "ui://Main/itemBack_" + skill.level;
			int iconNum = 0;
			// Maps the skill number to an icon. Numbers above 12 wrap modulo 12, so "25" gives
			// skill_1 and "24" gives skill_0. "12" and below are used as they are, and "45" and
			// "46" keep their own number.
			if (int.Parse(skill.num) > 12)
			{
				iconNum = int.Parse(skill.num) % 12;
			}
			else
			{
				iconNum = int.Parse(skill.num);
			}
			if (skill.num == "45" || skill.num == "46")
			{
				iconNum = int.Parse(skill.num);
			}
			asLoader.url = "ui://Main/skill_" + iconNum;
			lifeList.AddChild(asButton);
		}
		// Pads the list to 8 tiles with placeholders. For example, 5 skills add 3 skill_space
		// tiles, and 8 or more skills add none.
		if (8 - skills.Count > 0)
		{
			for (int i = 0; i < 8 - skills.Count; i++)
			{
				GButton space = UIPackage.CreateObject("Main", "skill_space").asButton;
				lifeList.AddChild(space);
			}
		}
	}

	private void dealWithWeapon()
	{
		Equipment weapon = LifeManager.share.weapon;
		Equipment treasure = LifeManager.share.treasure;
		Equipment book = LifeManager.share.book;
		// Each of the three slots adds its stat, soldier, combat, money, chance and achievement
		// values only when its name is not the empty string.
		if (weapon.name != "")
		{
			LifeManager.share.FRC += weapon.FRC;
			LifeManager.share.ITG += weapon.ITG;
			LifeManager.share.LOY += weapon.LOY;
			LifeManager.share.MLT += weapon.MLT;
			LifeManager.share.Soldiers += weapon.soldier;
			LifeManager.share.Combat += weapon.combat;
			LifeManager.share.武器的战败撤退概率 += weapon.runChance;
			LifeManager.share.Money += weapon.money;
			LifeManager.share.装备的暴击概率 += weapon.crit;
			LifeManager.share.achNum += weapon.deathAch;
			LifeManager.share.装备的闪避概率 += weapon.dodge;
		}
		if (treasure.name != "")
		{
			LifeManager.share.FRC += treasure.FRC;
			LifeManager.share.ITG += treasure.ITG;
			LifeManager.share.LOY += treasure.LOY;
			LifeManager.share.MLT += treasure.MLT;
			LifeManager.share.Soldiers += treasure.soldier;
			LifeManager.share.Combat += treasure.combat;
			LifeManager.share.武器的战败撤退概率 += treasure.runChance;
			LifeManager.share.Money += treasure.money;
			LifeManager.share.装备的暴击概率 += treasure.crit;
			LifeManager.share.achNum += treasure.deathAch;
			LifeManager.share.装备的闪避概率 += treasure.dodge;
		}
		if (book.name != "")
		{
			LifeManager.share.FRC += book.FRC;
			LifeManager.share.ITG += book.ITG;
			LifeManager.share.LOY += book.LOY;
			LifeManager.share.MLT += book.MLT;
			LifeManager.share.Soldiers += book.soldier;
			LifeManager.share.Combat += book.combat;
			LifeManager.share.武器的战败撤退概率 += book.runChance;
			LifeManager.share.Money += book.money;
			LifeManager.share.装备的暴击概率 += book.crit;
			LifeManager.share.achNum += book.deathAch;
			LifeManager.share.装备的闪避概率 += book.dodge;
		}
	}

	private void dealWithTalent()
	{
		// Every nonzero talent field is added to the matching LifeManager total. The exception is
		// soldierNum: when positive it replaces Soldiers outright, so the last talent with a
		// positive soldierNum sets the count.
		foreach (Talent talent in LifeManager.share.talents)
		{
			if (talent.FRC != 0)
			{
				LifeManager.share.FRC += talent.FRC;
			}
			if (talent.ITG != 0)
			{
				LifeManager.share.ITG += talent.ITG;
			}
			if (talent.LOY != 0)
			{
				LifeManager.share.LOY += talent.LOY;
			}
			if (talent.MLT != 0)
			{
				LifeManager.share.MLT += talent.MLT;
			}
			if (talent.soldierNum > 0)
			{
				LifeManager.share.Soldiers = talent.soldierNum;
			}
			if (talent.combat != 0)
			{
				LifeManager.share.Combat += talent.combat;
			}
			if (talent.ach != 0)
			{
				LifeManager.share.achNum += talent.ach;
			}
			if (talent.crit != 0)
			{
				LifeManager.share.装备的暴击概率 += talent.crit;
			}
			if (talent.dodge != 0)
			{
				LifeManager.share.装备的闪避概率 += talent.dodge;
			}
			if (talent.money != 0)
			{
				LifeManager.share.Money += talent.money;
			}
		}
	}

	private void refreshStatusNum(object sender, GameEventArgs e)
	{
		refreshNum();
	}

	private void passYear(object sender, GameEventArgs e)
	{
		// Cleared here and set again below only if the new entry offers choices. Other code can
		// read it to tell whether a branch is still waiting for an answer.
		LifeManager.share.有分支没有选择 = false;
		PassYearEventArgs passYearEventArgs = (PassYearEventArgs)e;
		EventData eventData = passYearEventArgs.events;
		// Applies the event's stat changes to LifeManager before anything is drawn, so refreshNum
		// further down shows the updated values.
		eventData.更新属性();
		GComponent comp = UIPackage.CreateObject("Main", "event").asCom;
		GTextField ageText = comp.GetChild("age").asTextField;
		// The label uses AGE minus 1, which assumes AGE has already moved past the year being
		// shown.
		ageText.text = (LifeManager.share.AGE - 1) + "岁 " + eventData.season + ":";
		// Hero events hide the age label when tips is "-1". Other events hide it when tips is "1".
		// In every other case the label is visible.
		if (eventData.英雄事件)
		{
			if (eventData.tips == "-1")
			{
				ageText.alpha = 0f;
			}
			else
			{
				ageText.alpha = 1f;
			}
		}
		else if (eventData.tips == "1")
		{
			ageText.alpha = 0f;
		}
		else
		{
			ageText.alpha = 1f;
		}
		comp.GetChild("text").asRichTextField.text = StringColorPreprocess.colorPreprocess(eventData.desc);
		GTextField statusText = comp.GetChild("status").asTextField;
		// Builds a summary such as "(武力+3，智力-2)". Zero changes are skipped, and a full-width comma
		// is added only once the text holds more than the opening "(".
		string text = "(";
		if (eventData.FRCChange < 0)
		{
			text += $"武力{eventData.FRCChange}";
		}
		else if (eventData.FRCChange > 0)
		{
			text += $"武力+{eventData.FRCChange}";
		}
		if (eventData.ITGChange < 0)
		{
			if (text != "(")
			{
				text += "，";
			}
			text += $"智力{eventData.ITGChange}";
		}
		else if (eventData.ITGChange > 0)
		{
			if (text != "(")
			{
				text += "，";
			}
			text += $"智力+{eventData.ITGChange}";
		}
		if (eventData.LOYChange < 0)
		{
			if (text != "(")
			{
				text += "，";
			}
			text += $"声望{eventData.LOYChange}";
		}
		else if (eventData.LOYChange > 0)
		{
			if (text != "(")
			{
				text += "，";
			}
			text += $"声望+{eventData.LOYChange}";
		}
		if (eventData.MLTChange < 0)
		{
			if (text != "(")
			{
				text += "，";
			}
			text += $"统帅{eventData.MLTChange}";
		}
		else if (eventData.MLTChange > 0)
		{
			if (text != "(")
			{
				text += "，";
			}
			text += $"统帅+{eventData.MLTChange}";
		}
		if (eventData.钱粮Change < 0)
		{
			if (text != "(")
			{
				text += "，";
			}
			text += $"钱粮{eventData.钱粮Change}";
		}
		else if (eventData.钱粮Change > 0)
		{
			if (text != "(")
			{
				text += "，";
			}
			text += $"钱粮+{eventData.钱粮Change}";
		}
		if (eventData.战力Change < 0)
		{
			if (text != "(")
			{
				text += "，";
			}
			text += $"战力{eventData.战力Change}";
		}
		else if (eventData.战力Change > 0)
		{
			if (text != "(")
			{
				text += "，";
			}
			text += $"战力+{eventData.战力Change}";
		}
		if (eventData.兵马Change < 0)
		{
			if (text != "(")
			{
				text += "，";
			}
			text += $"兵马{eventData.兵马Change}";
		}
		else if (eventData.兵马Change > 0)
		{
			if (text != "(")
			{
				text += "，";
			}
			text += $"兵马+{eventData.兵马Change}";
		}
		if (eventData.将领Change < 0)
		{
			if (text != "(")
			{
				text += "，";
			}
			text += $"将领{eventData.将领Change}";
		}
		else if (eventData.将领Change > 0)
		{
			if (text != "(")
			{
				text += "，";
			}
			text += $"将领+{eventData.将领Change}";
		}
		// With no changes at all, the status line is emptied and the entry shrinks by 45 pixels to
		// close the gap.
		if (text == "(")
		{
			statusText.text = "";
			comp.height -= 45f;
		}
		else
		{
			statusText.text = StringColorPreprocess.colorPreprocess(text + ")");
		}
		string branch = eventData.branch;
		if (branch.Contains("choice"))
		{
			GList choseList = comp.GetChild("choseList").asList;
			// The choices follow the first '?' and are separated by ';'. Each one is "label-code".
			// For example "choice?A-5;B-7" makes two buttons labeled A and B, and clicking A
			// passes "5" to dealWithEvent.
			string[] choices = eventData.branch.Split('?')[1].Split(';');
			int choiceNum = 0;
			foreach (string choice in choices)
			{
				choiceNum++;
				GButton asButton = UIPackage.CreateObject("Main", "EventSeletButton").asButton;
				GTextField twoString = asButton.GetChild("num").asTextField;
				// Numbers the buttons 一 to 六. A seventh or later choice keeps the template's
				// default number text.
				if (choiceNum == 1)
				{
					twoString.text = "一";
				}
				else if (choiceNum == 2)
				{
					twoString.text = "二";
				}
				else if (choiceNum == 3)
				{
					twoString.text = "三";
				}
				else if (choiceNum == 4)
				{
					twoString.text = "四";
				}
				else if (choiceNum == 5)
				{
					twoString.text = "五";
				}
				else if (choiceNum == 6)
				{
					twoString.text = "六";
				}
				GTextField choiceText = asButton.GetChild("text").asTextField;
				choiceText.text = choice.Split('-')[0];
				asButton.onClick.Add(delegate()
				{
					// "学习" with code "1" opens the skill learning window. "不学习" with code "1" logs
					// a plain entry through a new PassYear event. Any other choice resolves its
					// code through dealWithEvent and logs the result as the next year entry.
					if (choiceText.text == "学习" && choice.Split('-')[1] == "1")
					{
						SkillLearnWindow skillLearnWindow = new SkillLearnWindow();
						skillLearnWindow.Show();
						skillLearnWindow.Center();
						skillLearnWindow.setSkill(advance: false);
						// Each path collapses the choice list by hiding it, pooling its buttons
						// and setting its height to 38, so a choice can only be answered once.
						choseList.alpha = 0f;
						choseList.RemoveChildrenToPool();
						choseList.height = 38f;
					}
					else if (choiceText.text == "不学习" && choice.Split('-')[1] == "1")
					{
						choseList.alpha = 0f;
						choseList.RemoveChildrenToPool();
						choseList.height = 38f;
						EventData eventData4 = new EventData();
						eventData4.desc = "你没空学习";
						eventComponent.Fire(this, PassYearEventArgs.Create(eventData4));
					}
					else
					{
						EventData events2 = LifeManager.share.dealWithEvent(choice.Split('-')[1], eventData.英雄事件);
						eventComponent.Fire(this, PassYearEventArgs.Create(events2));
						choseList.alpha = 0f;
						choseList.RemoveChildrenToPool();
						choseList.height = 38f;
					}
				});
				choseList.AddChild(asButton);
				LifeManager.share.有分支没有选择 = true;
			}
			// Sizes the list to 94 pixels per choice plus 45. For example, 2 choices give 233.
			choseList.height = choices.Length * 94;
			choseList.height += 45f;
		}
		// The entry goes to the top of the log and the log scrolls to the top so it can be seen.
		// refreshNum runs before judgeDeath so the death screen appears over the final numbers.
		infoList.AddChildAt(comp, 0);
		infoList.scrollPane.ScrollTop(true);
		refreshNum();
		judgeDeath();
		if (eventData.英雄事件)
		{
			comp.GetChild("n4").asLoader.url = "ui://Main/hero_word_board";
		}
		// Only entries without choices continue automatically. A "battle" branch chooses an enemy
		// and opens the war info window. Any other branch except "0" is resolved and sent on as a
		// SendActionEventArgs rather than a new year entry.
		if (!branch.Contains("choice"))
		{
			if (branch.Contains("battle"))
			{
				BattleManager.share.fightBattleEnemy = BattleManager.share.getBattleEnemy(branch);
				ShowWarInfoWindow showWarInfoWindow = new ShowWarInfoWindow();
				showWarInfoWindow.Show();
				showWarInfoWindow.Center();
				showWarInfoWindow.setInfo(BattleManager.share.战场名称);
			}
			else if (branch != "0")
			{
				string branchStr = eventData.checkBranch();
				EventData events = LifeManager.share.dealWithEvent(branchStr, eventData.英雄事件);
				eventComponent.Fire(this, SendActionEventArgs.Create(events));
			}
		}
	}

	private void onClickItem(EventContext context)
	{
		// While the hero is alive a click starts the next age. Once LIF is below zero a click
		// instead opens the achievement window, whose callback then opens the life summary.
		if (isClickText)
		{
			isClickText = false;
		}
		else if (LifeManager.share.LIF < 0)
		{
			DoubleAchWindow window = new DoubleAchWindow
			{
				num = LifeManager.share.achNum,
				heroNum = LifeManager.share.heroData.num
			};
			window.Show();
			window.Center();
			window.click = delegate
			{
				LifeSummary window2 = new LifeSummary();
				window2.Show();
				window2.Center();
			};
		}
		else
		{
			LifeManager.share.startAge();
		}
	}

	private void reloadStatus()
	{
		refreshNum();
	}

	private void judgeDeath()
	{
		// Death is triggered by a negative LIF or a negative FRC. It clears the equipped weapon
		// through LifeManager and switches controller c1 to page 1.
		if (LifeManager.share.LIF < 0 || LifeManager.share.FRC < 0)
		{
			isdead = true;
			LifeManager.share.clearWeapon();
			simulateView.GetController("c1").selectedIndex = 1;
		}
	}

	private void refreshNum()
	{
		// Each of the eight rows shows its number and a border tier. The cutoffs are below 10,
		// below 30, below 70, below 100, and 100 or more. For example, a value of 45 gets
		// space_border_3 and 100 gets space_border_5.
		GLoader asLoader = list.GetChildAt(0).asCom.GetChild("back").asLoader;
		forcenumtf.text = LifeManager.share.FRC.ToString();
		if (LifeManager.share.FRC < 10)
		{
			asLoader.url = "ui://Main/space_border";
		}
		else if (LifeManager.share.FRC < 30)
		{
			asLoader.url = "ui://Main/space_border_2";
		}
		else if (LifeManager.share.FRC < 70)
		{
			asLoader.url = "ui://Main/space_border_3";
		}
		else if (LifeManager.share.FRC < 100)
		{
			asLoader.url = "ui://Main/space_border_4";
		}
		else
		{
			asLoader.url = "ui://Main/space_border_5";
		}
		intnumtf.text = LifeManager.share.ITG.ToString();
		GLoader asLoader2 = list.GetChildAt(1).asCom.GetChild("back").asLoader;
		if (LifeManager.share.ITG < 10)
		{
			asLoader2.url = "ui://Main/space_border";
		}
		else if (LifeManager.share.ITG < 30)
		{
			asLoader2.url = "ui://Main/space_border_2";
		}
		else if (LifeManager.share.ITG < 70)
		{
			asLoader2.url = "ui://Main/space_border_3";
		}
		else if (LifeManager.share.ITG < 100)
		{
			asLoader2.url = "ui://Main/space_border_4";
		}
		else
		{
			asLoader2.url = "ui://Main/space_border_5";
		}
		loynumtf.text = LifeManager.share.LOY.ToString();
		GLoader asLoader3 = list.GetChildAt(2).asCom.GetChild("back").asLoader;
		if (LifeManager.share.LOY < 10)
		{
			asLoader3.url = "ui://Main/space_border";
		}
		else if (LifeManager.share.LOY < 30)
		{
			asLoader3.url = "ui://Main/space_border_2";
		}
		else if (LifeManager.share.LOY < 70)
		{
			asLoader3.url = "ui://Main/space_border_3";
		}
		else if (LifeManager.share.LOY < 100)
		{
			asLoader3.url = "ui://Main/space_border_4";
		}
		else
		{
			asLoader3.url = "ui://Main/space_border_5";
		}
		mltnumtf.text = LifeManager.share.MLT.ToString();
		GLoader asLoader4 = list.GetChildAt(3).asCom.GetChild("back").asLoader;
		if (LifeManager.share.MLT < 10)
		{
			asLoader4.url = "ui://Main/space_border";
		}
		else if (LifeManager.share.MLT < 30)
		{
			asLoader4.url = "ui://Main/space_border_2";
		}
		else if (LifeManager.share.MLT < 70)
		{
			asLoader4.url = "ui://Main/space_border_3";
		}
		else if (LifeManager.share.MLT < 100)
		{
			asLoader4.url = "ui://Main/space_border_4";
		}
		else
		{
			asLoader4.url = "ui://Main/space_border_5";
		}
		moneynumtf.text = LifeManager.share.Money.ToString();
		GLoader asLoader5 = list.GetChildAt(4).asCom.GetChild("back").asLoader;
		if (LifeManager.share.Money < 10)
		{
			asLoader5.url = "ui://Main/space_border";
		}
		else if (LifeManager.share.Money < 30)
		{
			asLoader5.url = "ui://Main/space_border_2";
		}
		else if (LifeManager.share.Money < 70)
		{
			asLoader5.url = "ui://Main/space_border_3";
		}
		else if (LifeManager.share.Money < 100)
		{
			asLoader5.url = "ui://Main/space_border_4";
		}
		else
		{
			asLoader5.url = "ui://Main/space_border_5";
		}
		combatnumtf.text = LifeManager.share.Combat.ToString();
		GLoader asLoader6 = list.GetChildAt(5).asCom.GetChild("back").asLoader;
		if (LifeManager.share.Combat < 10)
		{
			asLoader6.url = "ui://Main/space_border";
		}
		else if (LifeManager.share.Combat < 30)
		{
			asLoader6.url = "ui://Main/space_border_2";
		}
		else if (LifeManager.share.Combat < 70)
		{
			asLoader6.url = "ui://Main/space_border_3";
		}
		else if (LifeManager.share.Combat < 100)
		{
			asLoader6.url = "ui://Main/space_border_4";
		}
		else
		{
			asLoader6.url = "ui://Main/space_border_5";
		}
		soildernumtf.text = LifeManager.share.Soldiers.ToString();
		GLoader asLoader7 = list.GetChildAt(6).asCom.GetChild("back").asLoader;
		if (LifeManager.share.Soldiers < 10)
		{
			asLoader7.url = "ui://Main/space_border";
		}
		else if (LifeManager.share.Soldiers < 30)
		{
			asLoader7.url = "ui://Main/space_border_2";
		}
		else if (LifeManager.share.Soldiers < 70)
		{
			asLoader7.url = "ui://Main/space_border_3";
		}
		else if (LifeManager.share.Soldiers < 100)
		{
			asLoader7.url = "ui://Main/space_border_4";
		}
		else
		{
			asLoader7.url = "ui://Main/space_border_5";
		}
		generalnumtf.text = LifeManager.share.General.ToString();
		GLoader asLoader8 = list.GetChildAt(7).asCom.GetChild("back").asLoader;
		if (LifeManager.share.General < 10)
		{
			asLoader8.url = "ui://Main/space_border";
		}
		else if (LifeManager.share.General < 30)
		{
			asLoader8.url = "ui://Main/space_border_2";
		}
		else if (LifeManager.share.General < 70)
		{
			asLoader8.url = "ui://Main/space_border_3";
		}
		else if (LifeManager.share.General < 100)
		{
			asLoader8.url = "ui://Main/space_border_4";
		}
		else
		{
			asLoader8.url = "ui://Main/space_border_5";
		}
	}
	//判断是否超过一个时辰以上
	private void 显示离线奖励()
	{
		// The offline rewards window opens only when HeroManager reports more than zero offline
		// units and no time cheat has been flagged.
		if (HeroManager.share.获取离线的时辰() > 0 && !是否检测到时间作弊)
		{
			OfflineRewardsWindow window = new OfflineRewardsWindow();
			window.Show();
			window.Center();
		}
	}
	private void 属性改变特效事件(object sender, GameEventArgs e)
	{
		// Maps the index to the row with the same position in list, 0 to 7. Any other value plays
		// nothing.
		var index =((属性改变特效事件参数)e).index;
		if (index == 0)
		{
			显示武力特效();
		}
		if (index == 1)
		{
			显示智力特效();
		}
		if (index == 2)
		{
			显示声望特效();
		}
		if (index == 3)
		{
			显示统帅特效();
		}
		if (index == 4)
		{
			显示钱粮特效();
		}
		if (index == 5)
		{
			显示战力特效();
		}
		if (index == 6)
		{
			显示兵力特效();
		}
		if (index == 7)
		{
			显示副将特效();
		}
	}

	private void 显示武力特效()
	{
		GComponent asCom = list.GetChildAt(0).asCom;
		GMovieClip statusAnim = asCom.GetChild("anim").asMovieClip;
		statusAnim.alpha = 1f;
		// Plays the row's clip once from frame 0 to the last frame. The end handler set here
		// replaces any earlier one, and it hides and stops the clip when playback finishes.
		statusAnim.SetPlaySettings(0, -1, 1, 0);
		statusAnim.onPlayEnd.Set(delegate()
		{
			statusAnim.alpha = 0f;
			statusAnim.playing = false;
		});
		statusAnim.playing = true;
	}

	private void 显示智力特效()
	{
		GComponent asCom = list.GetChildAt(1).asCom;
		GMovieClip statusAnim = asCom.GetChild("anim").asMovieClip;
		statusAnim.alpha = 1f;
		statusAnim.SetPlaySettings(0, -1, 1, 0);
		statusAnim.onPlayEnd.Set(delegate()
		{
			statusAnim.alpha = 0f;
			statusAnim.playing = false;
		});
		statusAnim.playing = true;
	}

	private void 显示声望特效()
	{
		GComponent asCom = list.GetChildAt(2).asCom;
		GMovieClip statusAnim = asCom.GetChild("anim").asMovieClip;
		statusAnim.alpha = 1f;
		statusAnim.SetPlaySettings(0, -1, 1, 0);
		statusAnim.onPlayEnd.Set(delegate()
		{
			statusAnim.alpha = 0f;
			statusAnim.playing = false;
		});
		statusAnim.playing = true;
	}

	private void 显示统帅特效()
	{
		GComponent asCom = list.GetChildAt(3).asCom;
		GMovieClip statusAnim = asCom.GetChild("anim").asMovieClip;
		statusAnim.alpha = 1f;
		statusAnim.SetPlaySettings(0, -1, 1, 0);
		statusAnim.onPlayEnd.Set(delegate()
		{
			statusAnim.alpha = 0f;
			statusAnim.playing = false;
		});
		statusAnim.playing = true;
	}

	private void 显示钱粮特效()
	{
		GComponent asCom = list.GetChildAt(4).asCom;
		GMovieClip statusAnim = asCom.GetChild("anim").asMovieClip;
		statusAnim.alpha = 1f;
		statusAnim.SetPlaySettings(0, -1, 1, 0);
		statusAnim.onPlayEnd.Set(delegate()
		{
			statusAnim.alpha = 0f;
			statusAnim.playing = false;
		});
		statusAnim.playing = true;
	}

	private void 显示兵力特效()
	{
		GComponent asCom = list.GetChildAt(6).asCom;
		GMovieClip statusAnim = asCom.GetChild("anim").asMovieClip;
		statusAnim.alpha = 1f;
		statusAnim.SetPlaySettings(0, -1, 1, 0);
		statusAnim.onPlayEnd.Set(delegate()
		{
			statusAnim.alpha = 0f;
			statusAnim.playing = false;
		});
		statusAnim.playing = true;
	}

	private void 显示副将特效()
	{
		GComponent asCom = list.GetChildAt(7).asCom;
		GMovieClip statusAnim = asCom.GetChild("anim").asMovieClip;
		statusAnim.alpha = 1f;
		statusAnim.SetPlaySettings(0, -1, 1, 0);
		statusAnim.onPlayEnd.Set(delegate()
		{
			statusAnim.alpha = 0f;
			statusAnim.playing = false;
		});
		statusAnim.playing = true;
	}

	private void 显示战力特效()
	{
		GComponent asCom = list.GetChildAt(5).asCom;
		GMovieClip statusAnim = asCom.GetChild("anim").asMovieClip;
		statusAnim.alpha = 1f;
		statusAnim.SetPlaySettings(0, -1, 1, 0);
		statusAnim.onPlayEnd.Set(delegate()
		{
			statusAnim.alpha = 0f;
			statusAnim.playing = false;
		});
		statusAnim.playing = true;
	}

	private void 显示装备特效(int index)
	{
	}

	private void 技能学习事件(object sender, GameEventArgs e)
	{
		BattleHeroSkill 技能 = ((技能学习事件参数)e).skill;
		bool 是否存在 = false;
		int index = 0;
		// When the learned skill is already in battleSkillList, the tile at its position plays the
		// animation.
		foreach (var item in LifeManager.share.battleSkillList)
		{
			if (item.name == 技能.name)
			{
				是否存在 = true;
				GButton content = lifeList.GetChildAt(index).asButton;
				GMovieClip statusAnim = content.GetChild("anim").asMovieClip;
				statusAnim.alpha = 1f;
				statusAnim.SetPlaySettings(0, -1, 1, 0);
				statusAnim.onPlayEnd.Add(delegate()
				{
					statusAnim.alpha = 0f;
					statusAnim.playing = false;
				});
				statusAnim.playing = true;
			}
			index++;
		}
		// For a new skill the animation plays on the tile at index Count, the first tile after the
		// current skills. With 3 skills that is tile 3, a placeholder as long as fewer than 8
		// skills exist.
		if (!是否存在)
		{
			GButton content = lifeList.GetChildAt(LifeManager.share.battleSkillList.Count).asButton;
			GMovieClip statusAnim = content.GetChild("anim").asMovieClip;
			statusAnim.alpha = 1f;
			statusAnim.SetPlaySettings(0, -1, 1, 0);
			statusAnim.onPlayEnd.Add(delegate()
			{
				statusAnim.alpha = 0f;
				statusAnim.playing = false;
			});
			statusAnim.playing = true;
		}
	}
	
	private void 初始化人物动画大小()
	{
		
	}
	void RequireIDFA()
    {
        
    }
}
