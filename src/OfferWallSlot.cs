/*
 * Fills one offer-wall row with title, description, reward amount and icon, and can tick it as
 * complete. The icon comes either from a sprite name or from a downloaded texture drawn on a
 * separate mesh. The static GetRandomReward chooses a reward. It walks a fixed ten-entry table on
 * its first ten calls, tracking its position in PlayerPrefs, and after that picks at random.
 */
using UnityEngine;

public class OfferWallSlot : MonoBehaviour
{
    private const string NumberOfRandomRewardsKey = "norwk";

    public UILabel lbl_Title;
    public UILabel lbl_Info;
    public UILabel lbl_RewardAmount;
    public UISprite spr_Background;
    public UISprite spr_RewardIcon;
    public GameObject IconHolder;
    public GameObject incompleteObject;
    public GameObject completeObject;
    /// <summary>
    /// Parallel to rewardAmount. Index 4 is the only gem entry, worth 1 gem. Both arrays must keep
    /// exactly ten entries to match the bound in GetRandomReward.
    /// </summary>
    static bool[] rewardIsGemType  = { false, false, false, false, true, false, false, false, false, false };
    static int[] rewardAmount = { 250, 400, 250, 125, 1, 75, 125, 250, 75, 125 };

    public string RewardTitle;
    public eRewardType RewardType;
    public int RewardAmount;

    public void CompleteTick()
    {
        incompleteObject.SetActive(false);
        completeObject.SetActive(true);
    }

    /// <summary>
    /// notUsed is ignored. The null passed on keeps the sprite name from being overwritten after
    /// the texture icon has been set.
    /// </summary>
    public void SetButtonInfo(string title, string info, string notUsed, eRewardType rType, int amount, Texture2D texture)
    {
        SetIconFromTexture2D(texture);

        SetButtonInfo(title, info, null, rType, amount);
    }

    /// <summary>
    /// The public reward fields keep the raw arguments, so RewardTitle can be null even though the
    /// label shows the default text.
    /// </summary>
    public void SetButtonInfo(string title, string info, string iconTexture, eRewardType rType, int amount)
    {
        RewardTitle = title;
        RewardType = rType;
        RewardAmount = amount;

        if (title == null) {
            title = "Game Download";
        }

        if (info == null) {
            info = "Download and run";
        }

        // A title of 25 or more characters keeps 24 and gains "...". For example, 30 characters
        // become 27.
        if (title.Length >= 25)
        {
            title = title.Remove(24) + "...";
        }

        // A description of 75 or more characters keeps 73 plus "...", which gives 76.
        if (info.Length >= 75)
        {
            info = info.Remove(73) + "...";
        }
                
        lbl_Title.text = title;
        lbl_Info.text = info;
            
        if (lbl_RewardAmount != null)
        {
            lbl_RewardAmount.text = amount.ToString("N0");
            // Zero or negative amounts replace the number just formatted with "FREE".
            if (amount <= 0)
            {
                lbl_RewardAmount.text = "FREE";
            }
        }

        if (iconTexture != null)
        {
            spr_RewardIcon.spriteName = iconTexture;
        }

        Vector3 titleScale = lbl_Title.transform.localScale;
        // Clamps only when the y scale exceeds 60, and then sets x to 60 as well.
        if (titleScale.y > 60)
        {
            lbl_Title.transform.localScale = new Vector3(60, 60, lbl_Title.transform.localScale.z);
        }
    }

    public void UpdateRewardCurrency(eRewardType rType, int amount)
    {
        RewardType = rType;
        RewardAmount = amount;

        if (lbl_RewardAmount != null)
        {
            lbl_RewardAmount.text = amount.ToString("N0");
        }
    }

    /// <summary>
    /// A null texture returns early and keeps the sprite icon. Otherwise the sprite is hidden and
    /// IconHolder, renamed to the sprite's object name, takes its place.
    /// </summary>
    private void SetIconFromTexture2D(Texture2D newIcon)
    {
        if (newIcon == null)
        {
            return;
        }

        NGUITools.SetActive(spr_RewardIcon.gameObject, false);
        IconHolder.SetActive(true);

        IconHolder.transform.localScale = new Vector3(1, 1, 1);
        IconHolder.name = spr_RewardIcon.gameObject.name;

        MeshRenderer meshRender = IconHolder.GetComponent<MeshRenderer>();
        tempTexture = newIcon;
        if (meshRender.material == null)
        {
            Shader shader = Shader.Find("Unlit/Transparent Colored");
            var newMaterial = new Material(shader);
            newMaterial.mainTexture = tempTexture;
            meshRender.material = newMaterial;
        }
        meshRender.material.mainTexture = newIcon;

        // Scaled to 76 after setup. It is reset to 1 earlier in the method.
        IconHolder.transform.localScale = new Vector3(76, 76, 1);
    }

    public float GetHeight()
    {
        return spr_Background.relativeSize.y * spr_Background.transform.localScale.y;
    }

    public Texture2D tempTexture;

    public enum eRewardType
    {
        Coins,
        Gems,
        Random
    }

    /// <summary>
    /// For example, on the fifth call the stored counter is 4, so it returns Gems with amount 1 and
    /// stores 5. Only Coins or Gems are ever returned.
    /// </summary>
    public static eRewardType GetRandomReward(ref int amount)
    {
        int numberOfRandom = PlayerPrefs.GetInt(NumberOfRandomRewardsKey, 0);

        if (numberOfRandom < 10)
        {
            var rType = rewardIsGemType[numberOfRandom] ? eRewardType.Gems : eRewardType.Coins;
            amount = rewardAmount[numberOfRandom];
            PlayerPrefs.SetInt(NumberOfRandomRewardsKey, numberOfRandom + 1);
            return rType;
        }

        // After the table runs out, roughly 2% of calls give 1 gem.
        var check = Random.Range(0f, 1f);
        if (check > 0.98f)
        {
            amount = 1;
            return eRewardType.Gems;
        }

        // Truncates, then rounds down to a multiple of 25. For example, 137.6 becomes 137, then 5,
        // then 125, so results run from 25 to 500.
        int coinAmount = (int) Random.Range(25f, 500f);
        coinAmount /= 25;
        coinAmount *= 25;
        amount = coinAmount;

        return eRewardType.Coins;
    }
}
