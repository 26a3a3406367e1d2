/*
 * An opera script instruction that, when run, sends "closeScreen" to the UI block named after the
 * host's current opera and lets the script go on at once.
 */
using System;
using Assets;
using UnityEngine;
using Object = UnityEngine.Object;
using Assets.Core;
using Assets.Core.Helper;

namespace Assets.GameLogic.GameModules.OperaModule
{
    class CloseInstruction : Instruction
    {
        public enCmd cmd;

        private OperaManager _host;

        public CloseInstruction()
        {
        }

        #region Instruction Members

        /// <summary>
        /// Needs initialize to have set _host first, because the UI block is looked up by
        /// _host.OperaName.
        /// </summary>
        public ExeState execute()
        {
            UIBlock ub = MainUI.Instance.GetUIBlock(_host.OperaName);
            ub.gameObject.SendMessage("closeScreen", string.Empty);
            return ExeState._autoContinue;
        }

        public void initialize(OperaManager host)
        {
            _host = host;
        }

        /// <summary>
        /// The second word is checked for "close" only when the line has exactly three words. Lines
        /// of any other length pass without checks, and cmd is set to enCmd._Show.
        /// </summary>
        public void parse(ref string[] order)
        {
            if (order.GetLength(0) == 3)
            {
                if (order[1].ToLower() != "close")
                {
                    throw new GameException("This is not show instruction");
                }
                cmd = enCmd._Show;
            }
        }

        public void update()
        {
        }

        #endregion
    }
}
