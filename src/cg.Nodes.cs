// The rest of the uScript graph "shack3" (cg.cs, cg.UnityHooks.cs): its action nodes, the scene objects it finds, and the relays
// that lead each node's Finished (or the end of a delay) to the next node, from the start event to the end.
using UnityEngine;

public partial class cg
{
    delegate void ContinueExecution();

    /// <summary>
    /// Every graph node has its own action instance, because a node keeps its own state between its
    /// In call and its end. Each delay node answers AfterDelay for itself alone, and the destroy
    /// node answers WaitOneTick for itself alone. The number ending each field name is the node
    /// number. The same number ends the node's parameter fields, its handler and its relay, so
    /// renumbering a node means renaming all of them together.
    /// </summary>
    private uScriptAct_SetActive logic_uScriptAct_SetActive_uScriptAct_SetActive_1 = new uScriptAct_SetActive();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_9 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_11 = new uScriptAct_UIFadeInOut();
    private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_19 = new uScriptAct_Delay();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_14 = new uScriptAct_UIFadeInOut();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_16 = new uScriptAct_PlayAnimation();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_18 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_21 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_25 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_28 = new uScriptAct_UIFadeInOut();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_29 = new uScriptAct_PlayAnimation();
    private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_34 = new uScriptAct_Delay();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_35 = new uScriptAct_PlayAnimation();
    private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_36 = new uScriptAct_Delay();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_38 = new uScriptAct_UIFadeInOut();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_40 = new uScriptAct_PlayAnimation();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_41 = new uScriptAct_PlayAnimation();
    private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_43 = new uScriptAct_Delay();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_45 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_46 = new uScriptAct_UIFadeInOut();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_48 = new uScriptAct_PlayAnimation();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_50 = new uScriptAct_PlayAnimation();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_51 = new uScriptAct_UIFadeInOut();
    private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_54 = new uScriptAct_Delay();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_55 = new uScriptAct_PlayAnimation();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_57 = new uScriptAct_UIFadeInOut();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_59 = new uScriptAct_PlayAnimation();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_60 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_62 = new uScriptAct_UIFadeInOut();
    private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_64 = new uScriptAct_Delay();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_66 = new uScriptAct_PlayAnimation();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_67 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_72 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_73 = new uScriptAct_UIFadeInOut();
    private uScriptAct_SetActive logic_uScriptAct_SetActive_uScriptAct_SetActive_75 = new uScriptAct_SetActive();
    private uScriptAct_SetActive logic_uScriptAct_SetActive_uScriptAct_SetActive_76 = new uScriptAct_SetActive();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_77 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_78 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_79 = new uScriptAct_UIFadeInOut();
    private uScriptAct_PlaySubtitle logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_81 = new uScriptAct_PlaySubtitle();
    private uScriptAct_PlaySubtitle logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_82 = new uScriptAct_PlaySubtitle();
    private uScriptAct_PlaySubtitle logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_83 = new uScriptAct_PlaySubtitle();
    private uScriptAct_PlaySubtitle logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_84 = new uScriptAct_PlaySubtitle();
    private uScriptAct_PlaySubtitle logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_85 = new uScriptAct_PlaySubtitle();
    private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_86 = new uScriptAct_Delay();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_87 = new uScriptAct_PlayAnimation();
    private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_89 = new uScriptAct_Delay();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_90 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_97 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_99 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_100 = new uScriptAct_UIFadeInOut();
    private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_101 = new uScriptAct_Delay();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_102 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_103 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_105 = new uScriptAct_UIFadeInOut();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_106 = new uScriptAct_UIFadeInOut();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_112 = new uScriptAct_PlayAnimation();
    private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_113 = new uScriptAct_Delay();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_115 = new uScriptAct_UIFadeInOut();
    private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_116 = new uScriptAct_Delay();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_117 = new uScriptAct_PlayAnimation();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_120 = new uScriptAct_UIFadeInOut();
    private uScriptAct_SetActive logic_uScriptAct_SetActive_uScriptAct_SetActive_123 = new uScriptAct_SetActive();
    private uScriptAct_SetActive logic_uScriptAct_SetActive_uScriptAct_SetActive_126 = new uScriptAct_SetActive();
    private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_133 = new uScriptAct_Delay();
    private uScriptAct_PlaySubtitle logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_134 = new uScriptAct_PlaySubtitle();
    private uScriptAct_PlaySubtitle logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_135 = new uScriptAct_PlaySubtitle();
    private uScriptAct_PlaySubtitle logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_136 = new uScriptAct_PlaySubtitle();
    private uScriptAct_PlayAudioSource logic_uScriptAct_PlayAudioSource_uScriptAct_PlayAudioSource_139 = new uScriptAct_PlayAudioSource();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_141 = new uScriptAct_PlayAnimation();
    private uScriptAct_PlayAnimation logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_142 = new uScriptAct_PlayAnimation();
    private uScriptAct_SetActive logic_uScriptAct_SetActive_uScriptAct_SetActive_144 = new uScriptAct_SetActive();
    private uScriptAct_SetActive logic_uScriptAct_SetActive_uScriptAct_SetActive_145 = new uScriptAct_SetActive();
    private uScriptAct_SetActive logic_uScriptAct_SetActive_uScriptAct_SetActive_146 = new uScriptAct_SetActive();
    private uScriptAct_Delay logic_uScriptAct_Delay_uScriptAct_Delay_147 = new uScriptAct_Delay();
    private uScriptAct_UIFadeInOut logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_148 = new uScriptAct_UIFadeInOut();
    private uScriptAct_SetActive logic_uScriptAct_SetActive_uScriptAct_SetActive_149 = new uScriptAct_SetActive();
    private uScriptAct_Destroy logic_uScriptAct_Destroy_uScriptAct_Destroy_152 = new uScriptAct_Destroy();

