/*
 * Drives the formation screen. While its UI block is open it is the static instance, listens for
 * formation changes and refreshes the formation list. On close it unsubscribes, clears the
 * selection and destroys every cached character model. Models are built per role ID on demand and
 * cached in a dictionary until cleared or removed one by one. The buddy team view, looked up on
 * each refresh, provides the team cells whose dragging can be switched. The apply button is shown
 * and hidden by a scale tween tied to its collider's enabled state.
 */
using System.Collections.Generic;
using Assets.Core;
using Assets.Core.Helper;
using Assets.GameLogic.GameModules.ArmyRankModule;
using Assets.GameLogic.GameModules.BattleFormation;
using Assets.GameLogic.GameModules.BuddyModule;
using Assets.GameLogic.GameModules.CharacterModule;
using Assets.GameLogic.GameModules.TeachingModule;
using UnityEngine;

public class FormationView : MonoBehaviour
{
	public FormationList formationList;

	public FormationField formationField;

	public Collider applyCollider;

	/// <summary>
	/// Non-null only while the block is open; OnUIToggle sets and clears it, and IsValid checks it.
	/// </summary>
	private static FormationView _instance;

	private FormationChange _formationChangeEvent;

	private BuddyTeamView _buddyTeamView;

	private Camera _fieldCamera;

	public string actionName = "ready";

	/// <summary>
	/// Cached models keyed by role ID; each value is a live GameObject, so entries are destroyed
	/// before they are removed.
	/// </summary>
	private Dictionary<uint, GameObject> _appearanceDict = new Dictionary<uint, GameObject>();

	public static FormationView Instance
	{
		get { return _instance; }
	}

	private void Start()
	{
		_formationChangeEvent = new FormationChange(FormationChanged);
		_fieldCamera = GetComponentInChildren<Camera>();
		if (_fieldCamera != null)
		{
			DragController.AddUICamera(_fieldCamera);
		}
	}

	private void OnDestroy()
	{
		if (_fieldCamera != null)
		{
			DragController.RemoveUICamera(_fieldCamera);
		}
	}

	public static bool IsValid()
	{
		return _instance != null;
	}

	/// <summary>
	/// The buddy team is searched first; the master player is returned only when the ID equals its
	/// role ID, otherwise the result is null.
	/// </summary>
	public Player GetPlayer(uint id)
	{
		Player player = Module<BuddyManager>.Instance.BuddyTeam.GetBuddyByRoleID(id);
		if (player == null)
		{
			Player master = Module<CharacterManager>.Instance.Master.GetComponent<Player>();
			if (id == master.RoleDynamicInfo.m_dwRoleID)
			{
				player = master;
			}
		}
		return player;
	}

	/// <summary>
	/// With ui true the model gets a -90 Y rotation and a -40/40/40 scale; otherwise a 90/270
	/// rotation and a unit scale with Z negated. Layer is set on the whole hierarchy through the
	/// helper.
	/// </summary>
	public void MakeAppearance(GameObject appearance, Transform parent, int layer, bool ui)
	{
		appearance.transform.parent = parent;
		appearance.transform.localPosition = Vector3.zero;
		appearance.transform.localRotation = ui ? Quaternion.Euler(0f, -90f, 0f) : Quaternion.Euler(0f, 90f, 270f);
		appearance.transform.localScale = ui ? new Vector3(-40f, 40f, 40f) : new Vector3(1f, 1f, -1f);
		DRAVEVANHelper.SetLayer(appearance, layer);
	}

	/// <summary>
	/// If the checked list entry is the active formation, the apply button is hidden at once;
	/// otherwise it is tweened in, but only when currently hidden.
	/// </summary>
	public void ShowFormation(uint id)
	{
		ClearAllAppearance();
		formationField.SetSelectedFormation(id);
		if (formationList.CurrentCheckedActive)
		{
			ResetButton();
		}
		else if (!applyCollider.enabled)
		{
			ToggleButton();
		}
	}

	public void EnableAllTeamCells(bool enable)
	{
		// Needs _buddyTeamView, which RefreshView sets on open. Cells with RoleID 0 are skipped.
		for (int count = _buddyTeamView.TeamTable.CellCount, i = 0; i < count; i++)
		{
			TeamBuddyCell cell = _buddyTeamView.TeamTable.GetCell(i) as TeamBuddyCell;
			if (cell != null && cell.RoleID != 0u)
			{
				cell.EnableDrag(enable);
			}
		}
	}

	public void EnableTeamCellByRoleId(bool enable, uint roleId)
	{
		for (int count = _buddyTeamView.TeamTable.CellCount, i = 0; i < count; i++)
		{
			TeamBuddyCell cell = _buddyTeamView.TeamTable.GetCell(i) as TeamBuddyCell;
			if (cell != null && cell.RoleID == roleId)
			{
				cell.EnableDrag(enable);
			}
		}
	}

	public TeamBuddyCell GetFirstAvailableTeamCell()
	{
		for (int count = _buddyTeamView.TeamTable.CellCount, i = 0; i < count; i++)
		{
			TeamBuddyCell cell = _buddyTeamView.TeamTable.GetCell(i) as TeamBuddyCell;
			if (cell != null && cell.IsDragable())
			{
				return cell;
			}
		}
		return null;
	}

