//uScript Generated Code - Build 1.0.3035
public partial class cg : uScriptLogic
{
    //functions

    public void Awake()
    {
        // Awake runs once per component instance, so each subscription in this method is made
        // exactly once. The 55 nodes wired here are the same nodes that Update ticks below, in the
        // same order. If a subscription were moved to OnEnable without a matching removal, it
        // would be added again on every re-enable. A C# event holding the same handler twice calls
        // it twice for each Finished.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_9.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_9 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_11.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_11 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_14.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_14 );
        // Each delegate wrapping a handler must match the event type declared by that node's
        // class. That is why animation nodes use the uScriptEventHandler from
        // uScriptAct_PlayAnimation, while fade nodes use the one from uScriptAct_UIFadeInOut.
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_16.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_16 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_18.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_18 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_21.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_21 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_25.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_25 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_28.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_28 );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_29.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_29 );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_35.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_35 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_38.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_38 );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_40.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_40 );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_41.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_41 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_45.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_45 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_46.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_46 );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_48.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_48 );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_50.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_50 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_51.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_51 );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_55.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_55 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_57.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_57 );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_59.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_59 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_60.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_60 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_62.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_62 );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_66.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_66 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_67.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_67 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_72.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_72 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_73.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_73 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_77.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_77 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_78.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_78 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_79.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_79 );
        // Subtitle nodes follow the same pairing rule as the others. The number in each field name
        // matches the number in its handler name, and that match is what ties a node's Finished to
        // its own handler.
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_81.Finished += new uScriptAct_PlaySubtitle.uScriptEventHandler( uScriptAct_PlaySubtitle_Finished_81 );
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_82.Finished += new uScriptAct_PlaySubtitle.uScriptEventHandler( uScriptAct_PlaySubtitle_Finished_82 );
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_83.Finished += new uScriptAct_PlaySubtitle.uScriptEventHandler( uScriptAct_PlaySubtitle_Finished_83 );
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_84.Finished += new uScriptAct_PlaySubtitle.uScriptEventHandler( uScriptAct_PlaySubtitle_Finished_84 );
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_85.Finished += new uScriptAct_PlaySubtitle.uScriptEventHandler( uScriptAct_PlaySubtitle_Finished_85 );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_87.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_87 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_90.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_90 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_97.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_97 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_99.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_99 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_100.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_100 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_102.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_102 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_103.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_103 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_105.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_105 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_106.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_106 );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_112.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_112 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_115.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_115 );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_117.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_117 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_120.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_120 );
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_134.Finished += new uScriptAct_PlaySubtitle.uScriptEventHandler( uScriptAct_PlaySubtitle_Finished_134 );
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_135.Finished += new uScriptAct_PlaySubtitle.uScriptEventHandler( uScriptAct_PlaySubtitle_Finished_135 );
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_136.Finished += new uScriptAct_PlaySubtitle.uScriptEventHandler( uScriptAct_PlaySubtitle_Finished_136 );
        // The audio source node declares Finished as a plain System.EventHandler, so its handler
        // is wrapped in that delegate type instead. The handler must therefore take the standard
        // sender and EventArgs parameters.
        logic_uScriptAct_PlayAudioSource_uScriptAct_PlayAudioSource_139.Finished += new System.EventHandler( uScriptAct_PlayAudioSource_Finished_139 );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_141.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_141 );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_142.Finished += new uScriptAct_PlayAnimation.uScriptEventHandler( uScriptAct_PlayAnimation_Finished_142 );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_148.Finished += new uScriptAct_UIFadeInOut.uScriptEventHandler( uScriptAct_UIFadeInOut_Finished_148 );
    }
    /// <summary>
    /// Unity calls Start after Awake and the first OnEnable, and before the first Update. So by the
    /// time SyncUnityHooks runs here, RegisterForUnityHooks has already been called once.
    /// </summary>
    public void Start()
    {
        SyncUnityHooks();
        // The flag is set only after SyncUnityHooks returns. If that call throws, this line is
        // skipped and the flag keeps whatever value it had.
        m_RegisteredForEvents = true;
    }
    /// <summary>
    /// OnEnable runs on every enable, including the first one before Start. Whatever
    /// RegisterForUnityHooks does is therefore repeated after each OnDisable and must cope with
    /// being called more than once.
    /// </summary>
    public void OnEnable()
    {
        RegisterForUnityHooks();
        m_RegisteredForEvents = true;
    }
    /// <summary>
    /// OnDisable pairs with OnEnable: each disable clears the flag, and the next enable sets it
    /// again. After any enable or disable, the flag reflects the most recent one.
    /// </summary>
    public void OnDisable()
    {
        UnregisterEventListeners();
        m_RegisteredForEvents = false;
    }
    /// <summary>
    /// Update runs once per frame and takes one of two paths. It either resumes a pending
    /// continuation and stops, or it runs the per-frame steps, ticks every node and then polls the
    /// delay and wait flags.
    /// </summary>
    public void Update()
    {
        // The relay counter is reset only while it is below MaxRelayCallCount. A count one below
        // the limit drops to 0, but a count that has reached or passed the limit is left
        // untouched, so this method never lowers a count that has hit the maximum.
        if ( relayCallCount < MaxRelayCallCount )
        {
            relayCallCount = 0;
        }
        if ( m_ContinueExecution != null )
        {
            // The continuation is copied to a local and the field is cleared before it is invoked.
            // That way, a continuation that stores a new m_ContinueExecution keeps it. Clearing
            // the field after the call instead would wipe out that newer continuation.
            ContinueExecution continuation = m_ContinueExecution;
            m_ContinueExecution = null;
            // The breakpoint flag is cleared before resuming, so code run by the continuation
            // finds it false.
            m_Breakpoint = false;

            continuation();
            // Returning here skips, for this frame, the editor value update, the listener sync,
            // every node tick and every flag poll. All of these run again on the next frame that
            // has no continuation pending.
            return;
        }
        // These two calls run on every frame that is not spent resuming a continuation, and always
        // before any node is ticked.
        UpdateEditorValues();
        SyncEventListeners();

        // Every subscribed node is ticked once per frame, whether or not it is active. A node left
        // out of this list would keep its Finished subscription from Awake but would get no Update
        // call from this component.
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_9.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_11.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_14.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_16.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_18.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_21.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_25.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_28.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_29.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_35.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_38.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_40.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_41.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_45.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_46.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_48.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_50.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_51.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_55.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_57.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_59.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_60.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_62.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_66.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_67.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_72.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_73.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_77.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_78.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_79.Update( );
        // Subtitle nodes are ticked at the same point in the order as they were subscribed in
        // Awake. This keeps the two lists easy to compare when a node is added or removed.
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_81.Update( );
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_82.Update( );
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_83.Update( );
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_84.Update( );
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_85.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_87.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_90.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_97.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_99.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_100.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_102.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_103.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_105.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_106.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_112.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_115.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_117.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_120.Update( );
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_134.Update( );
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_135.Update( );
        logic_uScriptAct_PlaySubtitle_uScriptAct_PlaySubtitle_136.Update( );
        // The audio node is ticked like every other node, even though its Finished event uses a
        // different delegate type.
        logic_uScriptAct_PlayAudioSource_uScriptAct_PlayAudioSource_139.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_141.Update( );
        logic_uScriptAct_PlayAnimation_uScriptAct_PlayAnimation_142.Update( );
        logic_uScriptAct_UIFadeInOut_uScriptAct_UIFadeInOut_148.Update( );

        // Each delay flag is polled only after all node ticks. A flag that turns true anywhere
        // earlier in this method is acted on this frame rather than the next. While a flag stays
        // true and the component keeps updating, its relay is called once per frame.
        if ( logic_uScriptAct_Delay_DrivenDelay_19 )
        {
            Relay_DrivenDelay_19( );
        }

        if ( logic_uScriptAct_Delay_DrivenDelay_34 )
        {
            Relay_DrivenDelay_34( );
        }

        if ( logic_uScriptAct_Delay_DrivenDelay_36 )
        {
            Relay_DrivenDelay_36( );
        }

        if ( logic_uScriptAct_Delay_DrivenDelay_43 )
        {
            Relay_DrivenDelay_43( );
        }

        if ( logic_uScriptAct_Delay_DrivenDelay_54 )
        {
            Relay_DrivenDelay_54( );
        }

        if ( logic_uScriptAct_Delay_DrivenDelay_64 )
        {
            Relay_DrivenDelay_64( );
        }

        if ( logic_uScriptAct_Delay_DrivenDelay_86 )
        {
            Relay_DrivenDelay_86( );
        }

        if ( logic_uScriptAct_Delay_DrivenDelay_89 )
        {
            Relay_DrivenDelay_89( );
        }

        if ( logic_uScriptAct_Delay_DrivenDelay_101 )
        {
            Relay_DrivenDelay_101( );
        }

        if ( logic_uScriptAct_Delay_DrivenDelay_113 )
        {
            Relay_DrivenDelay_113( );
        }

        if ( logic_uScriptAct_Delay_DrivenDelay_116 )
        {
            Relay_DrivenDelay_116( );
        }

        if ( logic_uScriptAct_Delay_DrivenDelay_133 )
        {
            Relay_DrivenDelay_133( );
        }

        if ( logic_uScriptAct_Delay_DrivenDelay_147 )
        {
            // This is the last delay check. If a relay called above sets a flag that was checked
            // earlier in this list, the change is not acted on until the next frame, because that
            // check has already run.
            Relay_DrivenDelay_147( );
        }

        // The one-tick wait is polled last, after all thirteen delay checks. If any delay relay
        // above sets this flag, it is seen and relayed within the same frame.
        if ( logic_uScriptAct_Destroy_WaitOneTick_152 )
        {
            Relay_WaitOneTick_152( );
        }
    }
}
