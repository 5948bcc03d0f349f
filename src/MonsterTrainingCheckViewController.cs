/*
 * Confirmation screen shown before training. It displays the base monster as it will be after
 * gaining the given exp, the material icons and the gold price. SetTrainingData must come before
 * Show, because it records which warnings apply. The positive button turns those warnings into a
 * queue shown one dialog at a time before the confirm handler runs, and any cancel, on screen or
 * in a dialog, calls the negative handler. Button colliders are enabled only after the show
 * animation ends and disabled when hiding starts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MonsterTrainingCheckViewController : UIViewController
{
    [SerializeField]
    private UISubViewPrefab baseMonsterStatus;

    [SerializeField]
    private UISubViewPrefabList materialLayouter;

    [SerializeField]
    private tk2dTextMesh priceText;

    [SerializeField]
    private tk2dButtonPhysics2D positiveButton;

    [SerializeField]
    private tk2dButtonPhysics2D negativeButton;

    [SerializeField]
    private AnimatorPlayer animatorPlayer;

    [SerializeField]
    private AnimatorStateChecker animatorStateChecker;

    private MonsterDescriptionViewController baseDiscriptionController;

    private Action OnPressedPositiveButtonHandler;

    private Action OnPressedNegativeButtonHandler;

    /// <summary>
    /// Warning flags, reset and rebuilt by each SetMaterialMonsters call.
    /// </summary>
    private bool rareExists;

    private bool skillRankExists;

    private bool differentTypes;

    private bool lowerRare;

    private InventoryModel baseMonster;

    protected override void Awake()
    {
        this.baseDiscriptionController = this.baseMonsterStatus.Instance.GetComponent<MonsterDescriptionViewController>();
        this.positiveButton.ButtonUpEvent += new tk2dButtonPhysics2D.ButtonHandlerDelegate(this.OnPressedPositiveButton);
        this.negativeButton.ButtonUpEvent += new tk2dButtonPhysics2D.ButtonHandlerDelegate(this.OnPressedNegativeButton);
        base.Awake();
    }

    public void SetTrainingData(InventoryModel baseModel, InventoryModel[] materials, int price, int exp)
    {
        this.baseMonster = baseModel;
        // Preview model built from the base monster's exp plus the gain, keeping plus, BP, skill
        // rank and attribute level; for example, exp 100 with a gain of 50 previews the monster at
        // 150 exp.
        MonsterModel baseModel2 = AbstractFactory<MonsterFactory>.GetInstance().BuildMonsterModel(baseModel.MonsterID, baseModel.Exp + exp, baseModel.Plus, baseModel.BP, baseModel.SkillRank, baseMonster.AttributeLevel);
        this.SetBaseMonster(baseModel2);
        this.SetMaterialMonsters(materials);
        this.SetPriceText(price);
    }

    private void SetBaseMonster(MonsterModel baseModel)
    {
        this.baseDiscriptionController.SetMonster(baseModel);
    }

    private void SetMaterialMonsters(InventoryModel[] materials)
    {
        this.rareExists = false;
        this.skillRankExists = false;
        this.differentTypes = false;
        this.lowerRare = false;
        // Pool of material icons; slots past the end of materials, or holding a MonsterID of 0 or
        // less, are hidden.
        for (int i = 0; i < this.materialLayouter.InstanceList.Count; i++)
        {
            MonsterModelMaster monsterMaster = PlayerManager.GetMonsterMaster(this.baseMonster.MonsterID);
            if (i < materials.Length && materials[i].MonsterID > 0)
            {
                this.materialLayouter.InstanceList[i].SetActive(true);
                MonsterIconAndOptionsController component = this.materialLayouter.InstanceList[i].GetComponent<MonsterIconAndOptionsController>();
                component.SetMonsterData(materials[i].Instance);
                MonsterModelMaster monsterMaster2 = PlayerManager.GetMonsterMaster(materials[i].MonsterID);
                // Any material with Rare of 3 or more raises the rare warning.
                if (3 <= monsterMaster2.Rare)
                {
                    this.rareExists = true;
                }
                // A material with skill rank 2 or more warns only when its MonsterID differs from
                // the base's; same-ID materials do not trigger it.
                if (materials[i].SkillRank >= 2 && this.baseMonster.MonsterID != materials[i].MonsterID)
                {
                    this.skillRankExists = true;
                }
                // A material with a plus value above 0 whose tribe differs from the base's sets
                // the tribe warning.
                if (0 < materials[i].Plus)
                {
                    if (monsterMaster.Tribe != monsterMaster2.Tribe)
                    {
                        this.differentTypes = true;
                    }
                }
            }
            else
            {
                this.materialLayouter.InstanceList[i].SetActive(false);
            }
        }
        // Copies the layouter's layer to every descendant, including icons that were just
        // activated.
        this.ChangeLayerRecursively(this.materialLayouter.transform);
    }

    private void ChangeLayerRecursively(Transform root)
    {
        // Depth-first: each child takes its parent's layer, and below the first level that is
        // already the root's layer.
        foreach (Transform transform in root)
        {
            transform.gameObject.layer = root.gameObject.layer;
            if (transform.transform.childCount > 0)
            {
                this.ChangeLayerRecursively(transform);
            }
        }
    }

    private void SetPriceText(int price)
    {
        this.priceText.text = GameDefines.GetGoldString(price);
    }

    public void SetPressedPositiveButtonHandler(Action handler)
    {
        this.OnPressedPositiveButtonHandler = handler;
    }

    public void SetPressedNegativeButtonHandler(Action handler)
    {
        this.OnPressedNegativeButtonHandler = handler;
    }

    private void OnPressedPositiveButton(tk2dButtonPhysics2D button)
    {
        AbstractManager<SoundManager>.GetInstance().PlayDecide();
        // Warnings are queued in a fixed order: rare, then skill rank, then the tribe/disappear
        // message; an empty queue confirms immediately.
        Queue<string> queue = new Queue<string>();
        if (this.rareExists)
        {
            queue.Enqueue(LocalizedTextManager.GetLocalizedText("TRAINING_RARE_MATERIALS"));
        }
        if (this.skillRankExists)
        {
            queue.Enqueue(LocalizedTextManager.GetLocalizedText("TRAINING_SKILL_RANK_MATERIALS"));
        }
        // The tribe reason is put in front of the general message, so both appear in one dialog.
        if (this.differentTypes || this.lowerRare)
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (this.differentTypes)
            {
                stringBuilder.Append(LocalizedTextManager.GetLocalizedText("TRAINING_DISAPPEAR_REASON_TRIBE"));
            }
            stringBuilder.Append(LocalizedTextManager.GetLocalizedText("TRAINING_DISAPPEAR_MSG"));
            queue.Enqueue(stringBuilder.ToString());
        }
        if (queue.Count == 0)
        {
            if (this.OnPressedPositiveButtonHandler != null)
            {
                this.OnPressedPositiveButtonHandler();
            }
        }
        else
        {
            this.ShowWarningDialog(queue);
        }
    }

    /// <summary>
    /// Shows the next message. OK shows the following one or confirms after the last, and cancel
    /// empties the queue and calls the negative handler. Every dialog works on the same queue,
    /// which its button delegates capture.
    /// </summary>
    private void ShowWarningDialog(Queue<string> texts)
    {
        if (0 < texts.Count)
        {
            string message = texts.Dequeue();
            DialogBuilder dialogBuilder = new DialogBuilder();
            dialogBuilder.SetMessage(message);
            dialogBuilder.SetPositiveButton(LocalizedTextManager.GetLocalizedText("POSITIVE_TEXT"), delegate
            {
                if (0 < texts.Count)
                {
                    this.ShowWarningDialog(texts);
                }
                else if (this.OnPressedPositiveButtonHandler != null)
                {
                    this.OnPressedPositiveButtonHandler();
                }
            });
            dialogBuilder.SetNegativeButton(LocalizedTextManager.GetLocalizedText("NEGATIVE_TEXT"), delegate
            {
                texts.Clear();
                if (this.OnPressedNegativeButtonHandler != null)
                {
                    this.OnPressedNegativeButtonHandler();
                }
            });
            AbstractManager<DialogManager>.GetInstance().ShowDialog(dialogBuilder, false);
        }
    }

    private void OnPressedNegativeButton(tk2dButtonPhysics2D button)
    {
        AbstractManager<SoundManager>.GetInstance().PlayCancel();
        if (this.OnPressedNegativeButtonHandler != null)
        {
            this.OnPressedNegativeButtonHandler();
        }
    }

    public override void Show(UIViewController.FinishedShowDelegate finishedEvent, int hashTag = 0)
    {
        base.Show(finishedEvent, hashTag);
        // Clip 0 is used for show and clip 1 for hide; the checker's finish event is replaced each
        // time so that ShowFinish or HideFinish follows the right animation.
        this.animatorPlayer.Play(0);
        this.animatorStateChecker.OnFinishedEvent = new Action(this.OnFinishedShowAnimation);
    }

    private void OnFinishedShowAnimation()
    {
        this.ShowFinish();
        this.EnableButtonCollider();
    }

    public override void Hide(UIViewController.FinishedHideDelegate finishedEvent, int hashTag = 0)
    {
        base.Hide(finishedEvent, hashTag);
        this.animatorPlayer.Play(1);
        this.animatorStateChecker.OnFinishedEvent = new Action(this.OnFinishedHideAnimation);
        // Disabled as hiding starts so that no press lands during the hide animation.
        this.DisableButtonCollider();
    }

    private void OnFinishedHideAnimation()
    {
        this.HideFinish();
    }

    private void EnableButtonCollider()
    {
        if (this.positiveButton.collider2D != null)
        {
            this.positiveButton.collider2D.enabled = true;
        }
        if (this.negativeButton.collider2D != null)
        {
            this.negativeButton.collider2D.enabled = true;
        }
    }

    private void DisableButtonCollider()
    {
        if (this.positiveButton.collider2D != null)
        {
            this.positiveButton.collider2D.enabled = false;
        }
        if (this.negativeButton.collider2D != null)
        {
            this.negativeButton.collider2D.enabled = false;
        }
    }
}
