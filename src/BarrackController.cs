/*
 * A teach controller for the barrack button whose OnUIPoped override does nothing.
 */
using UnityEngine;
using Assets.GameLogic.GameModules.TeachingModule;
using Assets.Core;

public class BarrackController : TeachController
{
    public override void OnUIPoped(bool poped)
    {
    }
}
