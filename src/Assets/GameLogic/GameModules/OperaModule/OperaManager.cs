using Assets.Core.Helper;

namespace Assets.GameLogic.GameModules.OperaModule
{
    /// <summary>
    /// Plays drama scripts (Resources/Drama/id, one instruction a line) on the opera screen: parses their lines,
    /// executes the instructions one by one and tells postHandle when a drama is over.
    /// </summary>
    public class OperaManager
    {
        /// <summary>A drama line: a command word and its parameters.</summary>
        private const string CommandRegex = @"^\w+(\s+\w+)+$";

        public delegate void operaPostHandle();

        public event operaPostHandle postHandle;

        public string OperaName = "BlackUI";

        public ExeState InstrutState = ExeState._end;

        /// <summary>The picture behind the opera screen (Resources/scene/...).</summary>
        public string StageBackground;

        /// <summary>The opera screen is up.</summary>
        public bool IsShowing;

        private Drama _drama;

        public void loadDrama(short id)
        {
            _drama = new Drama();
            _drama.loadDrama("Drama/" + id, CommandRegex);
        }

        /// <summary>Opens the opera screen for a loaded drama; with none left, the drama is over.</summary>
        public void showDrama()
        {
            if (_drama != null && !_drama.IsBlank())
            {
                MainUI.Instance.ShowUIBlock(OperaName, true);
                return;
            }
            _drama = null;
            if (postHandle != null)
            {
                postHandle();
            }
        }

        public ExeState exeFirstInstruct()
        {
            InstrutState = _drama == null ? ExeState._end : _drama.play();
            return InstrutState;
        }

        public Instruction parseInstruction(ref string[] order)
        {
            Instruction instruct;
            if (order[0].ToLower() == "warp")
            {
                instruct = new WarpInstruction();
            }
            else if (order[0].ToLower() == "add")
            {
                instruct = new EnityInstruction();
            }
            else if (order[1].ToLower() == "close")
            {
                instruct = new CloseInstruction();
            }
            else
            {
                throw new GameException("Unknown instruction " + order[0]);
            }
            instruct.initialize(this);
            instruct.parse(ref order);
            return instruct;
        }

        /// <summary>An instruction that goes on by itself is over at the next frame; once the drama closed its screen, it plays on here to its end.</summary>
        public void Update()
        {
            if (InstrutState == ExeState._autoContinue)
            {
                InstrutState = ExeState._end;
            }
            else if (InstrutState == ExeState._end && !IsShowing && _drama != null && exeFirstInstruct() == ExeState._end)
            {
                showDrama();
            }
        }

        /// <summary>A tap on the opera screen ends the instruction that waits for it.</summary>
        public void tap()
        {
            if (InstrutState == ExeState._waitInput)
            {
                InstrutState = ExeState._end;
            }
        }

        public void clear()
        {
            _drama = null;
            InstrutState = ExeState._end;
        }
    }
}
