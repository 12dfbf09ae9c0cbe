/*
 * Fills a daily-event dialog from AGDailyEvents.Instance.CurrentEvent and routes the Proceed
 * button by event type. OnInit reads the event once, subscribes the buttons and creates a
 * 0.5-second PeriodicUpdater that OnUpdate ticks to refresh the time-remaining label. Present
 * reads the event again, shows the panel, forces one timer refresh and registers the dialog
 * through the IDialog base. Dismiss hides the panel, destroys any spawned character model and
 * unregisters it. The two character event types load a costume prefab under CharacterMarker; the
 * other types show an icon sprite instead.
 */
using UnityEngine;
using System;
using System.Collections;

public class DailyEventPopup : IDialog
{
    public GameObject PanelParent;

    public GameObject ScaleParent;
    public GameObject CharacterMarker;
    public GameObject MultiplierObject;

    public UILabel lbl_Title;
    public UILabel lbl_SmallPanelTitle;
    public UILabel lbl_ProceedButton;
    public UILabel lbl_SmallPanelDesc;
    public UILabel lbl_TimeRemaining;
    public UILabel lbl_Multiplier;
    public ButtonEventHandler btn_Proceed;
    public ButtonEventHandler btn_Cancel;
    public UISprite spr_Icon;
    
    /// <summary>
    /// Created in OnInit, so OnInit must run before Present or OnUpdate use it.
    /// </summary>
    private PeriodicUpdater m_TimerUpdater;
    /// <summary>
    /// Set only by SetFromEventData; when there is no current event it keeps the last event shown.
    /// </summary>
    private AGEvent m_CurrentEvent;
    /// <summary>
    /// Holds at most one instance: InitCharacter destroys the old one before loading another.
    /// </summary>
    private GameObject m_CharacterModel;

	public override void Present()
	{
        InitShownDay();

        PanelParent.gameObject.SetActive(true);
        // Fills the countdown label at once rather than waiting up to 0.5 seconds for the first
        // timed tick.
        m_TimerUpdater.ForceUpdate();

        base.Present();
	}
	
	public override void Dismiss()
	{
        PanelParent.gameObject.SetActive(false);

        CleanUpCharacter();

		base.Dismiss();
	}

    protected override void OnInit()
    {
        InitShownDay();
        InitUIEvents();

        m_TimerUpdater = new PeriodicUpdater(TimerUpdate, 0.5f);
    }

    private void InitShownDay()
    {
        var eventData = AGDailyEvents.Instance.CurrentEvent;

        // When there is no event, only a log line is written; labels, icon and m_CurrentEvent keep
        // their earlier values.
        if (eventData != null)
        {
            SetFromEventData(eventData);
        }
        else
        {
            FbDebug.Info("No current event to display");
        }
    }

    private void SetFromEventData(AGEvent eventData)
    {
        m_CurrentEvent = eventData;
        lbl_Title.text = eventData.Name.ToUpper();
        lbl_SmallPanelTitle.text = eventData.Subtitle.ToUpper();
        lbl_SmallPanelDesc.text = eventData.Desc;

        // Looked up by the event ID for every event type, but only the two character cases read
        // it.
        AGCharacterData charData = AGCharacterData.GetDataForID(m_CurrentEvent.ID);

        // An event type not listed below leaves the icon, button text and multiplier as an earlier
        // call set them.
        switch (eventData.Type)
        {
            case AGEventType.IAPSale:
                spr_Icon.spriteName = "sat-sun-prize";
                spr_Icon.gameObject.SetActive(true);
                lbl_ProceedButton.text = "Go To Sale!";
                MultiplierObject.SetActive(false);
                break;
            case AGEventType.IncreaseGachaTokenChance:
                spr_Icon.spriteName = "friday-prize";
                spr_Icon.gameObject.SetActive(true);
                lbl_ProceedButton.text = "Get Running!";
                MultiplierObject.SetActive(false);
                break;
            case AGEventType.DoubleGachaCharacterTokens:
                spr_Icon.spriteName = "tuesday-prize";
                spr_Icon.gameObject.SetActive(true);
                lbl_ProceedButton.text = "Get Tokens!";
                MultiplierObject.SetActive(false);
                lbl_Multiplier.text = "x2";
                break;
            case AGEventType.CharacterMultiplierOffset:
                InitCharacter(eventData.ID);
                spr_Icon.gameObject.SetActive(false);
                // Button text depends on ownership: a locked character with a gender gets "Get Him
                // Now!" or "Get Her Now!", a locked one without gender "Get Them Now!", and an
                // unlocked one "Equip & Run!".
                if (!charData.IsUnlocked)
                {
                    if (!charData.HasGender)
                    {
                        lbl_ProceedButton.text = "Get Them Now!";    
                    }
                    else
                    {
                        lbl_ProceedButton.text = "Get " + (charData.IsMale ? "Him" : "Her") + " Now!";    
                    }
                }
                else
                {
                    lbl_ProceedButton.text = "Equip & Run!";
                }
                MultiplierObject.SetActive(true);
                // Shows the offset with a plus sign, so an AmountOffset of 3 reads "+3".
                lbl_Multiplier.text = "+" + eventData.AmountOffset.ToString();
                break;
            case AGEventType.JackpotChanceIncrease:
                spr_Icon.spriteName = "wednesday-prize";
                spr_Icon.gameObject.SetActive(true);
                lbl_ProceedButton.text = "Get It Now!";
                MultiplierObject.SetActive(false);
                break;
            case AGEventType.PastCharacterPurchase:
                InitCharacter(eventData.ID);
                spr_Icon.gameObject.SetActive(false);
                if (!charData.IsUnlocked)
                {
                    if (!charData.HasGender)
                    {
                        lbl_ProceedButton.text = "Get Them Now!";    
                    }
                    else
                    {
                        lbl_ProceedButton.text = "Get " + (charData.IsMale ? "Him" : "Her") + " Now!";    
                    }
                    
                }
                else
                {
                    lbl_ProceedButton.text = "Equip!";
                }
                // Same wording rules as the multiplier case, except an unlocked character reads
                // "Equip!" and no multiplier is shown.
                MultiplierObject.SetActive(false);
                break;
        }
    }

