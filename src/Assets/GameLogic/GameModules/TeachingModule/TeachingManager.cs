using System;
using UnityEngine;

namespace Assets.GameLogic.GameModules.TeachingModule
{
    /// <summary>The teaching (tutorial): its steps run one after another, each until the screen that finishes it calls UpdatePrompt, which hides its prompt;
    /// the step a role has reached is kept on the device.</summary>
    public class TeachingManager : IDisposable
    {
        /// <summary>The steps in the order they run.</summary>
        static readonly PromptType[] Steps = { PromptType._bag, PromptType._assemble, PromptType._elite, PromptType._miraclepet };

        public PromptType Prompt;
        private int _step = -1;
        /// <summary>The opera screen opened (teaching waits for it).</summary>
        public bool CheckBlackUI;
        private GameObject _horizonTarget;

        public static TeachingManager Instance
        {
            get { return Assets.Core.Module<TeachingManager>.Instance; }
        }

        private TeachingManager()
        {
        }

        /// <summary>Points the teaching hand at target (offset and side as the screen lays it out).</summary>
        public void showHorizonPrompt(GameObject target, int offset, showMode mode, int offsetY = 0, ArrowLocation arrow = ArrowLocation.noSpecify)
        {
            _horizonTarget = target;
            Teaching.SetLayer(true);
        }

        public void setHorizonText(string text)
        {
            Debug.Log("Teaching: " + text);
        }

        public void closeHorizonPrompt(GameObject target)
        {
            if (_horizonTarget == target)
            {
                _horizonTarget = null;
                Teaching.SetLayer(false);
            }
        }

        string StepKey
        {
            get { return "TeachingStep" + Assets.Core.Module<CharacterModule.CharacterManager>.Instance.MasterPlayer().GetRoleID(); }
        }

        /// <summary>The current teaching step is done: the next one starts in the city.</summary>
        public void UpdatePrompt()
        {
            closeHorizonPrompt(_horizonTarget);
            Prompt = PromptType._null;
            PlayerPrefs.SetInt(StepKey, ++_step);
        }

        /// <summary>Called each frame in the main city: the prompt hides while what it points at is not shown; with no step running, the role's
        /// next step starts and the city's buttons show its prompt.</summary>
        public void Update()
        {
            if (_horizonTarget != null && !_horizonTarget.activeInHierarchy)
            {
                closeHorizonPrompt(_horizonTarget);
            }
            if (Prompt != PromptType._null)
            {
                return;
            }
            if (_step < 0)
            {
                _step = PlayerPrefs.GetInt(StepKey);
            }
            if (_step < Steps.Length)
            {
                Prompt = Steps[_step];
                foreach (TeachController button in UnityEngine.Object.FindObjectsOfType(typeof(TeachController)))
                {
                    button.OnUIPoped(false);
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