    /// <summary>
    /// Presets the parameter fields that the handlers pass by name instead of as literals.
    /// SetActive_1 and SetActive_123 become true, the sleep animation (node 16) gets the Loop wrap
    /// mode, and the fade-in flag is turned on for nodes 18, 46, 67, 77, 99, 120 and 148. Every
    /// other parameter field named in the handlers keeps the value it was declared with; the fade
    /// directions of nodes 45, 78, 79, 97, 100 and 103 are among them.
    /// </summary>
    public cg()
    {
        logic_uScriptAct_SetActive_Active_1 = true;
        logic_uScriptAct_PlayAnimation_AnimWrapMode_16 = WrapMode.Loop;
        logic_uScriptAct_UIFadeInOut_IsFadeIn_18 = true;
        logic_uScriptAct_UIFadeInOut_IsFadeIn_46 = true;
        logic_uScriptAct_UIFadeInOut_IsFadeIn_67 = true;
        logic_uScriptAct_UIFadeInOut_IsFadeIn_77 = true;
        logic_uScriptAct_UIFadeInOut_IsFadeIn_99 = true;
        logic_uScriptAct_UIFadeInOut_IsFadeIn_120 = true;
        logic_uScriptAct_SetActive_Active_123 = true;
        logic_uScriptAct_UIFadeInOut_IsFadeIn_148 = true;
    }

    void UpdateEditorValues()
    {
    }

    /// <summary>
    /// Binds the start event again, then resolves each scene object the graph touches by its path
    /// under the CG root. GameObject.Find returns only active objects and gives null for a path it
    /// cannot match. So each path must exist and be active when this runs, or the node fed by that
    /// local gets null. Several locals share one path (Black, Glow, Subtitle, Title, Hero, Picture,
    /// King), one local per node input, so renaming an object in the scene means changing every
    /// line that names its path.
    /// </summary>
    void SyncUnityHooks()
    {
        SyncEventListeners();
        local_2_UnityEngine_GameObject = GameObject.Find("CG/Stage");
        local_3_UnityEngine_GameObject = GameObject.Find("CG/Camera");
        local_4_UnityEngine_GameObject = GameObject.Find("CG/Camera/Black");
        local_5_UnityEngine_GameObject = GameObject.Find("CG/Camera/Subtitle");
        local_6_UnityEngine_GameObject = GameObject.Find("CG/Camera/Black");
        local_7_UnityEngine_GameObject = GameObject.Find("CG/Camera/Title");
        local_8_UnityEngine_GameObject = GameObject.Find("CG/Camera/Title");
        local_10_UnityEngine_GameObject = GameObject.Find("CG/Stage/Hero");
        local_12_UnityEngine_GameObject = GameObject.Find("CG/Camera/Glow");
        local_13_UnityEngine_GameObject = GameObject.Find("CG/Camera/Glow");
        local_15_UnityEngine_GameObject = GameObject.Find("CG/Camera/Glow");
        local_17_UnityEngine_GameObject = GameObject.Find("CG/Camera/Glow");
        local_22_UnityEngine_GameObject = GameObject.Find("CG/Stage/Hero");
        local_23_UnityEngine_GameObject = GameObject.Find("CG/Stage/Hero");
        local_24_UnityEngine_GameObject = GameObject.Find("CG/Camera/Black");
        local_26_UnityEngine_GameObject = GameObject.Find("CG/Stage/Villain");
        local_27_UnityEngine_GameObject = GameObject.Find("CG/Stage/Soldier1");
        local_30_UnityEngine_GameObject = GameObject.Find("CG/Stage/Soldier2");
        local_31_UnityEngine_GameObject = GameObject.Find("CG/Camera/Black");
        local_32_UnityEngine_GameObject = GameObject.Find("CG/Camera/Glow");
        local_37_UnityEngine_GameObject = GameObject.Find("CG/Stage/Villain");
        local_39_UnityEngine_GameObject = GameObject.Find("CG/Stage/Shack");
        local_42_UnityEngine_GameObject = GameObject.Find("CG/Camera/Glow");
        local_44_UnityEngine_GameObject = GameObject.Find("CG/Stage/Hero");
        local_49_UnityEngine_GameObject = GameObject.Find("CG/Camera/Black");
        local_52_UnityEngine_GameObject = GameObject.Find("CG/Stage/Hero");
        local_56_UnityEngine_GameObject = GameObject.Find("CG/Stage/Villain");
        local_58_UnityEngine_GameObject = GameObject.Find("CG/Camera/Black");
        local_61_UnityEngine_GameObject = GameObject.Find("CG/Camera/Picture");
        local_63_UnityEngine_GameObject = GameObject.Find("CG/Stage/Villain");
        local_68_UnityEngine_GameObject = GameObject.Find("CG/Camera/Picture");
        local_69_UnityEngine_GameObject = GameObject.Find("CG/Camera/Glow");
        local_70_UnityEngine_GameObject = GameObject.Find("CG/Camera/Glow");
        local_71_UnityEngine_GameObject = GameObject.Find("CG/Stage/Soldier1");
        local_74_UnityEngine_GameObject = GameObject.Find("CG/Stage/Soldier2");
        local_88_UnityEngine_GameObject = GameObject.Find("CG/Camera/Picture");
        local_91_UnityEngine_GameObject = GameObject.Find("CG/Camera/Glow");
        local_92_UnityEngine_GameObject = GameObject.Find("CG/Camera/Black");
        local_93_UnityEngine_GameObject = GameObject.Find("CG/Camera/Subtitle");
        local_94_UnityEngine_GameObject = GameObject.Find("CG/Camera/Subtitle");
        local_95_UnityEngine_GameObject = GameObject.Find("CG/Camera/Subtitle");
        local_96_UnityEngine_GameObject = GameObject.Find("CG/Camera/Subtitle");
        local_98_UnityEngine_GameObject = GameObject.Find("CG/Camera/Subtitle");
        local_104_UnityEngine_GameObject = GameObject.Find("CG/Stage/Hero");
        local_108_UnityEngine_GameObject = GameObject.Find("CG/Camera/Black");
        local_109_UnityEngine_GameObject = GameObject.Find("CG/Camera/Black");
        local_111_UnityEngine_GameObject = GameObject.Find("CG/Camera/Picture");
        local_118_UnityEngine_GameObject = GameObject.Find("CG/Camera/Picture");
        local_121_UnityEngine_GameObject = GameObject.Find("CG/Camera/Glow");
        local_122_UnityEngine_GameObject = GameObject.Find("CG/Camera/Glow");
        local_124_UnityEngine_GameObject = GameObject.Find("CG/Camera/Title");
        local_127_UnityEngine_GameObject = GameObject.Find("CG/Camera/Title");
        local_128_UnityEngine_GameObject = GameObject.Find("CG/Stage/King");
        local_129_UnityEngine_GameObject = GameObject.Find("CG/Camera/Black");
        local_130_UnityEngine_GameObject = GameObject.Find("CG/Stage/King");
        local_131_UnityEngine_GameObject = GameObject.Find("CG/Camera/Picture");
        local_132_UnityEngine_GameObject = GameObject.Find("CG/Stage/King");
        local_137_UnityEngine_GameObject = GameObject.Find("CG/Stage/Villain");
        local_138_UnityEngine_GameObject = GameObject.Find("CG/Camera/Subtitle");
        local_140_UnityEngine_GameObject = GameObject.Find("CG/Audio");
        local_143_UnityEngine_GameObject = GameObject.Find("CG/Stage/Hero");
        local_150_UnityEngine_GameObject = GameObject.Find("CG/Stage");
        local_151_UnityEngine_GameObject = GameObject.Find("CG/Camera/Black");
        local_345_UnityEngine_GameObject = GameObject.Find("CG");
        // Because of the as-cast, the clip is null when nothing loads at that path or the asset is
        // not an AudioClip; node 139 receives whatever was found.
        logic_uScriptAct_PlayAudioSource_audioClip_139 = Resources.Load("Audio/Music/M7") as AudioClip;
    }

