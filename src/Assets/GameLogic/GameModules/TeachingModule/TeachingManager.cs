using System;
using UnityEngine;

namespace Assets.GameLogic.GameModules.TeachingModule
{
    public class TeachingManager : IDisposable
    {
        public PromptType Prompt;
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

        /// <summary>The current teaching step is done.</summary>
        public void UpdatePrompt()
        {
            Prompt = PromptType._null;
        }

        /// <summary>Called each frame in the main city; a prompt follows its target, which needs nothing here.</summary>
        public void Update()
        {
        }

        public void Dispose()
        {
        }
    }
}
