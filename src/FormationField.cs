using Assets.GameLogic.GameModules.BattleFormation;
using UnityEngine;

/// <summary>The field of a formation: nine places (Field0..Field8) where its heroes stand.</summary>
public class FormationField : MonoBehaviour
{
    const int Places = 9;

    Transform[] _places = new Transform[Places];

    void Awake()
    {
        for (int i = 0; i < Places; i++)
        {
            _places[i] = new GameObject("Field" + i).transform;
            _places[i].parent = transform;
        }
    }

    /// <summary>Puts the heroes of formation id (0: none) on their places.</summary>
    public void SetSelectedFormation(uint id)
    {
        BattleFormation formation = BattleFormationMgr.Instance.GetFormation(id);
        if (formation == null)
        {
            return;
        }
        for (int i = 0; i < formation.Cells.Length && i < Places; i++)
        {
            GameObject appearance = FormationView.Instance.GetAppearanceByRoleId(formation.Cells[i].PlayerRoleID);
            if (appearance != null)
            {
                FormationView.Instance.MakeAppearance(appearance, _places[i], gameObject.layer, true);
            }
        }
    }
}
