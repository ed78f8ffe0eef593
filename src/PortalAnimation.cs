/*
 * Loops sprites on one SpriteRenderer at 0.2 seconds per frame. Frames 0 to 2 play once, then
 * frames 3 to 6 repeat forever, so m_sprites needs at least seven entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PortalAnimation : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer m_image;

    [SerializeField]
    private Sprite[] m_sprites;

    private void Start()
    {
        StartCoroutine("AnimatorLoop");
    }

    private IEnumerator AnimatorLoop()
    {
        int idx = 0;
        while (true)
        {
            m_image.sprite = m_sprites[idx];
            idx++;
            // After frame 6 the index goes back to 3 rather than 0, so the first three frames play
            // only once.
            if (idx == 7)
            {
                idx = 3;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

}
