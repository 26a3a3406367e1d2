/*
 * A full-screen story panel. Opening its UI block disables the main menu buttons, runs the first
 * opera instruction and loads the stage backdrop. After that, each frame shows the current
 * dialogue one character more and moves on whenever the opera manager reports the instruction
 * ended. showText supplies the text and OnClick forwards taps. showPrompt records the icon and
 * target that fly to the menu and are passed to flyinEvent when the story ends, before the panel
 * hides itself.
 */
using UnityEngine;
using Assets.GameLogic.GameModules.OperaModule;
using Assets.GameLogic.GameModules.DataModule;
using Assets.GameLogic.Data;
using Assets.Core;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.TeachingModule;

public class BlackUI : MonoBehaviour
{
    /// <summary>
    /// Scroll delay. Update only counts it down, and once it is spent it stays at zero until
    /// doNextInstruction restores it. After that, one character is added per frame.
    /// </summary>
    private const float INTERVAL = 0.0002f;
    private float _interval = INTERVAL;
    private ExeState exeState;       // 是否执行中
    private string message;
    private int pos;
    public GameObject info;          // 信息显示框
    private string iconName;
    /// <summary>
    /// Recorded by showPrompt and read when the story ends, both to fly the icon and to notify
    /// flyinEvent subscribers.
    /// </summary>
    private IconFlyin.FlyTarget targetType;
    public static BlackUI Instance;
    public delegate void FlyinEventHandler(IconFlyin.FlyTarget targetType);
    public event FlyinEventHandler flyinEvent;
    void Awake()
    {
        Instance = this;
    }
    void OnDestroy()
    {
        Instance = null;
    }
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        // Example: once the delay is spent, the message "abc" gains 'a', 'b' and 'c' on three
        // successive frames. A null or empty message shows nothing.
        if (_interval <= 0)
        {
            if (message != null && message != string.Empty)
            {
                textShowUpdate();
            }
        }
        else
        {
            _interval -= Time.deltaTime; 
        }
        // Polled every frame, so an instruction that ends by itself advances without a tap.
        // doNextInstruction ignores the call while the state is _waitUpdate.
        if (Module<OperaModule>.Instance.operaMgr.InstrutState == ExeState._end)          // 每条剧情播放完成后 
        {
            doNextInstruction();
        }
    }
    //设置背景
    void setBackground()
    {
        OperaManager opmgr = Module<OperaModule>.Instance.operaMgr;
        
        Transform uiObj = DRAVEVANHelper.GetChildRecursively(this.gameObject, "Stage");
        Transform plane = uiObj.FindChild("Plane");

        string iconPath = "scene/" + opmgr.StageBackground;
        if (opmgr.StageBackground != null)   // no drama names a stage: the plane keeps its own picture
        plane.gameObject.renderer.material.mainTexture = (Texture)ResourceMgr.Load(iconPath);

    }

    void OnUIToggle(UIBlock ui)
    {
        if (ui.Opened)
        {
            MainUI.Instance.ButtonController.EnableCollider(false);
            Module<TeachingManager>.Instance.CheckBlackUI = true;
                                    
            Module<OperaModule>.Instance.operaMgr.IsShowing = true;

            // The first instruction runs before setBackground, so the backdrop uses
            // StageBackground as that instruction left it.
            doNextInstruction();
            setBackground();
            if (FunctionView.Instance != null)
            {
                // Removing before adding keeps a single DoOpen subscription however often the
                // panel is opened.
                flyinEvent -= FunctionView.Instance.DoOpen;
                flyinEvent += FunctionView.Instance.DoOpen;
            }
        }
        else
        {
            MainUI.Instance.ButtonController.FoldButtons(false);    // 开场剧情关闭后 ，菜单栏恢复
            if (FunctionView.Instance != null)
                FunctionView.Instance.DoOpen(targetType);
            Module<OperaModule>.Instance.operaMgr.IsShowing = false;
            Transform uiObj = DRAVEVANHelper.GetChildRecursively(this.gameObject, "Stage");
            Transform plane = uiObj.FindChild("Plane");
            // Frees the backdrop loaded by setBackground. The extra unload and garbage collection
            // run only on low-memory devices or after a low-memory warning.
            Resources.UnloadAsset(plane.gameObject.renderer.material.mainTexture);

            if (DRAVEVANHelper.LowMemWaring || DRAVEVANHelper.LowMemDevice)
                DRAVEVANHelper.UnloadUnuseAndGC();
        }
    }
    // 点击屏幕，结束等待点击的指令
    void OnClick()
    {
        Module<OperaModule>.Instance.operaMgr.tap();
    }
    // 选择下步剧情发展
    void doNextInstruction()
    {
        // In _waitUpdate the current text stays on screen and nothing is reset.
        if (Module<OperaModule>.Instance.operaMgr.InstrutState == ExeState._waitUpdate)
            return;
        // Clears the label and restarts the delay before the instruction runs, so text it supplies
        // scrolls in from its first character.
        pos = 0;
        _interval = INTERVAL;
        UILabel label = info.GetComponent<UILabel>();
        label.text = string.Empty;
        OperaManager opmgr = Module<OperaModule>.Instance.operaMgr;
        exeState = opmgr.exeFirstInstruct();                           // 执行下一步指令
        if (exeState == ExeState._end) // 剧情结束
        {
            // The enum values are compared as integers. Only targets ordered before HoldArea fly
            // an icon or notify subscribers; later targets just close the panel.
            if ((int)this.targetType < (int)IconFlyin.FlyTarget.HoldArea && IconFlyin.Instance != null)
            {
                IconFlyin.Instance.AddIcon(iconName, targetType, true);                 // 关闭剧情节描后，图标飞出                
            }
            // 开场功能阶段数大于 25 者，不通知功能表已开启，非开场功能（如：塔防，滴滴）不通知功能表
            if ((int)this.targetType < (int)IconFlyin.FlyTarget.HoldArea && flyinEvent != null)
            {
                flyinEvent(targetType);
            }
            MainUI.Instance.ShowUIBlock("BlackUI", false);
            opmgr.showDrama();
        }
    }
	// 文字显示
	public void showText(Dialogue dialogue)
	{
        // Only stores the text; textShowUpdate reveals it on later frames.
        TalkMessageData data = Module<TalkMessageManager>.Instance.GetTalkMessageData(dialogue.messageID);
        message = data.name;
	}
    // 文字滚动显示
    void textShowUpdate()
    {
        Transform trans = null;
        trans = info.transform;   
        UILabel label = trans.GetComponent<UILabel>();
        if (label.text.Length == message.Length)
            return;
        if (pos < message.Length)
        {
            label.text += message[pos];
            pos++;
        }
    }
    // 功能图标显示及介绍
    public void showPrompt(PromptTarget pt)
    {
        // Both children are found by name anywhere below this object. If either is missing,
        // nothing is recorded and the previous icon and target stay in effect.
        Transform sptr = DRAVEVANHelper.GetChildRecursively(this.gameObject, "Sprite");
        Transform tptr = DRAVEVANHelper.GetChildRecursively(this.gameObject, "textTip");
        if (sptr != null && tptr != null)
        {  
            UISprite spt = sptr.gameObject.GetComponent<UISprite>();
            spt.spriteName = pt.spriteName;
            iconName = pt.spriteName;
            targetType = pt.flyinTarget;

            if (targetType == IconFlyin.FlyTarget.Trainning)
            {
                FunctionView.Instance.SetPractics(true);
            }
            UILabel txt = tptr.gameObject.GetComponent<UILabel>();
            string str = string.Empty;
            // Only the five menu targets below get a hint, built from the shared function_openhint
            // text and the localized menu name. Every other target clears the tip.
            switch (pt.flyinTarget)
            {
                case IconFlyin.FlyTarget.Bag:
                    str = string.Format(Localization.GetString("function_openhint"),Localization.GetString("mainui_bag"));
                    break;
                case IconFlyin.FlyTarget.Compass:
                    str = string.Format(Localization.GetString("function_openhint"),Localization.GetString("mainui_compass"));
                    break;
                case IconFlyin.FlyTarget.forge:
                    str = string.Format(Localization.GetString("function_openhint"),Localization.GetString("mainui_forge"));
                    break;
                case IconFlyin.FlyTarget.tactics:
                    str = string.Format(Localization.GetString("function_openhint"),Localization.GetString("mainui_tactics"));
                    break;
                case IconFlyin.FlyTarget.Team:
                    str = string.Format(Localization.GetString("function_openhint"),Localization.GetString("mainui_team"));
                    break;
                default:
                    str = string.Empty;
                    break;
            }

            txt.text = str;

        }
    }


    public bool Opened()
    {
        UIBlock ui = this.GetComponent<UIBlock>();
        return ui.Opened;
    }
}
