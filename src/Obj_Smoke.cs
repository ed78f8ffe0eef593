/*
 * While enabled, watches affectedObjs[0]; once it becomes active, waits five seconds, plays stage
 * sound 8, hides it and activates every other entry. The coroutine is started by name, so
 * OnDisable can stop it by the same name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 특정 상황을 이펙트를 동반하여 알려주기 위한 Script
public class Obj_Smoke : Obj
{
    private void OnEnable()
    {
        // 꺼질 때까지... smoke
        StartCoroutine("Smoke");
    }
    
    private void OnDisable()
    {
        StopCoroutine("Smoke");
    }

    protected override bool IsCanFind()
    {
        return false;
    }

    protected override void Find()
    {
    }

    private IEnumerator Smoke()
    {
        // Polls once per frame until the first entry is active in the hierarchy.
        while (affectedObjs[0].gameObject.activeInHierarchy == false)
        {
            yield return null;
        }

        yield return new WaitForSeconds(5f);
        AudioManager.instance.Play_Stage_SoundIndex(8);
        affectedObjs[0].gameObject.SetActive(false);
        for (int i = 1; i < affectedObjs.Length; ++i)
        {
            affectedObjs[i].gameObject.SetActive(true);
        }
    }
}
