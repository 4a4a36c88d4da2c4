/*
 * Builds a lookup from sprite names to sprites out of two parallel arrays, pairing entries by
 * index when Init runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiplySprite : MonoBehaviour
{
    public Dictionary<string, Sprite> SpriteDic;
    public string[] Keys;
    public Sprite[] Sprites;

    void Awake()
    {
    }
    
    public void Init()
    {
        SpriteDic = new Dictionary<string, Sprite>();
        for (int i = 0; i < Keys.Length; i++)
        {
            // Add throws on a duplicate key, and Sprites must hold at least as many entries as
            // Keys.
            SpriteDic.Add(Keys[i], Sprites[i]);
        }
    }

   
}
