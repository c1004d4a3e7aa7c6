/*
 * Fills the share layout with the best score and a random block sprite; Range's int upper bound is
 * exclusive.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ShareScreen : MonoBehaviour
{
    public TextMeshProUGUI scores;
    public List<Sprite> blockSprites;
    public SpriteRenderer block;

    public void UpdateScreen() {
        scores.text = GameManager.instance.GetBestScore().ToString();
        Sprite sprite = blockSprites[UnityEngine.Random.Range(0, blockSprites.Count)];
        block.sprite = sprite;
    }
}