    void RegisterForUnityHooks()
    {
        SyncEventListeners();
    }

    /// <summary>
    /// Takes this component's own GameObject as the event source, gives it a uScript_Global if it
    /// has none, and subscribes the start handler to its uScriptStart event. The branch runs only
    /// while no source is stored or m_RegisteredForEvents is false.
    /// </summary>
    void SyncEventListeners()
    {
        if (null == event_UnityEngine_GameObject_Instance_0 || false == m_RegisteredForEvents)
        {
            event_UnityEngine_GameObject_Instance_0 = gameObject;
            uScript_Global component = event_UnityEngine_GameObject_Instance_0.GetComponent<uScript_Global>();
            if (null == component)
            {
                component = event_UnityEngine_GameObject_Instance_0.AddComponent<uScript_Global>();
            }
            component.uScriptStart += Instance_uScriptStart_0;
        }
    }

    /// <summary>
    /// Removes the start handler from the stored source. It does nothing when no source was stored
    /// or when the source no longer has a uScript_Global.
    /// </summary>
    void UnregisterEventListeners()
    {
        if (null != event_UnityEngine_GameObject_Instance_0)
        {
            uScript_Global component = event_UnityEngine_GameObject_Instance_0.GetComponent<uScript_Global>();
            if (null != component)
            {
                component.uScriptStart -= Instance_uScriptStart_0;
            }
        }
    }

    /// <summary>
    /// Entry of the chain. It makes Stage, Camera, Black and Subtitle active using the flag the
    /// constructor set to true. In the same call it starts a 1.5-second fade of Black with the
    /// fade-in flag off, so the fade begins as the scene appears. local_4 and local_6 are two
    /// lookups of the same Black path.
    /// </summary>
    void Instance_uScriptStart_0(object o, System.EventArgs e)
    {
        logic_uScriptAct_SetActive_uScriptAct_SetActive_1.In(new GameObject[] { local_2_UnityEngine_GameObject, local_3_UnityEngine_GameObject, local_4_UnityEngine_GameObject, local_5_UnityEngine_GameObject }, logic_uScriptAct_SetActive_Active_1);
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_9.In(new GameObject[] { local_6_UnityEngine_GameObject }, 1.5f, false);
    }

    void uScriptAct_UIFadeInOut_Finished_9(object o, System.EventArgs e)
    {
        // Fades the Title in over 1 second; the literal true is the fade-in flag, the same
        // argument that other nodes take from their IsFadeIn fields.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_11.In(new GameObject[] { local_7_UnityEngine_GameObject }, 1f, true);
    }

    void uScriptAct_UIFadeInOut_Finished_11(object o, System.EventArgs e)
    {
        // Starts a 2-second delay and raises its driven flag; nothing else runs until
        // Relay_DrivenDelay_19 sees the delay end. Worked through: the Title takes 1 second to
        // fade in, holds for these 2 seconds, then takes 1 second to fade out.
        logic_uScriptAct_Delay_uScriptAct_Delay_19.In(2f, false);
        logic_uScriptAct_Delay_DrivenDelay_19 = true;
    }

