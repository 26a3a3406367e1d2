/*
 * Drives one occupation entry on the role-creation screen. Each item holds a male and a female
 * role ID, UI sprites and two character models found by name, while static fields record the
 * selected item and gender across all items. Clicking an item first reverses the previous item's
 * camera clip, then plays its own, highlights its sprites, tweens its gender buttons forward and
 * tells CreateRoleUI to refresh the role ID. Character animation goes through the static
 * _playingAnim: the model being left plays showA, the new one plays showB, and Update then
 * switches it to a looping showC. Start resolves the two Animation components the other methods
 * use, so it must run before any click.
 */
using UnityEngine;
using Assets.Core;
using Assets.Core.Helper;

public class CreateRoleItem : MonoBehaviour
{
    public int MaleRoleID;
    public int FemaleRoleID;

    public string BGNormle;
    public string BGHighLight;
    public string CameraAnimName;
    public string MaleAppearence;
    public string FemaleAppearence;
    public string Description;

    public UISprite OcupationBG;
    public UISprite MaleBG;
    public UISprite FemaleBG;
    public TweenPosition TweenMale;
    public TweenPosition TweenFemale;
    public UILabel DescriptionUI;

    /// <summary>
    /// Shared by all items. OnClick unselects the previous item before storing itself, so one item
    /// at most is selected at a time.
    /// </summary>
    public static CreateRoleItem SelectedItem = null;
    /// <summary>
    /// At zero or below, ShowSkillAnim and IsPlayingSkillAnim do nothing, and SelectedRoleID
    /// returns 0.
    /// </summary>
    public static int SelectedGender = 0; // 1:male, 2:female
    public static AudioControl PlayingVoice;
    static int _playingVoiceRole;
    /// <summary>
    /// Name of the previous item's camera clip while it plays backwards. Update clears it and
    /// starts this item's clip once it ends; null means no reverse is pending.
    /// </summary>
    string _returnAnim;
    Animation _maleAnim;
    Animation _femaleAnim;
    /// <summary>
    /// Holds 1 while showB runs on _playingAnim, and 2 once Update has started showC.
    /// </summary>
    int _animStep;
    /// <summary>
    /// Plays showD once on the model of the selected gender, then queues showC after it so the
    /// model goes back to the looping clip. CreateRoleUI calls this after the server accepts the
    /// role.
    /// </summary>
    public static void ShowSkillAnim()
    {
        if (SelectedItem != null && SelectedGender > 0)
        {
            Animation skillAnim = SelectedGender == 1 ? SelectedItem._maleAnim : SelectedItem._femaleAnim;
            skillAnim.Play("showD");
            skillAnim.PlayQueued("showC", QueueMode.CompleteOthers);
        }
    }

    /// <summary>
    /// CreateRoleUI polls this during zoom-out and sends the nation choice only once showD has
    /// finished. With nothing selected it returns false, so that step is not held back.
    /// </summary>
    public static bool IsPlayingSkillAnim()
    {
        if (SelectedItem != null && SelectedGender > 0)
        {
            Animation skillAnim = SelectedGender == 1 ? SelectedItem._maleAnim : SelectedItem._femaleAnim;
            return skillAnim.IsPlaying("showD");
        }

        return false;
    }
    void Start()
    {
        _maleAnim = GameObject.Find(MaleAppearence).animation;
        _femaleAnim = GameObject.Find(FemaleAppearence).animation;

        // showC loops until something replaces it. showD plays once, so IsPlayingSkillAnim turns
        // false at its end.
        _maleAnim["showC"].wrapMode = WrapMode.Loop;
        _femaleAnim["showC"].wrapMode = WrapMode.Loop;
        _maleAnim["showD"].wrapMode = WrapMode.Once;
        _femaleAnim["showD"].wrapMode = WrapMode.Once;
    }

    /// <summary>
    /// Gender button handler: it highlights the female sprite, records gender 2, moves the
    /// character animation to the female model, and lets CreateRoleUI recompute the role ID.
    /// </summary>
    void OnFemaleClick()
    {
        FemaleBG.spriteName = "cr_female_hl";
        MaleBG.spriteName = "cr_male_norm";
        CreateRoleItem.SelectedGender = 2;

        StartAnim(_femaleAnim);

        CreateRoleUI.Instance.OnSelectRole();
        ResetColor();
        PlayVoice();
    }

    void ResetColor()
    {
    }

    void PlayVoice()
    {
    }

    /// <summary>
    /// Returns early if the model is already active, so repeat clicks do not restart its showB.
    /// Otherwise the previously active model plays showA; it may belong to another item, since
    /// _playingAnim is static. The new model then plays showB with _animStep set to 1, so Update
    /// can chain showC.
    /// </summary>
    void StartAnim(Animation anim)
    {
        if (_playingAnim == anim)
        {
            return;
        }

        if (_playingAnim)
        {
            _playingAnim.Play("showA");
        }

        _playingAnim = anim;
        _animStep = 1;
        _playingAnim.Play("showB");
    }

    /// <summary>
    /// Static, so one character model across all items counts as active at a time.
    /// </summary>
    static Animation _playingAnim;

    /// <summary>
    /// Mirror of OnFemaleClick for gender 1 and the male model.
    /// </summary>
    void OnMaleClick()
    {
        FemaleBG.spriteName = "cr_female_norm";
        MaleBG.spriteName = "cr_male_hl";
        CreateRoleItem.SelectedGender = 1;

        StartAnim(_maleAnim);

        CreateRoleUI.Instance.OnSelectRole();
        ResetColor();
        PlayVoice();
    }