    private void InitUIEvents()
    {
        btn_Proceed.onTouchUpInside += btn_Proceed_OnPress;
        btn_Cancel.onTouchUpInside += btn_Cancel_OnPress;
    }

    private void InitCharacter(int id)
    {
        if (m_CharacterModel != null)
        {
            CleanUpCharacter();
        }

        AGCharacterData charData = AGCharacterData.GetDataForID(id);
        // If no prefab exists at "Costumes/" plus PrefabName, no model is spawned and the panel
        // shows no character.
        GameObject costumeModelRef = Resources.Load("Costumes/" + charData.PrefabName) as GameObject;
        if (costumeModelRef != null)
        {
            m_CharacterModel = (GameObject)GameObject.Instantiate(costumeModelRef);
            // The model is parented and its local position, rotation and scale are reset, so it
            // sits exactly on CharacterMarker at unit scale.
            m_CharacterModel.transform.parent = CharacterMarker.transform;
            m_CharacterModel.transform.localPosition = Vector3.zero;
            m_CharacterModel.transform.localRotation = Quaternion.identity;
            m_CharacterModel.transform.localScale = Vector3.one;
            var boughtSprite = m_CharacterModel.transform.FindChild("charBoughtSprite").GetComponent<UISprite>();
            if (boughtSprite != null)
            {
                boughtSprite.gameObject.SetActive(false);
            }
            // Enumerating a Transform visits only its direct children, so only those are moved to
            // the marker's layer, not deeper descendants or the root.
            foreach(Transform trans in m_CharacterModel.transform)
            {
                trans.gameObject.layer = CharacterMarker.layer;
            }
        }
    }

    private void CleanUpCharacter()
    {
        Destroy(m_CharacterModel);
    }

    protected override void OnUpdate()
    {
        m_TimerUpdater.Update();
    }

    private void TimerUpdate()
    {
        // Called every 0.5 seconds by m_TimerUpdater, and also once from Present through
        // ForceUpdate.
        lbl_TimeRemaining.text = "TIME REMAINING: " + AVUtility.FormattedStringFromTimespan(AGDailyEvents.Instance.GetTimeRemaining());
    }
    
    private void OnDateChanged()
    {
        InitShownDay();
    }

    /// <summary>
    /// The type checks are separate ifs, but an event has one type, so at most one branch runs per
    /// press.
    /// </summary>
    private void btn_Proceed_OnPress(System.Object sender, EventArgs e)
    {
        if (m_CurrentEvent != null && m_CurrentEvent.Type == AGEventType.CharacterMultiplierOffset)
        {
            // Dismiss runs before the lookup, so the character model is destroyed before the game
            // starts or the costume panel opens.
            Dismiss();
            AGCharacterData charData = AGCharacterData.GetDataForID(m_CurrentEvent.ID);
            // A free or unlocked character is equipped and the run starts; otherwise the costume
            // panel opens for that ID.
            if (charData.IsFree || charData.IsUnlocked)
            {
                GranRunCharacters.UpdateSkinForSelectedID(m_CurrentEvent.ID);
                NMenuManager.Manager.PlayGame();
            }
            else
            {
                NMenuManager.Manager.DisplayCostumePanel(m_CurrentEvent.ID, true, true);
            }
        }

        if (m_CurrentEvent != null && m_CurrentEvent.Type == AGEventType.DoubleGachaCharacterTokens)
        {
            Dismiss();
            NMenuManager.Manager.DisplayMysteryPrizeMenu();
        }

        if (m_CurrentEvent != null && m_CurrentEvent.Type == AGEventType.IAPSale)
        {
            Dismiss();
            NMenuManager.Manager.DisplayMoreCoinsMenu();
        }

        if (m_CurrentEvent != null && m_CurrentEvent.Type == AGEventType.IncreaseGachaTokenChance)
        {
            Dismiss();
            NMenuManager.Manager.PlayGame();
        }

        if (m_CurrentEvent != null && m_CurrentEvent.Type == AGEventType.JackpotChanceIncrease)
        {
            Dismiss();
            NMenuManager.Manager.DisplayMysteryPrizeMenu();
        }

        if (m_CurrentEvent != null && m_CurrentEvent.Type == AGEventType.PastCharacterPurchase)
        {
            var charData = AGCharacterData.GetDataForID(m_CurrentEvent.ID);

            // A locked past character starts an in-app purchase and an analytics event while the
            // dialog stays open; an unlocked one is equipped and the game starts.
            if (!charData.IsUnlocked)
            {
                if (charData != null && charData.LinkedIAPData != null)
                {
                    AVInAppUnity.Instance.RequestPurchase(charData.LinkedIAPData);
                    GA.Event("Purchase", "ThrowbackCharacter", charData.Name, 0);
                }
            }
            else
            {
                Dismiss();
                GranRunCharacters.UpdateSkinForSelectedID(m_CurrentEvent.ID);
                NMenuManager.Manager.PlayGame();
            }

        }
    }

    private IEnumerator AnimatedHide(Action finishAction)
    {
        yield return new WaitForSeconds(1f);
        finishAction();
    }

    private void btn_Cancel_OnPress(System.Object sender, EventArgs e)
    {
        Dismiss();
    }
}
