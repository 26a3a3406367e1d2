namespace Assets.GameLogic.GameModules.OperaModule
{
    /// <summary>What a drama does after an instruction ran.</summary>
    public enum ExeState
    {
        _end,
        _autoContinue,
        _waitInput,
        _waitUpdate,
    }

    public enum enCmd
    {
        _add,
        _Show,
    }

    public enum paramType
    {
        _npc,
        _master,
    }

    /// <summary>One line of a drama script: parsed from its words, executed when its turn comes.</summary>
    public interface Instruction
    {
        void initialize(OperaManager host);

        void parse(ref string[] order);

        ExeState execute();

        void update();
    }
}