    /// <summary>
    /// Each call asks the delay node again through DrivenDelay and keeps its answer in the flag.
    /// The Title's 1-second fade out starts only in a call where that answer is true and AfterDelay
    /// is also set. Every Relay_DrivenDelay below follows this pattern with its own node, duration
    /// and next step.
    /// </summary>
    void Relay_DrivenDelay_19()
    {
        logic_uScriptAct_Delay_DrivenDelay_19 = logic_uScriptAct_Delay_uScriptAct_Delay_19.DrivenDelay();
        if (logic_uScriptAct_Delay_DrivenDelay_19 && logic_uScriptAct_Delay_uScriptAct_Delay_19.AfterDelay)
        {
            logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_14.In(new GameObject[] { local_8_UnityEngine_GameObject }, 1f, false);
        }
    }

    void uScriptAct_UIFadeInOut_Finished_14(object o, System.EventArgs e)
    {
        // Starts the Hero's sleep animation, using the Loop wrap mode preset in the constructor.
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_16.In(new GameObject[] { local_10_UnityEngine_GameObject }, "sleep", 1f, logic_uScriptAct_PlayAnimation_AnimWrapMode_16, false);
    }

    void uScriptAct_PlayAnimation_Finished_16(object o, System.EventArgs e)
    {
        // First of four Glow fades (nodes 18, 21, 25 and 28) that run in, out, in, out. That is 1
        // + 0.5 + 0.5 + 0.5 = 2.5 seconds of Glow before the Hero wakes. Each fade uses its own
        // lookup of the Glow path.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_18.In(new GameObject[] { local_12_UnityEngine_GameObject }, 1f, logic_uScriptAct_UIFadeInOut_IsFadeIn_18);
    }

    void uScriptAct_UIFadeInOut_Finished_18(object o, System.EventArgs e)
    {
        // Second Glow fade, out over 0.5 seconds.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_21.In(new GameObject[] { local_13_UnityEngine_GameObject }, 0.5f, false);
    }

    void uScriptAct_UIFadeInOut_Finished_21(object o, System.EventArgs e)
    {
        // Third Glow fade, in again over 0.5 seconds.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_25.In(new GameObject[] { local_15_UnityEngine_GameObject }, 0.5f, true);
    }

    void uScriptAct_UIFadeInOut_Finished_25(object o, System.EventArgs e)
    {
        // Fourth Glow fade, out over 0.5 seconds; the wake animation starts only after this one.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_28.In(new GameObject[] { local_17_UnityEngine_GameObject }, 0.5f, false);
    }

    void uScriptAct_UIFadeInOut_Finished_28(object o, System.EventArgs e)
    {
        // Plays the Hero's wake animation. Its wrap mode comes from field 29, which the
        // constructor does not set.
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_29.In(new GameObject[] { local_22_UnityEngine_GameObject }, "wake", 1f, logic_uScriptAct_PlayAnimation_AnimWrapMode_29, false);
    }

    void uScriptAct_PlayAnimation_Finished_29(object o, System.EventArgs e)
    {
        // Half-second pause after the wake node before the run starts, carried on by
        // Relay_DrivenDelay_34.
        logic_uScriptAct_Delay_uScriptAct_Delay_34.In(0.5f, false);
        logic_uScriptAct_Delay_DrivenDelay_34 = true;
    }

    void Relay_DrivenDelay_34()
    {
        logic_uScriptAct_Delay_DrivenDelay_34 = logic_uScriptAct_Delay_uScriptAct_Delay_34.DrivenDelay();
        if (logic_uScriptAct_Delay_DrivenDelay_34 && logic_uScriptAct_Delay_uScriptAct_Delay_34.AfterDelay)
        {
            // Starts the Hero's run once delay 34 reports its end. local_23 is a separate lookup
            // of the same Hero path used by the sleep and wake nodes.
            logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_35.In(new GameObject[] { local_23_UnityEngine_GameObject }, "run", 1f, logic_uScriptAct_PlayAnimation_AnimWrapMode_35, false);
        }
    }

    void uScriptAct_PlayAnimation_Finished_35(object o, System.EventArgs e)
    {
        // Lets the run go for 1 second (delay 36) before Black fades in.
        logic_uScriptAct_Delay_uScriptAct_Delay_36.In(1f, false);
        logic_uScriptAct_Delay_DrivenDelay_36 = true;
    }

    void Relay_DrivenDelay_36()
    {
        logic_uScriptAct_Delay_DrivenDelay_36 = logic_uScriptAct_Delay_uScriptAct_Delay_36.DrivenDelay();
        if (logic_uScriptAct_Delay_DrivenDelay_36 && logic_uScriptAct_Delay_uScriptAct_Delay_36.AfterDelay)
        {
            // Fades Black in over 0.5 seconds once delay 36 ends. This is the third of the Black
            // lookups, following the earlier fades on local_6.
            logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_38.In(new GameObject[] { local_24_UnityEngine_GameObject }, 0.5f, true);
        }
    }

    void uScriptAct_UIFadeInOut_Finished_38(object o, System.EventArgs e)
    {
        // Starts the Villain's ride; its wrap mode comes from field 40, which the constructor does
        // not set.
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_40.In(new GameObject[] { local_26_UnityEngine_GameObject }, "ride", 1f, logic_uScriptAct_PlayAnimation_AnimWrapMode_40, false);
    }

    void uScriptAct_PlayAnimation_Finished_40(object o, System.EventArgs e)
    {
        // One node plays ride on Soldier1 and Soldier2 together, so both soldiers start in the
        // same call.
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_41.In(new GameObject[] { local_27_UnityEngine_GameObject, local_30_UnityEngine_GameObject }, "ride", 1f, logic_uScriptAct_PlayAnimation_AnimWrapMode_41, false);
    }

