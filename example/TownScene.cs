// The town (scene 44): ButtonManager, its windows and the NPCs. Words beside the generic ones:
// "enter:NAME" / "exit:NAME" (the player walks into or out of an NPC's or door's trigger; they stand
// apart, so a walk to one first leaves the one it stood in), "close:NAME" (the close button of a
// window that no game handler closes, wired to SetActive(false) in the inspector), "type:TEXT"
// (typing into the open input field), and "guide.GuideButtonEvent" and "guide.QuestButtonEvent"
// (the guide window's own buttons, whose names ButtonManager also has).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class TownScene
{
    // The quest givers in the order of QuestManager.questMarks, then the merchant; the object names
    // differ from the IDs only for Elizabeth.
    static readonly string[] Npcs = { "Micle", "Charles", "Melisa", "James", "Tomas", "Joseph", "John", "William", "Elizabeth", "Patricia", "Merchant" };
    static readonly string[] Doors = { "Field", "Dungoen", "Card", "Gem", "Slot", "Ranking" };
    // ButtonManager's windows and buttons that the scene holds closed.
    const string Closed = "questResultWindow telePortFx firstDialogText dialogButton itemMakeBar dialogWindow smithyWindow makeKitWindow makeGemWindow makeItemWindow merchantWindow rulletWindow questWindow questRoot enterButton smithyButton makeKitButton makeGemButton makeItemButton battleButton rulletButton chipItemShopButton couponButton questAcceptButton questCompleteBtutton questButton merchantButton statusResultwindow saleWindow robotSelectWindow cuationWindow fieldRoot RankingWindowRoot chipItemShopWindowRoot couponWindowRoot";

    // Where each click's button sits: the object ButtonManager shows and hides for it, or the windows
    // that hold it ("click:field,field"); the menu's buttons sit in stateRoot, the field window's
    // fieldButton[i] gives field i+1, an X button sits in each window XButtonEvent closes.
    const string Buttons = "EquipButtonEvent:stateRoot SaleButtonEvent:stateRoot ShopButtonEvent:stateRoot DialogButtonEvent:dialogButton CouponButtonEvent:couponButton SmithyButtonEvent:smithyButton MakeKitButtonEvent:makeKitButton MakeGemButtonEvent:makeGemButton MakeItemButtonEvent:makeItemButton MerchantButtonEvent:merchantButton RulletButtonEvent:rulletButton ChipItemShopButtonEvent:chipItemShopButton BattleButtonEvent:battleButton QuestButtonEvent:questButton QuestAcceptEvent:questAcceptButton QuestCompleteEvent:questCompleteBtutton EnterButtonEvent:enterButton StageChangeButtonEvent:1:fieldButton.0 StageChangeButtonEvent:2:fieldButton.1 StageChangeButtonEvent:3:fieldButton.2 StageChangeButtonEvent:4:fieldButton.3 ProtoSelectButton:robotSelectWindow SpeedSelectButton:robotSelectButton.0 HeavySelectButton:robotSelectButton.1 BomberSelectButton:robotSelectButton.2"
        + " XButtonEvent:dialogWindow,equipWindow,saleWindow,smithyWindow,makeKitWindow,makeGemWindow,makeItemWindow,questWindow,merchantWindow,rulletWindow,chipItemShopWindowRoot,couponWindowRoot,RankingWindowRoot";
    // The windows that hold buttons ("button:window"), so a button in a closed window can't be pressed.
    const string Holds = "couponButton:stateRoot questAcceptButton:questWindow questCompleteBtutton:questWindow robotSelectButton:robotSelectWindow fieldButton:fieldRoot smithyButton:dialogWindow makeKitButton:dialogWindow makeGemButton:dialogWindow makeItemButton:dialogWindow merchantButton:dialogWindow rulletButton:dialogWindow chipItemShopButton:dialogWindow battleButton:dialogWindow questButton:dialogWindow enterButton:dialogWindow";

    // ButtonManager's arrays as long as the code indexes them (uiText, the longest, is 31).
    const string Lengths = "robotSelectButton:3 robotLockImage:3 robotStempImage:4 fieldButton:4 currentItemText:10 charImages:11 chaShopText:18 rankingText:11";

    // Where the player stands: the trigger it walked into last.
    static GameObject standing;

    public static ButtonManager Build()
    {
        standing = null;
        Scene.Words["enter"] = name => Walk(name, true);
        Scene.Words["exit"] = name => Walk(name, false);
        Scene.Words["type"] = text => Scene.Live<InputField>().First(f => f.gameObject.activeInHierarchy).text = text;

        GameObject bgm = Scene.Object("BGM");
        bgm.AddComponent<AudioSource>().clip = new AudioClip { name = "TownTheme" };
        bgm.AddComponent<BGMManager>();

        GameObject town = Scene.Object("Town");
        Scene.Object("Player", town, "Player").AddComponent<PlayerBase>();
        Scene.Add<CharacterPanel>("CharacterPanel", town);
        Scene.Add<Inventory>("Inventory", town);
        GameObject bmObject = Scene.Object("ButtonManager", town, "ButtonManager");
        bmObject.AddComponent<AudioSource>();
        ButtonManager bm = bmObject.AddComponent<ButtonManager>();
        bm.questMaxLevel = 198;
        bm.iBar = Scene.Add<ItemBar>("itemMakeBar", bmObject);
        bm.itemMakeBar = bm.iBar.gameObject;
        Scene.Fill(bm, 31);
        foreach (string[] f in Lengths.Split(' ').Select(s => s.Split(':')))
        {
            FieldInfo field = typeof(ButtonManager).GetField(f[0]);
            Array all = (Array)field.GetValue(bm), kept = Array.CreateInstance(all.GetType().GetElementType(), int.Parse(f[1]));
            Array.Copy(all, kept, kept.Length);
            field.SetValue(bm, kept);
            foreach (object extra in all.Cast<object>().Skip(kept.Length))
                if (extra is GameObject || extra is Component) UnityEngine.Object.Destroy(extra as GameObject ?? ((Component)extra).gameObject);
        }
        foreach (string[] h in Holds.Split(' ').Select(s => s.Split(':')))
        {
            object held = typeof(ButtonManager).GetField(h[0]).GetValue(bm);
            foreach (GameObject button in held as GameObject[] ?? new[] { (GameObject)held })
                button.transform.SetParent(((GameObject)typeof(ButtonManager).GetField(h[1]).GetValue(bm)).transform, false);
        }
        Scene.Sit(bm, Buttons);
        bm.pView = Scene.Add<PlayerStatusUIView>("Canvas", town, "Canvas", 4);
        bm.pView.levelUpFx.SetActive(false);
        bm.Gprocess = Scene.Add<GuideWindowProcess>("GuideWindow", bm.questviewWindowRoot, set: g => { g.bManager = bm; g.questResultCanvas = bm.questResultWindow; });
        foreach (string handler in new[] { "GuideButtonEvent", "QuestButtonEvent" })
            Scene.Words["guide." + handler] = _ => { if (!Scene.Hidden("guide." + handler)) typeof(GuideWindowProcess).GetMethod(handler).Invoke(bm.Gprocess, null); };
        Scene.Sit(bm.Gprocess, "guide.GuideButtonEvent:guideButton guide.QuestButtonEvent:questButton");
        bm.qView = Scene.Add<QuestUIView>("QuestView", bm.questRoot, set: v => v.gProcess = bm.Gprocess);
        foreach (string field in Closed.Split(' '))
            ((GameObject)typeof(ButtonManager).GetField(field).GetValue(bm)).SetActive(false);
        foreach (GameObject button in bm.fieldButton) button.SetActive(false);
        Text talk = Scene.Add<Text>("talkTest", bm.dialogButton);
        Scene.Add<CuationLanguage>("cuationText", bm.cuationWindow);

        // The coupon's reward window with its labels sits beside the coupon window, which closes as the reward shows.
        GameObject reward = Scene.Object("getItemRoot", bmObject);
        reward.SetActive(false);
        CouponInputProcess coupon = Scene.Add<CouponInputProcess>("CouponInput", bm.couponWindowRoot, set: c =>
        {
            (c.bmanager, c.couponInputWindow, c.getItemRoot) = (bm, bm.couponWindowRoot, reward);
            (c.itemName, c.itemCount) = (Scene.Object("itemName", reward).AddComponent<Text>(), Scene.Object("itemCount", reward).AddComponent<Text>());
        });
        coupon.cautionWindow.SetActive(false);
        Scene.Sit("CheckCouponButton", bm.couponWindowRoot);
        // The windows that no game handler closes: the quest result and the coupon's reward and warning.
        GameObject[] closable = { bm.questResultWindow, reward, coupon.cautionWindow };
        Scene.Words["close"] = name =>
        {
            GameObject window = closable.FirstOrDefault(w => w.name == name && w.activeInHierarchy);
            if (window == null) Console.WriteLine($"  close:{name}: no such window is open with a close button, nothing happens");
            else window.SetActive(false);
        };

        // NPCs are built inactive, so their Awake finds the waypoints set here.
        GameObject[] marks = new GameObject[Npcs.Length - 1];
        for (int i = 0; i < Npcs.Length; i++)
        {
            GameObject npc = Scene.Object(Npcs[i], town);
            npc.SetActive(false);
            npc.transform.position = new Vector3(i * 10, 0, 20);
            npc.AddComponent<CharacterController>();
            dynamic fsm = Npcs[i] == "James" ? npc.AddComponent<JamesFMS>() : (FSMBase)npc.AddComponent<NPCFSM>();
            fsm.ID = Npcs[i] == "Elizabeth" ? "Eelizabeth" : Npcs[i];
            fsm.dialogButton = bm.dialogButton;
            fsm.talkTest = talk;
            fsm.moveSpeed = 2f;
            fsm.turnSpeed = 360f;
            if (Npcs[i] != "James")
            {
                GameObject way = Scene.Object(Npcs[i] + "WayPoints", town);
                way.transform.position = npc.transform.position + new Vector3(0, 0, -4);
                for (int w = 0; w < 3; w++) Scene.Object("WayPoint" + w, way).transform.position = npc.transform.position + new Vector3(w * 3, 0, 4);
                fsm.wayPoint = way.transform;
            }
            if (i < marks.Length)
            {
                marks[i] = Scene.Object(Npcs[i] + "QuestMark", npc);
                marks[i].SetActive(false);
            }
            if (Npcs[i] == "Merchant") Scene.Add<MerchaentTalkBox>("MerchantTalk", npc);
            if (Npcs[i] == "Elizabeth")
                Scene.Add<TalkBoxProcess>("TalkBox", npc, set: t => { t.questresultWindow = bm.questResultWindow; t.levelupWindow = bm.pView.levelUpFx; });
            npc.SetActive(true);
        }
        bm.qManager = Scene.Add<QuestManager>("QuestManager", town, arrays: 7, set: q => { q.questMarks = marks; q.gProcess = bm.Gprocess; });

        foreach (string id in Doors)
            Scene.Add<DoorId>(id, town, set: d => { d.ID = id; d.dialogButton = bm.dialogButton; d.talkTest = talk; }).betFx.SetActive(false);
        return bm;
    }

    /// <summary>The player walks into (or out of) the trigger of the NPC or door NAME, leaving the one it stood in first.</summary>
    static void Walk(string name, bool into)
    {
        GameObject target = Npcs.Contains(name) || Doors.Contains(name) ? GameObject.Find(name) : null;
        if (target == null) throw new ArgumentException("no NPC or door named " + name);
        if (into && standing && standing != target) Scene.Send(standing, "OnTriggerExit", Scene.PlayerCollider());
        Scene.Send(target, into ? "OnTriggerEnter" : "OnTriggerExit", Scene.PlayerCollider());
        standing = into ? target : null;
    }
}