    /// <summary>
    /// Selects this item. A click on the item that is already selected is ignored.
    /// </summary>
    public void OnClick()
    {
        if (SelectedItem == this)
        {
            return;
        }

        // Must run before SelectedItem changes, because PlayCameraAnimation reads the old
        // selection to reverse its camera clip.
        PlayCameraAnimation();

        // Carries the current gender over to this item's models.
        if (CreateRoleItem.SelectedGender == 1)
        {
            StartAnim(_maleAnim);
        }
        else if (CreateRoleItem.SelectedGender == 2)
        {
            StartAnim(_femaleAnim);
        }

        // The previous item resets its sprites, tweens its buttons back and disables its own
        // Update.
        if (SelectedItem)
        {
            SelectedItem.UnSelect();
        }

        SelectedItem = this;
        // Enables Update on this item so the camera return and the showB-to-showC chain get
        // polled. UnSelect disables it again.
        enabled = true;

        OcupationBG.spriteName = BGHighLight;
        DescriptionUI.transform.parent.gameObject.SetActive(true);
        DescriptionUI.text = Localization.GetString(Description);

        if (CreateRoleItem.SelectedGender == 1)
        {
            MaleBG.spriteName = "cr_male_hl";
        }
        else if (CreateRoleItem.SelectedGender == 2)
        {
            FemaleBG.spriteName = "cr_female_hl";
        }

        // Tweens forward over 0.5 s. UnSelect plays the tweens backward over 0.3 s.
        TweenFemale.duration = 0.5f;
        TweenMale.duration = 0.5f;
        TweenMale.Play(true);
        TweenFemale.Play(true);

        CreateRoleUI.Instance.OnSelectRole();
        ResetColor();
        PlayVoice();
    }

    /// <summary>
    /// Runs two independent polls. When the reversed clip of the previous item stops, this item's
    /// camera clip plays forward at speed 1. When showB has ended while _animStep is 1, the looping
    /// showC starts and the step moves to 2, so it starts only once.
    /// </summary>
    void Update()
    {
        if (_returnAnim != null)
        {
            Animation anim = Camera.main.animation;
            if (!anim.IsPlaying(_returnAnim))
            {
                _returnAnim = null;
                anim[CameraAnimName].speed = 1.0f;
                anim.Play(CameraAnimName);
            }
        }

        if (_playingAnim != null && _animStep == 1)
        {
            if (!_playingAnim.IsPlaying("showB"))
            {
                _playingAnim.Play("showC");
                _animStep = 2;
            }
        }
    }

    /// <summary>
    /// With an earlier selection, its clip plays backward at triple speed: the speed is -3 and the
    /// time is set to the clip length, since a negative speed must start from the end. This item's
    /// clip is then left to Update. With no earlier selection, this item's clip plays forward at
    /// once.
    /// </summary>
    void PlayCameraAnimation()
    {
        Animation anim = Camera.main.animation;
        if (SelectedItem)
        {
            _returnAnim = SelectedItem.CameraAnimName;
            anim[_returnAnim].speed = -3.0f;
            anim[_returnAnim].time = anim[_returnAnim].length;
            anim.Play(_returnAnim);
        }
        else
        {
            anim[CameraAnimName].speed = 1.0f;
            anim.Play(CameraAnimName);
            _returnAnim = null;
        }
    }

    void UnSelect()
    {
        enabled = false;
        SelectedItem = null;

        OcupationBG.spriteName = BGNormle;
        MaleBG.spriteName = "cr_male_norm";
        FemaleBG.spriteName = "cr_female_norm";

        TweenMale.duration = 0.3f;
        TweenFemale.duration = 0.3f;
        TweenMale.Play(false);
        TweenFemale.Play(false);

        DRAVEVANHelper.SetObjectColor(_maleAnim.gameObject, Color.white);
        DRAVEVANHelper.SetObjectColor(_femaleAnim.gameObject, Color.white);
    }

    /// <summary>
    /// Maps the shared gender to this item's role ID, or 0 when no gender is set.
    /// </summary>
    public int SelectedRoleID()
    {
        if (CreateRoleItem.SelectedGender == 1)
        {
            return MaleRoleID;
        }
        else if (CreateRoleItem.SelectedGender == 2)
        {
            return FemaleRoleID;
        }

        return 0;
    }

    /// <summary>
    /// Returns true when roleId matches one of this item's IDs, with the male ID checked first. If
    /// the item is not selected, it is selected through OnClick; if it is selected with the other
    /// gender, the gender switches. True is still returned when nothing changes, so the caller's
    /// loop stops. Example: with MaleRoleID 1, FemaleRoleID 5 and roleId 5 on an unselected item,
    /// the gender becomes 2 and then OnClick runs.
    /// </summary>
    public bool SelectRole(int roleId)
    {
        int gender = 0;
        if (roleId == this.MaleRoleID)
        {
            gender = 1;
        }
        else if (roleId == this.FemaleRoleID)
        {
            gender = 2;
        }

        if (gender > 0)
        {
            if (SelectedItem != this)
            {
                // Set before OnClick so that OnClick starts the matching model and highlights the
                // matching sprite.
                SelectedGender = gender;
                OnClick();
            }
            else if(SelectedGender != gender)
            {
                if (gender == 1)
                {
                    OnMaleClick();
                }
                else
                {
                    OnFemaleClick();
                }
            }

            return true;
        }

        return false;
    }
}