    void uScriptAct_PlayAnimation_Finished_41(object o, System.EventArgs e)
    {
        // Half-second delay 43 before the next pair of fades.
        logic_uScriptAct_Delay_uScriptAct_Delay_43.In(0.5f, false);
        logic_uScriptAct_Delay_DrivenDelay_43 = true;
    }

    void Relay_DrivenDelay_43()
    {
        logic_uScriptAct_Delay_DrivenDelay_43 = logic_uScriptAct_Delay_uScriptAct_Delay_43.DrivenDelay();
        if (logic_uScriptAct_Delay_DrivenDelay_43 && logic_uScriptAct_Delay_uScriptAct_Delay_43.AfterDelay)
        {
            // Black's 0.5-second fade here takes its direction from IsFadeIn_45, which the
            // constructor does not set. By contrast, the next fade on Glow (node 46) is preset to
            // fade in.
            logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_45.In(new GameObject[] { local_31_UnityEngine_GameObject }, 0.5f, logic_uScriptAct_UIFadeInOut_IsFadeIn_45);
        }
    }

    void uScriptAct_UIFadeInOut_Finished_45(object o, System.EventArgs e)
    {
        // Fades Glow over 1 second with the fade-in flag preset in the constructor.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_46.In(new GameObject[] { local_32_UnityEngine_GameObject }, 1f, logic_uScriptAct_UIFadeInOut_IsFadeIn_46);
    }

    void uScriptAct_UIFadeInOut_Finished_46(object o, System.EventArgs e)
    {
        // Plays the Villain's attack; local_37 is a second lookup of the Villain path.
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_48.In(new GameObject[] { local_37_UnityEngine_GameObject }, "attack", 1f, logic_uScriptAct_PlayAnimation_AnimWrapMode_48, false);
    }

    void uScriptAct_PlayAnimation_Finished_48(object o, System.EventArgs e)
    {
        // Plays burn on the Shack, with the Loop wrap mode written as a literal instead of a
        // field.
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_50.In(new GameObject[] { local_39_UnityEngine_GameObject }, "burn", 1f, WrapMode.Loop, false);
    }

    void uScriptAct_PlayAnimation_Finished_50(object o, System.EventArgs e)
    {
        // Fades Glow out over 1 second after the burn node ends.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_51.In(new GameObject[] { local_42_UnityEngine_GameObject }, 1f, false);
    }

    void uScriptAct_UIFadeInOut_Finished_51(object o, System.EventArgs e)
    {
        // One-second delay 54 before the Hero draws.
        logic_uScriptAct_Delay_uScriptAct_Delay_54.In(1f, false);
        logic_uScriptAct_Delay_DrivenDelay_54 = true;
    }

    void Relay_DrivenDelay_54()
    {
        logic_uScriptAct_Delay_DrivenDelay_54 = logic_uScriptAct_Delay_uScriptAct_Delay_54.DrivenDelay();
        if (logic_uScriptAct_Delay_DrivenDelay_54 && logic_uScriptAct_Delay_uScriptAct_Delay_54.AfterDelay)
        {
            // Starts the Hero's draw once delay 54 ends.
            logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_55.In(new GameObject[] { local_44_UnityEngine_GameObject }, "draw", 1f, logic_uScriptAct_PlayAnimation_AnimWrapMode_55, false);
        }
    }

    void uScriptAct_PlayAnimation_Finished_55(object o, System.EventArgs e)
    {
        // Fades Black in over 0.5 seconds after the draw.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_57.In(new GameObject[] { local_49_UnityEngine_GameObject }, 0.5f, true);
    }

    void uScriptAct_UIFadeInOut_Finished_57(object o, System.EventArgs e)
    {
        // One node plays fight on the Hero and the Villain together, so both start in the same
        // call.
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_59.In(new GameObject[] { local_52_UnityEngine_GameObject, local_56_UnityEngine_GameObject }, "fight", 1f, logic_uScriptAct_PlayAnimation_AnimWrapMode_59, false);
    }

    void uScriptAct_PlayAnimation_Finished_59(object o, System.EventArgs e)
    {
        // Fades Black out over 0.5 seconds after the fight node ends.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_60.In(new GameObject[] { local_58_UnityEngine_GameObject }, 0.5f, false);
    }

    void uScriptAct_UIFadeInOut_Finished_60(object o, System.EventArgs e)
    {
        // Fades Picture in over 0.5 seconds; this is the first of the Picture lookups.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_62.In(new GameObject[] { local_61_UnityEngine_GameObject }, 0.5f, true);
    }

    void uScriptAct_UIFadeInOut_Finished_62(object o, System.EventArgs e)
    {
        // Half-second delay 64 before the Villain laughs.
        logic_uScriptAct_Delay_uScriptAct_Delay_64.In(0.5f, false);
        logic_uScriptAct_Delay_DrivenDelay_64 = true;
    }

    void Relay_DrivenDelay_64()
    {
        logic_uScriptAct_Delay_DrivenDelay_64 = logic_uScriptAct_Delay_uScriptAct_Delay_64.DrivenDelay();
        if (logic_uScriptAct_Delay_DrivenDelay_64 && logic_uScriptAct_Delay_uScriptAct_Delay_64.AfterDelay)
        {
            // Plays the Villain's laugh with a literal WrapMode.Once once delay 64 ends.
            logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_66.In(new GameObject[] { local_63_UnityEngine_GameObject }, "laugh", 1f, WrapMode.Once, false);
        }
    }

    void uScriptAct_PlayAnimation_Finished_66(object o, System.EventArgs e)
    {
        // A 1-second Picture fade that the constructor preset to fade in; it runs on local_68, a
        // separate Picture lookup.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_67.In(new GameObject[] { local_68_UnityEngine_GameObject }, 1f, logic_uScriptAct_UIFadeInOut_IsFadeIn_67);
    }

