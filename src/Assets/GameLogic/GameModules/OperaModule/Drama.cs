/*
 * Holds a queue of parsed opera instructions and hands them out one at a time. loadDrama reads a
 * text resource, keeps only the lines that match the given pattern, splits them on whitespace and
 * parses them through OperaManager. play pops and executes the front instruction and remembers it
 * so that update can drive it. skip drops what remains, executing the last instruction only when
 * it is a WarpInstruction.
 */
using System.Collections.Generic;
using Assets.Core.Helper;

namespace Assets.GameLogic.GameModules.OperaModule
{
    public class Drama
    {
        #region Member Variables
        private Instruction _currentInstruct;
        private List<Instruction> _instructionList = new List<Instruction>();
        #endregion

        
        #region Constructors
        public Drama()
        {

        }

        #endregion

        public void loadDrama(string fileName, string regexCmd)
        {
            try
            {
                UnityEngine.TextAsset ta = ResourceMgr.Load(fileName) as UnityEngine.TextAsset;
                string textStr = ta.text;
                // Lines are split on '\r' only, and the '\n' left at the start of each line is
                // removed by the Trim that follows.
                string[] lines = textStr.Split(new char[] {'\r'});
                foreach (string lineStr in lines)
                {
                    string line = lineStr;
                    line = lineStr.Trim();
                    // The match ignores case. Lines that do not match, such as blanks or comments
                    // that fail the pattern, are skipped silently.
                    if (!System.Text.RegularExpressions.Regex.IsMatch(line, regexCmd,
                                                                      System.Text.RegularExpressions.RegexOptions.
                                                                          IgnoreCase))
                    {
                        continue;
                    }

                    string[] tempStrArray =
                        System.Text.RegularExpressions.Regex.Split(line, @"\s+");
                    Instruction instruct = Assets.Core.Module<OperaModule>.Instance.operaMgr.parseInstruction(ref tempStrArray);
                    _instructionList.Add(instruct);
                }
            }
            catch (System.Exception e)
            {
                // Any failure, including a missing resource or a parse exception, clears the whole
                // list, so the drama becomes blank rather than partly loaded.
                _instructionList.Clear();
                UnityEngine.Debug.LogError("Load drama error: " + e.ToString());
            }
        }

        /// <summary>
        /// Returns _end when the queue is empty. Otherwise it returns whatever state the executed
        /// instruction reports, such as _autoContinue or _waitInput.
        /// </summary>
        public ExeState play()
        {
            ExeState state = ExeState._end;
            if (_instructionList.Count > 0)
            {
                Instruction instruct = _instructionList[0];
                _instructionList.RemoveAt(0);
                state = instruct.execute();
                _currentInstruct = instruct;
            }
            return state;
        }

        public bool IsBlank()
        {
            return _instructionList.Count == 0;
        }

        /// <summary>
        /// Forwards to the instruction last run by play or skip, so one of them must have executed
        /// an instruction first.
        /// </summary>
        internal void update()
        {
            _currentInstruct.update();
        }

        /// <summary>
        /// A trailing WarpInstruction is still executed so its effect is kept. With any other last
        /// instruction, everything is dropped and _end is returned.
        /// </summary>
        public ExeState skip()
        {
            ExeState state = ExeState._end;
            if (_instructionList != null && _instructionList.Count > 0)
            {
                Instruction iLast = _instructionList[_instructionList.Count - 1];
                if (iLast is Assets.GameLogic.GameModules.OperaModule.WarpInstruction)
                {
                    _instructionList.Clear();
                    state = iLast.execute();
                    _currentInstruct = iLast;
                }
                else
                {
                    _instructionList.Clear();
                    state = ExeState._end;
                }
            }
            return state;
        }
        
    }
}
