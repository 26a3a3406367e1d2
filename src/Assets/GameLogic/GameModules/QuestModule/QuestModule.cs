/*
 * Exposes one quest manager; the private constructor bars outside construction, and Dispose
 * releases nothing.
 */
using System;

namespace Assets.GameLogic.GameModules.QuestModule
{
    public class QuestModule : IDisposable
    {
        public QuestManager QuestMgr = new QuestManager();

        private QuestModule()
        {
        }

        public void Dispose()
        {
        }
    }
}
