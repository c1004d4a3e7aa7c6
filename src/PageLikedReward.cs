/*
 * Grants a one-time gold block reward for the page named by socialName. Reward adds the blocks
 * only when preferences hold no record for that name, then records it, and Setup hides the icon
 * once the reward has been claimed.
 */
using UnityEngine;
using TMPro;

public class PageLikedReward : MonoBehaviour
{
    [SerializeField] private GameObject icon;
    [SerializeField] private TextMeshProUGUI rewardingAmountLabel;
    [SerializeField] private int rewardingAmount;
    [SerializeField] private string socialName;

    private void Awake()
    {
        Setup();
    }

    public void Reward()
    {
        if(!GamePreferences.IsRewardedForSocial(socialName))
        {
            GameManager.instance.AddGoldenBlocks(rewardingAmount, true);
            GamePreferences.RewardForSocial(socialName, true);
            Setup();
        }
    }

    private void Setup()
    {
        rewardingAmountLabel.text = "+" + rewardingAmount.ToString();
        if (GamePreferences.IsRewardedForSocial(socialName))
        {
            icon.SetActive(false);
        }
    }


}