    void uScriptAct_UIFadeInOut_Finished_67(object o, System.EventArgs e)
    {
        // Glow fades in over 0.5 seconds here, then out over 0.5 seconds in the next step.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_72.In(new GameObject[] { local_69_UnityEngine_GameObject }, 0.5f, true);
    }

    void uScriptAct_UIFadeInOut_Finished_72(object o, System.EventArgs e)
    {
        // Glow fades out over 0.5 seconds.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_73.In(new GameObject[] { local_70_UnityEngine_GameObject }, 0.5f, false);
    }

    void uScriptAct_UIFadeInOut_Finished_73(object o, System.EventArgs e)
    {
        // Applies the Active flags of nodes 75 and 76 to Soldier1 and Soldier2; the constructor
        // sets neither flag. In the same call, Picture starts its 1-second fade. The chain goes on
        // from that fade's handler.
        logic_uScriptAct_SetActive_uScriptAct_SetActive_75.In(new GameObject[] { local_71_UnityEngine_GameObject }, logic_uScriptAct_SetActive_Active_75);
        logic_uScriptAct_SetActive_uScriptAct_SetActive_76.In(new GameObject[] { local_74_UnityEngine_GameObject }, logic_uScriptAct_SetActive_Active_76);
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_77.In(new GameObject[] { local_88_UnityEngine_GameObject }, 1f, logic_uScriptAct_UIFadeInOut_IsFadeIn_77);
    }

    void uScriptAct_UIFadeInOut_Finished_77(object o, System.EventArgs e)
    {
        // Glow fades over 0.5 seconds, then Black does the same. Both directions come from fields
        // 78 and 79, which the constructor does not set.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_78.In(new GameObject[] { local_91_UnityEngine_GameObject }, 0.5f, logic_uScriptAct_UIFadeInOut_IsFadeIn_78);
    }

    void uScriptAct_UIFadeInOut_Finished_78(object o, System.EventArgs e)
    {
        // Black's 0.5-second fade; the first subtitle waits for it.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_79.In(new GameObject[] { local_92_UnityEngine_GameObject }, 0.5f, logic_uScriptAct_UIFadeInOut_IsFadeIn_79);
    }

    void uScriptAct_UIFadeInOut_Finished_79(object o, System.EventArgs e)
    {
        // First of five subtitles, each shown for 3 seconds on its own lookup of the Subtitle
        // path. Each one starts from the handler of the one before, so the five add up to 15
        // seconds of text.
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_81.In(local_93_UnityEngine_GameObject, "The border village, on the third night of the war.", 3f);
    }

    void uScriptAct_PlaySubtitle_Finished_81(object o, System.EventArgs e)
    {
        // Second subtitle, 3 seconds, on local_94.
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_82.In(local_94_UnityEngine_GameObject, "Riders came out of the dark with fire.", 3f);
    }

    void uScriptAct_PlaySubtitle_Finished_82(object o, System.EventArgs e)
    {
        // Third subtitle, 3 seconds, on local_95.
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_83.In(local_95_UnityEngine_GameObject, "One soldier stood between them and the gate.", 3f);
    }

    void uScriptAct_PlaySubtitle_Finished_83(object o, System.EventArgs e)
    {
        // Fourth subtitle, 3 seconds, on local_96.
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_84.In(local_96_UnityEngine_GameObject, "Hold the line until the King comes!", 3f);
    }

    void uScriptAct_PlaySubtitle_Finished_84(object o, System.EventArgs e)
    {
        // Fifth and last subtitle of this group, 3 seconds, on local_98.
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_85.In(local_98_UnityEngine_GameObject, "He held it until dawn.", 3f);
    }

    void uScriptAct_PlaySubtitle_Finished_85(object o, System.EventArgs e)
    {
        // One-second delay 86 after the last subtitle before the Hero kneels.
        logic_uScriptAct_Delay_uScriptAct_Delay_86.In(1f, false);
        logic_uScriptAct_Delay_DrivenDelay_86 = true;
    }

    void Relay_DrivenDelay_86()
    {
        logic_uScriptAct_Delay_DrivenDelay_86 = logic_uScriptAct_Delay_uScriptAct_Delay_86.DrivenDelay();
        if (logic_uScriptAct_Delay_DrivenDelay_86 && logic_uScriptAct_Delay_uScriptAct_Delay_86.AfterDelay)
        {
            // Starts the Hero's kneel once delay 86 ends; its wrap mode comes from field 87, which
            // the constructor does not set.
            logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_87.In(new GameObject[] { local_104_UnityEngine_GameObject }, "kneel", 1f, logic_uScriptAct_PlayAnimation_AnimWrapMode_87, false);
        }
    }

    void uScriptAct_PlayAnimation_Finished_87(object o, System.EventArgs e)
    {
        // Half-second delay 89 after the kneel node.
        logic_uScriptAct_Delay_uScriptAct_Delay_89.In(0.5f, false);
        logic_uScriptAct_Delay_DrivenDelay_89 = true;
    }

    void Relay_DrivenDelay_89()
    {
        logic_uScriptAct_Delay_DrivenDelay_89 = logic_uScriptAct_Delay_uScriptAct_Delay_89.DrivenDelay();
        if (logic_uScriptAct_Delay_DrivenDelay_89 && logic_uScriptAct_Delay_uScriptAct_Delay_89.AfterDelay)
        {
            // Fades Black in over 1 second once delay 89 ends.
            logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_90.In(new GameObject[] { local_108_UnityEngine_GameObject }, 1f, true);
        }
    }

