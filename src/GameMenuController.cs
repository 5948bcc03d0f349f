/*
 * Drives the in-game menu: a menu button opens a dialog with the dungeon name and buttons for
 * field attributes, giving up, returning to play and help. Start creates one
 * FieldAbilityDescriptionController from a prefab and keeps it hidden. Both the field attribute
 * button and outside callers reach that controller through ShowFieldAbilityDescription, which
 * turns the area's abilities into message text. SetDungeonData must run first: without an area
 * master the description shows nothing and the dialog's field button flag is false. Giving up
 * resets the saved dungeon and moves to a scene chosen by tutorial progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using P31RestKit;
using UnityEngine;

public class GameMenuController : MonoBehaviour {

	[SerializeField]
	private tk2dButtonPhysics2D menuButton = null;

	[SerializeField]
	private GameObject fieldAbilityDescriptionPrefab = null;

	[SerializeField]
	private GameObject fieldAbilityDescriptionRoot = null;

	[SerializeField]
	private HelpButtonController helpButtonController;

	/// <summary>
	/// When set and returning false, the menu button is ignored; left null, the menu always opens.
	/// </summary>
	public Func<bool> IsMenuEnable;

	/// <summary>
	/// The handler is stored here and reached through SetTapModeVisibleCallback, so it can be
	/// replaced or cleared at any time after Start has wired the description controller.
	/// </summary>
	public Action<bool> SetTapModeVisibleHandler
	{
		get
		{
			return setTapModeVisibleHandler;
		}
		set
		{
			setTapModeVisibleHandler = value;
		}
	}

	public bool IsEnableFieldAttributeButton
	{
		get;
		set;
	}

	private Action<bool> setTapModeVisibleHandler;
	private AreaModelMaster areaMaster = null;
	/// <summary>
	/// The name starts empty rather than null, so the default dungeon text appears only when
	/// SetDungeonData passes null.
	/// </summary>
	private string dungeonName = string.Empty;
	private FieldAbilityDescriptionController fieldAbilityDescriptionController;

	private void Start()
	{
		menuButton.ButtonPressedEvent += OnPushedMenuButton;
		// フィールド特性の表示
		GameObject fieldAbilityDescriptionInstance = Instantiate(fieldAbilityDescriptionPrefab) as GameObject;
		fieldAbilityDescriptionInstance.AdoptedChild(fieldAbilityDescriptionRoot);
		fieldAbilityDescriptionController = fieldAbilityDescriptionInstance.GetComponent<FieldAbilityDescriptionController>();
		// The view starts hidden; FieldAbilityDescriptionController.ShowFieldAbilityDescription
		// activates it when it is needed.
		fieldAbilityDescriptionInstance.SetActive(false);
		// The forwarding method is passed instead of the current handler, so later assignments to
		// SetTapModeVisibleHandler still take effect.
		fieldAbilityDescriptionController.SetTapModeVisibleHandler = SetTapModeVisibleCallback;
	}

	private void OnPushedMenuButton(tk2dButtonPhysics2D button)
	{
		if (IsMenuEnable != null && !IsMenuEnable())
		{
			return;
		}

		AbstractManager<SoundManager>.GetInstance().PlayDecide();

		ShowMenuDialog();
	}

	public void SetDungeonData(AreaModelMaster areaMaster, string dungeonName)
	{
		this.areaMaster = areaMaster;
		this.dungeonName = dungeonName;
	}

	private void ShowMenuDialog()
	{
		DialogBuilder builder = new DialogBuilder();
		string defaultName = LocalizedTextManager.GetLocalizedText("MENU_DIALOG_DUNGEON_INFO_DEFAULT_TEXT");
		string tempDungeonName = dungeonName == null ? defaultName : dungeonName;
		builder.SetTitle(LocalizedTextManager.GetLocalizedText("MENU_DIALOG_TITLE"));
		builder.SetMessage(string.Format(LocalizedTextManager.GetLocalizedText("MENU_DIALOG_DUNGEON_INFO"), tempDungeonName));
		// The field attribute button is offered only with area data, since
		// ShowFieldAbilityDescription shows nothing without it.
		bool isFieldSkillButtonEnable = areaMaster == null ? false : IsEnableFieldAttributeButton;
		AbstractManager<DialogManager>.GetInstance().ShowMenuDialog(builder,
			() => OnPressedFieldAttributeButton(),
			() => OnPressedGiveUpButton(),
			() => OnPressedReturnToGameButton(),
			() => OnPressedGameHelp(),
			LocalizedTextManager.GetLocalizedText("MENU_FIELD_ATTRIBUTE_BUTTON"),
			LocalizedTextManager.GetLocalizedText("MENU_GIVE_UP_BUTTON"),
			LocalizedTextManager.GetLocalizedText("MENU_RETURN_TO_BATTLE_BUTTON"),
			isFieldSkillButtonEnable);
	}

	private void OnPressedFieldAttributeButton()
	{
		// From the menu, the description is shown without animation, so the controller stops time
		// until the view is hidden.
		fieldAbilityDescriptionController.IsEnableAnimation = false;
		fieldAbilityDescriptionController.SetReturnButton(
			true, 
			LocalizedTextManager.GetLocalizedText("BACK"),
			() =>
			{
				HideFieldAbilityDescription();
				ShowMenuDialog();
			});
		fieldAbilityDescriptionController.SetFilterEnable(true);
		// The menu hides first and the description opens only in the hide's completion callback.
		// That call sets the return button again with its own handler, replacing the one given
		// above.
		AbstractManager<DialogManager>.GetInstance().HideMenuDialog(ShowFieldAbilityDescriptionFromMenu);
	}

	private void ShowFieldAbilityDescriptionFromMenu()
	{
		// Arguments mean animation off, filter on and return button on. The return handler hides
		// the view, which restores time, and then reopens the menu.
		StartCoroutine(ShowFieldAbilityDescription(false, true, true, () =>
		{
			fieldAbilityDescriptionController.HideFieldAbilityDescription();
			ShowMenuDialog();
		}));
	}

	private void OnPressedGiveUpButton()
	{
		AbstractManager<DialogManager>.GetInstance().HideMenuDialog(ShowGiveUpConfirmDialog);
	}

	private void OnPressedReturnToGameButton()
	{
		AbstractManager<DialogManager>.GetInstance().HideMenuDialog(null);
	}

	public IEnumerator ShowFieldAbilityDescription(bool isEnableAnimation, bool isEnableFilter, bool isEnableReturn, Action returnButtonHandler = null)
	{
		// Without area data the call ends at once and the view stays hidden.
		if (areaMaster == null) yield break;

		var returnButtonText = LocalizedTextManager.GetLocalizedText("BACK");
		fieldAbilityDescriptionController.IsEnableAnimation = isEnableAnimation;
		fieldAbilityDescriptionController.SetReturnButton(isEnableReturn, returnButtonText, returnButtonHandler);
		fieldAbilityDescriptionController.SetFilterEnable(isEnableFilter);
		var messages = new List<string>();
		// Null entries in the ability list are skipped, so there can be fewer messages than list
		// entries.
		var abilityMasters = AbstractFactory<SkillFactory>.GetInstance().GetFieldAbilityList(areaMaster.DungeonType, areaMaster.ID);
		foreach (var ability in abilityMasters)
		{
			if (ability == null) continue;
			messages.Add(ability.Description);
		}
		// Messages start from this menu object's position and travel to the view's target anchor.
		var source = gameObject;
		// Waiting on the inner coroutine makes this one end when the sequence does. In static mode
		// that is right after the messages are placed, not when they are closed.
		yield return StartCoroutine(fieldAbilityDescriptionController.ShowFieldAbilityDescription(messages, source));
	}

	public bool IsShowingFieldAbilityDescription()
	{
		return fieldAbilityDescriptionController.IsShowingFieldAbilityDescription;
	}

	public void HideFieldAbilityDescription()
	{
		fieldAbilityDescriptionController.HideFieldAbilityDescription();
	}

	private void ShowGiveUpConfirmDialog()
	{
		DialogBuilder builder = new DialogBuilder();
		LocalizedTextManager localTextManager = AbstractManager<LocalizedTextManager>.GetInstance();
		builder.SetTitle(LocalizedTextManager.GetLocalizedText("PLAYER_GIVEUP"));
		builder.SetMessage(localTextManager.GetText("GIVE_UP_CONFIRM"));
		builder.SetPositiveButton(localTextManager.GetText("POSITIVE_TEXT"), () =>
		{
			// The screen fades to black over half a second before any data changes, and everything
			// below runs in the fade's completion callback.
			AbstractManager<FadeManager>.GetInstance().FadeOut(Color.black, 0.5f, () =>
			{
				// The abandoned dungeon is cleared and saved, and temporary game data is deleted
				// and settings saved before the scene changes.
				AbstractManager<PlayerManager>.GetInstance().PlayerModel.ResetDungeonData();
				AbstractManager<PlayerManager>.GetInstance().Save();
				GameTemporaryMaster.Delete();
				GameSettings.Save();

				// Players who have never cleared a game get the prologue and first-clear flags set
				// together and go to the tutorial scene. Others go to Boot while a game tutorial
				// is in progress, or to Title otherwise.
				if (AbstractManager<TutorialManager>.GetInstance().IsAchieve(TutorialManager.eTutorialFlag.FirstGameClear) == false)
				{
					AbstractManager<TutorialManager>.GetInstance().SetPlayedFlag(TutorialManager.eTutorialFlag.Prologue | TutorialManager.eTutorialFlag.FirstGameClear);
					AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Tutorial);
				}
				else
				{
					if (AbstractManager<TutorialManager>.GetInstance().IsGameTutorial())
					{
						AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Boot);
					}
					else
					{
						AbstractManager<SceneManager>.GetInstance().ChangeScene(SceneManager.eSceneType.Title);
					}
				}
			});
		});
		// Declining reopens the menu, because the menu was hidden before this dialog opened.
		builder.SetNegativeButton(localTextManager.GetText("NEGATIVE_TEXT"), () => ShowMenuDialog());
		AbstractManager<DialogManager>.GetInstance().ShowDialog(builder, false);
	}

	private void SetTapModeVisibleCallback(bool visible)
	{
		if (setTapModeVisibleHandler != null)
		{
			setTapModeVisibleHandler(visible);
		}
	}

	private void OnPressedGameHelp()
	{
		// Help opens only after the menu dialog has finished hiding, by invoking the help button's
		// release action with no button argument.
		AbstractManager<DialogManager>.GetInstance().HideMenuDialog(
			() =>
			{
				helpButtonController.ButtonUp(null);
			});
	}
}
