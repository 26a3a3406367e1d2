using UnityEngine;
using CProto;

/// <summary>A miracle pet: its kind and what the server says of it; it follows its master.</summary>
public class Pet : MonoBehaviour
{
    public int BaseID;
    public PetRoleBase DynInfo;
    public Transform Target;
    public bool Following;

    public string Name
    {
        get { return DynInfo.m_szName; }
    }

    /// <summary>Stands behind target, distance away and baseOffset up, and keeps following it.</summary>
    public void Follow(Transform target, float distance, float baseOffset)
    {
        Target = target;
        Following = true;
        transform.position = target.position + target.forward * -distance + Vector3.up * baseOffset;
    }

    public string MasterName;

    public void SetMasterName(string masterName)
    {
        MasterName = masterName;
    }

    /// <summary>Shows the pet's and its master's names on its head-up bar.</summary>
    public void UpdateBar()
    {
        CharacterBarHUD bar = GetComponent<CharacterBarHUD>();
        if (bar != null)
        {
            bar.Name = Name + " (" + MasterName + ")";
        }
    }

    public void ShowPet(bool show)
    {
        gameObject.SetActive(show);
    }

    public void showAllBar(bool show)
    {
        CharacterBarHUD bar = GetComponent<CharacterBarHUD>();
        if (bar != null)
        {
            bar.ShowBar(show);
        }
    }

    /// <summary>Stands ready to fight beside its master.</summary>
    public void DoBattleAction()
    {
        Following = false;
        if (animation != null)
        {
            animation.CrossFade("ready");
        }
    }

    public void RemoveFromScene()
    {
        gameObject.SetActive(false);
    }
}
