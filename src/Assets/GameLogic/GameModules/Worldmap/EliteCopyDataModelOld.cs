/*
 * Limits chapter navigation to chapters with ids of 6 or less, mirroring EliteCopyDataModelNew.
 * Ids above 6 are stepped past or reported as -1.
 */
namespace Assets.GameLogic.GameModules.Worldmap
{
    using Assets.Core;

    public class EliteCopyDataModelOld : IEliteCopyDataModel
    {
        /// <summary>
        /// Starts from EliteCopy's valid chapter and steps back while the id is above 6, for at
        /// most 100 steps. For example, with open chapters 4 and 9, a start at 9 gives 4. If no
        /// open chapter below it exists, the result is -1.
        /// </summary>
        public short GetValidChapterId(short _currentId)
        {
            short preChapterId = Module<WorldmapModule>.Instance.EliteCopyInst.GetValidChapterId(_currentId);
            for (int i = 0; (preChapterId > 6) && (i < 100); i++)
            {
                preChapterId = Module<WorldmapModule>.Instance.EliteCopyInst.GetPreChapterId(preChapterId);
                if (preChapterId == -1)
                {
                    break;
                }
            }
            return preChapterId;
        }

        /// <summary>
        /// Returns EliteCopy's answer without an id filter.
        /// </summary>
        public short GetPreChapterId(short validId)
        {
            validId = Module<WorldmapModule>.Instance.EliteCopyInst.GetPreChapterId(validId);
            return validId;
        }

        /// <summary>
        /// A result above 6 belongs to the other range, so it is reported as -1.
        /// </summary>
        public short GetNextChapterId(short validId)
        {
            validId = Module<WorldmapModule>.Instance.EliteCopyInst.GetNextChapterId(validId);
            if (validId > 6)
            {
                validId = -1;
            }
            return validId;
        }

        /// <summary>
        /// Counts only open chapters with ids of 6 or less, in the list's order.
        /// </summary>
        public int IndexOf(short chapterId, out int totalCount)
        {
            var eliteChapterList = Module<WorldmapModule>.Instance.EliteCopyInst.GetEliteChapterList();
            int result = -1;
            totalCount = 0;
            foreach (EliteChapter chapter in eliteChapterList)
            {
                if (chapter.isOpen && (chapter.chapterId <= 6))
                {
                    if (chapter.chapterId == chapterId)
                    {
                        result = totalCount;
                    }
                    totalCount++;
                }
            }
            return result;
        }
    }
}
