using UnityEngine;
using CProto;
using Assets.Core;
using Assets.GameLogic.GameModules.DataModule;

/// <summary>A fighter on the battle stage: its place, kind, hit points and anger, shown on its head-up bars
/// (HP bar, anger on the MP bar, the full-anger effect), and the handler of its model's animation events.</summary>
public class FightBase : MonoBehaviour
{
    public const int MAX_ANGER = 100;

    public int CurrentHP;
    public int MaxHP;
    public uint Anger;
    public int FighterType;
    public byte posIdx;

    FightObject _data;
    GameObject _angryEffect;

    public AnimationEventHandler getAnimationEventHandler()
    {
        return GetComponentInChildren<AnimationEventHandler>();
    }

    CharacterBarHUD Hud()
    {
        CharacterBarHUD hud = GetComponent<CharacterBarHUD>();
        if (hud == null)
        {
            hud = gameObject.AddComponent<CharacterBarHUD>();
            hud.Initalize();
        }
        return hud;
    }

    /// <summary>Takes the fighter's data from the server's members list; pos is its place on the stage.</summary>
    public void initData(FightObject data, byte pos)
    {
        _data = data;
        posIdx = pos;
        FighterType = data.bType;
        ResetFighter();
        Hud().Name = name;
        showBar(true);
    }

    /// <summary>Back to the life and anger the fighter entered with.</summary>
    public void ResetFighter()
    {
        CurrentHP = (int)_data.dwHP;
        MaxHP = (int)_data.dwMaxHP;
        setAngryValue(_data.dwAnger);
    }

    public Assets.GameLogic.Data.FightParam getFightParam()
    {
        return Module<FightParamMgr>.Instance.GetFightParam((short)FighterType);
    }

    public void setAngryValue(uint anger)
    {
        Anger = anger;
        if (anger >= MAX_ANGER)
        {
            if (_angryEffect == null)
            {
                _angryEffect = NGUITools.AddChild(gameObject, ResourceMgr.Load("Prefabs/Effect/buff/power_max") as GameObject);
            }
        }
        else
        {
            removeAngryEffect();
        }
        updateBar();
    }

    public void removeAngryEffect()
    {
        if (_angryEffect != null)
        {
            Destroy(_angryEffect);
            _angryEffect = null;
        }
    }

    public void updateBar()
    {
        CharacterBarHUD hud = Hud();
        hud.MaxHP = MaxHP;
        hud.CurHP = CurrentHP;
        hud.mpBar.sliderValue = (float)Anger / MAX_ANGER;
    }

    public void showBar(bool show)
    {
        Hud().ShowBar(show);
        Hud().ShowHP(show);
        Hud().ShowMP(show);
    }
}
