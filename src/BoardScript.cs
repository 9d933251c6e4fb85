/*
 * Swaps between two menus by playing the board animation backwards, switching which menu is
 * active, and then playing it forwards again.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public class BoardScript : MonoBehaviour
{
    public GameObject menu1;
    public GameObject menu2;

    public virtual void Start()
    {
        this.menu1.gameObject.SetActiveRecursively(true);
        this.menu2.gameObject.SetActiveRecursively(false);
        this.animation["boardAnimation"].wrapMode = WrapMode.Once;
    }

    public virtual IEnumerator AnimateBack()
    {
        this.animation["boardAnimation"].speed = - 0.6f;
        // The clip time is set to its end first so the negative speed runs the clip back toward
        // its start.
        this.animation["boardAnimation"].time = this.animation["boardAnimation"].length;
        this.animation.Play("boardAnimation");
        // The code waits a fixed two seconds, not the clip length, before swapping menus. Speed is
        // then set back to 1 because it stays on the animation state.
        yield return new WaitForSeconds(2);
        this.menu1.gameObject.SetActiveRecursively(false);
        this.menu2.gameObject.SetActiveRecursively(true);
        this.animation["boardAnimation"].speed = 1;
        this.animation.Play("boardAnimation");
    }
}