    void uScriptAct_UIFadeInOut_Finished_90(object o, System.EventArgs e)
    {
        // A second 1-second fade on Black, through another lookup of the same path. Its direction
        // comes from field 97, which the constructor does not set.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_97.In(new GameObject[] { local_109_UnityEngine_GameObject }, 1f, logic_uScriptAct_UIFadeInOut_IsFadeIn_97);
    }

    void uScriptAct_UIFadeInOut_Finished_97(object o, System.EventArgs e)
    {
        // Fades Picture over 1 second with the fade-in flag preset in the constructor.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_99.In(new GameObject[] { local_111_UnityEngine_GameObject }, 1f, logic_uScriptAct_UIFadeInOut_IsFadeIn_99);
    }

    void uScriptAct_UIFadeInOut_Finished_99(object o, System.EventArgs e)
    {
        // Another 1-second Picture fade, on local_118; its direction comes from field 100.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_100.In(new GameObject[] { local_118_UnityEngine_GameObject }, 1f, logic_uScriptAct_UIFadeInOut_IsFadeIn_100);
    }

    void uScriptAct_UIFadeInOut_Finished_100(object o, System.EventArgs e)
    {
        // One-second delay 101 before the Glow fades.
        logic_uScriptAct_Delay_uScriptAct_Delay_101.In(1f, false);
        logic_uScriptAct_Delay_DrivenDelay_101 = true;
    }

    void Relay_DrivenDelay_101()
    {
        logic_uScriptAct_Delay_DrivenDelay_101 = logic_uScriptAct_Delay_uScriptAct_Delay_101.DrivenDelay();
        if (logic_uScriptAct_Delay_DrivenDelay_101 && logic_uScriptAct_Delay_uScriptAct_Delay_101.AfterDelay)
        {
            // Glow fades in over 0.5 seconds once delay 101 ends. The next step fades it over 0.5
            // seconds again, in the direction set by field 103.
            logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_102.In(new GameObject[] { local_121_UnityEngine_GameObject }, 0.5f, true);
        }
    }

    void uScriptAct_UIFadeInOut_Finished_102(object o, System.EventArgs e)
    {
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_103.In(new GameObject[] { local_122_UnityEngine_GameObject }, 0.5f, logic_uScriptAct_UIFadeInOut_IsFadeIn_103);
    }

    void uScriptAct_UIFadeInOut_Finished_103(object o, System.EventArgs e)
    {
        // The Title comes back: 1 second in here, then 1 second out in the next step. Unlike its
        // first appearance, there is no delay between the two fades.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_105.In(new GameObject[] { local_124_UnityEngine_GameObject }, 1f, true);
    }

    void uScriptAct_UIFadeInOut_Finished_105(object o, System.EventArgs e)
    {
        // Fades the Title out over 1 second.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_106.In(new GameObject[] { local_127_UnityEngine_GameObject }, 1f, false);
    }

    void uScriptAct_UIFadeInOut_Finished_106(object o, System.EventArgs e)
    {
        // Starts the King's ride; the three King lookups (128, 130, 132) all resolve the same
        // path.
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_112.In(new GameObject[] { local_128_UnityEngine_GameObject }, "ride", 1f, logic_uScriptAct_PlayAnimation_AnimWrapMode_112, false);
    }

    void uScriptAct_PlayAnimation_Finished_112(object o, System.EventArgs e)
    {
        // One-second delay 113 while the King rides.
        logic_uScriptAct_Delay_uScriptAct_Delay_113.In(1f, false);
        logic_uScriptAct_Delay_DrivenDelay_113 = true;
    }

    void Relay_DrivenDelay_113()
    {
        logic_uScriptAct_Delay_DrivenDelay_113 = logic_uScriptAct_Delay_uScriptAct_Delay_113.DrivenDelay();
        if (logic_uScriptAct_Delay_DrivenDelay_113 && logic_uScriptAct_Delay_uScriptAct_Delay_113.AfterDelay)
        {
            // Fades Black out over 0.5 seconds once delay 113 ends.
            logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_115.In(new GameObject[] { local_129_UnityEngine_GameObject }, 0.5f, false);
        }
    }

    void uScriptAct_UIFadeInOut_Finished_115(object o, System.EventArgs e)
    {
        // Half-second delay 116 before the King stands.
        logic_uScriptAct_Delay_uScriptAct_Delay_116.In(0.5f, false);
        logic_uScriptAct_Delay_DrivenDelay_116 = true;
    }

    void Relay_DrivenDelay_116()
    {
        logic_uScriptAct_Delay_DrivenDelay_116 = logic_uScriptAct_Delay_uScriptAct_Delay_116.DrivenDelay();
        if (logic_uScriptAct_Delay_DrivenDelay_116 && logic_uScriptAct_Delay_uScriptAct_Delay_116.AfterDelay)
        {
            // Plays stand on the King with a literal Loop wrap mode. local_130 is the same King
            // lookup that node 142 later uses for the salute.
            logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_117.In(new GameObject[] { local_130_UnityEngine_GameObject }, "stand", 1f, WrapMode.Loop, false);
        }
    }

    void uScriptAct_PlayAnimation_Finished_117(object o, System.EventArgs e)
    {
        // Fades Picture over 0.5 seconds with the fade-in flag preset in the constructor.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_120.In(new GameObject[] { local_131_UnityEngine_GameObject }, 0.5f, logic_uScriptAct_UIFadeInOut_IsFadeIn_120);
    }