	public void DestroyAppearanceByRoleId(uint roleId)
	{
		if (_appearanceDict.ContainsKey(roleId))
		{
			Object.Destroy(_appearanceDict[roleId]);
			_appearanceDict.Remove(roleId);
		}
	}

	public void ClearAllAppearance()
	{
		foreach (KeyValuePair<uint, GameObject> pair in _appearanceDict)
		{
			Object.Destroy(pair.Value);
		}
		_appearanceDict.Clear();
		// Under low memory, unused assets are unloaded after the models are destroyed.
		if (DRAVEVANHelper.LowMemWaring || DRAVEVANHelper.LowMemDevice)
		{
			DRAVEVANHelper.UnloadUnuseAndGC();
		}
	}

	public GameObject GetAppearanceByRoleId(uint roleId)
	{
		GameObject appearance = null;
		// Role ID 0 always yields null. A cached model is returned if present; otherwise one is
		// built from the player's army rank and cached, even when its Appearance child has no
		// animation.
		if (roleId != 0u)
		{
			if (_appearanceDict.ContainsKey(roleId))
			{
				appearance = _appearanceDict[roleId];
			}
			else
			{
				Player player = GetPlayer(roleId);
				if (player != null)
				{
					int rank = (int)player.GetAttribute(CProto.CONSTANT.LIFEATT_ARMY_RANK);
					string path = Module<ArmyRankMod>.Instance.GetRankAppearancePath(rank, player.RoleBaseInfo);
					appearance = Module<CharacterManager>.Instance.CreateCharacterAppearance(null, path, true, player.MiracleWingId);
					_appearanceDict.Add(roleId, appearance);
					// Only an Appearance child that has an animation is made unlit, has particles
					// switched off and loops actionName.
					Transform model = appearance.transform.Find("Appearance");
					if (model != null && model.animation != null)
					{
						DRAVEVANHelper.UnlitMaterial(model.gameObject);
						DRAVEVANHelper.EnableParticle(model.gameObject, false);
						model.animation.wrapMode = WrapMode.Loop;
						model.animation.Play(actionName);
					}
				}
			}
		}
		return appearance;
	}

	private void OnUIToggle(UIBlock ui)
	{
		if (ui.Opened)
		{
			_instance = this;
			Module<BattleFormationMgr>.Instance.ChangeEvent += _formationChangeEvent;
			RefreshView();
		}
		else
		{
			formationField.SetSelectedFormation(0u);
			Module<BattleFormationMgr>.Instance.ChangeEvent -= _formationChangeEvent;
			_instance = null;
			if (Module<TeachingManager>.Instance.Prompt == PromptType._formation)
			{
				// The close button is found by name so the teaching prompt anchored to it can be
				// closed.
				Transform closeButton = DRAVEVANHelper.GetChildRecursively(gameObject, "btn_Close");
				Module<TeachingManager>.Instance.closeHorizonPrompt(closeButton.gameObject);
			}
			ClearAllAppearance();
		}
	}

	private void RefreshView()
	{
		// The team view is fetched on every refresh; the team cell methods depend on it having
		// been set here.
		UIBlock block = MainUI.Instance.GetUIBlock("BuddyTeamUI");
		_buddyTeamView = block.GetComponent<BuddyTeamView>();
		_buddyTeamView.DragIcon(false);
		formationList.RefreshList();
	}

	private void FormationChanged(ChangeReason reason)
	{
		// Apply hides the button only when the checked entry is now active and the button is still
		// shown; Modify rebuilds the list.
		if (reason == ChangeReason.Apply)
		{
			if (formationList.CurrentCheckedActive && applyCollider.enabled)
			{
				ToggleButton();
			}
		}
		else if (reason == ChangeReason.Modify)
		{
			RefreshView();
		}
	}

	private void ResetButton()
	{
		// Hides instantly: zero scale, collider off and the tween stopped so it cannot grow the
		// button back.
		applyCollider.transform.localScale = new Vector3(0f, 0f, 0f);
		applyCollider.enabled = false;
		applyCollider.GetComponent<TweenScale>().enabled = false;
	}

	/// <summary>
	/// The collider's enabled flag is the shown state. When enabled, the button shrinks over 0.3s
	/// with ease-out and is disabled. Otherwise it bounces in over 0.5s and is enabled.
	/// </summary>
	private void ToggleButton()
	{
		TweenScale tween = applyCollider.GetComponent<TweenScale>();
		if (applyCollider.enabled)
		{
			tween.Reset();
			tween.method = UITweener.Method.EaseOut;
			tween.duration = 0.3f;
			tween.from = new Vector3(1f, 1f, 1f);
			tween.to = new Vector3(0f, 0f, 0f);
			tween.enabled = true;
			applyCollider.enabled = false;
		}
		else
		{
			tween.Reset();
			tween.method = UITweener.Method.BounceIn;
			tween.duration = 0.5f;
			tween.from = new Vector3(0f, 0f, 0f);
			tween.to = new Vector3(1f, 1f, 1f);
			tween.enabled = true;
			applyCollider.enabled = true;
		}
	}

	public bool Opened()
	{
		UIBlock block = GetComponent<UIBlock>();
		return block.Opened;
	}
}
