/*
 * Hands out scroll-picture contents in random order, repeating none until every one has been used,
 * then starts a new cycle. The list of unused indices is first built in Start, so GetNewContent
 * needs Start to have run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollPicGameManager : MonoBehaviour
{
    /// <summary>
    /// Represents a content for the scrollpic game
    /// </summary>
    [System.Serializable]
    public struct ScrollPicGameContent
    {
        public string img;
        public float locationX;
        public float locationY;
    }

    public ScrollPicGameContent[] sprites;

    private List<int> nonUsedSprites;

    public static ScrollPicGameManager Instance { get; private set; }

    public void Awake()
    {
        Instance = this;
    }

    public void Start()
    {
        ResetPicturesUsing();
    }

    public ScrollPicGameContent GetNewContent()
    {
        Debug.Log("GetNewContent");
        int r = nonUsedSprites[Random.Range(0, nonUsedSprites.Count)];
        Debug.Log("Selected sprite index: " + r);

        nonUsedSprites.Remove(r);

        Debug.Log("Nonused count: " + nonUsedSprites.Count);

        // The list refills right after the last index is taken, so the entry just returned can
        // come up first in the next cycle.
        if (nonUsedSprites.Count == 0)
        {
            Debug.Log("Reset Pictures Using");
            ResetPicturesUsing();
        }

        return sprites[r];
    }

    private void ResetPicturesUsing()
    {
        nonUsedSprites = new List<int>();

        for (int i = 0; i < sprites.Length; i++)
        {
            nonUsedSprites.Add(i);
        }
    }
}