    void uScriptAct_UIFadeInOut_Finished_120(object o, System.EventArgs e)
    {
        // Applies Active flag 123 to the King's local_132 (true, set in the constructor) and flag
        // 126 to the Villain. In the same call it starts the half-second delay 133.
        logic_uScriptAct_SetActive_uScriptAct_SetActive_123.In(new GameObject[] { local_132_UnityEngine_GameObject }, logic_uScriptAct_SetActive_Active_123);
        logic_uScriptAct_SetActive_uScriptAct_SetActive_126.In(new GameObject[] { local_137_UnityEngine_GameObject }, logic_uScriptAct_SetActive_Active_126);
        logic_uScriptAct_Delay_uScriptAct_Delay_133.In(0.5f, false);
        logic_uScriptAct_Delay_DrivenDelay_133 = true;
    }

    void Relay_DrivenDelay_133()
    {
        logic_uScriptAct_Delay_DrivenDelay_133 = logic_uScriptAct_Delay_uScriptAct_Delay_133.DrivenDelay();
        if (logic_uScriptAct_Delay_DrivenDelay_133 && logic_uScriptAct_Delay_uScriptAct_Delay_133.AfterDelay)
        {
            // First of three subtitles that all share local_138: 3 + 3 + 2 = 8 seconds of text,
            // started once delay 133 ends.
            logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_134.In(local_138_UnityEngine_GameObject, "The King rode in at dawn.", 3f);
        }
    }

    void uScriptAct_PlaySubtitle_Finished_134(object o, System.EventArgs e)
    {
        // Second of the three, 3 seconds.
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_135.In(local_138_UnityEngine_GameObject, "Rise, soldier. Your war begins now.", 3f);
    }

    void uScriptAct_PlaySubtitle_Finished_135(object o, System.EventArgs e)
    {
        // Last subtitle, shown for only 2 seconds.
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_136.In(local_138_UnityEngine_GameObject, "Lead them.", 2f);
    }

    void uScriptAct_PlaySubtitle_Finished_136(object o, System.EventArgs e)
    {
        // Plays the clip loaded in SyncUnityHooks on the Audio object. This node is started
        // through Play, not In.
        logic_uScriptAct_PlayAudioSource_uScriptAct_PlayAudioSource_139.Play(local_140_UnityEngine_GameObject, logic_uScriptAct_PlayAudioSource_audioClip_139);
    }

    void uScriptAct_PlayAudioSource_Finished_139(object o, System.EventArgs e)
    {
        // The Hero salutes first; the King's salute (node 142) starts only after this node ends.
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_141.In(new GameObject[] { local_143_UnityEngine_GameObject }, "salute", 1f, logic_uScriptAct_PlayAnimation_AnimWrapMode_141, false);
    }

    void uScriptAct_PlayAnimation_Finished_141(object o, System.EventArgs e)
    {
        // The King salutes through local_130, the lookup that played stand.
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_142.In(new GameObject[] { local_130_UnityEngine_GameObject }, "salute", 1f, logic_uScriptAct_PlayAnimation_AnimWrapMode_142, false);
    }

    void uScriptAct_PlayAnimation_Finished_142(object o, System.EventArgs e)
    {
        // Applies Active flags 144 to 146 to the Hero, the King's local_132 and the Subtitle's
        // local_138; the constructor sets none of them. In the same call it starts the final
        // 1-second delay 147.
        logic_uScriptAct_SetActive_uScriptAct_SetActive_144.In(new GameObject[] { local_143_UnityEngine_GameObject }, logic_uScriptAct_SetActive_Active_144);
        logic_uScriptAct_SetActive_uScriptAct_SetActive_145.In(new GameObject[] { local_132_UnityEngine_GameObject }, logic_uScriptAct_SetActive_Active_145);
        logic_uScriptAct_SetActive_uScriptAct_SetActive_146.In(new GameObject[] { local_138_UnityEngine_GameObject }, logic_uScriptAct_SetActive_Active_146);
        logic_uScriptAct_Delay_uScriptAct_Delay_147.In(1f, false);
        logic_uScriptAct_Delay_DrivenDelay_147 = true;
    }

    void Relay_DrivenDelay_147()
    {
        logic_uScriptAct_Delay_DrivenDelay_147 = logic_uScriptAct_Delay_uScriptAct_Delay_147.DrivenDelay();
        if (logic_uScriptAct_Delay_DrivenDelay_147 && logic_uScriptAct_Delay_uScriptAct_Delay_147.AfterDelay)
        {
            // Fades Black over 1 second once delay 147 ends, with the fade-in flag preset in the
            // constructor.
            logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_148.In(new GameObject[] { local_151_UnityEngine_GameObject }, 1f, logic_uScriptAct_UIFadeInOut_IsFadeIn_148);
        }
    }

    void uScriptAct_UIFadeInOut_Finished_148(object o, System.EventArgs e)
    {
        // Last step: applies Active flag 149 to Stage, then hands the CG root to the destroy node
        // with DelayTime_152. It also raises WaitOneTick, which Relay_WaitOneTick_152 carries on.
        logic_uScriptAct_SetActive_uScriptAct_SetActive_149.In(new GameObject[] { local_150_UnityEngine_GameObject }, logic_uScriptAct_SetActive_Active_149);
        logic_uScriptAct_Destroy_uScriptAct_Destroy_152.In(new GameObject[] { local_345_UnityEngine_GameObject }, logic_uScriptAct_Destroy_DelayTime_152);
        logic_uScriptAct_Destroy_WaitOneTick_152 = true;
    }

    void Relay_WaitOneTick_152()
    {
        // Each call keeps in the flag whatever WaitOneTick returns. Unlike the delay relays, no
        // further node follows.
        logic_uScriptAct_Destroy_WaitOneTick_152 = logic_uScriptAct_Destroy_uScriptAct_Destroy_152.WaitOneTick();
    }
}
