/*
 * Grants golden blocks when AddReward is called, then blocks further grants behind a countdown
 * shown in the info panel. The grant time is saved as a UTC string in GamePreferences, so Start
 * can resume a countdown still running. timeInterval holds the shared lock: zero means unlocked,
 * and the coroutine counts it down each frame before resetting it to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Reward : MonoBehaviour {
    [SerializeField]
    private int rewardingAmount;
    [SerializeField]
    private float timerValueInSeconds;
    [SerializeField]
    private TextMeshProUGUI infoPanel;

    private TimeSpan timeInterval;
    private void Awake() {
        SetInfoPanelWithRewardingAmount();
    }
    private void Start() {
        if (!string.IsNullOrEmpty(GamePreferences.LastScoreShare)) {
            DateTime currentDate = DateTime.UtcNow;
            DateTime oldDate = DateTime.Parse(GamePreferences.LastScoreShare);

            TimeSpan difference = currentDate - oldDate;
            if (difference.TotalSeconds <= timerValueInSeconds) {
                // Resumes with the remaining time: a 3600-second timer whose grant was 600 seconds
                // ago restarts at 3000 seconds.
                float timerValue = timerValueInSeconds - Convert.ToSingle(difference.TotalSeconds);
                StartCoroutine(StartTimer(timerValue));
            }
            else {
                UnlockAfterTimer();
            }
        }
    }

    public void AddReward() {
        // A non-zero interval means a countdown is running, so the grant is skipped.
        if (timeInterval.TotalSeconds == 0) {
            GameManager.instance.AddGoldenBlocks(rewardingAmount, true);
            GamePreferences.LastScoreShare = DateTime.UtcNow.ToString();
            StartCoroutine(StartTimer(timerValueInSeconds));
        }
    }

    private void SetInfoPanelWithRewardingAmount() {
        infoPanel.text = "+" + rewardingAmount;
    }

    IEnumerator StartTimer(float timerValue) {
        timeInterval = TimeSpan.FromSeconds(timerValue);
        while (timeInterval.TotalSeconds >= 0) {
            // Casting TotalHours keeps hours past 24 (for example 25) instead of wrapping as Hours
            // would.
            infoPanel.text = string.Format("{0:00}:{1:00}:{2:00}", (int)timeInterval.TotalHours, timeInterval.Minutes, timeInterval.Seconds);
            // Unscaled time keeps the countdown moving even when Time.timeScale is zero.
            timeInterval = timeInterval.Subtract(TimeSpan.FromSeconds(Time.unscaledDeltaTime));
            yield return null;
        }
        UnlockAfterTimer();
    }

    private void UnlockAfterTimer() {
        timeInterval = TimeSpan.Zero;
        SetInfoPanelWithRewardingAmount();
    }   
}
