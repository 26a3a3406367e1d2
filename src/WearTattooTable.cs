/*
 * Fills the worn-tattoo cells from an array of pack objects and may advance the tattoo tutorial.
 */
using System;
using Assets.GameLogic.GameModules.PackModule;
using Assets.GameLogic.GameModules.TeachingModule;
using Assets.Core;
using Assets.Core.Helper;
using UnityEngine;

public class WearTattooTable : MonoBehaviour
{
    public WearTattooCell[] cells;

    public void InitialTable(PackObject[] objts)
    {
        bool bFlag = false;
        // Each cell gets its Index before Reset, because Reset uses Index for the unlock level and
        // the capacity check. Cells past the end of the array, or when the array is null, are
        // reset empty.
        for (int counter = 0; counter < cells.Length; counter++)
        {
            WearTattooCell cell = cells[counter];
            cell.Index = counter;
            if (objts != null)
            {
                if (objts.Length > counter)
                {
                    PackObject obj = objts[counter];
                    if (obj != null)
                        bFlag = true;
                    cell.Reset(obj);
                }
                else
                {
                    cell.Reset(null);
                }
            }
            else
            {
                cell.Reset(null);
            }
        }
        // Only when at least one slot holds a tattoo and the tutorial is at the tattoo prompt does
        // it advance the prompt and point at the btn_Close child of the tattoo bag view, with the
        // close text.
        if (bFlag)
        {
            TeachingManager tManager = Module<TeachingManager>.Instance;
            if (tManager.Prompt == PromptType._tattoo)
            {
                tManager.UpdatePrompt();
                Transform close = DRAVEVANHelper.GetChildRecursively(TattooBagView.Instance.gameObject, "btn_Close");
                Module<TeachingManager>.Instance.showHorizonPrompt(close.gameObject, 130, showMode._left, 0, ArrowLocation.noSpecify);
                tManager.setHorizonText(Localization.GetString("teach_close"));

            }
        }
    }
}
