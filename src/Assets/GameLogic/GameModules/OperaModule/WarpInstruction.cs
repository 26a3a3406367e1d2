using Assets.Core;
using Assets.Core.Helper;

namespace Assets.GameLogic.GameModules.OperaModule
{
    /// <summary>"warp Scene": the drama ends by taking the player to a level scene (kept when the drama is skipped).</summary>
    public class WarpInstruction : Instruction
    {
        public string scene;

        public void initialize(OperaManager host)
        {
        }

        public void parse(ref string[] order)
        {
            if (order.Length != 2)
            {
                throw new GameException("The warp instruction needs one scene name.");
            }
            scene = order[1];
        }

        public ExeState execute()
        {
            SceneManager.Instance.LoadLevelScene(scene, true);
            return ExeState._autoContinue;
        }

        public void update()
        {
        }
    }
}
